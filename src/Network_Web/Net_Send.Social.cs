using System.Text;
using System.Collections.Generic;

using LitJson;

namespace Network_Web
{
	/// <summary>
	/// Builders of the social requests: friends, invitations, boasts, stadium visits and the
	/// league rankings. Each sends the common fields first, then what its screen set before
	/// Web_Request.
	/// </summary>
	public partial class Net_Send
	{
		/// <summary>The social friends asked for by one FRIEND_KAKAO_FRIEND_INFO page.</summary>
		public const int KAKAO_FRIEND_PAGE_SIZE = 50;

		private void PostSocial(EnumList.eWEBCOMM eType, StringBuilder sb)
		{
			WWWNetworkManager.GetInstance().BeginRequest(Net_Data.GetInstance().GetUrl(eType), sb.ToString(), Net_Recv.GetInstance().WWWCallbackDelegate, false, eType, 3, 10f);
		}

		private void PostSocialPublicOnly(EnumList.eWEBCOMM eType)
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WriteObjectEnd();

			PostSocial(eType, sb);
		}

		/// <summary>
		/// The ids of the social friends from nStart on, at most nCount of them, comma separated
		/// as FRIEND_MAGUUSERLIST sends them.
		/// </summary>
		private static string JoinSocialIDs(List<SeldeTraAccount.SeldeTraAccountFriendInfo> list, int nStart, int nCount)
		{
			StringBuilder sb = new StringBuilder();
			if (list == null)
				return string.Empty;

			for (int i = nStart; i < list.Count && i < nStart + nCount; i++)
			{
				if (sb.Length > 0)
					sb.Append(',');
				sb.Append(list[i].ID);
			}
			return sb.ToString();
		}

		/// <summary>The league the screen chose in m_sendparam[0] (1 single, 2 battle, 3 and 4 home run, 6 season battle).</summary>
		private void WriteLeagueType(JsonWriter inJSON)
		{
			inJSON.WritePropertyName("league_type");
			inJSON.Write(int.Parse(Net_Data.GetInstance().m_sendparam[0]));
		}

		public void Web_MakePost_FRIEND_AGGRO()
		{
			PostSocialPublicOnly(EnumList.eWEBCOMM.FRIEND_AGGRO);
		}

		/// <summary>Turns down every friend request received.</summary>
		public void Web_MakePost_FRIEND_BUDDYREQUESTCLEAR()
		{
			PostSocialPublicOnly(EnumList.eWEBCOMM.FRIEND_BUDDYREQUESTCLEAR);
		}

		/// <summary>Removes the game friend the friend list has selected (m_nSelectNum).</summary>
		public void Web_MakePost_FRIEND_GAMEDELETE()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			int nSelect = FriendManagementDriven.GetInstance().m_nSelectNum;
			inJSON.WritePropertyName("friend_account_idx");
			inJSON.Write(Net_FriendManagement.GetInstance().m_listGameFriendData[nSelect].nUserIndex);
			inJSON.WriteObjectEnd();

			PostSocial(EnumList.eWEBCOMM.FRIEND_GAMEDELETE, sb);
		}

		/// <summary>
		/// The next page of the social friends who play: the page number and the ids of that
		/// page's app friends.
		/// </summary>
		public void Web_MakePost_FRIEND_KakaoFriendInfo()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			int nPage = Net_FriendManagement.GetInstance().m_stKakaoFriendReq.m_nPage;
			inJSON.WritePropertyName("page");
			inJSON.Write(nPage);
			inJSON.WritePropertyName("sns_idx");
			inJSON.Write(JoinSocialIDs(SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.AppFriendsList, nPage * KAKAO_FRIEND_PAGE_SIZE, KAKAO_FRIEND_PAGE_SIZE));
			inJSON.WriteObjectEnd();

			PostSocial(EnumList.eWEBCOMM.FRIEND_KAKAO_FRIEND_INFO, sb);
		}

		/// <summary>The social friends who do not play yet, to learn which were invited already.</summary>
		public void Web_MakePost_FRIEND_KakaoInviteInfo()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			List<SeldeTraAccount.SeldeTraAccountFriendInfo> list = SeldeTraAccount.SeldeTraAccountManager.GetInstance().FriendsList.OtherFriendsList;
			inJSON.WritePropertyName("sns_idx");
			inJSON.Write(JoinSocialIDs(list, 0, list == null ? 0 : list.Count));
			inJSON.WriteObjectEnd();

			PostSocial(EnumList.eWEBCOMM.FRIEND_KAKAO_INVITE_INFO, sb);
		}

		public void Web_MakePost_FRIEND_RANDOMFRIENDINVITEREWARD()
		{
			PostSocialPublicOnly(EnumList.eWEBCOMM.FRIEND_RANDOMFRIENDINVITEREWARD);
		}

		public void Web_MakePost_GAME_BOASTFRIENDLIST()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			WriteLeagueType(inJSON);
			inJSON.WriteObjectEnd();

			PostSocial(EnumList.eWEBCOMM.GAME_BOASTFRIENDLIST, sb);
		}

		public void Web_MakePost_GAME_FRIENDINVITEREWARD()
		{
			PostSocialPublicOnly(EnumList.eWEBCOMM.GAME_FRIENDINVITEREWARD);
		}

		/// <summary>An invite message has gone to the social friend m_nKakaoSendID.</summary>
		public void Web_MakePost_GAME_FRIENDINVITEREWARD2()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			inJSON.WritePropertyName("friend_sns_idx");
			inJSON.Write(Net_Data.GetInstance().m_nKakaoSendID);
			inJSON.WriteObjectEnd();

			PostSocial(EnumList.eWEBCOMM.GAME_FRIENDINVITEREWARD2, sb);
		}

		public void Web_MakePost_GAME_FRIENDREWARD()
		{
			PostSocialPublicOnly(EnumList.eWEBCOMM.GAME_FRIENDREWARD);
		}

		public void Web_MakePost_GAME_STADIUMLEVELINFO()
		{
			PostSocialPublicOnly(EnumList.eWEBCOMM.GAME_STADIUMLEVELINFO);
		}

		public void Web_MakePost_RANK_LEAGUEFRIENDINFO()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			WriteLeagueType(inJSON);
			inJSON.WriteObjectEnd();

			PostSocial(EnumList.eWEBCOMM.RANK_LEAGUEFRIENDINFO, sb);
		}

		public void Web_MakePost_RANK_LEAGUEINFO()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter inJSON = new JsonWriter(sb);
			inJSON.WriteObjectStart();
			WritePublicPacket(inJSON);
			WriteLeagueType(inJSON);
			inJSON.WriteObjectEnd();

			PostSocial(EnumList.eWEBCOMM.RANK_LEAGUEINFO, sb);
		}
	}
}
