/*
 * Tests club joining, creation, member management and the league ranking check by calling the
 * game's callbacks and requests directly against a local web server, without tapping scene
 * buttons. Each step answers a command with canned JSON, triggers the request, and then checks
 * ClubManager, Net_Data, UserInfo and ViewManager. ClubRow builds one club row in the field order
 * its comment lists, so those positions must match what the client parses. RunUntilRequests, from
 * the other half of the class, waits for the replies.
 */
using Data_Base;
using Director;
using Network_Web;
using UIManager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public partial class SocialTests
	{
		// A club row: [club_idx, name, emblem_idx, level, boss_account_idx, boss_name, join_count,
		// max_join_count, rank, point, exp, money, notice, auto_join, reject, join_second,
		// club_house_lv, stadium_lv, shop_lv, win, lose].
		static string ClubRow(int nIndex, string strName, int nJoinCount)
		{
			// ClubRow(31, "Owls", 1) gives [31,"Owls",3,2,900,"Boss",1,20,5,100,50,7000,...]. Only
			// the index, the name and the join count vary; money is always 7000, which the
			// club-info test later reads back.
			return "[" + nIndex + ",\"" + strName + "\",3,2,900,\"Boss\"," + nJoinCount + ",20,5,100,50,7000,\"hello\",0,0,0,1,1,1,4,2]";
		}

		[Fact]
		public void ClubIsMadeOnlyWithANameAndTheMakerIsItsMaster()
		{
			using (WebServer server = Web.Start())
			{
				ClubManager cm = PlayerData.GetInstance().getClubManager();
				cm.JoinClub = false;
				cm.ClubBoss = false;
				CreateClubPopup popup = new GameObject("CreateClubPopup").AddComponent<CreateClubPopup>();
				// The 0.1 second run waits on a condition that is never true, just to let frames
				// pass. Before any name is chosen, CallBack_CreateClub must send no request at
				// all.
				Player.RunUntil(() => false, 0.1f);
				popup.CallBack_CreateClub();
				Assert.Empty(server.Requests);

				// CallBack_CreateClub sends the name and emblem the popup chose (the name filter
				// and the emblem list come from the bundles).
				Net_Data.GetInstance().reqMakeClubName = "Owls";
				Net_Data.GetInstance().selectClubEmblemIndex = 4;
				server.Answer(EnumList.eWEBCOMM.CLUB_CREATE, "\"club_info\":" + ClubRow(31, "Owls", 1) + ",\"cash\":70");
				// server.Request sends the command and yields the body the client sent, so the
				// chosen name and emblem can be checked there.
				LitJson.JsonData body = server.Request(EnumList.eWEBCOMM.CLUB_CREATE);
				Assert.Equal("Owls", (string)body["club_name"]);
				Assert.Equal(4, (int)body["emblem_idx"]);
				// Creating a club makes the player a joined master with MyContribution 2. The club
				// takes the reply's index 31, the cash becomes 70 and the view switches to
				// CLUBHOUSE.
				Assert.True(cm.JoinClub);
				Assert.True(cm.ClubBoss);
				Assert.Equal(2, cm.MyContribution);
				Assert.Equal(31, cm.getMyClub().index);
				Assert.Equal(70, UserInfo.GetInstance().m_stUserInfo.nCash);
				Assert.Equal(eMANU.CLUBHOUSE, ViewManager.GetInstance().m_eViewMode);
				// The popup is destroyed at once so it does not linger in the scene for later
				// tests.
				UnityEngine.Object.DestroyImmediate(popup.gameObject);
			}
		}

		[Fact]
		public void ClubButtonOpensTheClubListOrTheMembersClubHouse()
		{
			using (WebServer server = Web.Start())
			{
				ClubManager cm = PlayerData.GetInstance().getClubManager();
				// Starting from LOBBY makes the switch to CLUBSYSTEM_ show that the reply was
				// handled.
				ViewManager.GetInstance().m_eViewMode = eMANU.LOBBY;
				// MainLobbyPage.CallBackClubButton sends this request and nothing else.
				server.Answer(EnumList.eWEBCOMM.CLUB_INFO, "\"make_user_grade\":5,\"make_money_type\":0,\"make_money\":10000,\"is_join\":0,\"club_list\":["
					+ ClubRow(11, "Tigers", 8) + "," + ClubRow(12, "Bears", 3) + "],\"join_list\":[" + ClubRow(13, "Eagles", 1) + "]");
				// With is_join 0, the reply's club_list and join_list fill recvClubList and
				// recvJoinList in order. The second club row therefore gives "Bears" with 3
				// joined.
				server.Request(EnumList.eWEBCOMM.CLUB_INFO);
				Assert.Equal(eMANU.CLUBSYSTEM_, ViewManager.GetInstance().m_eViewMode);
				Assert.False(cm.JoinClub);
				Assert.Equal(2, Net_Data.GetInstance().recvClubList.Length);
				Assert.Equal("Bears", Net_Data.GetInstance().recvClubList[1].name);
				Assert.Equal(3, Net_Data.GetInstance().recvClubList[1].joinCount);
				Assert.Equal(13, Net_Data.GetInstance().recvJoinList[0].index);

				// With is_join 1, the club row becomes the player's club. my_position 2 makes the
				// player boss and my_grade 4 sets MyGrade, and the club's money comes from the
				// row's 7000.
				server.Answer(EnumList.eWEBCOMM.CLUB_INFO, "\"is_join\":1,\"club_info\":" + ClubRow(21, "Lions", 9) + ",\"my_position\":2,\"my_grade\":4");
				server.Request(EnumList.eWEBCOMM.CLUB_INFO);
				Assert.Equal(eMANU.CLUBHOUSE, ViewManager.GetInstance().m_eViewMode);
				Assert.True(cm.JoinClub);
				Assert.True(cm.ClubBoss);
				Assert.Equal(4, cm.MyGrade);
				Assert.Equal(21, cm.getMyClub().index);
				Assert.Equal("Lions", cm.getMyClub().name);
				Assert.Equal(7000, cm.getMyClub().money);
			}
		}

		[Fact]
		public void ClubJoinWaitsForTheMasterUnlessTheClubTakesMembersAtOnce()
		{
			using (WebServer server = Web.Start())
			{
				ClubManager cm = PlayerData.GetInstance().getClubManager();
				cm.JoinClub = false;
				ViewManager.GetInstance().m_eViewMode = eMANU.CLUBSYSTEM_;
				// The list item is fed a JOINLIST entry for club 11. Its CallBack_CreateClubPopup
				// signs up when bJoinRequest is false and cancels the request when it is true.
				ClubListItem item = new GameObject("ClubListItem").AddComponent<ClubListItem>();
				ClubListData data = new ClubListData();
				data.eType = eCLUB_TYPE.JOINLIST;
				data.strClubName = "Tigers";
				data.nClubIndex = 11;
				item.UpdateData(data);

				// is_join 0 means the sign-up waits for the master. The join list is refreshed,
				// JoinClub stays false and the view does not change.
				server.Answer(EnumList.eWEBCOMM.CLUB_SIGNUP, "\"is_join\":0,\"join_list\":[" + ClubRow(11, "Tigers", 8) + "]");
				item.CallBack_CreateClubPopup();
				RunUntilRequests(server, 1);
				Assert.Equal(11, (int)LitJson.JsonMapper.ToObject(server.Requests[0].Value)["club_idx"]);
				Assert.Equal(11, Net_Data.GetInstance().recvJoinList[0].index);
				Assert.False(cm.JoinClub);
				Assert.Equal(eMANU.CLUBSYSTEM_, ViewManager.GetInstance().m_eViewMode);

				// A club asked already: the tap takes the request back.
				data.bJoinRequest = true;
				// The cancel reply's empty join_list leaves recvJoinList an empty array.
				server.Answer(EnumList.eWEBCOMM.CLUB_SIGNUPCANCEL, "\"join_list\":[]");
				item.CallBack_CreateClubPopup();
				RunUntilRequests(server, 2);
				Assert.Equal(WebServer.PathOf(EnumList.eWEBCOMM.CLUB_SIGNUPCANCEL), server.Requests[1].Key);
				Assert.Empty(Net_Data.GetInstance().recvJoinList);

				data.bJoinRequest = false;
				data.nClubIndex = 12;
				// is_join 1 joins at once. my_position 0 leaves ClubBoss false, recvJoinList
				// becomes null and the view moves to CLUBHOUSE.
				server.Answer(EnumList.eWEBCOMM.CLUB_SIGNUP, "\"is_join\":1,\"club_info\":" + ClubRow(12, "Bears", 4) + ",\"my_position\":0");
				item.CallBack_CreateClubPopup();
				RunUntilRequests(server, 3);
				Assert.True(cm.JoinClub);
				Assert.False(cm.ClubBoss);
				Assert.Equal(12, cm.getMyClub().index);
				Assert.Null(Net_Data.GetInstance().recvJoinList);
				Assert.Equal(eMANU.CLUBHOUSE, ViewManager.GetInstance().m_eViewMode);
				UnityEngine.Object.DestroyImmediate(item.gameObject);
			}
		}

		[Fact]
		public void ClubMasterApprovesAJoinRequestAndTurnsAutoJoinOn()
		{
			using (WebServer server = Web.Start())
			{
				// The master's club is set to index 21 with 5 members and auto-join off. Creating
				// ClubHouseAcceptJoin sends the sign-up list request for club 21 by itself.
				ClubInfo club = PlayerData.GetInstance().getClubManager().getMyClub();
				club.index = 21;
				club.joinCount = 5;
				club.bAutoJoin = false;
				server.Answer(EnumList.eWEBCOMM.CLUB_MASTERSIGNUPLIST, "\"signup_list\":[[601,\"Han\",2,\"\",3600],[602,\"Seo\",4,\"\",7200]]");
				ClubHouseAcceptJoin tab = new GameObject("ClubHouseAcceptJoin").AddComponent<ClubHouseAcceptJoin>();
				RunUntilRequests(server, 1);
				Assert.Equal(21, (int)LitJson.JsonMapper.ToObject(server.Requests[0].Value)["club_idx"]);
				// The label starts with the two waiting sign-ups, and the grid holds the same two
				// rows.
				Assert.StartsWith("2 / 30", tab.lbAcceptList.text);
				Assert.Equal(2, tab.reuseGrid.MaxItemData);

				ClubAcceptJoinListItem row = new GameObject("ClubAcceptJoinListItem").AddComponent<ClubAcceptJoinListItem>();
				// The row's three button labels, as the scene wires them.
				row.translateLabels = new UILabel[3];
				// Each label gets its own child object under the row, so UpdateData has three
				// labels to write into.
				for (int i = 0; i < row.translateLabels.Length; i++)
				{
					row.translateLabels[i] = new GameObject("Label" + i).AddComponent<UILabel>();
					row.translateLabels[i].transform.SetParent(row.transform, false);
				}
				// The row holds user 602. AcceptJoinClub(1) answers yes and sends type 1 targeting
				// 602. Afterwards only the sign-up from 601 remains, the label shows one, and
				// joinCount takes the reply's 6.
				row.UpdateData(new ClubAcceptJoinListData { userIndex = 602, lbUserID = "Seo", lbUserGrade = "", lbRemainTime = "" });
				server.Answer(EnumList.eWEBCOMM.CLUB_SIGNUPRESULT, "\"join_count\":6");
				// The approval popup is answered yes.
				row.AcceptJoinClub(1);
				RunUntilRequests(server, 2);
				LitJson.JsonData body = LitJson.JsonMapper.ToObject(server.Requests[1].Value);
				Assert.Equal(1, (int)body["type"]);
				Assert.Equal(602, (int)body["target_account_idx"]);
				Assert.Equal("Han", PlayerData.GetInstance().getClubManager().getSignUpList()[0].nickName);
				Assert.StartsWith("1 / 30", tab.lbAcceptList.text);
				Assert.Equal(6, club.joinCount);

				// ClickClubAutoJoin sends CLUB_CHANGEINFO with type 4, turns bAutoJoin on and
				// makes the check sprite fully opaque.
				server.Answer(EnumList.eWEBCOMM.CLUB_CHANGEINFO, "");
				tab.ClickClubAutoJoin();
				RunUntilRequests(server, 3);
				Assert.Equal(4, (int)LitJson.JsonMapper.ToObject(server.Requests[2].Value)["type"]);
				Assert.True(club.bAutoJoin);
				Assert.Equal(1f, tab.sprCheck.alpha);
				UnityEngine.Object.DestroyImmediate(row.gameObject);
				UnityEngine.Object.DestroyImmediate(tab.gameObject);
			}
		}

		[Fact]
		public void ClubMasterSendsAMemberOffAndTheMemberLeaves()
		{
			using (WebServer server = Web.Start())
			{
				ClubManager cm = PlayerData.GetInstance().getClubManager();
				cm.JoinClub = true;
				cm.ClubBoss = false;
				cm.MyGrade = 0;
				cm.Select = -1;
				UserInfo.GetInstance().m_stUserInfo.nUserSeq = 500;
				// ClubHouse asks for the members when its member tab opens.
				server.Answer(EnumList.eWEBCOMM.CLUB_MEMBERLIST, "\"member_list\":["
					+ "[500,1,3,2,10,1,0,0,\"\",\"Me\",\"\",1],"
					+ "[501,2,1,1,8,1,0,0,\"\",\"Sub\",\"\",0],"
					+ "[502,3,1,0,5,1,0,0,\"\",\"Rookie\",\"hi\",1]]");
				// The first member row is account 500, which matches nUserSeq, so it is marked
				// bMyTeam. From the player's own row ClubBoss and MyGrade 3 are taken, and the
				// member count of three becomes the club's joinCount.
				server.Request(EnumList.eWEBCOMM.CLUB_MEMBERLIST);
				Assert.Equal(3, cm.m_stUserInfo.Count);
				Assert.True(cm.m_stUserInfo[0].bMyTeam);
				Assert.Equal("Rookie", cm.m_stUserInfo[2].strNickName);
				Assert.True(cm.ClubBoss);
				Assert.Equal(3, cm.MyGrade);
				Assert.Equal(3, cm.getMyClub().joinCount);

				// CallBack_KickEvnet(1) answers yes for the member at cm.Select and sends type 5
				// with member 502. The kicked row leaves the list, joinCount drops to 2 and Select
				// resets to -1.
				Club_UserInfoList row = new GameObject("Club_UserInfoList").AddComponent<Club_UserInfoList>();
				// CallBack_Kick picks the row's member (its popup text needs the bundles' text table).
				cm.Select = 2;
				server.Answer(EnumList.eWEBCOMM.CLUB_CHANGEINFO, "");
				// The kick popup is answered yes.
				row.CallBack_KickEvnet(1);
				RunUntilRequests(server, 2);
				LitJson.JsonData body = LitJson.JsonMapper.ToObject(server.Requests[1].Value);
				Assert.Equal(5, (int)body["type"]);
				Assert.Equal(502, (int)body["member_account_idx"]);
				Assert.Equal(2, cm.m_stUserInfo.Count);
				Assert.Equal("Sub", cm.m_stUserInfo[1].strNickName);
				Assert.Equal(2, cm.getMyClub().joinCount);
				Assert.Equal(-1, cm.Select);

				// CallBack_Out picks the player's own row; its popup is answered yes.
				cm.Select = 0;
				// A confirmed sign-out clears the membership, the boss flag and the member list,
				// and returns the view to LOBBY.
				server.Answer(EnumList.eWEBCOMM.CLUB_SIGNOUT, "");
				row.CallBack_OutEvnet(1);
				RunUntilRequests(server, 3);
				Assert.False(cm.JoinClub);
				Assert.False(cm.ClubBoss);
				Assert.Empty(cm.m_stUserInfo);
				Assert.Equal(eMANU.LOBBY, ViewManager.GetInstance().m_eViewMode);
				UnityEngine.Object.DestroyImmediate(row.gameObject);
			}
		}

		[Fact]
		public void RankingCheckReadsTheLeagueAndKeepsTheRankWhenNotClimbing()
		{
			using (WebServer server = Web.Start())
			{
				ViewManager.GetInstance().m_eViewMode = eMANU.LOBBY;
				// In challenge mode, Init_RankingCheck for HR_SINGLE_MODE sends nothing within the
				// 0.2 seconds allowed.
				MenuDirector.GetInstance().m_bChallengeMode = true;
				Menu_RankingCheck.GetInstance().Init_RankingCheck(EnumList.GAMEMODE_TYPE.HR_SINGLE_MODE);
				Player.RunUntil(() => false, 0.2f);
				Assert.Empty(server.Requests);

				MenuDirector.GetInstance().m_bChallengeMode = false;
				// The saved rank 5 against the reply's my_rank 7 is not a climb. Both saved ranks
				// end at 7, and the ranking page opens.
				Net_Data.GetInstance().m_LeagueInSave = 5;
				server.Answer(EnumList.eWEBCOMM.RANK_LEAGUEINFO, "\"league_info\":[3,3600,0,1],"
					+ "\"league_list\":[[1,\"Kim\",\"\",\"\",0,2,3,900,4,1,50],[2,\"Me\",\"\",\"\",0,1,3,700,0,1,40]],"
					+ "\"league_friend_list\":[[1,\"Kim\",\"\",\"k1\",1,2,3,900,4,1,50]],"
					+ "\"league_reward\":[2,3,30,700,1,0,500],\"my_rank\":7");
				Menu_RankingCheck.GetInstance().Init_RankingCheck(EnumList.GAMEMODE_TYPE.BATTLE_MODE);
				RunUntilRequests(server, 1);

				// BATTLE_MODE asks with league_type 2. The league's grade, time and lists, and the
				// reward's rank and count, are read from the reply into Net_Data.
				Assert.Equal(2, (int)LitJson.JsonMapper.ToObject(server.Requests[0].Value)["league_type"]);
				Net_Data.stLEAGUE_INFO info = Net_Data.GetInstance().m_stLeagueInfo;
				Assert.Equal(3, info.nGrade);
				Assert.Equal(3600, info.nTime);
				Assert.Equal(2, info.stLeagueList.Count);
				Assert.Equal("Me", info.stLeagueList[1].strName);
				Assert.Equal(700, info.stLeagueList[1].nScore);
				Assert.Equal("k1", info.stLeagueFriendList[0].sKakaoid);
				Assert.Equal(2, Net_Data.GetInstance().m_stLeagueReward.nRank);
				Assert.Equal(500, Net_Data.GetInstance().m_stLeagueReward.nCount1);
				Assert.Equal(7, Net_Data.GetInstance().m_LeagueOutSave);
				Assert.Equal(7, Net_Data.GetInstance().m_LeagueInSave);
				// Not climbing, the league's ranking page opens (over the lobby page, not here): it goes with the test.
				GameObject page = GameObject.Find("RankingPage(Clone)");
				// The page is created outside this test's objects, so it is found by its clone
				// name and destroyed here.
				Assert.NotNull(page);
				UnityEngine.Object.DestroyImmediate(page);
			}
		}
	}
}
