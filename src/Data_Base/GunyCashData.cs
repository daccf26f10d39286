/*
 * Lazily created singleton holding shop data that the server sends as JSON rows. The addData_
 * methods parse rows with int.Parse or GetValueWithIndexInt and append them to the monthly,
 * bargain and smart package lists. The fixed-size cash and exchange struct arrays are cleared on
 * construction. A pending purchase record is kept in m_stNonPaymentInapp and persisted through
 * FileManager under one file id. Alongside are InitFlag, a singleton of open flags and URLs, and
 * MaguBallData, a singleton whose bat count reports each decrease to achievements.
 */
using BpJsonUnity;
using File_Mgr;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Data_Base
{
	public class GunyCashData
	{
		/// <summary>
		/// These sizes are read when the singleton's arrays are created; changing them afterwards
		/// does not resize existing arrays.
		/// </summary>
		public static int CASH_PURCHASE_LIST_MAX = 11;
		public static int GUNY_EXCHANGE_LIST_MAX = 4;
		public static int BAT_EXCHANGE_LIST_MAX = 5;
		public string m_strAndroidPublickey;
		/// <summary>
		/// Elements are structs cleared in place through the array index, so Clear updates the
		/// stored values, not copies.
		/// </summary>
		public ST_CASH_PURCHASE_DATA[] m_stCashPurchaseList = new ST_CASH_PURCHASE_DATA[GunyCashData.CASH_PURCHASE_LIST_MAX];
		public ST_GUNY_EXCHANGE_DATA[] m_stGunyExchangeList = new ST_GUNY_EXCHANGE_DATA[GunyCashData.GUNY_EXCHANGE_LIST_MAX];
		public ST_GUNY_EXCHANGE_DATA[] m_stBatExchangeList = new ST_GUNY_EXCHANGE_DATA[GunyCashData.BAT_EXCHANGE_LIST_MAX];
		public ST_NON_PAYMENT_INAPP m_stNonPaymentInapp;
		/// <summary>
		/// The lists only grow, by appending in the addData_ methods; nothing in this class removes
		/// rows after construction.
		/// </summary>
		public List<ST_MONTHLY_INAPP> m_stMonthlyCashPurchaseList = new List<ST_MONTHLY_INAPP>();
		public List<ST_BARGAIN_INAPP> m_stBargainSaleList = new List<ST_BARGAIN_INAPP>();
		public List<ST_SMART_INAPP> m_stSmartPackageList = new List<ST_SMART_INAPP>();
		private static GunyCashData pInstance; 
		
		/// <summary>
		/// Creates the instance on first call with no locking.
		/// </summary>
		public static GunyCashData GetInstance()
		{
			if(pInstance == null) pInstance = new GunyCashData();
			return pInstance;
		}

		/// <summary>
		/// The constructor is private, so GetInstance is the only way to get an instance.
		/// </summary>
		private GunyCashData()
		{
			clear_CashPurchaseList();
			clear_GunyExchanseList();
			clear_BatExchanseList();
			m_stNonPaymentInapp.Clear();
			m_stMonthlyCashPurchaseList.Clear();
			m_stBargainSaleList.Clear();
		}

		/// <summary>
		/// Each row holds index, name, price, product ID and a first-open flag. Rows are appended,
		/// so a second call keeps the earlier rows. int.Parse throws FormatException on a
		/// non-numeric cell.
		/// </summary>
		public void addData_MonthlyCashPurchaseList(JSonUnityArray jsonArrayData)
		{
			for (int i = 0; i < jsonArrayData.Count; ++i)
			{
				JSonUnityArray jsonArray = jsonArrayData.GetArrayWithIndex(i);

				ST_MONTHLY_INAPP pstMonthlyInappData = new ST_MONTHLY_INAPP();

				pstMonthlyInappData.bPurchaseEnable = true;

				pstMonthlyInappData.nIndex = int.Parse(jsonArray.GetValueWithIndex(0));
				pstMonthlyInappData.strName = jsonArray.GetValueWithIndex(1);
				pstMonthlyInappData.nPrice = int.Parse(jsonArray.GetValueWithIndex(2));
				pstMonthlyInappData.strProductID = jsonArray.GetValueWithIndex(3);
				
				// A flag of 1 means not a first purchase and 0 means a first purchase. Any other
				// value also disables purchase.
				int nFirstOpen = int.Parse(jsonArray.GetValueWithIndex(4));
				if (nFirstOpen == 1)
				{
					pstMonthlyInappData.bFirstPurchase = false;
				}
				else if (nFirstOpen == 0)
				{
					pstMonthlyInappData.bFirstPurchase = true;
				}
				else
				{
					pstMonthlyInappData.bFirstPurchase = false;
					pstMonthlyInappData.bPurchaseEnable = false;
				}

				m_stMonthlyCashPurchaseList.Add(pstMonthlyInappData);

				pstMonthlyInappData = null;
			}
			
			// Only in the shop view, the last enabled row becomes the premium selection, because
			// the loop keeps overwriting. For example, rows 0 and 2 enabled selects 2. If no row
			// is enabled, 0 stays selected.
			if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
			{
				NewShopPage.GetInstance().m_nPremiumItem_Select = 0;
				for (int i = 0; i < m_stMonthlyCashPurchaseList.Count; ++i)
				{
					if (m_stMonthlyCashPurchaseList[i].bPurchaseEnable == true)
					{
						NewShopPage.GetInstance().m_nPremiumItem_Select = i;
					}
				}
			}
		}
		
		/// <summary>
		/// Each item row is read as columns 0 to 14, plus an optional column 15. The bonus array
		/// may be null, in which case no bonus rows are processed.
		/// </summary>
		public void addData_BargainSaleItemList(JSonUnityArray jsonArrayItemData, JSonUnityArray jsonArrayBonusData)
		{
			int nCountDataInJsonItem = jsonArrayItemData.Count;
			int nCountDataInJsonBonus = jsonArrayBonusData != null ? jsonArrayBonusData.Count : 0;
			
			for (int i = 0; i < nCountDataInJsonItem; ++i)
			{
				JSonUnityArray jsonArray = jsonArrayItemData.GetArrayWithIndex(i);
				
				ST_BARGAIN_INAPP pstBargainInappData = new ST_BARGAIN_INAPP();
				
				pstBargainInappData.nIndex = int.Parse(jsonArray.GetValueWithIndex(0));
				pstBargainInappData.nOSType = int.Parse(jsonArray.GetValueWithIndex(1));
				pstBargainInappData.nMarketType = int.Parse(jsonArray.GetValueWithIndex(2));
				pstBargainInappData.nCash = int.Parse(jsonArray.GetValueWithIndex(3));
				pstBargainInappData.nBonusCash = int.Parse(jsonArray.GetValueWithIndex(4));
				pstBargainInappData.nPrice = int.Parse(jsonArray.GetValueWithIndex(5));
				pstBargainInappData.strProductID = jsonArray.GetValueWithIndex(6);
				pstBargainInappData.strGoodsName_Long = jsonArray.GetValueWithIndex(7);
				pstBargainInappData.strGoodsDesc = jsonArray.GetValueWithIndex(8);
				pstBargainInappData.strGoodsName_Short = jsonArray.GetValueWithIndex(9);
				pstBargainInappData.strGoodsDeco1 = jsonArray.GetValueWithIndex(10);
				pstBargainInappData.strGoodsDeco2 = jsonArray.GetValueWithIndex(11);
				pstBargainInappData.nIcon = int.Parse(jsonArray.GetValueWithIndex(12));
				pstBargainInappData.nIconBG = int.Parse(jsonArray.GetValueWithIndex(13));
				pstBargainInappData.bEnable = int.Parse(jsonArray.GetValueWithIndex(14)) > 0 ? true : false;
				// A null or empty column 15 gives a quantity of 1.
				if (jsonArray.GetValueWithIndex(15) != null && jsonArray.GetValueWithIndex(15) != string.Empty)
				{
					pstBargainInappData.nQuantity = int.Parse(jsonArray.GetValueWithIndex(15));
				}
				else
				{
					pstBargainInappData.nQuantity = 1;
				}
				pstBargainInappData.stBonusItem.Clear();
				
				// Only enabled rows are stored, so list positions follow the enabled rows, not the
				// JSON row positions.
				if (pstBargainInappData.bEnable == true)
				{
					m_stBargainSaleList.Add(pstBargainInappData);
				}
				
				pstBargainInappData = null;
			}
			
			if (jsonArrayBonusData != null && nCountDataInJsonBonus > 0)
			{
				for (int i = 0; i < nCountDataInJsonBonus; ++i)
				{
					JSonUnityArray jsonArray = jsonArrayBonusData.GetArrayWithIndex(i);
					
					ST_BARGAIN_INAPP_BONUS bi_inapp_bonus = new ST_BARGAIN_INAPP_BONUS();
					
					bi_inapp_bonus.nGoodsIndex = int.Parse(jsonArray.GetValueWithIndex(0));
					bi_inapp_bonus.nBonusType = int.Parse(jsonArray.GetValueWithIndex(1));
					bi_inapp_bonus.nBonusValue = int.Parse(jsonArray.GetValueWithIndex(2));
					bi_inapp_bonus.nBonusCount = int.Parse(jsonArray.GetValueWithIndex(3));
					
					// A bonus row whose goods index is negative, or not below this call's item row
					// count, is dropped. Otherwise it is appended to the bonus list of the list
					// entry at that position.
					if (bi_inapp_bonus.nGoodsIndex >= 0 && bi_inapp_bonus.nGoodsIndex < nCountDataInJsonItem)
					{
						m_stBargainSaleList[bi_inapp_bonus.nGoodsIndex].stBonusItem.Add(bi_inapp_bonus);
					}
				}
			}
		}

		/// <summary>
		/// Columns are goods index, nMaguball, price, product ID and icon. Numeric cells use
		/// GetValueWithIndexInt rather than int.Parse.
		/// </summary>
		public void addData_SmartPackageList(JSonUnityArray jsonArrayItemData)
		{
			int nCountDataInJsonItem = jsonArrayItemData.Count;
			for (int i = 0; i < nCountDataInJsonItem; ++i)
			{
				JSonUnityArray jsonArray = jsonArrayItemData.GetArrayWithIndex(i);
				ST_SMART_INAPP pSmartInapp = new ST_SMART_INAPP();

				pSmartInapp.nGoodsIndex = jsonArray.GetValueWithIndexInt(0);
				pSmartInapp.nMaguball = jsonArray.GetValueWithIndexInt(1);
				pSmartInapp.nGoodsPrice = jsonArray.GetValueWithIndexInt(2);
				pSmartInapp.strProductID = jsonArray.GetValueWithIndex(3);
				pSmartInapp.nIcon = jsonArray.GetValueWithIndexInt(4);

				m_stSmartPackageList.Add(pSmartInapp);
			}
		}

		/// <summary>
		/// Also empties the Android public key, so clearing drops any key set earlier.
		/// </summary>
		private void clear_CashPurchaseList()
		{
			for (int i = 0; i < CASH_PURCHASE_LIST_MAX; ++i)
			{
				m_stCashPurchaseList[i].Clear();
			}
			m_strAndroidPublickey = string.Empty;
		}
		
		/// <summary>
		/// The index is not checked, so an out-of-range value throws IndexOutOfRangeException. The
		/// returned struct is a copy, so changes need setCashPurchaseData to be stored.
		/// </summary>
		private ST_CASH_PURCHASE_DATA getCashPurchaseData(int nListIndex)
		{
			return m_stCashPurchaseList [nListIndex];
		}
		
		private void setCashPurchaseData(int nListIndex, ST_CASH_PURCHASE_DATA pstCashPurchaseData)
		{
			m_stCashPurchaseList [nListIndex] = pstCashPurchaseData;
		}
		
		private void setAndroidPublicKey(string strAndroidPublicKey)
		{
			m_strAndroidPublickey = strAndroidPublicKey;
		}
		
		private string getAndroidPublicKey()
		{
			return m_strAndroidPublickey;
		}
		
		private void clear_GunyExchanseList()
		{
			for (int i = 0; i < GUNY_EXCHANGE_LIST_MAX; ++i)
			{
				m_stGunyExchangeList[i].Clear();
			}
		}
		
		private ST_GUNY_EXCHANGE_DATA getGunyExchanseData(int nListIndex)
		{
			return m_stGunyExchangeList[nListIndex];
		}
		
		private void setGunyExchanseData(int nListIndex, ST_GUNY_EXCHANGE_DATA pstGunyExchangeData)
		{
			m_stGunyExchangeList[nListIndex] = pstGunyExchangeData;
		}
		
		private void clear_BatExchanseList()
		{
			for (int i = 0; i < GUNY_EXCHANGE_LIST_MAX; ++i)
			{
				m_stBatExchangeList[i].Clear();
			}
		}

		private ST_GUNY_EXCHANGE_DATA getBatExchanseData(int nListIndex)
		{
			return m_stBatExchangeList[nListIndex];
		}
		
		private void setBatExchanseData(int nListIndex, ST_GUNY_EXCHANGE_DATA pstGunyExchangeData)
		{
			m_stBatExchangeList[nListIndex] = pstGunyExchangeData;
		}

		/// <summary>
		/// Returns false and leaves m_stNonPaymentInapp unchanged when the file is absent or empty.
		/// Otherwise it replaces the record with the deserialized bytes, and the cast throws
		/// InvalidCastException if they hold another type.
		/// </summary>
		private bool load_NonPaymentInApp()
		{
			ST_NON_PAYMENT_INAPP pstNonPaymentInapp;
			pstNonPaymentInapp = new ST_NON_PAYMENT_INAPP();

			if (FileManager.GetInstance().File_IsExist(30) == true)
			{
				if (FileManager.GetInstance().File_GetSize(30) == 0)
				{
					return false;
				}

				byte[] FileData = FileManager.GetInstance().File_Load(30);
				pstNonPaymentInapp = (ST_NON_PAYMENT_INAPP)FileManager.GetInstance().GetByteArrayToObject(FileData);
				m_stNonPaymentInapp = pstNonPaymentInapp;
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Writes the current record under the same file id that load_NonPaymentInApp reads and
		/// del_NonPaymentInApp removes.
		/// </summary>
		private void save_NonPaymentInApp()
		{
			byte[] OutData = FileManager.GetInstance().GetObjectToByteArray(m_stNonPaymentInapp);
			FileManager.GetInstance().File_Save(30, OutData);			
		}

		/// <summary>
		/// Deletes the file and clears the in-memory record together, so a later load finds
		/// nothing.
		/// </summary>
		private void del_NonPaymentInApp()
		{
			FileManager.GetInstance().File_Delete(30);
			m_stNonPaymentInapp.Clear();
		}

		/// <summary>
		/// Changes only the in-memory record; save_NonPaymentInApp must follow for it to persist.
		/// </summary>
		private void set_NonPaymentInApp(int _nPrice, long _nFriendKakaoId, string _strReceipt)
		{
			m_stNonPaymentInapp.Clear();
			m_stNonPaymentInapp.nPrice = _nPrice;
			m_stNonPaymentInapp.nFriendKakaoID = _nFriendKakaoId;
			m_stNonPaymentInapp.strReceipt = _strReceipt;
		}

		private ST_NON_PAYMENT_INAPP get_NonPaymentInApp()
		{
			return m_stNonPaymentInapp;
		}

		/// <summary>
		/// The index must be 0 to 3, and the table differs when running as an iPhone player. Any
		/// other index throws IndexOutOfRangeException.
		/// </summary>
		private int getSosiPrice(int _nIndex)
		{
			int[] _npiPrice = new int[4];
			if (Application.platform== RuntimePlatform.IPhonePlayer)
			{
				_npiPrice[0] = 3; 
				_npiPrice[1] = 9;
				_npiPrice[2] = 15;
				_npiPrice[3] = 30;
			}
			else
			{
				_npiPrice[0] = 3300; 
				_npiPrice[1] = 9900;
				_npiPrice[2] = 16500;
				_npiPrice[3] = 33000;
			}
			return _npiPrice[_nIndex];
		}

		/// <summary>
		/// This uses the same index and platform split as getSosiPrice, so one index gives a
		/// matching price and code.
		/// </summary>
		private string getSosiPriceCode(int _nIndex)
		{
			string[] _npiPriceCode = new string[4];
			if (Application.platform== RuntimePlatform.IPhonePlayer)
			{							
				_npiPriceCode[0] = "ma92013_sosi1"; 
				_npiPriceCode[1] = "ma92013_sosi3";
				_npiPriceCode[2] = "ma92013_sosi5";
				_npiPriceCode[3] = "ma92013_sosi10";
			}
			else
			{							
				_npiPriceCode[0] = "ma92013_sosi3300"; 
				_npiPriceCode[1] = "ma92013_sosi9900";
				_npiPriceCode[2] = "ma92013_sosi16500";
				_npiPriceCode[3] = "ma92013_sosi33000";
			}
			return _npiPriceCode[_nIndex];
		}
	};
	
	public struct ST_CASH_PURCHASE_DATA
	{
		/// <summary>
		/// Clear sets this to -1 for an unused entry.
		/// </summary>
		public int nIndex;						// 현금구매 인덱스 (0~10)
		public int nCash;						// 캐시 갯수
		public int nBounusCash;					// 보너스 캐시 갯수
		public int nPrice;						// 가격 (원대로 표시)
		public string strPriceCode;				// 아이템 구매 코드
		public bool bGiftEnable;				// 구입 선물할 수 있는지 여부

		public void Clear()
		{
			nIndex = -1;
			nCash = 0;
			nBounusCash = 0;
			nPrice = 0;
			strPriceCode = string.Empty;
			bGiftEnable = false;
		}
	}
	
	public struct ST_GUNY_EXCHANGE_DATA
	{
		public int nIndex;						// 교환 리스트 인덱스(0~4)
		public int nCash;						// 캐시
		public int nGuny;						// 게임머니
		public int nPriceType;					// 가격 종류
		public int nBounus;						// 보너스 캐시

		public void Clear()
		{
			nIndex = -1;
			nCash = 0;
			nGuny = 0;
			// Clear sets nPriceType and nBounus to -1 rather than 0.
			nPriceType = -1;
			nBounus = -1;
		}
	}

	public struct ST_NON_PAYMENT_INAPP
	{
		public long nFriendKakaoID;
		public int nPrice;
		public string strReceipt;
		
		public void Clear()
		{
			nFriendKakaoID = 0;
			nPrice = 0; 
			strReceipt = string.Empty;
		}
	}

	public struct ST_NON_PAYMENT_INAPP_LIST
	{
		public int nMax;
		public ST_NON_PAYMENT_INAPP pstNonPaymentInApp;
		
		public void Clear()
		{      	  
			nMax = 0;
			pstNonPaymentInApp = new ST_NON_PAYMENT_INAPP();
		}
	}

	public class ST_MONTHLY_INAPP
	{
		public bool bPurchaseEnable;
		public int nIndex;
		public string strName;
		public int nPrice;
		public string strProductID;
		public bool bFirstPurchase;
		
		public ST_MONTHLY_INAPP()
		{
		}
		
		/// <summary>
		/// Clear leaves bFirstPurchase as it was.
		/// </summary>
		public void Clear()
		{            
			bPurchaseEnable = false;
			nIndex = -1;
			strName = string.Empty;
			nPrice = 0;
			strProductID = string.Empty;
		}
	}

	public class ST_BARGAIN_INAPP
	{
		public int nIndex;
		public int nOSType;
		public int nMarketType;
		public int nCash;
		public int nBonusCash;
		public int nPrice;
		public string strProductID;
		public string strGoodsName_Long;
		public string strGoodsName_Short;
		public string strGoodsDesc;
		public string strGoodsDeco1;
		public string strGoodsDeco2;
		public int nIcon;
		public int nIconBG;
		public bool bEnable;
		public int nQuantity;
		
		/// <summary>
		/// Filled by addData_BargainSaleItemList after all item rows are read.
		/// </summary>
		public List<ST_BARGAIN_INAPP_BONUS> stBonusItem = new List<ST_BARGAIN_INAPP_BONUS>();
		
		public ST_BARGAIN_INAPP()
		{
		}
	}
	
	public class ST_BARGAIN_INAPP_BONUS
	{
		public int nGoodsIndex;
		public int nBonusType;
		public int nBonusValue;
		public int nBonusCount;
		
		public ST_BARGAIN_INAPP_BONUS()
		{
		}
	}

	public class ST_SMART_INAPP
	{
		public int nGoodsIndex;
		public int nMaguball;
		public int nGoodsPrice;
		public string strProductID;
		public int nIcon;

		public ST_SMART_INAPP()
		{
		}
	}

    /// <summary>
    /// Singleton store of 16 int flags and 6 URLs indexed by type. The constructor is public, so
    /// separate instances can also be made.
    /// </summary>
    public class InitFlag
    {
        public int[] m_nOpenFlag = new int[16];
        public string[] m_strURL = new string[6];
        private static InitFlag pInstance = null;
        public InitFlag() { }
        public static InitFlag GetInstance()
        {
            if( pInstance == null )
            {
                pInstance = new InitFlag();
            }

            return pInstance;
        }

        public void SetOpenFlag( int nType, int _Ret )
        {
            m_nOpenFlag[nType] = _Ret;
        }

        /// <summary>
        /// Returns true only for a stored value of exactly 1; 0, 2 and negative values all read as
        /// closed. An out-of-range type throws.
        /// </summary>
        public bool IsOpenFlag( int nType )
        {
            if( m_nOpenFlag[nType] == 1 )
            {
                return true;
            }
            return false;
        }

        public void SetFlagUrl( int nType, string _Ret )
        {
            m_strURL[nType] = _Ret;
        }

        public string GetFlagUrl( int nType )
        {
            return m_strURL[nType];
        }
    }

	/// <summary>
	/// Holds the bat count state. MAGUBALL_AUTO_INCREMENT_TIME is the remaining time and its
	/// maximum set by Init.
	/// </summary>
	public class MaguBallData
	{
		public static int MAGUBALL_AUTO_INCREMENT_TIME = 30;
		
		public MaguBallData() {}
		
		public ST_MAGUBALL m_stMaguBat;
		private static MaguBallData pInstance;
		public static MaguBallData GetInstance()
		{
			if(pInstance == null) pInstance = new MaguBallData();
			return pInstance;
		}
		
		/// <summary>
		/// nCount is assigned through its property, so a lower count reports to achievements. The
		/// other fields are stored directly.
		/// </summary>
		public void SetMaguBat( int nCount, int nMax, int nRemainingTimeMax, int nRemainingTime, DateTime fPreUpdateTime, int nIviteReward )
		{
			this.m_stMaguBat.nCount = nCount;
			this.m_stMaguBat.nMax = nMax;
			this.m_stMaguBat.fRemainingTimeMax = nRemainingTimeMax;
			this.m_stMaguBat.fRemainingTime = nRemainingTime;
			this.m_stMaguBat.fPreUpdateTime = fPreUpdateTime;
			this.m_stMaguBat.nIviteRewardCount = nIviteReward;
		}

		public struct ST_MAGUBALL
		{
			public int nMax;
			private int m_nCount;
			public DateTime fPreUpdateTime;
			public int fRemainingTime;
			public int fRemainingTimeMax;
			public int nIviteRewardCount;
			
			/// <summary>
			/// Starts at 5 of 5 with the timer at its maximum and the timestamp at now;
			/// nIviteRewardCount is left unchanged.
			/// </summary>
			public void Init()
			{
				nMax = 5;
				m_nCount = 5;
				fRemainingTime = MAGUBALL_AUTO_INCREMENT_TIME;
				fPreUpdateTime = DateTime.Now;
				fRemainingTimeMax = MAGUBALL_AUTO_INCREMENT_TIME;
			}
			public void Clear()
			{
				nMax = 0;
				m_nCount = 0;
				fRemainingTime = 0;
				fPreUpdateTime = new DateTime();
				fRemainingTimeMax = 0;
				nIviteRewardCount = 0;
			}

			/// <summary>
			/// A decrease reports the amount to AchieveManager as TRY_USE_BAT, after clamping
			/// negatives to 0. For example, 5 to 3 reports 2, and 2 to -1 stores 0 and reports 2.
			/// Increases and equal values report nothing and are stored without clamping.
			/// </summary>
			public int nCount
			{
				get
				{
					return m_nCount;
				}
				set
				{
					if( value < m_nCount )
					{
						if (m_nCount < 0)
						{
							m_nCount = 0;
						}
						if (value < 0)
						{
							value = 0;
						}
						AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.TRY_USE_BAT, m_nCount - value);
					}
					m_nCount = value;
				}
			}
		}
	}
}
