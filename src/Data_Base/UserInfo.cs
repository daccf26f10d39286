/*
 * UserInfo is a lazily created singleton that holds the player's profile, currency balances, item
 * inventories, attendance data, ranking summary, UI concept flags and monthly event state. Item
 * lookups search the fixed equip and use slot arrays by serial, by slot position or by item index.
 * Insert and set methods change those arrays and then run a compaction pass, which packs slots
 * with a positive nCount to the front and recounts how many are occupied. Currency setters store
 * the new balance, zero the matching pending "virtual use" amount and report to AchieveManager.
 * DB_Add_UserInfo_VirtualUse reserves spending against the balance minus whatever is already
 * reserved.
 */
using System.Collections.Generic;
using UnityEngine;

using Network_Web;


namespace Data_Base
{
	/*	유저 정보	*/	
	public class UserInfo
	{

/// <summary>
/// Per-player record stored in m_stUserInfo. The three ST_ITEM arrays are sized by the singleton's
/// slot maximums, and the nCnt_ fields give how many leading slots are occupied after compaction.
/// </summary>
public struct ST_USERINFO
{
	public int nUserSeq;
	public int nUserDBNum_Social;
	public int nUserDBNum;
	public string strNickName;
	public string strBufNickName;
	public int nTeamIdx;
	public int nTeamIndex;
	public int nBuffTeamIdx;
	
	public long nGuny;
	public long nCash;
	public int nSocialPoint;
	public int nVipPoint;
	public int nVirtualUseGuny;
	public int nVirtualUseMagu;
	public int nVirtualUseSocial;
	public int nSocialSlot;
	public int nBatSlot;	
	public int nEquipSlot;	
	public int nSlot;
	public int nLevel;	
	public string strGrade;
	public int nExp;
	public int nCurExpMax;
	public int nNextExp;
	public int nBufNextExp;
	
	public int nHonorLevel;	
	public string strHonorGrade;
	public int nHonorExp;
	public int nHonorCurExpMax;
	public int nHonorNextExp;
	public int nHonorBufNextExp;
	
	
	public int nUsedEquipItemSlotIndex;
	public long nUsedEquipItemSerialIndex;
	public int nUseEquipItemIndex;		
	public int nCnt_EquipItemSlot;	
	public int nCnt_UseItemSlot;
	
	public ST_ITEM[] stEquipItem;
	public ST_ITEM[] stUseItem;
	public ST_ITEM[] stMixItem;

	public ST_VIP_DATA stUseVip;	

	//출석
	public ST_ATTEND_DATA stUseAttendData;	//사용자 정보
	public int nAttendType;

	public int nVip_Grade;
	
	public int nRewardCurrent;

	public int nRecvReviewReward;
	public int nRecvTutorialReward;

	public int nWithdrawState;

	public int nInviteTotal;
	public int nInviteValid;

	public bool bMessageBlock;

	public int nServerWeek;
	public int nLastServerWeek;
	public int nCheerType;

	public int nSingleCount;
	public int nBattleCount;
	public int nHomerunCount;

	public int nChallengeCount;
	public int nSingleWin;

	public int nForYouIdx;

	public int nCardItemType;	//카드 팩에 있는 카드 타입

	/// <summary>
	/// Resets the record to its "no user" values. Several fields keep their previous contents,
	/// including nUserDBNum, nUserDBNum_Social, nSocialSlot, nBatSlot, nBufNextExp,
	/// nHonorBufNextExp, stUseVip, stUseAttendData and nVip_Grade.
	/// </summary>
	public void Clear()
	{
		nCardItemType = -1;
		nUserSeq						= -1;
		strNickName						= string.Empty;
		strBufNickName					= string.Empty;
		nTeamIdx						= -1;
		nTeamIndex						= -1;
		nBuffTeamIdx					= -1;
		nGuny							= 0;
		nCash							= 0;
		nSocialPoint					= 0;
		nVipPoint						= 0;
		nVirtualUseGuny					= 0;
		nVirtualUseMagu					= 0;
		nVirtualUseSocial				= 0;
		nSlot							= 0;
		nLevel							= 0;
		strGrade						= string.Empty;
		nExp							= 0;
		nCurExpMax						= 0;
		nNextExp						= 0;
		
		nHonorLevel						= 0;
		strHonorGrade					= string.Empty;
		nHonorExp						= 0;
		nHonorCurExpMax					= 0;
		nHonorNextExp					= 0;
		
		nUsedEquipItemSlotIndex			= -1;
		nUsedEquipItemSerialIndex		= 0;
		nUseEquipItemIndex				= -1;
		nCnt_EquipItemSlot				= 0;
		nCnt_UseItemSlot				= 0;

		nAttendType						= 0;
		
		// Each array is replaced with a new one of default structs whose nCount is 0, so the
		// compaction passes treat every slot as empty. The sizes come from the singleton's fields,
		// so GetInstance must be callable here.
		stEquipItem = new ST_ITEM[UserInfo.GetInstance().EQUIP_ITEM_SLOT_MAX];
		stUseItem = new ST_ITEM[UserInfo.GetInstance().USE_ITEM_SLOT_MAX];
		stMixItem = new ST_ITEM[UserInfo.GetInstance().MIX_ITEM_SLOT_MAX];
		
		nRewardCurrent = 0;
		
		// Unlike the other reward fields, this one is reset to 30 rather than 0.
		nRecvReviewReward = 30;
		nRecvTutorialReward = 0;
		
		nWithdrawState = 0;
		
		nInviteTotal = 0;
		nInviteValid = 0;
		
		bMessageBlock = false;
		
		nServerWeek = 0;
		nLastServerWeek = 0;
		nCheerType = 0;
		
		nSingleCount			= 0;
		nBattleCount			= 0;
		nHomerunCount			= 0;
		
		nChallengeCount			= 0;
		nSingleWin				= 0;

		nEquipSlot				=0;
		
		nForYouIdx				=0;
	}
}

/// <summary>
/// Holds UI feature switches that are each 0 or 1, as the inline comments describe. Clear sets all
/// ten back to 0.
/// </summary>
public struct ST_UICONCEPT
{
	public int os;                 	// 0=기존 1=iOS7.0
	public int weather;            	// 0=맑음   1=눈
	public int ui;                  // 0=기존 1=신기능 리뉴얼
	public int effect;              // 0=기존 1=신기능 리뉴얼
	public int uniform;            	// 0=기존 1=유니폼 배경
	public int show_team;           // 0=기존 1=팀뱃지
	public int new_equip;         	// 0=기존 1=장비뽑기 리뉴얼
	public int new_achieve;         // 0=기존 1=미션      	
	public int new_equip2;        	// 0=기존 1=장비뽑기 리뉴얼2  
	public int new_return_user;		// 0=기존 1=휴면이벤트  

