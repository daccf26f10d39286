/*
 * Unity popup that shows a player's VIP status, either as a grade-reached notice (FIRST or UP) or
 * as an info page with an experience gauge and one list entry per grade. Init_VipData reads the
 * VIP block of the shared UserInfo singleton and fills the tab for the requested type.
 * CallBack_DirectButton reuses the same popup: it hides the current tab and moves the popup off
 * screen. It then stores the grade in stUseVip.value and re-initialises as INFO. Set_ScrollBar
 * runs 0.2 s later, reads that value, and moves the popup back on screen.
 */
using UnityEngine;
using System;

public class PopupBox_VIP : MonoBehaviour 
{
	public UIPanel[] m_NumPanel;

	public GameObject[] m_TabType;

	/// <summary>
	/// Popup key parsed from the GameObject name; CallBack_YesButton deletes popups nKey and nKey +
	/// 1.
	/// </summary>
	private int nKey;
	private int nType;

	public UILabel[] m_FirstLabel;
	public GameObject m_TitleSprite;
	public UILabel[] m_UpLabel;
	public UISprite[] m_UpNum;
	public UILabel m_everyDay;

	public UILabel[] m_InfoLabel;
	public UILabel m_InfoGageText;
	public UISprite m_InfoGage;
	public UISprite[] m_InfoNum;

	public GameObject[] m_InfoTab;
	public GameObject[] m_InfoSubTab;	

	public GameObject m_InfoTabEffect;
	public UISprite[] m_InfoTabSprite;
	
	public GameObject m_Grid;
	public UIPanel m_ScrollPanel;
	public UIScrollBar m_ScrollBar;
	private VIP_Info_List[] m_Info_List;

	private BpTextResourceManager m_BpText = BpTextResourceManager.GetInstance();

	/// <summary>
	/// Returns num plus the remainder of num divided by 0.01 raised to a. For a = 1 the divisor is
	/// 0.01.
	/// </summary>
	public double roun(double num, int a) 
	{ 
		return num + (num % (Math.Pow(0.01, a)));
	}

	public void Init_VipData(EnumList.eVIP_POPUPBOX_TYPE type, bool bSuccess = true)
	{
		// The GameObject name must be an integer string, or int.Parse throws a FormatException
		// before anything is drawn.
		nKey = int.Parse(name);
		nType = (int)type;

		m_TabType[nType].SetActive(true);

		int nVipGrade = 0;
		int nVipExp = 1;

		// Raising the starting render queue by 100 draws this popup after an open upgrade-effect
		// or retry popup.
		if (UpGradeEffectPopup.pInstance != null)
			GetComponent<UIPanel>().startingRenderQueue = GetComponent<UIPanel>().startingRenderQueue + 100;
		else if (GradeUpRetryPopup.pInstance != null)
			GetComponent<UIPanel>().startingRenderQueue = GetComponent<UIPanel>().startingRenderQueue + 100;

		if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.bVip) 
		{
			nVipGrade = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade;
			// The grade is capped at the number of grade entries, so later lookups by nVipGrade
			// stay tied to that table size.
			if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade >= Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nGrade.Count)
				nVipGrade = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nGrade.Count;
			
