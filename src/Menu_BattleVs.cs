/*
 * Versus-battle screen. Show_BattleVs activates it and Init_BaseData fills localized labels and
 * the set-effect banner. Init_BaseData also caches the lineup button and opponent nickname, then
 * opens the room view. Change_Battlevs swaps between the room and compare panels, and the lineup
 * button is visible only in the room. Click_GameStart fills Net_Data.m_sendparam and either sends
 * GAME_BATTLE_START or opens a winning-streak protection popup. The popup's answer reaches
 * Event_ProtectWinningStreak, which sends a request or runs a price check. m_bStart blocks
 * repeated starts and is cleared only in that callback.
 */
using Data_Base;
using UnityEngine;
using Network_Web;

public class Menu_BattleVs : MonoBehaviour
{
	public Menu_BattleVsRoom 				m_vsroom;
	public Menu_BattleVsCompare 			m_vscompare;
	public Menu_PopupDeck					m_trio_popup;
	public UILabel							m_setskill_label;
	public GameObject[]						m_trioeff;
	public UILabel							m_label;
	
	/// <summary>
	/// Captured in Init_BaseData so Set_SaveOtherName can write the nickname back into Net_Data
	/// before leaving the room or starting.
	/// </summary>
	private string 							m_save_other_name = "";
	public bool 							m_bStart = false; 
	
	/// <summary>
	/// Cached by Init_BaseData; Change_Battlevs needs it set before it is called.
	/// </summary>
	private GameObject 						m_vslineup;

#region Show & Hide

	public void Show_BattleVs()
	{
		Indicator.GetInstance().Disabled();
		gameObject.SetActive( true );
		Init_BaseData();

		// Runs after Init_BaseData, so the room view is already shown when lose mode opens the
		// skill purchase flow.
		if(Director.MenuDirector.GetInstance().m_bResultLoseMode)
			m_vsroom.m_vsitem.Click_SkillBuy();
	}
	
	public void Hide_BattleVs()
	{
		gameObject.SetActive( false );
	}
#endregion

	public void Change_Battlevs( BATTLEVS_STATE _state )
	{
		switch( _state )
		{
		case BATTLEVS_STATE.VSROOM_STATE: 
			m_vsroom.Show_BattleVsRoom();
			m_vscompare.Hide_BattleVsCompare();
			m_vslineup.SetActive( true );
			break;
			
		case BATTLEVS_STATE.VSCOMPARE_STATE:
			m_vsroom.Hide_BattleVsRoom();
			m_vscompare.Show_BattleVsCompare();
			m_vslineup.SetActive( false );
			break;
		}
	}

	//기본 데이터 초기화!
	public void Init_BaseData()
	{
		if(m_label != null)
		{
			m_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label34");
		}

		UILabel baseLabel = null;
		// Each label is written only when its child exists, so a layout without it is skipped.
		baseLabel = ObjectTools.findChild<UILabel>(gameObject, "11_lineup_btn_label", true);
		if(baseLabel != null)
			 baseLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label10");

		baseLabel = ObjectTools.findChild<UILabel>(gameObject, "01_start_text_label", true);
		if(baseLabel != null)
			baseLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("single_menu_text_03");

		baseLabel = ObjectTools.findChild<UILabel>(gameObject, "_start_text_label", true);
		if(baseLabel != null)
			baseLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("single_menu_text_03");


		Set_SetEffectLabel();

		// Looked up by name until found; after that the cached object is reused.
		if(m_vslineup == null)
			m_vslineup = GameObject.Find("11_lineup_btn");
		
		m_save_other_name = Net_Data.GetInstance().m_strSend_OtherNick;
		Change_Battlevs( BATTLEVS_STATE.VSROOM_STATE );
	}

	//세트 이펙트 라벨 갱신!
	public void Set_SetEffectLabel()
	{
		// An index of 0 or more means a set effect is active. Its name comes from array_seteffect,
		// and achievement progress is reported on every refresh that finds one.
		int 	seteffect_index = CB_Util.GetInstance().Check_MySetEffect();
		
		if( seteffect_index > -1 )
		{
			m_trioeff[0].SetActive( false );
			m_trioeff[1].SetActive( true );
			m_setskill_label.text = CB_DataBase.GetInstance().array_seteffect[ seteffect_index ].name;
			AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.COLLECT_PLAYEREVENT, 0,  1);
		}
		else
		{
			m_trioeff[0].SetActive( true );
			m_trioeff[1].SetActive( false );
			m_setskill_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVs_text0");
		


			// The trio tutorial box opens only while m_nPopupTrio is false and Check_SetEffect
			// returns true. Setting the flag right after keeps later refreshes from reopening it.
			if(!PlayerData.GetInstance().m_nPopupTrio && CB_Util.GetInstance ().Check_SetEffect()){
				Util.PopupBox.GetInstance().SetTutorialNoticeBox(4);	// trio
				// 팝업 끝났음을 알림!...서버로
				PlayerData.GetInstance().m_nPopupTrio = true;
			}
		}
	}
	
	public void Set_SaveOtherName()
	{
		// An empty saved nickname leaves Net_Data unchanged.
		if( m_save_other_name != string.Empty )
			Net_Data.GetInstance().m_strSend_OtherNick = m_save_other_name;
	}