	public void Clear()
	{
		os 					= 0;
		weather 			= 0;
		ui 					= 0;
		effect 				= 0;
		uniform 			= 0;
		show_team 			= 0;
		new_equip 			= 0;
		new_achieve 		= 0;
		new_equip2       	= 0;
		new_return_user  	= 0;
	}
}

/// <summary>
/// Element type of the three m_st*EquipHaveList_new lists. Clear marks serial, index and the gear
/// fields as -1 (unset) and sets the level to 0.
/// </summary>
public struct ST_EQUIP_HAVE_LIST
{
	public long nSerial;                   // 시리얼 
	public int nIndex;                   // 인덱스
	public int nLevel;
	public int nGearType;
	public int nGearPart;
	public int nGearGrade;
	public int nGearTeam;
	
	public void Clear()
	{
		nSerial				= -1;
		nIndex				= -1;
		nLevel				= 0;
		nGearType			= -1;
		nGearPart			= -1;
		nGearGrade			= -1;
		nGearTeam			= -1;
	}
}

//출석
public struct ST_ATTEND_DATA
{
	public bool bCheck;		//출첵  

	public int nSDayCount;
	public int[] nSDayReward_idx;
	public int[] nSDayReward_count;
	public int[] nSDayReward_type;	
	public int nCDayCount;
	public int[] nCDayReward_idx;
	public int[] nCDayReward_count;
	public int[] nCDayReward_type;
	public int nSelect;
		
	public int nTotalCount;
	public int nRetryCount;
	public string[,] strRetryName;
	public int[,] nRetry_idx;
	public int[,] nRetry_count;
	public int[,] nRetry_type;
	public bool bNoneSelect;
	
	public int nRetry_price;
	public int nRetry_priceType;
	public int[] nChoice_idx;
	
	public int nKey;	
	public int nKey2;
	
	/// <summary>
	/// Reallocates every array on each call and fills it with -1 as "unset". That gives 7 S-day
	/// reward slots, 4 C-day reward slots, a 3x7 retry grid and 3 choice entries. nRetryCount
	/// starts at 0, while the other counters start at -1.
	/// </summary>
	public void Clear()
	{
		bCheck = false;
		
		nSDayCount = -1;
		
		nSDayReward_idx		= new int[7];
		nSDayReward_count	= new int[7];
		nSDayReward_type	= new int[7];
		for(int i=0; i<nSDayReward_idx.Length; ++i)
		{			
			nSDayReward_idx[i]		= -1;
			nSDayReward_count[i]	= -1;
			nSDayReward_type[i]		= -1;
		}
		
		nCDayCount = -1;
		nCDayReward_idx		= new int[4];
		nCDayReward_count	= new int[4];
		nCDayReward_type	= new int[4];
		for(int i=0; i<nCDayReward_idx.Length; ++i)
		{			
			nCDayReward_idx[i]		= -1;
			nCDayReward_count[i]	= -1;
			nCDayReward_type[i]		= -1;
		}
		nSelect = -1;
		
		nTotalCount		= -1;
		nRetryCount		= 0;
		strRetryName	= new string[3,7];
		nRetry_idx		= new int[3,7];
		nRetry_count	= new int[3,7];
		nRetry_type		= new int[3,7];		
		
		nChoice_idx		= new int[3];

		// The bounds 3 and 7 must match the array sizes allocated just above, or this loop would
		// index past them.
		for(int i=0; i<3; ++i)
		{
			for(int j=0; j<7; ++j)
			{
				strRetryName[i,j] = string.Empty;
				nRetry_idx[i,j] = -1;
				nRetry_count[i,j] = -1;
				nRetry_type[i,j] = -1;
			}
			nChoice_idx[i] = -1;
		}
		nRetry_price = -1;
		nRetry_priceType = -1;
		
		nKey			= -1;
		nKey2			= -1;
		bNoneSelect     = false;
	}
}

/// <summary>
/// Float and int correction values used elsewhere; Clear zeroes all nine.
/// </summary>
public struct ST_CORRECTION{
public int MercenaryFail;
public float MercenaryFore;
public float MercenaryForeAdd;
public float StadiumUPFore;
public float StadiumUPForeAdd;
public float HREnchantUPFore;
public float HREnchantUPForeAdd;
public float BattleSkilUPFore;
public float BattleSkilUPForeAdd;

public void Clear(){

	MercenaryFail=0;
	MercenaryFore=0;
	MercenaryForeAdd=0;
	StadiumUPFore=0;
	StadiumUPForeAdd=0;
	HREnchantUPFore=0;
	HREnchantUPForeAdd=0;
	BattleSkilUPFore=0;
	BattleSkilUPForeAdd=0;
	
}
}

/// <summary>
/// Summary of one ranking board; Clear zeroes every field, including the next-goal target.
/// </summary>
public struct ST_SIMPLE_RANKING
{
	public int nTotal;
	public int nFrnd;
	public int nScore;
	
