/*
 * Builds one invite list from Kakao and game friends, and keeps a stored list of invite times.
 * InitIndexList fills m_IndexList with positions in Net_FriendManagement's two friend lists,
 * keeping only invite-flagged friends and dropping game friends whose Kakao ID is already in the
 * Kakao list. The getters map a list position back to its source entry. Invite records live in
 * m_InviteDataList and are written to PlayerPrefs as one comma-separated string after each add or
 * delete.
 */
using UnityEngine;
using System.Collections.Generic; // 리스트
using System;
using Network_Web;
using Util;

public class ModeFriendListManager
{
	private static ModeFriendListManager m_pInstance = null;
	public static ModeFriendListManager GetInstance()
	{

		if (m_pInstance == null)
		{
			m_pInstance = new ModeFriendListManager();
		}
		return m_pInstance;
	}

    public enum eFRIEND_ { KAKAO = 0, GAME = 1 };

	/// <summary>
	/// A position in one of the two source lists: eType chooses the Kakao or game friend list and
	/// nIndex the element, so the merged list copies no friend data.
	/// </summary>
	private struct ST_INDEXDATA
	{
		public eFRIEND_ eType;
		public int nIndex;
	}

	List<ST_INDEXDATA> m_IndexList = new List<ST_INDEXDATA>();

	/// <summary>
	/// -1 means no friend chosen; SetUserSeqForIndex fills it from the entry's nUserIndex and
	/// InitUserSeq clears it.
	/// </summary>
	int m_nInviteUserSeq = -1;

	int m_nSelectIndex = -1;		// 현재 선택된 Index값

	public void InitUserSeq()
	{
		m_nInviteUserSeq = -1;
	}
	public void InitSelectIndex()
	{
		m_nSelectIndex = -1;
	}


	public int GetFriendCount()
	{
		return m_IndexList.Count;
	}

	/// <summary>
	/// The position must be non-negative; one at or past Count gives an empty ST_FRIEND_DATA.
	/// Entries hold raw indexes into Net_FriendManagement's lists, so InitIndexList must run again
	/// after those lists change.
	/// </summary>
	public Net_FriendManagement.ST_FRIEND_DATA GetFriendData(int nListIndex)
	{
		if (nListIndex < m_IndexList.Count)
		{
			eFRIEND_ eType = m_IndexList[nListIndex].eType;

			if (eType == eFRIEND_.KAKAO)
			{
				return (Net_FriendManagement.GetInstance().m_listKakaoFriendData[m_IndexList[nListIndex].nIndex]);
			}
			else
			{
				return (Net_FriendManagement.GetInstance().m_listGameFriendData[m_IndexList[nListIndex].nIndex]);

			}
		}

		return new Net_FriendManagement.ST_FRIEND_DATA();

	}

	/// <summary>
	/// An out-of-range position also yields KAKAO, which cannot be told from a real Kakao entry
	/// without checking GetFriendCount.
	/// </summary>
	public eFRIEND_ GetSocialType(int nListIndex)
	{
		if (nListIndex < m_IndexList.Count)
		{
			return (m_IndexList[nListIndex].eType);
		}
		return eFRIEND_.KAKAO;
	}

	/// <summary>
	/// An out-of-range position leaves the previous user seq in place; SetUserSelectIndex below
	/// behaves the same way.
	/// </summary>
	public void SetUserSeqForIndex(int nListIndex)
	{
		if (nListIndex < m_IndexList.Count)
		{
			if (m_IndexList[nListIndex].eType == eFRIEND_.KAKAO)
			{
				m_nInviteUserSeq = Net_FriendManagement.GetInstance().m_listKakaoFriendData[m_IndexList[nListIndex].nIndex].nUserIndex;
			}
			else
			{
				m_nInviteUserSeq = Net_FriendManagement.GetInstance().m_listGameFriendData[m_IndexList[nListIndex].nIndex].nUserIndex;
			}
		}
	}

	public int GetUserSeq()
	{
		return m_nInviteUserSeq;
	}

	public void SetUserSelectIndex(int nListIndex)
	{
		if (nListIndex < m_IndexList.Count)
		{
			m_nSelectIndex = nListIndex;
		}
	}
	public int GetUserSelectIndex()
	{
		return m_nSelectIndex;
	}