#region Button Script
	
	public void Click_LineupVsBtn()
	{
		Set_SaveOtherName();
		Sound_Control.GetInstance().Play_MultySound(  CM_SOUND.MEFF02 );
		Change_Battlevs( BATTLEVS_STATE.VSCOMPARE_STATE );
	}
	
	public void Click_CloseVsCompare()
	{
		Change_Battlevs( BATTLEVS_STATE.VSROOM_STATE );
	}
	
	public void Show_TrioPopup()
	{
		m_trio_popup.Show_PopupDeck();
	}

	public void Click_GameStart()
	{
		if(m_bStart == false)
		{
			Sound_Control.GetInstance().Play_MultySound(  CM_SOUND.MEFF02 );
			
			// Slot 0 holds the opponent sequence and slots 1 to 3 the three use-item states, all
			// as strings.
			Net_Data.GetInstance().m_sendparam[0] = System.Convert.ToString( Net_Data.GetInstance().m_nRecv_OtherSeq );
			Net_Data.GetInstance().m_sendparam[1] = System.Convert.ToString( Director.MenuDirector.GetInstance().m_nUseitem_state[0] );
			Net_Data.GetInstance().m_sendparam[2] = System.Convert.ToString( Director.MenuDirector.GetInstance().m_nUseitem_state[1] );
			Net_Data.GetInstance().m_sendparam[3] = System.Convert.ToString( Director.MenuDirector.GetInstance().m_nUseitem_state[2] );
			Set_SaveOtherName();
			
			m_bStart = true;

			// Starts at once when m_NetCB_nLoseCWinAvtive is 0 or in challenge mode; otherwise the
			// popup answer goes to Event_ProtectWinningStreak.
			if(Net_Data.GetInstance().m_NetCB_nLoseCWinAvtive == 0 || Director.MenuDirector.GetInstance().m_bChallengeMode)
				Net_Mgr.GetInstance().Web_Request( EnumList.eWEBCOMM.GAME_BATTLE_START );
			else
			{//이긴 적 보호!
				Util.PopupBox.GetInstance().SetPopupBox_ProtectWinningStreak(Event_ProtectWinningStreak);
			}
		}
	}
	/// <summary>
	/// A value of 0 clears m_NetCB_nLoseCWinAvtive and sends GAME_BATTLE_KEEPWINNINGSTREAK. Any
	/// other value checks funds: -1 sets the flag to 1 and sends the same request, while 0, 1 or 4
	/// go to PriceChecking. m_bStart is cleared in every branch, re-enabling Click_GameStart.
	/// </summary>
	private void Event_ProtectWinningStreak(int value)
	{
		if(value == 0)
		{
			Net_Data.GetInstance().m_NetCB_nLoseCWinAvtive = 0;
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_BATTLE_KEEPWINNINGSTREAK);
		}
		else
		{
			int nCheck = Check_Pay();
			string strPriceType = string.Empty;
			switch(nCheck)
			{
				case -1:	Net_Data.GetInstance().m_NetCB_nLoseCWinAvtive = 1;
							Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_BATTLE_KEEPWINNINGSTREAK);break;
				case 1: 	Util.Utility.GetInstance().PriceChecking(1);break;
				case 0: 	Util.Utility.GetInstance().PriceChecking(0);break;
				case 4: 	Util.Utility.GetInstance().PriceChecking(4);break;
			}
		}
		m_bStart = false;
	}
	/// <summary>
	/// Returns -1 when the price is affordable or the price type is not 0, 1 or 4; otherwise it
	/// returns the price type. For example, with type 1, price 100, nCash 150 and nVirtualUseMagu
	/// 60, only 90 is available, so it returns 1.
	/// </summary>
	private int Check_Pay()
	{
		if(Net_Data.GetInstance().m_NetCB_nLoseCWinPriceType == 1)
		{
			if(Net_Data.GetInstance().m_NetCB_nLoseCWinPrice <= (UserInfo.GetInstance().m_stUserInfo.nCash) - UserInfo.GetInstance().m_stUserInfo.nVirtualUseMagu)
			   return -1;
			else
			   return 1;
		}
		if(Net_Data.GetInstance().m_NetCB_nLoseCWinPriceType == 0)
		{
			if(Net_Data.GetInstance().m_NetCB_nLoseCWinPrice <= (UserInfo.GetInstance().m_stUserInfo.nGuny) - UserInfo.GetInstance().m_stUserInfo.nVirtualUseGuny)
				return -1;
			else
				return 0;
		}
		if(Net_Data.GetInstance().m_NetCB_nLoseCWinPriceType == 4)
		{
			// Type 4 compares against nSocialPoint alone, with no virtual amount subtracted.
			if(Net_Data.GetInstance().m_NetCB_nLoseCWinPrice <= UserInfo.GetInstance().m_stUserInfo.nSocialPoint)
				return -1;
			
			return 4;
		}
		return -1;
	}
#endregion
}