	public long nNextGoalKakaoID;
	public int nNextGoalScore;

	public void Clear()
	{
		nTotal				= 0;
		nFrnd				= 0;		
		nScore				= 0;
		nNextGoalKakaoID	= 0;
		nNextGoalScore		= 0;
	}
}

/// <summary>
/// Pairs the card battle and home-run rankings, and Clear resets both through
/// ST_SIMPLE_RANKING.Clear.
/// </summary>
public struct ST_SIMPLE_RANKING_LIST
{
	public ST_SIMPLE_RANKING stCardBattleRanking;
	public ST_SIMPLE_RANKING stHomerunRanking;

	public void Clear()
	{
		stCardBattleRanking.Clear();
		stHomerunRanking.Clear();
	}
}

		
		/// <summary>
		/// These slot maximums are instance fields rather than constants. ST_USERINFO.Clear sizes
		/// its arrays from them, and every search and compaction loop iterates up to them, so the
		/// arrays must be at least this long.
		/// </summary>
		public int EQUIP_ITEM_SLOT_MAX	= 10;
		public int USE_ITEM_SLOT_MAX	= 55;
		public int SCOUT_ITEM_SLOT_MAX  = 53;

		public int MIX_ITEM_SLOT_MAX	= 125;

		public ST_CORRECTION m_stCorrectionData;
		public ST_USERINFO m_stUserInfo;		
		public ST_SIMPLE_RANKING_LIST m_stSimpleRankingList;
		
		public ST_GIFT_INFO_LIST m_stGiftInfoList;
		
		public ST_POST_NOTICE_LIST []m_stNoticeInfoList;
		public ST_POST m_stMailInfoList;
		
		public ST_UICONCEPT m_stUiConcept;
		/// <summary>
		/// Three separate lists of owned equipment, each starting empty.
		/// </summary>
		public List<ST_EQUIP_HAVE_LIST> m_stTotalEquipHaveList_new = new List<ST_EQUIP_HAVE_LIST>();
		public List<ST_EQUIP_HAVE_LIST> m_stBatEquipHaveList_new = new List<ST_EQUIP_HAVE_LIST>();
		public List<ST_EQUIP_HAVE_LIST> m_stPitEquipHaveList_new = new List<ST_EQUIP_HAVE_LIST>();
		
		/// <summary>
		/// Both arrays start with 50 entries, fewer than USE_ITEM_SLOT_MAX (55). The first run of
		/// DB_Update_CardShop_CountUseItemSlot replaces them with 55-entry arrays.
		/// </summary>
		public int[] m_nUseItemIndexArr                          	= new int[50];
		public int[] m_nEtcItemIndexArr                          	= new int[50];
		public int m_nUseGiftCnt		= 0;
		public int m_nGoodsEtcItemCnt 	= 0;	
		public int m_nGoodsRealUseItemCnt	= 0;	
		public string m_strTempUserName = string.Empty;

		public int m_nMonthEventState	= 0;	// 0=해당하는 이벤트 없음 1=이벤트 만족함 2=이벤트 참여 완료(보상까지 획득) 3=구매만하면됨
		public int m_nMonthEventTime 	= 0;        // 월드컵 이벤트 시간 체크
		public int m_nMonthEventMaguball = -1; // 이벤트 참여후 충전한 마구볼 체크 , 초기값은 0 , 참여후 변경함, 충전없이 나갔을 경우를 대비해서

		#region 변수 접근 함수
		/// <summary>
		/// Returns the raw stored value, which starts at -1.
		/// </summary>
		public int GetMonthEventMaguball ()
		{
			return m_nMonthEventMaguball;
		}

		public int GetMonthEventTime ()
		{
			return m_nMonthEventTime;
		}
		
