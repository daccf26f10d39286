/*
 * Holds the player's club state in plain fields: flags and counters behind properties, the current
 * club (created lazily), static club-creation settings, and lists of sign-ups, donations, owned
 * emblems, records and members. The list getters return the live list instances, so every holder
 * sees the same contents and any change made through them. m_stUserInfo stores struct values, so
 * an edit has to be copied out, changed and written back by index, as ClubMemoEditorPopup.onOK
 * does with Select.
 */
using UnityEngine;
using System.Collections.Generic;
using Data_Base;
using Util;
using Network_Web;

public class ClubManager 
{
	public struct ST_USER_INFO
	{
		public int serial_Index;
		public int nDB_Index;
		public int nTeamIndex;
		public int nGrade;
		public int nContribution;
		public int nTempContribution;
		public int nUserGrade;
		public int nHonorGrade;
		public int fLastTime;
		public int nMemoActiveGrade;
		public string strURL;
		public string strNickName;
		public string strMemoe;
		public string strTempMemoe;
		public bool bAttend;
		public bool bMyTeam;
		
		/// <summary>
		/// Clear resets every integer field to -1, every string to empty and both flags to false.
		/// </summary>
		public void Clear()
		{
			serial_Index = -1;
			nDB_Index = -1;
			nTeamIndex = -1;
			nTempContribution = -1;
			nGrade = -1;
			nContribution = -1;
			nUserGrade = -1;
			nHonorGrade = -1;
			fLastTime = -1;
			nMemoActiveGrade = -1;
			strURL = string.Empty;
			strNickName = string.Empty;
			strMemoe = string.Empty;
			strTempMemoe = string.Empty;
			bAttend = false;
			bMyTeam = false;
		}
	};

	public class SIGNUP_INFO
	{
		public int userIndex;
		public string nickName;
		public int teamIndex;
		public string picUrl;
		public int remainTime;
	};
	
	public class CLUB_DONATION_INFO
	{
		public int index;
		public int type;
		public int itemtype;
		public int todayDonationCount;
		public int todatMaxDonationCount;
		public int totalDonationItemCount;
		public int remainTime;
	};
	
	public class CLUB_RECORD_INFO
	{
		public int recordUserIndex;
		public string userNickName;
		public int recordType;		// 타입 ( 승진신청, 강퇴, 탈퇴, 가입신청, 승진)
		public int userGrade;
		public int inClubGrade;		// 대상 회원 등급
		public string picUrl;
		public string recordData1;
		public string recordData2;
		public int eventTime;	// 대상 지난시간
	};

	/// <summary>
	/// This stays null until SetStaticClubData runs, and StaticData returns null before then.
	/// </summary>
	private ClubStaticData clubStaticData;

	//클럽 정보
	private ClubData myClubData;
	private bool isJoinClub;
	private bool isClubBoss;
	private bool isVistToday;
	private int myClubGrade;
	private int myClubExp;
	private int myClubGradeType;
	private int clubVisitCount;
	private int clubvisitPresent;
	/// <summary>
	/// ClubMemoEditorPopup.onOK uses this value as the index into m_stUserInfo, so it must lie
	/// within that list's range.
	/// </summary>
	private int nSelect;
	private string clubNotice;
	
	
	//사인업
	private List<SIGNUP_INFO> masterSignUpList = new List<SIGNUP_INFO>();
	private List<CLUB_DONATION_INFO> donationList = new List<CLUB_DONATION_INFO>();
	private List<int> clubEmblemList = new List<int>();
	private List<CLUB_RECORD_INFO> recordList = new List<CLUB_RECORD_INFO>();

	/// <summary>
	/// The elements are structs, so changing a copy taken from the indexer does not change the list
	/// until it is assigned back.
	/// </summary>
	public List<ST_USER_INFO> m_stUserInfo = new List<ST_USER_INFO>();


	//GETTER SETTER
	public bool ClubBoss
	{
		get{return isClubBoss;}
		set{isClubBoss=value;}
	}
	
	public bool JoinClub
	{
		get{return isJoinClub;}
		set{isJoinClub=value;}
	}
	
	public bool VisitToday
	{
		get{return isVistToday;}
		set{isVistToday=value;}
	}
	
	public int MyGrade
	{
		get{return myClubGrade;}
		set{myClubGrade=value;}
	}
	
	/// <summary>
	/// This property reads and writes myClubGradeType.
	/// </summary>
	public int MyContribution
	{
		get{return myClubGradeType;}
		set{myClubGradeType=value;}
	}
	
	public int MyExp
	{
		get{return myClubExp;}
		set{myClubExp=value;}
	}

	public int VisitCount
	{
		get{return clubVisitCount;}
		set{clubVisitCount=value;}
	}
	
	public int VisitPresent
	{
		get{return clubvisitPresent;}
		set{clubvisitPresent=value;}
	}

	public ClubStaticData StaticData
	{
		get{return clubStaticData;}
	}

	public int Select
	{
		get{return nSelect;}
		set{nSelect = value;}
	}



	//MGR 함수 ==============================
	public ClubInfo getMyClub()
	{
		// The club is created on first use, so myClubData is never null when getClubInfo is
		// called.
		if (myClubData == null) 
		{
			myClubData = new ClubData();
		}

		return myClubData.getClubInfo();
	}

	public void SetStaticClubData(int userGrade,int moneyType,int moneyAmount)
	{
		// Each call replaces the whole object and does not change the previous one.
		clubStaticData = new ClubStaticData ();
		clubStaticData.makeClubUserGrade = userGrade;
		clubStaticData.makeClubMoneyType = moneyType;
		clubStaticData.makeClubMoneyAmount = moneyAmount;
	}

	public List<SIGNUP_INFO> getSignUpList()
	{
		// This returns the stored list itself, not a copy.
		return masterSignUpList;
	}

	public List<CLUB_DONATION_INFO> getDonationList()
	{
		return donationList;
	}

	public List<int> getClubEmblemHaveList()
	{
		return clubEmblemList;
	}

	public List<CLUB_RECORD_INFO> getRecordList()
	{
		return recordList;
	}
}
