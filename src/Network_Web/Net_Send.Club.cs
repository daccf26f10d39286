using System.Text;
using LitJson;
using Util;
using EnumList;
using Network_Web;
using Data_Base;

namespace Network_Web
{
	/// <summary>
	/// 전송 데이터 가공.
	/// </summary>
	public partial class Net_Send {

		/// <summary>
		/// 강화 실패 시 동일종류 강화횟수 차감 [0x45]
		/// </summary>
		public	void	Web_MakePost_GAME_FAILCOUNTLEVELUP( eWEBCOMM reqType )
		{
			// Every request builds one JSON object, starting with the common fields from
			// WritePublicPacket. It is then posted to the URL for reqType, and the reply goes to
			// Net_Recv's callback.
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();			
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );
			
			//Type	0(타자)  1(투수)
			pWriter.WritePropertyName( "type" );
			pWriter.Write( Net_Data.GetInstance().reqFailSkilltype );
			
			//카드Idx
			pWriter.WritePropertyName( "account_player_idx" );
			
			// A nonzero card serial is sent only while CardEnchantPopup is open. Otherwise 0 is
			// sent.
			if( CardEnchantPopup.pInstance != null )
			{
				// nType 0 reads the batter card and 1 the pitcher card. Any other value sends 0.
				if( Card_Utill.GetInstance().m_stEnchantData.nType == 0 )
					pWriter.Write( Card_Utill.GetInstance().m_stEnchantData.batter.serial_idx );
				else if( Card_Utill.GetInstance().m_stEnchantData.nType == 1 )
					pWriter.Write( Card_Utill.GetInstance().m_stEnchantData.pitcher.serial_idx );
				else
					pWriter.Write( 0 );
			}
			else
				pWriter.Write( 0 );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}

