/*
 * Applies the user's VIP rewards to the shared VIP record in Data_Base.UserInfo and reads them
 * back for gameplay and UI. The methods walk the same parallel lists in stUseVip, where entry i
 * belongs to grade i+1: nRType holds the reward kind, nType the buff kind and nValue its amount.
 * Most loops stop at nMyGrade, so only reached grades count, and -1 means no grade. Checking_Buff
 * fills all buff fields at once, while each Get_ method recomputes a single field and returns it.
 * Set_GameMenuUI reads bBuff_ItemSail, so it reflects whichever of those ran last.
 */
using UnityEngine;
using Util;
/*-----------------------------------------------------------------------------------------
   VIP 매니저 
-------------------------------------------------------------------------------------------*/

public class VipMgr
{
	
/*-----------------------------------------------------------------------------------------
   1. 변수 
-------------------------------------------------------------------------------------------*/

	private static VipMgr pInstance = null;
	
	/// <summary>
	/// VIP 매니저
	/// </summary>
	public static VipMgr GetInstance()
	{
		// Created on the first call; every later call returns that same instance, so all callers
		// share it.
		if(pInstance == null)
			pInstance = new VipMgr();
		
		return pInstance;
	}
	
	
//*-----------------------------------------------------------------------------------------
//함수: Checking_Buff 
//설명:
// VIP 버프처리
//-------------------------------------------------------------------------------------------  
	public void Checking_Buff()
	{
		// 최초 값 지워서 초기화
        Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.Init_Buff();	
		
		int myGrade = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade; //사용자 정보에서 VIP등급정보 가져오기
        
		// With -1 the buff fields keep only what Init_Buff left. Grade n covers entries 0 to n-1,
		// so nRType, nType and nValue need at least nMyGrade entries.
		if(myGrade != -1)
		{
			for(int i = 0; i < myGrade; ++i)
			{
				// Entries that are not VIP_BUFF rewards are skipped. When two reached grades carry
				// the same buff type, the later entry overwrites the earlier one: entries 1 and 4
				// giving gold 5 and 10 leave nBuff_Gold at 10.
				if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nRType[i] == (int)EnumList.eVIP_REWARD_TYPE.VIP_BUFF) // VIP 버프일떄
				{
					int buff_num = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nValue[i];
					
                    if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nType[i] == (int)EnumList.eVIP_BUFF_TYPE.STADIUM_BUFF_COUNT) // 스타디움 횟수 버프
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_ExploreCnt = buff_num;

                    else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nType[i] == (int)EnumList.eVIP_BUFF_TYPE.SSTADIUN_BUFF_EXP) // 경기 경험치
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_Exp = buff_num;

                    else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nType[i] == (int)EnumList.eVIP_BUFF_TYPE.STADIUM_BUFF_GOLD) // 경기 골드
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_Gold = buff_num;
                    