		// 월드컵 이벤트 중일 경우
		public bool IsMonthEvent()
		{
			// Returns true only when the state is nonzero and the time is not negative. For
			// example, state 3 with time 0 gives true, and state 1 with time -1 gives false.
			if(m_nMonthEventState == 0)
			{
				return false;
			}
			
			
			if(m_nMonthEventTime < 0)
			{
				// 이벤트 종료 
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// True only for state 3; it does not look at m_nMonthEventTime.
		/// </summary>
		public bool IsMonthEventNotPurchased()
		{
			if(m_nMonthEventState == 3)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// True only for state 2, regardless of the event time.
		/// </summary>
		public bool IsMonthEventGetReward()
		{
			if(m_nMonthEventState == 2)
			{
				return true;
			}
			
			return false;
		}
		
		
		
		#endregion




		static UserInfo pInstance = null;

		/// <summary>
		/// Creates the instance on first call, which runs the field initializers for the slot sizes
		/// and lists. The creation is not guarded against concurrent first calls.
		/// </summary>
		public static UserInfo GetInstance()
		{
			if (pInstance == null)
			{
				pInstance = new UserInfo();
			}
			
			return pInstance;
		}

#region EquipItem_Func
		// 서버에서 동네장비 받아오면 초기화.
		public ST_ITEM DB_Get_UserInfo_EquipItem(EnumList.eSEARCH_TYPE nSearchType, long nValue)
		{
			// A cleared ST_ITEM is returned when nothing matches, so callers must check its
			// fields. Because ST_ITEM is a struct, the returned value is a copy, and changing it
			// does not change the inventory.
			ST_ITEM stEquipItem = new ST_ITEM();	
			stEquipItem.Clear();
			
			switch (nSearchType)
			{
			case EnumList.eSEARCH_TYPE.SERIAL :
				// SERIAL scans all EQUIP_ITEM_SLOT_MAX slots, not only the nCnt_EquipItemSlot
				// occupied ones.
				for(int i=0; i< EQUIP_ITEM_SLOT_MAX; i++)
				{
					if(m_stUserInfo.stEquipItem[i].nSerialIdx == nValue)
					{
						stEquipItem = m_stUserInfo.stEquipItem[i];
						return stEquipItem;
					}
				}
				break;
				
			case EnumList.eSEARCH_TYPE.SLOT:
				// SLOT treats nValue as a position in the compacted array. Positions at or beyond
				// the occupied count are empty after compaction, so they fall through to the
				// cleared result.
				if(nValue < m_stUserInfo.nCnt_EquipItemSlot)
				{
					stEquipItem = m_stUserInfo.stEquipItem[nValue];
					return stEquipItem;
				}
				break;
			case EnumList.eSEARCH_TYPE.INDEX:
				for(int i=0; i< EQUIP_ITEM_SLOT_MAX; i++)
				{
					// Requiring nSerialIdx > 0 skips empty slots whose nIdx still equals nValue,
					// such as default slots with nIdx 0.
					if(m_stUserInfo.stEquipItem[i].nIdx == nValue && m_stUserInfo.stEquipItem[i].nSerialIdx > 0)
					{
						stEquipItem = m_stUserInfo.stEquipItem[i];
						return stEquipItem;
					}
				}
				break;
			}	
			
			return stEquipItem;
		}
		
		/// <summary>
		/// Works the same way as the equip lookup, but over USE_ITEM_SLOT_MAX use slots and
		/// nCnt_UseItemSlot.
		/// </summary>
		public ST_ITEM DB_Get_UserInfo_UseItem(EnumList.eSEARCH_TYPE nSearchType, long nValue)
		{
			ST_ITEM stUseItem = new ST_ITEM();
			stUseItem.Clear();
			
			switch (nSearchType)
			{
			case EnumList.eSEARCH_TYPE.SERIAL :
				for(int i=0; i< USE_ITEM_SLOT_MAX; i++)
				{
					if(m_stUserInfo.stUseItem[i].nSerialIdx == nValue)
					{
						stUseItem = m_stUserInfo.stUseItem[i];
						return stUseItem;
					}
				}
				break;
				
			case EnumList.eSEARCH_TYPE.SLOT:
				if(nValue < m_stUserInfo.nCnt_UseItemSlot)
				{
					stUseItem = m_stUserInfo.stUseItem[nValue];
					return stUseItem;
				}
				break;
			case EnumList.eSEARCH_TYPE.INDEX:
				for(int i=0; i< USE_ITEM_SLOT_MAX; i++)
				{
					if(m_stUserInfo.stUseItem[i].nSerialIdx > 0 && m_stUserInfo.stUseItem[i].nIdx == nValue)
					{
						stUseItem = m_stUserInfo.stUseItem[i];
						return stUseItem;
					}
				}
				break;
			}			
			
			return stUseItem;
		}
		
		
		/// <summary>
		/// Returns the array position of the match, or -1. In SLOT mode, nValue itself is returned
		/// (cast to int) when it is below the occupied count.
		/// </summary>
		public int DB_Get_UserInfo_EquipItem_SlotIndex(EnumList.eSEARCH_TYPE nSearchType, long nValue)
		{
			int nRet = -1;		
			nRet = -1;
			
			switch (nSearchType)
			{
			case EnumList.eSEARCH_TYPE.SERIAL :
				for(int i=0; i< EQUIP_ITEM_SLOT_MAX; i++)
				{
					if(m_stUserInfo.stEquipItem[i].nSerialIdx == nValue)
					{
						nRet = i;
						return nRet;
					}
				}
				break;
				
			case EnumList.eSEARCH_TYPE.SLOT:			
				if(nValue < m_stUserInfo.nCnt_EquipItemSlot)
				{
					nRet = (int)nValue;
					return nRet;
				}
				break;
			case EnumList.eSEARCH_TYPE.INDEX:
				for(int i=0; i< EQUIP_ITEM_SLOT_MAX; i++)
				{
					if(m_stUserInfo.stEquipItem[i].nSerialIdx > 0 && m_stUserInfo.stEquipItem[i].nIdx == nValue)
					{
						nRet = i;
						return nRet;
					}
				}
				break;
			}			
			
			return -1;
		}
		
		/// <summary>
		/// Use-item counterpart of the equip slot-index search, with the same three modes and -1
		/// for no match.
		/// </summary>
		public int DB_Get_UserInfo_UseItem_SlotIndex(EnumList.eSEARCH_TYPE nSearchType, long nValue)
		{
			int nRet = -1;		
			nRet = -1;
			
			switch (nSearchType)
			{
			case EnumList.eSEARCH_TYPE.SERIAL :
				for(int i=0; i< USE_ITEM_SLOT_MAX; i++)
				{
					if(m_stUserInfo.stUseItem[i].nSerialIdx == nValue)
					{
						nRet = i;
						return nRet;
					}
				}
				break;
				
			case EnumList.eSEARCH_TYPE.SLOT:			
				if(nValue < m_stUserInfo.nCnt_UseItemSlot)
				{
					nRet = (int)nValue;
					return nRet;
				}
				break;
			case EnumList.eSEARCH_TYPE.INDEX:
				for(int i=0; i< USE_ITEM_SLOT_MAX; i++)
				{
					if(m_stUserInfo.stUseItem[i].nSerialIdx > 0 && m_stUserInfo.stUseItem[i].nIdx == nValue)
					{
						nRet = i;
						return nRet;
					}
				}
				break;
			}			
	
			return -1;
		}
		
		/// <summary>
		/// Returns the matching slot's nCount, or 0 when nothing matches. The search rules are the
		/// same as in DB_Get_UserInfo_EquipItem.
		/// </summary>
		public int DB_Count_UserInfo_EquipItem(EnumList.eSEARCH_TYPE nSearchType, long nValue)
		{
			int nRet = 0;
			nRet = 0;
			
			switch (nSearchType)
			{
			case EnumList.eSEARCH_TYPE.SERIAL :
				for(int i=0; i< EQUIP_ITEM_SLOT_MAX; i++)
				{
					if(m_stUserInfo.stEquipItem[i].nSerialIdx == nValue)
					{
						nRet = m_stUserInfo.stEquipItem[i].nCount;
						return nRet;
					}
				}
				break;
				
			case EnumList.eSEARCH_TYPE.SLOT:
				if(nValue < m_stUserInfo.nCnt_EquipItemSlot)
				{
					nRet = m_stUserInfo.stEquipItem[nValue].nCount;
					return nRet;
				}
				break;
			case EnumList.eSEARCH_TYPE.INDEX:
				for(int i=0; i< EQUIP_ITEM_SLOT_MAX; i++)
				{
					if(m_stUserInfo.stEquipItem[i].nIdx == nValue && m_stUserInfo.stEquipItem[i].nSerialIdx > 0)
					{
						nRet = m_stUserInfo.stEquipItem[i].nCount;
						return nRet;
					}
				}
				break;
			}			
			
			return 0;
		}
		
		/// <summary>
		/// Use-item counterpart of the equip count lookup; it returns 0 when no slot matches.
		/// </summary>
		public int DB_Count_UserInfo_UseItem(EnumList.eSEARCH_TYPE nSearchType, long nValue)
		{
			int nRet = 0;
			nRet = 0;
			
			switch (nSearchType)
			{
			case EnumList.eSEARCH_TYPE.SERIAL :
				for(int i=0; i< USE_ITEM_SLOT_MAX; i++)
				{
					if(m_stUserInfo.stUseItem[i].nSerialIdx == nValue)
					{
						nRet = m_stUserInfo.stUseItem[i].nCount;
						return nRet;
					}
				}
				break;
				
			case EnumList.eSEARCH_TYPE.SLOT:			
				if(nValue < m_stUserInfo.nCnt_UseItemSlot)
				{
					nRet = m_stUserInfo.stUseItem[nValue].nCount;
					return nRet;
				}
				break;
			case EnumList.eSEARCH_TYPE.INDEX:
				for(int i=0; i< USE_ITEM_SLOT_MAX; i++)
				{
					if(m_stUserInfo.stUseItem[i].nSerialIdx > 0 && m_stUserInfo.stUseItem[i].nIdx == nValue)
					{
						nRet = m_stUserInfo.stUseItem[i].nCount;
						return nRet;
					}
				}
				break;
			}			
			
			return 0;
		}
#endregion
#region EquipItem_God
		// 서버 동기화
		public void DB_Set_UserInfo_Guny(int nGuny)
		{
			// The difference is taken before the stored balance is overwritten. For example, going
			// from 500 to 800 gives 300, which is cast to int and reported as collected; a drop is
			// not reported.
			long lUpdate = nGuny - m_stUserInfo.nGuny;
			
			// 추가로 얻은 금액일때만 보낸다.
			if(nGuny > m_stUserInfo.nGuny)	
			{ 	
				AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.TRY_COLLECT_GUNNY,(int)lUpdate,0);
				// If the mission view is open, its achievement display is rebuilt after the
				// progress update.
				if(UIManager.ViewManager.GetInstance().m_eViewMode.Equals(UIManager.eMANU.MiSSION))
				{
					MissionPage.GetInstance().InitAchieve();
				}
			}
			
			// The new balance replaces the old one, and the pending reservation is cleared along
			// with it.
			m_stUserInfo.nGuny = nGuny;
			m_stUserInfo.nVirtualUseGuny = 0;
			
			// This reports the absolute balance, unlike the gain reported above.
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.GET_CURRENT_GUNNY,0,nGuny);

			// Switching to the mission view while it is already shown is used here to redraw it.
			if(UIManager.ViewManager.GetInstance().m_eViewMode.Equals(UIManager.eMANU.MiSSION))
			{
				UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.MiSSION);
			}
		}
				
