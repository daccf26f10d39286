using System;
using System.Collections.Generic;
using System.Linq;

namespace Network_Web
{
	/// <summary>
	/// The weekly rankings: the player's place in each mode (m_stGlobalInfo, by mode), the whole
	/// ranking and the friends' ranking. FenreToSend fills them from the ranking replies; the
	/// friends' ranking can also be built from the league friends the game server sent.
	/// </summary>
	public class FenreToData
	{
		private static FenreToData pInstance = null;

		public static FenreToData GetInstance()
		{
			if (pInstance == null)
			{
				pInstance = new FenreToData();
			}
			return pInstance;
		}

		/// <summary>The ranked modes, numbered as EnumList.GAMEMODE_TYPE so either indexes m_stGlobalInfo.</summary>
		public enum MARBLERANK_MODE
		{
			NONE = 0,
			SINGLE_MODE = 1,
			BATTLE_MODE = 2,
			HR_SINGLE_MODE = 3,
			HR_ONLINE_MODE = 4,
		}

		/// <summary>One player of a ranking. rankindex 0 means not ranked yet.</summary>
		public class MARBLE_SCOREUSER_DATA
		{
			public int rankindex;
			public string channelUserId = string.Empty;
			public string nickName = string.Empty;
			public string profileUrl = string.Empty;
			public long score;
			public bool ticketPresentRejectFlag;
		}

		/// <summary>A ranking list and, for the whole ranking, when its season ends (ms, UTC).</summary>
		public class MARBLE_SCORELIST
		{
			public List<MARBLE_SCOREUSER_DATA> stScorelist = new List<MARBLE_SCOREUSER_DATA>();
			public long rankEndUtcTimeStamp;
			public long serverUtcTimeStamp;
		}

		/// <summary>The player's place in one mode and what the last season gave.</summary>
		public class MARBLE_GLOBAL_INFO
		{
			public long rank;
			public long score;
			public long totalMember;
			public List<string> lastSeasonReward = new List<string>();
		}

		/// <summary>How many friends one friend-ranking request asks for.</summary>
		public const int FRIEND_SEND_MAX = 50;

		public MARBLE_GLOBAL_INFO[] m_stGlobalInfo = NewGlobalInfo();
		/// <summary>The rank last shown for each mode, to tell a change.</summary>
		public long[] m_SaveRank = new long[(int)EnumList.GAMEMODE_TYPE.MAX + 1];
		public MARBLE_SCORELIST m_stTotalUserList = new MARBLE_SCORELIST();
		public MARBLE_SCORELIST m_stFriendUserList = new MARBLE_SCORELIST();

		private List<string> m_listFriendID = new List<string>();
		private int m_nSendIndex = 0;

		private static MARBLE_GLOBAL_INFO[] NewGlobalInfo()
		{
			MARBLE_GLOBAL_INFO[] info = new MARBLE_GLOBAL_INFO[(int)EnumList.GAMEMODE_TYPE.MAX + 1];
			for (int i = 0; i < info.Length; i++)
			{
				info[i] = new MARBLE_GLOBAL_INFO();
			}
			return info;
		}

		/// <summary>
		/// Starts the friends' ranking over from the league friends already received (the player
		/// is among them), with no request; the friend ids still to ask for are forgotten.
		/// </summary>
		public void Init_FriendRankList()
		{
			m_stFriendUserList.stScorelist.Clear();
			m_listFriendID.Clear();
			m_nSendIndex = 0;

			foreach (Net_Data.stLEAGUE_FRIEND_LIST friend in Net_Data.GetInstance().m_stLeagueInfo.stLeagueFriendList)
			{
				MARBLE_SCOREUSER_DATA user = new MARBLE_SCOREUSER_DATA();
				user.channelUserId = friend.sKakaoid;
				user.nickName = friend.strName;
				user.profileUrl = friend.strURL;
				user.score = friend.nScore;
				m_stFriendUserList.stScorelist.Add(user);
			}
		}

		/// <summary>
		/// Gathers the ids to ask the friends' ranking for: the player and every friend of the
		/// social account or the game, each once. Ids already gathered stay, so the requests go on
		/// where they were.
		/// </summary>
		public void Get_FriendList()
		{
			AddFriendID(Net_Data.GetInstance().m_nLoginData.sns_idx);
			Net_FriendManagement pFriend = Net_FriendManagement.GetInstance();
			foreach (Net_FriendManagement.ST_FRIEND_DATA friend in pFriend.m_listKakaoFriendData)
			{
				AddFriendID(friend.strKakaoID);
			}
			foreach (Net_FriendManagement.ST_FRIEND_DATA friend in pFriend.m_listGameFriendData)
			{
				AddFriendID(friend.strKakaoID);
			}
		}

		private void AddFriendID(string strID)
		{
			if (!string.IsNullOrEmpty(strID) && !m_listFriendID.Contains(strID))
			{
				m_listFriendID.Add(strID);
			}
		}

		/// <summary>The next ids to send, at most FRIEND_SEND_MAX; they count as sent.</summary>
		public List<string> Get_FriendRankList()
		{
			int nCount = Math.Min(FRIEND_SEND_MAX, m_listFriendID.Count - m_nSendIndex);
			List<string> listSend = m_listFriendID.GetRange(m_nSendIndex, nCount);
			m_nSendIndex += nCount;
			return listSend;
		}

		/// <summary>True while friend ids are left to send.</summary>
		public bool Check_SendFriendList()
		{
			return m_nSendIndex < m_listFriendID.Count;
		}

		/// <summary>Orders the friends' ranking by score, highest first, and numbers it from 1.</summary>
		public void Set_FriendDataRank()
		{
			List<MARBLE_SCOREUSER_DATA> list = m_stFriendUserList.stScorelist;
			// OrderByDescending keeps equal scores in the order they came in.
			List<MARBLE_SCOREUSER_DATA> sorted = list.OrderByDescending(x => x.score).ToList();
			list.Clear();
			list.AddRange(sorted);
			for (int i = 0; i < list.Count; i++)
			{
				list[i].rankindex = i + 1;
			}
		}

		/// <summary>Where the player is in the friends' ranking, or -1.</summary>
		public int Find_IndexOfList()
		{
			string strMyID = Net_Data.GetInstance().m_nLoginData.sns_idx;
			return m_stFriendUserList.stScorelist.FindIndex(x => x.channelUserId == strMyID);
		}

		/// <summary>Adds a friend's score from a ranking reply, or updates the friend already listed.</summary>
		public void SetFriendScore(MARBLE_SCOREUSER_DATA user)
		{
			int nIndex = m_stFriendUserList.stScorelist.FindIndex(x => x.channelUserId == user.channelUserId);
			if (nIndex < 0)
			{
				m_stFriendUserList.stScorelist.Add(user);
			}
			else
			{
				m_stFriendUserList.stScorelist[nIndex] = user;
			}
		}
	}
}