                    else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nType[i] == (int)EnumList.eVIP_BUFF_TYPE.SHOP_BUFF_SAIL) // 아이템 할인
                    {
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_ItemSail = buff_num;
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.bBuff_ItemSail = true;
                    }
                    
                    else if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nType[i] == (int)EnumList.eVIP_BUFF_TYPE.STADIUM_BUFF_TIME) // 스타디움 시간 감소
                    {
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_exploreTime = buff_num;
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.bBuff_ExploreTime = true;
                    }

                    // PVP 참가 조건 수정에 따른 VIP 최대 대기 연습게임 수 조정 추가
                    else if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nType[i] == (int)EnumList.eVIP_BUFF_TYPE.WAITING_GAME_MAX_ONE)
                        Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.bBuff_Battle_Join = true;
				}
				
			}
        }
			
	}

    /// <summary>
    /// 아이템 가격 할인
    /// </summary>
    /// <param name="price"></param>
    /// <returns></returns>
	public int DB_VIP_Sale(int price)
    {
        // nBuff_ItemSail is a whole percentage, and in this code only Checking_Buff sets it. If
        // nVersion is -1 or the percentage is 0 or less, the price comes back unchanged.
        float num = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_ItemSail;
        float cInty = price;

        if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nVersion != -1 && num > 0)
        {
            num = num * 0.01f;
            // The discount is price times percent/100, with its fraction dropped by roun, then
            // subtracted and cast. For example, price 999 at 15 gives 149.85, which is trimmed to
            // 149, so 850 is returned.
            return (int)( cInty - (float)roun((cInty*num),1) );
        }

        return price;
    }
    
    public double roun( double num, int	a )
    {
        // Math.Pow(1, a) is 1 for every a, so this subtracts num % 1 and drops the fraction toward
        // zero: 149.85 becomes 149 and -2.5 becomes -2.
        return num - num % System.Math.Pow(1,a);
    }

    /// <summary>
    /// VIP에 따른 스타디움 횟수 증분
    /// </summary>
    /// <returns></returns>
    public int Get_StadiumExploreCount()
    {
        // This counts matching entries instead of reading nValue, so it overwrites the value
        // Checking_Buff stored. If grades 2 and 5 both carry STADIUM_BUFF_COUNT, the field and the
        // result become 2. Starting from 0 stops repeated calls from adding up.
        Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_ExploreCnt = 0;
        int type = (int)EnumList.eVIP_BUFF_TYPE.STADIUM_BUFF_COUNT;
        int myLevel = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade;
        
        if(myLevel != -1)
        {
            for(int i = 0; i < myLevel; i++)
            {
                if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nRType[i] == (int)EnumList.eVIP_REWARD_TYPE.VIP_BUFF && Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nType[i] == type)
                {
                    Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_ExploreCnt++ ;
                }
            }
        }  

        return Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_ExploreCnt; 
    }
    /// <summary>
    /// VIP에 따른 스타디움 시간 감소
    /// </summary>
    /// <returns></returns>
    public bool Get_StadiumExploreTime()
    {

        // Returns true at the first reached grade carrying STADIUM_BUFF_TIME. The assignment also
        // stores the answer in bBuff_ExploreTime, and false is stored when nothing matches or
        // nMyGrade is -1.
        int myLevel = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade;
        int type = (int)EnumList.eVIP_BUFF_TYPE.STADIUM_BUFF_TIME;
        
        if(myLevel != -1)
        {
            for(int i = 0; i < myLevel; i++)
            {
                if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nRType[i] == (int)EnumList.eVIP_REWARD_TYPE.VIP_BUFF && Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nType[i] == type)
                {
                    return Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.bBuff_ExploreTime = true;
                }
            }
        }  

        return Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.bBuff_ExploreTime = false;
    }
    /// <summary>
    /// VIP에 따른 경기 경험치 증분 
    /// </summary>
    /// <returns></returns>
    public int Get_GameResultExp()
    {
        // Reset to 0 so the result is 0 when no reached grade gives this buff. Otherwise the last
        // matching entry's nValue is kept, so the highest such grade wins.
        Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_Exp = 0;
        int type = (int)EnumList.eVIP_BUFF_TYPE.SSTADIUN_BUFF_EXP;
        int myLevel = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade;
        
        if(myLevel != -1)
        {
            for(int i = 0; i < myLevel; i++)
            {
                if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nRType[i] == (int)EnumList.eVIP_REWARD_TYPE.VIP_BUFF && Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nType[i] == type)
                {
                    Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_Exp = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nValue[i];
                }
            }
        }

        return Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_Exp;  
    }
    /// <summary>
    /// VIP에 따른 경기 골스 증분 
    /// </summary>
    /// <returns></returns>
    public int Get_GameResultGold()
    {
        // Same pattern as Get_GameResultExp, but for STADIUM_BUFF_GOLD, writing nBuff_Gold.
        Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_Gold = 0;
        int type = (int)EnumList.eVIP_BUFF_TYPE.STADIUM_BUFF_GOLD;
        int myLevel = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade;
        
        if(myLevel != -1)
        {
            for(int i = 0; i < myLevel; i++)
            {
                if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nRType[i] == (int)EnumList.eVIP_REWARD_TYPE.VIP_BUFF && Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nType[i] == type)
                {
                    Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_Gold = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nValue[i];
                }
            }
        }

        return Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nBuff_Gold;  
    }
    /// <summary>
    /// VIP에 따른 게임 내 아이템샵에서 할인
    /// </summary>
    /// <returns></returns>
    public bool Get_GameItemSale()
    {
        // Sets and returns bBuff_ItemSail: true at the first reached grade with SHOP_BUFF_SAIL,
        // false otherwise. It leaves nBuff_ItemSail untouched, so DB_VIP_Sale still uses the
        // percentage Checking_Buff stored.
        int type = (int)EnumList.eVIP_BUFF_TYPE.SHOP_BUFF_SAIL;
        int myLevel = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade;
        
        if(myLevel != -1)
        {
            for(int i = 0; i < myLevel; i++)
            {
                if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nRType[i] == (int)EnumList.eVIP_REWARD_TYPE.VIP_BUFF && Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nType[i] == type)
                {
                    return  Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.bBuff_ItemSail = true;
                }
            }
        }

        return Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.bBuff_ItemSail = false;  
    }
	
	
	