		/// <summary>
		/// 리그 팀선택 재선택 [0x415]
		/// </summary>
		public	void	Web_MakePost_GAME_SINGLE_MIDDLEPURPOSERESELECT( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();			
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			// Only the common fields are sent. The server identifies the player from them.
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );

			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}

		/// <summary>
		/// 리그 팀선택 저장 [0x416]
		/// </summary>
		public	void	Web_MakePost_GAME_SINGLE_MIDDLEPURPOSESAVE( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();			
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );

			//	리그 정보
			pWriter.WritePropertyName( "middle_purpose_idx" );
			// All seven values come from the stMiddlePurpose currently stored in TeamLeagueData.
			// They must be filled in before this call.
			pWriter.Write( TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nIndex );

			pWriter.WritePropertyName( "middle_purpose_goal_count" );
			pWriter.Write( TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nCount );

			pWriter.WritePropertyName( "middle_purpose_reward" );
			pWriter.Write( TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRewardType );

			pWriter.WritePropertyName( "middle_purpose_reward_type" );
			pWriter.Write( TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRealRewardType );

			pWriter.WritePropertyName( "middle_purpose_reward_value" );
			pWriter.Write( TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRealRewardIndex );

			pWriter.WritePropertyName( "middle_purpose_reward_count" );
			pWriter.Write( TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRealRewardCount );

			pWriter.WritePropertyName( "middle_purpose_reward_gold" );
			pWriter.Write( TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRealRewardGold );

			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}

		/// <summary>
		/// PVP By킹 대전신청 푸쉬 [0x29d]
		/// </summary>
		public	void	Web_MakePost_GAME_PVPREQUESTPUSH( eWEBCOMM reqType )
		{
			// 대전 상대 Idx
			int		pUserIdx	=	ModeFriendListManager.GetInstance().GetUserSelectIndex();
			
			// A negative index means no friend is selected. No request is sent in that case, and
			// an OK popup with the two text-resource strings is shown.
			if( pUserIdx >= 0 )
			{
				System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();			
				JsonWriter pWriter	= new JsonWriter( pStrBuilder );
				
				pWriter.WriteObjectStart();
				
				// 공통 전송
				WritePublicPacket( pWriter );
				
				pWriter.WritePropertyName( "nickname" );
				pWriter.Write( CNetworkManager.GetInstance().Get_nickname() );
				
				// pFriendData is used with no null check, so GetFriendData must return a value for
				// every index of 0 or more.
				Net_FriendManagement.ST_FRIEND_DATA		pFriendData		=	ModeFriendListManager.GetInstance().GetFriendData( pUserIdx );
				
				pWriter.WritePropertyName( "friend_sns_idx" );
				pWriter.Write( pFriendData.strKakaoID );
				
				pWriter.WritePropertyName( "friend_nickname" );
				pWriter.Write( pFriendData.strUserName );
	
				pWriter.WriteObjectEnd();
				
				// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
				WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
					pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
			}
			else
			{
				string		strTemp			=	BpTextResourceManager.GetInstance().GetStringWithKey( "CB_Utill_text7" );
				string		strTemp2		=	BpTextResourceManager.GetInstance().GetStringWithKey( "Net_Recv_text2" );
				PopupBox.GetInstance().SetPopupBox_TextUp( ePopup_TextUp._Ok, strTemp, strTemp2 );						
			}
		}
		
		/// <summary>
		/// 클럽 생성 [0x0d01]
		/// </summary>
		public	void	Web_MakePost_CLUB_CREATE( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			Net_Data pNetData = Net_Data.GetInstance();
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );
			
			pWriter.WritePropertyName( "club_name" );
			pWriter.Write( pNetData.reqMakeClubName );
			
			pWriter.WritePropertyName( "emblem_idx" );
			pWriter.Write( pNetData.selectClubEmblemIndex );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(pNetData.GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 클럽 정보 [0x0d02]
		/// </summary>
		public	void	Web_MakePost_CLUB_INFO( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 클럽 정보 수정 [0x0d03]
		/// </summary>
		public	void	Web_MakePost_CLUB_CHANGEINFO( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			Net_Data pNetData = Net_Data.GetInstance();
			
			ClubManager		pClubMgr			=	PlayerData.GetInstance().getClubManager();
			// getMyClub() must return a club here, because its index is read below with no null
			// check.
			ClubInfo		pClubInfo			=	PlayerData.GetInstance().getClubManager().getMyClub();
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );
			
			pWriter.WritePropertyName( "type" );
			pWriter.Write( pNetData.changeClubInfoType );
			
			pWriter.WritePropertyName( "club_idx" );
			pWriter.Write( pClubInfo.index );
			
			pWriter.WritePropertyName( "club_name" );
			pWriter.Write( pNetData.changeClubName );
			
			pWriter.WritePropertyName( "emblem_idx" );
			pWriter.Write( pNetData.changeEmblemIndex );
			
			pWriter.WritePropertyName( "notice" );
			pWriter.Write( pNetData.changeClubNotice );
			
			pWriter.WritePropertyName( "comment_level" );
			pWriter.Write( pNetData.comment_level );

			// Select is -1 when no club member is selected. In that case member_account_idx is
			// sent as 0 whatever the change type.
			if( pClubMgr.Select != -1 )	// 멤버 정보가 왔다면 차후에 변경에 필요한 정보 유저의 인덱스
			{
				// Only change types 5, 7 and 8 act on one member and send that member's serial
				// index. Every other type sends 0.
				if( pNetData.changeClubInfoType == 5 || pNetData.changeClubInfoType == 7 || pNetData.changeClubInfoType == 8 )	// 사람에 따라 액션을 취해야 한다.
				{
					pWriter.WritePropertyName( "member_account_idx" );
					// Select must be a valid index into m_stUserInfo whenever it is not -1.
					pWriter.Write( pClubMgr.m_stUserInfo[ pClubMgr.Select ].serial_Index );
				}
				else// 클럽 이름 변경, 엠블렘 변경, 공지사항 변경은 사람과 상관이 없으므로 0으로 보냄
				{
					pWriter.WritePropertyName( "member_account_idx" );
					pWriter.Write( 0 );
				}
			}
			else	// 멤버 정보가 안왔을경우 0을 보냄.
			{
				pWriter.WritePropertyName( "member_account_idx" );
				pWriter.Write( 0 );
			}
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 가입할 수 있는 클럽 리스트 [0x0d04]
		/// </summary>
		public	void	Web_MakePost_CLUB_LIST( eWEBCOMM reqType )
		{
			
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );

			pWriter.WritePropertyName( "type" );
			pWriter.Write( Net_Data.GetInstance().nClubListType );
			
			pWriter.WritePropertyName( "club_name" );
			pWriter.Write( Net_Data.GetInstance().strSearchNick );

			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 클럽 정보 보기 [0x0d05]
		/// </summary>
		public	void	Web_MakePost_CLUB_OTHERINFO( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );

			pWriter.WritePropertyName( "club_idx" );
			pWriter.Write( Net_Data.GetInstance().reqViewClubindex );

			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 클럽 가입하기 [0x0d06]
		/// </summary>
		public	void	Web_MakePost_CLUB_SIGNUP( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );
			
			pWriter.WritePropertyName( "club_idx" );
			pWriter.Write( Net_Data.GetInstance().nReqClubIndex );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 클럽 신청목록 [0x0d07]
		/// </summary>
		public	void	Web_MakePost_CLUBMASTER_SIGNUPLIST( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );
			
			pWriter.WritePropertyName( "club_idx" );
			pWriter.Write( Net_Data.GetInstance().nReqClubIndex );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 클럽 신청 수락거부 [0x0d08]
		/// </summary>
		public	void	Web_MakePost_CLUB_SIGNUPRESULT( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();

			// Unlike the other requests, type and target_account_idx are written before the common
			// fields. Property order in the JSON object follows the order of the Write calls.
			pWriter.WritePropertyName( "type" );
			pWriter.Write( Net_Data.GetInstance().signUptype );
			
			pWriter.WritePropertyName( "target_account_idx" );
			pWriter.Write( Net_Data.GetInstance().signUpAccountIdx );
			
			// 공통 전송
			WritePublicPacket( pWriter );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 클럽 가입신청 취소 [0x0d09]
		/// </summary>
		public	void	Web_MakePost_CLUB_SIGNUPCANCEL( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );
			
			pWriter.WritePropertyName( "club_idx" );
			pWriter.Write( Net_Data.GetInstance().nReqClubIndex );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 클럽 가입신청내역 [0x0d0a]
		/// </summary>
		public	void	Web_MakePost_CLUB_SIGNUPINFO( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 클럽 가입신청내역 삭제 [0x0d0b]
		/// </summary>
		public	void	Web_MakePost_CLUB_SIGNUPINFODELETE( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 챌린지(3스타) 보상 [0x0d13]
		/// </summary>
		public	void	Web_MakePost_CHALLENGE_STAR_REWARD( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );

			pWriter.WritePropertyName( "reward_idx" );
			pWriter.Write( Net_Data.GetInstance().m_nNextChallangeStarRewardIndexDB );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 선물로 받은 포인트 획득 [0x0701]
		/// </summary>
		public	void	Web_MakePost_FACEBOOK_GETPOINT( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );

			pWriter.WritePropertyName( "friend_acconunt_idx" );
			pWriter.Write( FriendManagementDriven.GetInstance().m_nSelectNum );
			
			pWriter.WritePropertyName( "achievement_type" );
			pWriter.Write( FriendManagementDriven.GetInstance().m_strSelectText );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 친구 초대하기 [0x0702]
		/// </summary>
		public	void	Web_MakePost_FACEBOOK_INVITE( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );
			
			pWriter.WritePropertyName( "friend_sns_list" );
			// m_strFBInvitedFriends is written as a single JSON value. It is not expanded into a
			// JSON array.
			pWriter.Write( Net_FriendManagement.GetInstance().m_stFacebookInfo.m_strFBInvitedFriends );

			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 페이스북 친구 정보 [0x0703]
		/// </summary>
		public	void	Web_MakePost_FACEBOOK_INFO( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );

			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 페이스북 포인트 구매 [0x0704]
		/// </summary>
		public	void	Web_MakePost_FACEBOOK_ITEM_BUY( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );
			
			pWriter.WritePropertyName( "shop_idx" );
			pWriter.Write( FriendManagementDriven.GetInstance().m_nSelectNum );

			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 페이스북 계정 전환 [0x0705]
		/// </summary>
		public	void	Web_MakePost_FACEBOOK_ACCOUNT_CHANGE( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );
			
			pWriter.WritePropertyName( "fb_idx" );
			pWriter.Write( Net_Data.GetInstance().m_nLoginData.channel_id );
			
			pWriter.WritePropertyName( "guest_cnid" );
			// If the Guest_Login key has never been stored, PlayerPrefs.GetString returns an empty
			// string, and that empty string is sent.
			pWriter.Write( UnityEngine.PlayerPrefs.GetString( "Guest_Login" ) );
			
			pWriter.WritePropertyName( "fb_cnid" );
			pWriter.Write( SeldeTraAccount.SeldeTraAccountManager.GetInstance().MyUserInfo.ID );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 클럽원 리스트 [0x0d11]
		/// </summary>
		public	void	Web_MakePost_CLUB_MEMBERLIST( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );

			ClubManager		pClubMgr			=	PlayerData.GetInstance().getClubManager();
			
			pWriter.WritePropertyName( "club_idx" );
			// getMyClub() must not be null. The request needs the player to already belong to a
			// club.
			pWriter.Write( pClubMgr.getMyClub().index );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 클럽 기부 [0x0d12]
		/// </summary>
		public	void	Web_MakePost_CLUB_DONATE( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );

			Net_Data pNet = Net_Data.GetInstance();
			
			pWriter.WritePropertyName( "donate_idx" );
			pWriter.Write( pNet.clubDonationIndex );
			
			pWriter.WritePropertyName( "item_type" );
			pWriter.Write( pNet.clubDonationType );
			
			pWriter.WritePropertyName( "item_count" );
			pWriter.Write( pNet.clubDonationCount );
		
			// Donation index 3 sends the card serials picked for donation. Keys are numbered
			// densely from account_item_idx00 upward in the order found, so null slots leave no
			// gaps. For example, batter[0], pitcher[0] and pitcher[2] set give keys 00, 01 and 02.
			if( pNet.clubDonationIndex == 3 )// 카드 기부시엔 기부할 선수 정보를 보낸다.
			{
				int		nIndex		=	0;
				
				Card_Utill		pCardUtil	=	Card_Utill.GetInstance();

				// The loop bound is the batter array's length, and the same index reads the
				// pitcher array. The pitcher array must therefore be at least as long as the
				// batter array, or the read throws IndexOutOfRangeException.
				for( int i = 0 ; i < pCardUtil.m_stDonationPlayerData.m_batter.Length ; i++ )
				{
					if( pCardUtil.m_stDonationPlayerData.m_batter[i] != null )
					{
						// The {0:00} format pads to two digits, so indexes 0 to 9 read 00 to 09.
						// From 100 up the key grows to three digits.
						pWriter.WritePropertyName( string.Format( "account_item_idx{0:00}", nIndex ) );
						pWriter.Write( pCardUtil.m_stDonationPlayerData.m_batter[i].serial_idx );
						
						nIndex++;
					}
					
					if( pCardUtil.m_stDonationPlayerData.m_pitcher[i] != null )
					{
						pWriter.WritePropertyName( string.Format( "account_item_idx{0:00}", nIndex ) );
						pWriter.Write( pCardUtil.m_stDonationPlayerData.m_pitcher[i].serial_idx );
						
						nIndex++;
					}
				}
			}
			// 카드 기부가 아닌경우는 0을 넘긴다.
			else
			{
				// Every other donation kind still sends ten zeroed keys, account_item_idx00 to
				// account_item_idx09, so the request keeps the same fields as a card donation.
				for( int i = 0 ; i < 10 ; i++ )
				{
					int		nTemp	=	i;
					
					// i never reaches 10 here, so this branch always runs and always gives the
					// two-digit form 00 to 09.
					if( nTemp < 10 )
					{
						pWriter.WritePropertyName( "account_item_idx0" + nTemp );
					}
					else
					{
						pWriter.WritePropertyName( "account_item_idx" + nTemp );
					}
					
					pWriter.Write( 0 );
				}
			}

			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 클럽 탈퇴 [0x0d13]
		/// </summary>
		public	void	Web_MakePost_CLUB_SIGNOUT( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );

			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 클럽 시설 레벨업 [0x0d14]
		/// </summary>
		public	void	Web_MakePost_CLUB_FACILITYLEVELUP( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );

			pWriter.WritePropertyName( "facility_type" );
			pWriter.Write( Net_Data.GetInstance().nReqFacilityType );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 클럽 한마디 변경 [0x0d15]
		/// </summary>
		public	void	Web_MakePost_CLUB_COMMENTCHANGE( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );
			
			ClubManager		pClubMgr			=	PlayerData.GetInstance().getClubManager();
			
			pWriter.WritePropertyName( "comment_level" );
			// Reads the selected member entry, so Select must already hold a valid index and must
			// not be -1.
			pWriter.Write( pClubMgr.m_stUserInfo[ pClubMgr.Select ].nMemoActiveGrade );
	
			pWriter.WritePropertyName( "comment" );
			pWriter.Write( pClubMgr.m_stUserInfo[ pClubMgr.Select ].strMemoe );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
		
		/// <summary>
		/// 클럽 히스토리 리스트 [0x0d16]
		/// </summary>
		public	void	Web_MakePost_CLUB_HISTORYLIST( eWEBCOMM reqType )
		{
			System.Text.StringBuilder	pStrBuilder		=	new	System.Text.StringBuilder();
			JsonWriter pWriter	= new JsonWriter( pStrBuilder );
			
			pWriter.WriteObjectStart();
			
			// 공통 전송
			WritePublicPacket( pWriter );
			
			pWriter.WritePropertyName( "club_idx" );
			pWriter.Write( PlayerData.GetInstance().getClubManager().getMyClub().index );
			
			pWriter.WriteObjectEnd();
			
			// 서버 주소를 웹 매니저에 알려주고 데이터를 보냄.
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl( reqType ),
				pStrBuilder.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, reqType );
		}
	}	
}