	public string GetUserNickName(int nListIndex)
	{
		if (nListIndex < m_IndexList.Count)
		{
			eFRIEND_ eType = m_IndexList[nListIndex].eType;

			if (eType == eFRIEND_.KAKAO)
			{
				return (Net_FriendManagement.GetInstance().m_listKakaoFriendData[m_IndexList[nListIndex].nIndex].strUserName);
			}
			else
			{
				return (Net_FriendManagement.GetInstance().m_listGameFriendData[m_IndexList[nListIndex].nIndex].strUserName);
			}
		}
		return string.Empty;
	}

	public bool GetUserIsConnect(int nListIndex)
	{
		if (nListIndex < m_IndexList.Count)
		{
			eFRIEND_ eType = m_IndexList[nListIndex].eType;

			if (eType == eFRIEND_.KAKAO)
			{
				return (Net_FriendManagement.GetInstance().m_listKakaoFriendData[m_IndexList[nListIndex].nIndex].stPvpInfo.bLogin);
			}
			else
			{
				return (Net_FriendManagement.GetInstance().m_listGameFriendData[m_IndexList[nListIndex].nIndex].stPvpInfo.bLogin);
			}
		}
		return false;
	}

	public string GetUserKakaoID(int nListIndex)
	{
		if (nListIndex < m_IndexList.Count)
		{
			eFRIEND_ eType = m_IndexList[nListIndex].eType;

			if (eType == eFRIEND_.KAKAO)
			{
				return (Net_FriendManagement.GetInstance().m_listKakaoFriendData[m_IndexList[nListIndex].nIndex].strKakaoID);
			}
			else
			{
				return (Net_FriendManagement.GetInstance().m_listGameFriendData[m_IndexList[nListIndex].nIndex].strKakaoID);
			}
		}
		return string.Empty;
	}


	/// <summary>
	/// Clearing first makes repeated calls rebuild rather than append. The four passes set the
	/// order: with Kakao friends A online and B offline and game friend C online, the list is A, C,
	/// B.
	/// </summary>
	public void InitIndexList()
	{
		m_IndexList.Clear();

		KaKaoFriendListData_Setting(true);
		GameFriendListData_Setting(true);

		KaKaoFriendListData_Setting(false);
		GameFriendListData_Setting(false);
	}

	void KaKaoFriendListData_Setting(bool bLogin)
	{
        // With the "tw" locale the Kakao list is skipped, and GameKakaoFriend_OverlapCheck returns
        // false, so every invite-flagged game friend is kept.
        if (Game_Setting.Get_Local() == "tw")
		{ // 대만은 카카오로그인이 없으니 그냥 통과 
			return;
		}

		for (int i = 0; i < Net_FriendManagement.GetInstance().m_listKakaoFriendData.Count; i++)
		{
			if (Net_FriendManagement.GetInstance().m_listKakaoFriendData[i].stPvpInfo.bLogin == bLogin)
			{
				if (Net_FriendManagement.GetInstance().m_listKakaoFriendData[i].stPvpInfo.bInviteFlag)
				{
					ST_INDEXDATA stData = new ST_INDEXDATA();

					stData.eType = eFRIEND_.KAKAO;
					stData.nIndex = i;

					m_IndexList.Add(stData);

				}
			}
		}
	}

	void GameFriendListData_Setting(bool bLogin)
	{
		for (int i = 0; i < Net_FriendManagement.GetInstance().m_listGameFriendData.Count; i++)
		{
			// The duplicate check runs against the whole Kakao list, whatever its login or invite
			// flags, so a game friend whose Kakao ID matches any Kakao entry is never listed from
			// the game side.
			if (GameKakaoFriend_OverlapCheck(Net_FriendManagement.GetInstance().m_listGameFriendData[i].strKakaoID) == false)
			{
				if (Net_FriendManagement.GetInstance().m_listGameFriendData[i].stPvpInfo.bLogin == bLogin)
				{

					if (Net_FriendManagement.GetInstance().m_listGameFriendData[i].stPvpInfo.bInviteFlag)
					{
						ST_INDEXDATA stData = new ST_INDEXDATA();

						stData.eType = eFRIEND_.GAME;
						stData.nIndex = i;
						m_IndexList.Add(stData);

					}
				}
			}
		}
	}

	bool GameKakaoFriend_OverlapCheck(string strKakaoID)
	{
        if (Game_Setting.Get_Local() == "tw")
		{		// 대만은 카카오로그인이 없으니 그냥 통과 
			return false;
		}

		for (int i = 0; i < Net_FriendManagement.GetInstance().m_listKakaoFriendData.Count; i++)
		{
			if (Net_FriendManagement.GetInstance().m_listKakaoFriendData[i].strKakaoID == strKakaoID)
			{
				return true;
			}
		}
		return false;
	}