//*-----------------------------------------------------------------------------------------
//함수: Set_GameMenuUI 
//설명:
// VIP 정보가 있을때 ui 설정해줌
//예) 경기 진행창에 사용자 정보에 할인 이미지 및 초과 이미지가 나올 시
//   VIP 할인,초과 이미지 표시가된다. 그때 사용.
//-------------------------------------------------------------------------------------------  
	public void Set_GameMenuUI(GameObject _Icon, UILabel _Desc, bool bHomerun = false)
    {
        BpTextResourceManager sID = BpTextResourceManager.GetInstance();
		Data_Base.UserInfo.ST_USERINFO pTempInfo = Data_Base.UserInfo.GetInstance().m_stUserInfo;
		
		// The icon is hidden up front so it stays hidden when nVersion is -1 or bVip is false; in
		// that case _Desc keeps its previous text.
		_Icon.SetActive(false);
		
		// VIP 지위 설정 - 앱스토어 심사까지는 완벽하게만 한문제가 생기지 않도록 처리
		if(pTempInfo.stUseVip.nVersion != -1 && pTempInfo.stUseVip.bVip)
		{
			int myGrade = pTempInfo.stUseVip.nMyGrade; //사용자 정보에서 VIP등급정보 가져오기
			int cnt = pTempInfo.stUseVip.nValue.Count;
			
			_Desc.text = string.Empty;
			
			// This loop covers every entry in nValue, not just reached grades, and checks nType
			// only, not nRType. The last SHOP_BUFF_SAIL entry sets the text, formatted with its
			// grade number i+1 and its value; with no match the label stays empty.
			for(int i = 0; i < cnt;++i)
			{
				int type = (int)EnumList.eVIP_BUFF_TYPE.SHOP_BUFF_SAIL; // 타입 구함
				
				if(pTempInfo.stUseVip.nType[i] == type)
				{
					if(bHomerun)
					{
						_Desc.text = sID.GetStringWithKey("vipPopup_text24", (i+1),pTempInfo.stUseVip.nValue[i]);
                        // With bHomerun the same text is flattened onto one line by removing
                        // newline characters.
                        _Desc.text = _Desc.text.Replace("\n", string.Empty);
					}
					else
					{
						_Desc.text = sID.GetStringWithKey("vipPopup_text24", (i+1),pTempInfo.stUseVip.nValue[i]);
					}
				}
			}

			// The icon follows bBuff_ItemSail, so Checking_Buff or Get_GameItemSale must have run
			// beforehand for it to match the current grade.
			if(pTempInfo.stUseVip.bBuff_ItemSail)
				_Icon.SetActive(true);
			else
				_Icon.SetActive(false);

		}
   }
	
	
	
//*-----------------------------------------------------------------------------------------
//함수: CallBack_VIP_INFO 
//설명:
// VIP 정보 콜백 함수
//-------------------------------------------------------------------------------------------   
	public void CallBack_VIP_Info(EnumList.eVIP_REWARD_TYPE _type)
	{
		int type = (int)_type;
		Data_Base.UserInfo.ST_USERINFO pTempInfo = Data_Base.UserInfo.GetInstance().m_stUserInfo;
        // Does nothing when nVersion is -1. Among reached grades, the last one whose nType equals
        // the given type's integer value is stored in value as a 1-based grade number, so matches
        // at grades 2 and 4 leave 4.
        if(Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nVersion != -1)
        {
		
		    for(int i = 0; i < pTempInfo.stUseVip.nMyGrade;++i)
		    {
		    	if(pTempInfo.stUseVip.nType[i] == type)
		    	{
		    		pTempInfo.stUseVip.value = i+1 ; // VIP 바로 설정
		    	}
		    }


            // Writing the copy back keeps the change even if ST_USERINFO is a value type, in which
            // case pTempInfo would be a separate copy.
            Data_Base.UserInfo.GetInstance().m_stUserInfo = pTempInfo;

            
            // The current sound is stopped before the effect plays, and then the VIP info popup
            // opens.
            Sound_Control.GetInstance().Stop_Sound ();
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
            
            PopupBox.GetInstance().SetPopupBox_VIP(EnumList.eVIP_POPUPBOX_TYPE.INFO,true);

        }
	}

}