			// Non-VIP users keep grade 0 and exp 1, and the second sub-tab is shown instead of the
			// first.
			nVipExp = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyExp;
			m_InfoSubTab[0].SetActive(true);
			m_InfoSubTab[1].SetActive(false);
		}
		else 
		{
			m_InfoSubTab[0].SetActive(false);
			m_InfoSubTab[1].SetActive(true);
		}

		switch (type)
		{
			case EnumList.eVIP_POPUPBOX_TYPE.FIRST:
			case EnumList.eVIP_POPUPBOX_TYPE.UP:
				if (bSuccess)
				{
					m_TitleSprite.SetActive(true);
					m_UpLabel[8].gameObject.SetActive(false);
					m_UpLabel[9].gameObject.SetActive(false);
					m_UpLabel[0].text = m_BpText.GetStringWithKey("vipPopup_text1");
					m_UpLabel[1].text = m_BpText.GetStringWithKey("vipPopup_text2", nVipGrade);
					m_UpLabel[2].text = m_BpText.GetStringWithKey("vipPopup_text12", nVipGrade);
					// Description tables are read at nVipGrade - 1, so this branch expects a grade
					// of at least 1.
					m_UpLabel[3].text = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.strDesc2[nVipGrade - 1];
					// A single digit uses one sprite at y = -7 and hides the second. Grade 12
					// instead becomes vip_num_1 and vip_num_2.
					if (nVipGrade < 10)
					{
						m_UpNum[0].transform.localPosition = new Vector3(0, -7, 0);
						m_UpNum[0].spriteName = string.Format("vip_num_{0}", nVipGrade);
						m_UpNum[1].gameObject.SetActive(false);
						m_UpNum[0].MakePixelPerfect();
					}
					else
					{
						m_UpNum[0].spriteName = string.Format("vip_num_{0}", (nVipGrade/10));
						m_UpNum[1].spriteName = string.Format("vip_num_{0}", (nVipGrade%10));
						m_UpNum[0].MakePixelPerfect();
						m_UpNum[1].MakePixelPerfect();
					}
					// At grade 1, label 7 shows the next entry, strDesc2[1]. Otherwise label 2
					// ends up with the text for nVipGrade - 1.
					if (nVipGrade == 1)
					{
						m_UpLabel[7].gameObject.SetActive(true);
						m_UpLabel[7].text = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.strDesc2[nVipGrade];
					}
					else
					{
						m_UpLabel[2].gameObject.SetActive(true);
						m_UpLabel[2].text = m_BpText.GetStringWithKey("vipPopup_text12", nVipGrade - 1);
						m_UpLabel[3].text = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.strDesc2[nVipGrade - 1];
					}
				}
				else
				{
					m_TitleSprite.SetActive(false);
					m_UpLabel[0].gameObject.SetActive(false);
					m_UpLabel[1].gameObject.SetActive(false);
					m_UpLabel[8].text = m_BpText.GetStringWithKey("vipPopup_text18");

					// The remaining-progress text is only built below grade 20. It reads
					// nNextExp[nVipGrade] as the next threshold.
					if (nVipGrade < 20)
					{
						float percent = 0;
						float nGageMin = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nNextExp[nVipGrade - 1];
						float nGageMax = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nNextExp[nVipGrade] - nGageMin;

						float nGageCurEX = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyPrevExp;
						// percent is the fraction of the span between this grade's and the next
						// grade's threshold already earned. Exp at or below the lower threshold
						// gives 0.
						nGageCurEX = nVipExp - nGageMin;
						if (nGageCurEX <= 0.0f)
							percent = 0f;
						else
							percent = (float)roun(nGageCurEX / nGageMax, 1);

						// The shown figure is the percentage still missing: a fraction of 0.25
						// displays 75.
						m_UpLabel[9].text = m_BpText.GetStringWithKey("vipPopup_text17", new object[3] { nVipGrade + 1, (int)(100f - percent * 100f), nVipGrade + 1 });
						if (nVipGrade == 1)
							m_UpLabel[7].gameObject.SetActive(true);
						else
							m_UpLabel[2].gameObject.SetActive(true);
						m_UpLabel[2].text = m_BpText.GetStringWithKey("vipPopup_text12", nVipGrade - 1);
						m_UpLabel[3].text = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.strDesc2[nVipGrade];
						m_UpLabel[7].text = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.strDesc2[nVipGrade];
					}
				}
				m_UpLabel[4].text = m_BpText.GetStringWithKey("vipPopup_text3");
				m_UpLabel[5].text = m_BpText.GetStringWithKey("User_UpGrade_label1");
				m_UpLabel[6].text = m_BpText.GetStringWithKey("ui_single_rewardOK_label8");

				m_NumPanel[0].depth = GetComponent<UIPanel>().depth;
				transform.localPosition = new Vector3(0, 0, -880f);

				// The every-day label is shown only when the reward type for the current grade is
				// not 15.
				if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nRType[nVipGrade - 1] != 15) 
				{
					m_everyDay.text = BpTextResourceManager .GetInstance().GetStringWithKey("vipPopup_text19");
					m_everyDay.gameObject.SetActive(true);
				}
				Indicator.GetInstance().Disabled();
				break;

			case EnumList.eVIP_POPUPBOX_TYPE.INFO:
				m_InfoLabel[0].text = m_BpText.GetStringWithKey("vipPopup_text10");

				m_InfoLabel[1].text = m_BpText.GetStringWithKey("vipPopup_text4", Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName, nVipGrade);

				m_InfoLabel[2].text = m_BpText.GetStringWithKey("vipPopup_text11");
				m_InfoLabel[3].text = m_BpText.GetStringWithKey("vipPopup_text5");

				m_InfoLabel[4].text = m_BpText.GetStringWithKey("vipPopup_text13");
				m_InfoLabel[5].text = m_BpText.GetStringWithKey("vipPopup_text14");
				m_InfoLabel[6].text = m_BpText.GetStringWithKey("vipPopup_text15");

				m_NumPanel[1].depth = GetComponent<UIPanel>().depth;

				// Same digit-sprite split as the upgrade tab, scaled to 0.7 after MakePixelPerfect
				// so the pixel-perfect size is then shrunk.
				if (nVipGrade < 10)
				{
					m_InfoNum[0].transform.localPosition = new Vector3(0, -7, 0);
					m_InfoNum[0].spriteName = string.Format("vip_num_{0}", nVipGrade);
					m_InfoNum[1].gameObject.SetActive(false);
					m_InfoNum[0].MakePixelPerfect();
					m_InfoNum[0].transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				}
				else
				{
					m_InfoNum[0].spriteName = string.Format("vip_num_{0}", (nVipGrade/10));
					m_InfoNum[1].spriteName = string.Format("vip_num_{0}", (nVipGrade%10));
					m_InfoNum[0].MakePixelPerfect();
					m_InfoNum[1].MakePixelPerfect();
					m_InfoNum[1].transform.localScale = m_InfoNum[0].transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				}

				if (nVipGrade > 1) 
				{
					// At the top grade the gauge is drawn full at 150 px and the text shows the
					// final threshold over itself.
					if (nVipGrade >= Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nGrade.Count)
					{
						int nGagefixmax = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nNextExp[nVipGrade - 1];
						m_InfoGage.width = 150;
						m_InfoGageText.text = string.Format("{0}/{1}", Util.Utility.ChangeStringCommaFormat(nGagefixmax.ToString()), Util.Utility.ChangeStringCommaFormat(nGagefixmax.ToString()));
					}		
					else
					{
						int nGageMin = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nNextExp[nVipGrade - 1];
						int nGageMax = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nNextExp[nVipGrade];
						int nGageCurEX = nVipExp - nGageMin;
						int nGageMaxEX = nGageMax - nGageMin;
						if (nGageCurEX == 0)
							m_InfoGage.width = 0;
						else
							m_InfoGage.width = nGageCurEX * 150 / nGageMaxEX;

						m_InfoGageText.text = string.Format("{0}/{1}", Util.Utility.ChangeStringCommaFormat(nVipExp.ToString()), Util.Utility.ChangeStringCommaFormat(nGageMax.ToString()));	
					}
				}
				else 
				{
					// Grades 0 and 1 both use the first two thresholds.
					int nGageMin = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nNextExp[0];
					int nGageMax = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nNextExp[1];
					int nGageCurEX = nVipExp - nGageMin;
					int nGageMaxEX = nGageMax - nGageMin;

					if (nGageCurEX == 0)
						m_InfoGage.width = 0;
					else
						m_InfoGage.width = nGageCurEX * 150 / nGageMaxEX;
					
					m_InfoGageText.text = string.Format("{0}/{1}", Util.Utility.ChangeStringCommaFormat(nVipExp.ToString()), Util.Utility.ChangeStringCommaFormat(nGageMax.ToString()));
				}

				// One list entry is created per grade. Set_ScrollBar later depends on this array's
				// length.
				m_Info_List = new VIP_Info_List[Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nGrade.Count];
				
				GameObject ptc = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("m_popup/VIP_Info_List"));
				
				for (int i = 0; i < m_Info_List.Length; i++)
				{
					GameObject clone = Instantiate(ptc, transform.position, transform.rotation);
					m_Info_List[i] = clone.GetComponent<VIP_Info_List>();
					m_Info_List[i].transform.parent = m_Grid.transform;
					m_Info_List[i].transform.localPosition = Vector3.zero;
					m_Info_List[i].transform.localScale = Vector3.one;

					// Each entry is parented to the grid with reset position and scale, then drawn
					// with its zero-based index.
					m_Info_List[i].Draw(i);
				}
				
				m_ScrollPanel.depth = GetComponent<UIPanel>().depth+1;
				
				// The scroll position is set after a 0.2 s delay rather than immediately. That
				// call also disables the indicator for the INFO path.
				Invoke("Set_ScrollBar", 0.2f);
			break;
		}
	}

	/// <summary>
	/// Shows the first info tab with the selected tab sprite and enables the tab effect; the shop
	/// callback is its mirror.
	/// </summary>
	private void CallBack_InfoTabButton_Class()
	{		
		Sound_Control.GetInstance().Play_OneShot(CM_SOUND.MEFF11);		
		m_InfoTab[0].SetActive(true);
		m_InfoTab[1].SetActive(false);
		
		m_InfoTabSprite[0].spriteName = string.Format("common_tab_btn_2");
		m_InfoTabSprite[1].spriteName = string.Format("common_tab_btn_1");
		m_InfoTabEffect.SetActive(true);
	}
	
	private void CallBack_InfoTabButton_Shop()
	{
		Sound_Control.GetInstance().Play_OneShot(CM_SOUND.MEFF11);
		m_InfoTab[0].SetActive(false);
		m_InfoTab[1].SetActive(true);
		m_InfoTabSprite[0].spriteName = string.Format("common_tab_btn_1");
		m_InfoTabSprite[1].spriteName = string.Format("common_tab_btn_2");
		m_InfoTabEffect.SetActive(false);
	}
	
	private void Set_ScrollBar()
	{
		int nMyrade = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.value;
		
		// Integer grade minus one is divided as a float. With 20 entries and value 5, this gives 4
		// / 15.42 ≈ 0.26, and value 1 gives 0.
		m_ScrollBar.value = ((nMyrade - 1)) / (m_Info_List.Length - 4.58f);
		
		// Restores the on-screen position that CallBack_DirectButton moved away.
		transform.localPosition = new Vector3(0, 0, -880f);
		Indicator.GetInstance().Disabled();
	}

	private void CallBack_CenterSound() 
	{
		Sound_Control.GetInstance().Play_OneShot(CM_SOUND.MEFF_2_24);
	}

	private void CallBack_YesButton()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		
		// Removes the popup keyed one above this one first, then this popup itself.
		Util.PopupBox.GetInstance().DeletePopup(nKey + 1);
		Util.PopupBox.GetInstance().DeletePopup(nKey);

		if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP)
		{
			// In the shop view, the web view is re-enabled only when both the top and middle tabs
			// are non-zero; in the item view it always is.
			if(NewShopPage.GetInstance().m_nTopTab != 0
				&& NewShopPage.GetInstance().m_nMiddleTab != 0)
				{
					NewShopPage.GetInstance().WebViewEnable(0);
				}
		}
		else if (UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.ITEM)
		{
			HaveItemPage.GetInstance().WebEnableEvent(0);
		}
		// Clears the shared menu-button flag after the popup closes.
		Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
	}

	private void CallBack_DirectButton() 
	{

		// The indicator stays active and the popup sits at x = 1500 until Set_ScrollBar resets
		// both.
		Indicator.GetInstance().Active ();

		transform.localPosition = new Vector3(1500f, 0, -880f);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_24);

		m_TabType[nType].SetActive(false);
		int nVipGrade = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade;
		// Stores the current grade where Set_ScrollBar reads it to position the list.
		Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.value = nVipGrade;
		Init_VipData(EnumList.eVIP_POPUPBOX_TYPE.INFO);
	}
}