		/// <summary>
		/// Overwrites the reservation outright instead of adding to it.
		/// </summary>
		public void DB_Set_UserInfo_VirtualUseGuny(int _nUseGuny)
		{
			m_stUserInfo.nVirtualUseGuny = _nUseGuny;
		}
		
		/// <summary>
		/// type 0 checks guny against nVirtualUseGuny, type 1 checks cash against nVirtualUseMagu,
		/// and any other value checks social points. For example, with guny 1000, 700 reserved and
		/// a price of 300, 1000 &lt; 1000 is false, so it returns true and the reservation becomes
		/// 1000; a price of 400 returns false. With bCheck set, it only tests and reserves nothing.
		/// </summary>
		public bool DB_Add_UserInfo_VirtualUse(int type, int _nUsePrice, bool bCheck = false)
		{
			if(type == 0)
			{
				if(m_stUserInfo.nGuny < m_stUserInfo.nVirtualUseGuny + _nUsePrice)
					return false;
				else
				{
					if(!bCheck)
						m_stUserInfo.nVirtualUseGuny += _nUsePrice;
					
					return true;
				}				
			}
			else if(type == 1)
			{
				if(m_stUserInfo.nCash < m_stUserInfo.nVirtualUseMagu + _nUsePrice)
					return false;
				else
				{
					if(!bCheck)
						m_stUserInfo.nVirtualUseMagu += _nUsePrice;
					
					return true;
				}
			}
			else
			{
				if(m_stUserInfo.nSocialPoint < m_stUserInfo.nVirtualUseSocial + _nUsePrice)
					return false;
				else
				{
					if(!bCheck)
						m_stUserInfo.nVirtualUseSocial += _nUsePrice;
					
					return true;
				}
			}
		}
		
