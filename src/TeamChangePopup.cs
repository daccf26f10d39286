/*
 * Runs the team-change popup. Start fills a reusable grid with every team except the user's
 * current one. TeamChangePopupCallBack records the pick in UserInfo.nBuffTeamIdx. CallBackYes and
 * CallBackReturn switch between the list page and a confirmation page that shows the picked team.
 * CallBackOK either requests the change or, while the league state is 1, offers a season reset
 * instead, and it closes the popup in every case.
 */
using UnityEngine;
using NGUIUsage;
using Data_Base;
using Network_Web;
using EnumList;

public class TeamChangePopup : MonoBehaviour 
{

	public GameObject		m_TeamChangePage;
	public GameObject		m_LastCheckPage;

	public UIReuseGrid		uiReuseGrid;
	public UIPanel uiReuseListPanel;

	public UITexture			m_TeamLogo;
	public UISprite			m_Cover;
	public UILabel			m_TeamName;
	public int				m_nTeam;

	public UILabel			m_LastCheckText;

	void Start ()
	{
		CB_Util.GetInstance().LabelManegement(this.gameObject, "TeamChangePopup_label0", 
		                                      3 );
		// Puts the scrolling list's panel one depth above this popup's panel so the list draws on
		// top.
		uiReuseListPanel.depth = transform.GetComponent<UIPanel>().depth + 1;

		// After the loop this holds the first team index that is not the user's, or -1 if there is
		// none.
		m_nTeam = -1;
		
		int nLen, nCnt = 0;

		// Clears the team data before reloading, so reopening the popup does not duplicate
		// entries.
		CreateTeamDataManager.instance.CreateTeamData.Clear ();
		CreateTeamDataManager.instance.LoadData ();

		for (nLen = 0; nLen < CreateTeamDataManager.instance.CreateTeamData.Count; ++nLen)
		{
			// Skips the user's current team. For example, with team 2 of 0 to 9, the grid gets 0,
			// 1 and 3 to 9, and m_nTeam becomes 0.
			if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx != nLen)
			{
				if (m_nTeam == -1)
					m_nTeam = nLen;
				TeamChangePopupData teamData = new TeamChangePopupData();
				teamData.ObjectIdx = nLen;
				
				uiReuseGrid.AddItem(teamData, false);
				++nCnt;
			}
		}
		uiReuseGrid.UpdateAllItemData();
		m_LastCheckText.text = BpTextResourceManager.GetInstance ().GetStringWithKey ("TeamChangePopup_text0", new object[0]);

		// Turns off the busy indicator once the list is built.
		Indicator.GetInstance().Disabled();
	}

	void Update () {
	
	}

	#region 버튼
	public void CallBackYes()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		m_TeamChangePage.SetActive(false);
		m_LastCheckPage.SetActive(true);

		// Shows the team picked in the list, which TeamChangePopupCallBack has stored in
		// nBuffTeamIdx.
		m_TeamLogo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(
										Data_Base.UserInfo.GetInstance().m_stUserInfo.nBuffTeamIdx, true));
		// The bracketed hex prefix is an NGUI colour tag for the team name.
		m_TeamName.text = string.Format("[cccccc]{0}",BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_SAMSUNG",
										Data_Base.UserInfo.GetInstance().m_stUserInfo.nBuffTeamIdx));
	}

	public void CallBackReturn()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		m_TeamChangePage.SetActive(true);
		m_LastCheckPage.SetActive(false);
	}
	public void CallBackClose()
	{
		// The popup key is this object's name parsed as an integer.
		int nKey = int.Parse(this.name);
		Util.PopupBox.GetInstance().DeletePopup(nKey);		
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);

		// In the shop view, closing restores web view 0 when another middle tab is active.
		if( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
		{
			if( NewShopPage.GetInstance().m_nMiddleTab != 0)
			{
				NewShopPage.GetInstance().WebViewEnable(0);
			}
		}
	}
	public void CallBackSelecting(GameObject _Button)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
		int nNumber = int.Parse(_Button.name);

	}
	public void CallBackOK()
	{		
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

		// Any league state other than 1 lets the change go ahead: the picked team is copied to
		// Net_Data before the request is sent.
		if(TeamLeagueData.GetInstance().m_stTeamLeagueData.nState != 1)
		{
			Net_Data.GetInstance().m_nBufTeam = Data_Base.UserInfo.GetInstance().m_stUserInfo.nBuffTeamIdx;
			Net_Mgr.GetInstance().Web_Request(eWEBCOMM.ITEM_TEAMCHANGE);
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		}
		else
		{
			// While the league state is 1, the change is refused. If a season reset is available,
			// the notice offers it through SeasonInitBuy; otherwise it is a plain notice with no
			// callback.
			if(Net_Data.GetInstance().m_nSeasonResetActive == 1)
			{

				Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]), 
				                                              BpTextResourceManager.GetInstance().GetStringWithKey("TeamChangePopup_00", new object[0]), 
				                                              "common2_icon_nono", 
				                                              string.Empty, 
				                                              SeasonInitBuy, -1000,0);
			}else
			{
				Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8", new object[0]), 
				                                              			BpTextResourceManager.GetInstance().GetStringWithKey("ShopPage_text3", new object[0]), 
				                                              			"common2_icon_nono", 
				                                              			string.Empty, 
				                                              			null);
			}
		}
		// Runs in every branch, so the popup closes whatever the outcome.
		int nKey = int.Parse(this.name);
		Util.PopupBox.GetInstance().DeletePopup(nKey);
	}

	public void SeasonInitBuy(int value)
	{
		// A value of 0 returns without acting. In the shop view the reset box is opened directly;
		// elsewhere the buy type is set to SeasonReset before the box is set up.
		if(value == 0)
			return;
		if(UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
		{
			OutsidItemBuy_Util.GetInstance().Active_SeasonResetBox();
		}else
		{
			OutsidItemBuy_Util.GetInstance().m_ItemBuyType = OutsidItemBuy_Util.eType.SeasonReset;
			OutsidItemBuy_Util.GetInstance().Set_SeasonResetBox();
		}
	}

	public void SeasonInitBuyEvent(int value)
	{
		if(value == 0)
			return;

		// Sends the season-reset request once a nonzero value confirms it.
		Net_Mgr.GetInstance().Web_Request(eWEBCOMM.GAME_SINGLE_SEASONRESET);
	}
	#endregion 버튼
}