	const string InviteData_Key = "PvPInviteDate";

	public class ST_INVITEDATA
	{
		public int nInivteSeq;
		public int nMonth;
		public int nDay;
		public int nHour;
		public int nMinute;
		public int nSecond;
	}
	List<ST_INVITEDATA> m_InviteDataList = new List<ST_INVITEDATA>();

	/// <summary>
	/// Writes each record as six comma-terminated numbers: seq 12 on month 3, day 5 at 14:07:30
	/// becomes "12,3,5,14,7,30,". An empty list stores an empty string.
	/// </summary>
	void Save_PvPInviteData()
	{
		string strData = string.Empty;

		for (int i = 0; i < m_InviteDataList.Count; i++)
		{
       
			strData += (m_InviteDataList[i].nInivteSeq.ToString() + ',');
			strData += (m_InviteDataList[i].nMonth.ToString() + ',');
			strData += (m_InviteDataList[i].nDay.ToString() + ',');
			strData += (m_InviteDataList[i].nHour.ToString() + ',');
			strData += (m_InviteDataList[i].nMinute.ToString() + ',');
			strData += (m_InviteDataList[i].nSecond.ToString() + ',');
		}

		PlayerPrefs.SetString(InviteData_Key, strData);
	}

	public void Load_PvPInviteData()
	{
		m_InviteDataList.Clear();

        if (PlayerPrefs.HasKey(InviteData_Key))
		{
			string[] strTok = PlayerPrefs.GetString(InviteData_Key).Split(',');

			// The trailing comma leaves one extra empty token that integer division drops: two
			// records give 13 tokens and 13 / 6 = 2. An empty stored string splits into one token,
			// 1 / 6 = 0, so nothing loads. bSave is false, so loading does not rewrite the
			// preferences.
			for (int i = 0; i < strTok.Length / 6; i++)		// 6개의 토큰으로 구분한다.
			{
				ST_INVITEDATA stData = new ST_INVITEDATA();

				stData.nInivteSeq = System.Convert.ToInt32(strTok[(i * 6) + 0]);
				stData.nMonth = System.Convert.ToInt32(strTok[(i * 6) + 1]);
				stData.nDay = System.Convert.ToInt32(strTok[(i * 6) + 2]);
				stData.nHour = System.Convert.ToInt32(strTok[(i * 6) + 3]);
				stData.nMinute = System.Convert.ToInt32(strTok[(i * 6) + 4]);
				stData.nSecond = System.Convert.ToInt32(strTok[(i * 6) + 5]);
				Add_PvPIviteData(stData,false);
			}
		}
	}

	/// <summary>
	/// Copies the fields into a new object, so later changes to the caller's instance do not reach
	/// the list; by default the whole list is saved after each add.
	/// </summary>
	public void Add_PvPIviteData(ST_INVITEDATA Data,bool bSave = true)
	{
		ST_INVITEDATA stData = new ST_INVITEDATA();

		stData.nInivteSeq = Data.nInivteSeq;
		stData.nMonth = Data.nMonth;
		stData.nDay = Data.nDay;
		stData.nHour = Data.nHour;
		stData.nMinute = Data.nMinute;
		stData.nSecond = Data.nSecond;

		m_InviteDataList.Add(stData);

		if(bSave)
			Save_PvPInviteData();
	}

	public void Del_PvPInviteData(int nInviteSeq)
	{
		for (int i = 0; i < m_InviteDataList.Count; i++)
		{
			if (m_InviteDataList[i].nInivteSeq == nInviteSeq)
			{
				m_InviteDataList.RemoveAt(i);
			}
		}

		// The list is saved even when no record matched.
		Save_PvPInviteData();
	}

	/// <summary>
	/// Returns the list's own object for the first matching seq, or null; changes made to it are
	/// written out only by the next add or delete.
	/// </summary>
	public ST_INVITEDATA GetTimeInviteData(int nInviteSeq)
	{
		for (int i = 0; i < m_InviteDataList.Count; i++)
		{
			if (m_InviteDataList[i].nInivteSeq == nInviteSeq)
			{
				return m_InviteDataList[i];
			}
		}
		return null;
	}
}