		/// <summary>
		/// Drops all three pending reservations without touching the balances.
		/// </summary>
		public void ResetVirtualUseGuny()
		{
			m_stUserInfo.nVirtualUseGuny = 0;
			m_stUserInfo.nVirtualUseMagu = 0;
			m_stUserInfo.nVirtualUseSocial = 0;
		}
		
		/// <summary>
		/// As with guny, storing the new cash value clears its reservation, and the absolute amount
		/// is reported for the current-maguball achievement.
		/// </summary>
		public void DB_Set_UserInfo_Cash(int nCash)
		{
			m_stUserInfo.nCash = nCash;
			m_stUserInfo.nVirtualUseMagu = 0;
			
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.GET_CURRENT_MAGUBALL,0,nCash);
		}
		
		/// <summary>
		/// Stores the value in nVipPoint; there is no reservation or achievement update.
		/// </summary>
		public void DB_Set_UserInfo_CashPoint(int nCashPoint)
		{
			m_stUserInfo.nVipPoint = nCashPoint;
		}
		
		/// <summary>
		/// Stores social points, clears their reservation and reports the absolute amount.
		/// </summary>
		public void DB_Set_UserInfo_SocialPoint(int nPoint)
		{
			m_stUserInfo.nSocialPoint = nPoint;
			m_stUserInfo.nVirtualUseSocial = 0;
			
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.GET_CURRENT_FRIENDPOINT,0,nPoint);
		}
		
		public void DB_Set_UserInfo_Slot(int nSlot)
		{
			m_stUserInfo.nSlot = nSlot;
		}
		
		/// <summary>
		/// First reuses any slot with the same item index, whether occupied or empty, and
		/// overwrites its count and serial. Otherwise it fills the first slot whose count is 0. If
		/// all slots are full and none matches, nothing is stored. Each path that stores ends with
		/// a compaction.
		/// </summary>
		public void DB_Insert_EquipItem(long nSerialIdx, int nCnt, int nIdx)
		{		
			for(int i=0;i<EQUIP_ITEM_SLOT_MAX;i++)
			{
				if(m_stUserInfo.stEquipItem[i].nIdx == nIdx)
				{
					m_stUserInfo.stEquipItem[i].nCount = nCnt;
					m_stUserInfo.stEquipItem[i].nSerialIdx = nSerialIdx;
					DB_Update_CardShop_CountEquipItemSlot();		
					return;
				}
			}	
			for(int i=0;i<EQUIP_ITEM_SLOT_MAX;i++)
			{
				if(m_stUserInfo.stEquipItem[i].nCount == 0)
				{
					m_stUserInfo.stEquipItem[i].nIdx = nIdx;
					m_stUserInfo.stEquipItem[i].nCount = nCnt;
					m_stUserInfo.stEquipItem[i].nSerialIdx = nSerialIdx;
					DB_Update_CardShop_CountEquipItemSlot();	
					return;
				}
			}		
		}
		
		public void DB_Set_UserInfo_UseItem(long nSerialIdx, int nCount)
		{
			// Only the occupied prefix is scanned. A count of 0 removes the item by shifting later
			// slots left, clearing the last occupied slot and recompacting. Any other count simply
			// replaces nCount.
			for(int i=0;i<m_stUserInfo.nCnt_UseItemSlot;i++)
			{
				if(m_stUserInfo.stUseItem[i].nSerialIdx == nSerialIdx)
				{
					if(nCount == 0)
					{
						int nMaxLoop = m_stUserInfo.nCnt_UseItemSlot - 1;	
						for(int j=i; j<nMaxLoop; j++)
						{
							m_stUserInfo.stUseItem[j] = m_stUserInfo.stUseItem[j+1];
						}	
						m_stUserInfo.stUseItem[nMaxLoop].Clear();
						DB_Update_CardShop_CountUseItemSlot();
					}	
					else
					{
						m_stUserInfo.stUseItem[i].nCount = nCount;
					}
				}
			}	
		}
		
		public void DB_Set_UserInfo_EquipItem(long nSerialIdx, int nCount)
		{
			// Equip-slot counterpart of DB_Set_UserInfo_UseItem, with the same removal by left
			// shift on a zero count.
			for(int i=0;i<m_stUserInfo.nCnt_EquipItemSlot;i++)
			{
				if(m_stUserInfo.stEquipItem[i].nSerialIdx == nSerialIdx)
				{
					if(nCount == 0)
					{
						int nMaxLoop = m_stUserInfo.nCnt_EquipItemSlot - 1;	
						for(int j=i; j<nMaxLoop; j++)
						{
							m_stUserInfo.stEquipItem[j] = m_stUserInfo.stEquipItem[j+1];
						}	
						m_stUserInfo.stEquipItem[nMaxLoop].Clear();
						DB_Update_CardShop_CountEquipItemSlot();
					}	
					else
					{
						m_stUserInfo.stEquipItem[i].nCount = nCount;
					}
				}
			}	
		}
		
		public void DB_Update_CardShop_CountEquipItemSlot()
		{
			// Copies every slot out and clears the array, then writes back only the items with
			// nCount > 0, in their original order. For example, counts [3,0,2,0,...] become
			// [3,2,cleared,...] with nCnt_EquipItemSlot = 2.
			ST_ITEM[] stPushItem = new ST_ITEM[EQUIP_ITEM_SLOT_MAX];
			m_stUserInfo.nCnt_EquipItemSlot = 0;
			
			for(int i=0; i<EQUIP_ITEM_SLOT_MAX; i++)
			{
				stPushItem[i].Clear();
				
				stPushItem[i] = m_stUserInfo.stEquipItem[i];
				m_stUserInfo.stEquipItem[i].Clear();					
			}
			
			for(int i=0; i<EQUIP_ITEM_SLOT_MAX; i++)
			{
				if(stPushItem[i].nCount > 0)
				{
					m_stUserInfo.stEquipItem[m_stUserInfo.nCnt_EquipItemSlot] = stPushItem[i];
					m_stUserInfo.nCnt_EquipItemSlot++;
				}
			}
		}
		
		public void DB_Insert_UseItem(long nSerialIdx, int nCnt, int nIdx)
		{
			// When nCnt > 0, this sets one of three "new item" flags and stores it in PlayerPrefs.
			// Flag 1 is for item index 96, flag 0 for items the Utility checks class as card or
			// equipment items, and flag 2 for everything else.
			if(nIdx == 96)
			{
				if(nCnt > 0)
				{
					Network_Web.Net_Data.GetInstance().m_bNewIcon_HaveItem[1] = true;
					PlayerPrefs.SetInt("m_bNewIcon_HaveItem[1]",1);
				}
			}
			else
			{
				if(Util.Utility.GetInstance().DB_Use_CardItemCheck(nIdx, false) || Util.Utility.GetInstance().DB_Use_EquipItemCheck(nIdx, false))
				{
					if(nCnt > 0)
					{
						Network_Web.Net_Data.GetInstance().m_bNewIcon_HaveItem[0] = true;
						PlayerPrefs.SetInt("m_bNewIcon_HaveItem[0]",1);
					}	
				}
				else
				{
					if(nCnt > 0)
					{
						Network_Web.Net_Data.GetInstance().m_bNewIcon_HaveItem[2] = true;
						PlayerPrefs.SetInt("m_bNewIcon_HaveItem[2]",1);
					}	
				}
			}
			
			
			// An existing slot with the same index, occupied or not, is updated in place and the
			// method returns.
			for(int i=0;i<USE_ITEM_SLOT_MAX;i++)
			{
				if(m_stUserInfo.stUseItem[i].nIdx == nIdx)
				{
					m_stUserInfo.stUseItem[i].nCount = nCnt;
					m_stUserInfo.stUseItem[i].nSerialIdx = nSerialIdx;
					DB_Update_CardShop_CountUseItemSlot();		
					return;
				}
			}
			
			// 카드는 가장 위에 표시
			ST_ITEM[] stPushItem = new ST_ITEM[USE_ITEM_SLOT_MAX];
			// The snapshot lets every slot move down by one, which frees slot 0 for the new item.
			// Whatever was in the last slot is dropped, so if all slots were occupied, the last
			// item is lost.
			for(int i=0; i<USE_ITEM_SLOT_MAX; i++)
			{
				stPushItem[i] = m_stUserInfo.stUseItem[i];
			}
			
			for(int i=0; i<USE_ITEM_SLOT_MAX-1; i++)
			{
				m_stUserInfo.stUseItem[i+1] = stPushItem[i];
			}
			// The new item is placed first. The compaction that follows keeps it at position 0,
			// because it preserves order.
			m_stUserInfo.stUseItem[0].nIdx = nIdx;
			m_stUserInfo.stUseItem[0].nCount = nCnt;
			m_stUserInfo.stUseItem[0].nSerialIdx = nSerialIdx;
			DB_Update_CardShop_CountUseItemSlot();		
		}
		
		public void DB_Update_CardShop_CountUseItemSlot()
		{
			// Besides packing the use slots like the equip compaction does, this rebuilds two
			// position lists. Items with an nIdx listed below go to m_nEtcItemIndexArr, and all
			// others go to m_nUseItemIndexArr. Both lists hold compacted slot positions.
			ST_ITEM[] stPushItem = new ST_ITEM[USE_ITEM_SLOT_MAX];
			
			m_stUserInfo.nCnt_UseItemSlot = 0;
			m_nGoodsEtcItemCnt = 0;
			m_nGoodsRealUseItemCnt =0;
			
			// The two index arrays hold at least one entry per use slot and are refilled on every
			// pass. Entries that go unused stay at -1.
			if(m_nUseItemIndexArr.Length < USE_ITEM_SLOT_MAX)
				m_nUseItemIndexArr = new int[USE_ITEM_SLOT_MAX];
			if(m_nEtcItemIndexArr.Length < USE_ITEM_SLOT_MAX)
				m_nEtcItemIndexArr = new int[USE_ITEM_SLOT_MAX];
			for(int k=0; k<USE_ITEM_SLOT_MAX; k++)
			{
				m_nUseItemIndexArr[k] = -1;
				m_nEtcItemIndexArr[k] = -1;
			}
			
			for(int i=0; i<USE_ITEM_SLOT_MAX; i++)
			{
				stPushItem[i].Clear();
				stPushItem[i] = m_stUserInfo.stUseItem[i];
				m_stUserInfo.stUseItem[i].Clear();					
			}
			
			for(int i=0; i<USE_ITEM_SLOT_MAX; i++)
			{
				if(stPushItem[i].nCount > 0)
				{
					// For example, compacted items with indexes 5, 17 and 40 fill the use list
					// with [0,2] and the etc list with [1]. That gives m_nGoodsRealUseItemCnt = 2
					// and m_nGoodsEtcItemCnt = 1.
					if( stPushItem[i].nIdx == 0 || stPushItem[i].nIdx == 1 || stPushItem[i].nIdx == 17  || stPushItem[i].nIdx == 19  || 	// 경험치 , 성장 , 팀 경험치 , 친구 추가
						stPushItem[i].nIdx == 31 || stPushItem[i].nIdx == 26 || stPushItem[i].nIdx == 27)								
						{
							m_nEtcItemIndexArr[m_nGoodsEtcItemCnt] = m_stUserInfo.nCnt_UseItemSlot;
							m_nGoodsEtcItemCnt ++;
						}
					else
					{
						m_nUseItemIndexArr[m_nGoodsRealUseItemCnt] = m_stUserInfo.nCnt_UseItemSlot;
						m_nGoodsRealUseItemCnt ++;
					}
					// The slot count is read as the position before it is incremented, so the two
					// lists and the compacted array stay aligned.
					m_stUserInfo.stUseItem[m_stUserInfo.nCnt_UseItemSlot] = stPushItem[i];
					m_stUserInfo.nCnt_UseItemSlot++;
				}
			}
		}
#endregion
		public void Set_MyHonor( int _Level )
		{
			string strHonor = string.Format("" );
			
			m_stUserInfo.strHonorGrade = strHonor;
		}
	}
}
