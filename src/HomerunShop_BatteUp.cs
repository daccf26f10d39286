/*
 * Runs the batting-training tab of the homerun shop. It has four training types, indices 0 to 3,
 * and reads each level from Net_Data's m_stHomerunGameInfo.batterLevel. The selected type is
 * marked by where m_BatteUpCover sits; the buy button finds the selection by matching that
 * position against the boxes. The panel shows the current and next level, two explanation lines
 * and a price of 500 + level × 500, capped at level 30. Buying checks money, stores the price,
 * 1-based type and level in Net_Data, and opens the upgrade box. After the server replies,
 * BatteUpReflash writes the new level back using the stored type.
 */
using UnityEngine;

public class HomerunShop_BatteUp : MonoBehaviour {
	
	public UISprite[]		m_BatItemBox;
	public UILabel[]		m_TrainingName;
	public UILabel[]		m_BatteUpLevel;
	public GameObject[]		m_BatteUpType;
	public UILabel[]		m_BatteUpName;
	public UILabel[]		m_BatteUpExplain;
	public UILabel			m_BatteUpPrice;
	public GameObject		m_BatteUpPriceSprite;
	public Transform		m_BatteUpCover;
	public GameObject		m_BatterUpMask;
	public GameObject		m_LockCover;
	
	/// <summary>
	/// One flag per training type; true marks the selected one.
	/// </summary>
	private bool[]	m_bStateUp = new bool[4];
	/// <summary>
	/// A field initializer, so the text manager must be usable when this component is created. It
	/// holds four format strings, one per type, each filled with a level number.
	/// </summary>
	private string[]	m_strLevelExplain = BpTextResourceManager.GetInstance().GetStringArrayWithKey("ui_itemTab_text0_1", 4);

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	//--------------------------------------
	public void Initialize() {
		InitBatteUp();
	}
	public void ReInit() {
	}
	// 타자 훈련 초기화
	private void InitBatteUp()
	{
		for(int i = 0; i < 4; i++)
		{
			m_bStateUp[i] = false;
			// Each type's level shows as, for example, "Lv.3".
			m_BatteUpLevel[i].text = string.Format("Lv.{0}", Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[i]);
		}
		// Type 0 starts selected, but the cover is not moved here; the shop's batting tab button
		// moves it with SetCoverPos(0).
		m_bStateUp[0] = true;

		// Visibility rule for the four type objects: level 0 or below shows 0 and 3, level 30
		// shows 1 and 2, and any level in between shows 2 and 3. BatterUpBtnSprite and
		// BatteUpReflash repeat this rule.
		if(Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[0] <= 0)
		{
			m_BatteUpType[0].SetActive(true);
			m_BatteUpType[1].SetActive(false);
			m_BatteUpType[2].SetActive(false);
			m_BatteUpType[3].SetActive(true);
		}
		else
		{
			m_BatteUpType[0].SetActive(false);
			m_BatteUpType[2].SetActive(true);
			if(Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[0] == 30)
			{
				m_BatteUpType[1].SetActive(true);
				m_BatteUpType[3].SetActive(false);
			}
			else
			{
				m_BatteUpType[1].SetActive(false);
				m_BatteUpType[3].SetActive(true);
			}
		}
		
		// Name 0 is the current level and name 1 the next. Explanation 0 is formatted with level−1
		// and explanation 1 with level, so level 5 gives names "5" and "6" and arguments 4 and 5.
		m_BatteUpName[0].text = string.Format("{0}", Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[0]);
		m_BatteUpName[1].text = string.Format("{0}", Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[0]+1);
		m_BatteUpExplain[0].text = string.Format(m_strLevelExplain[0], (Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[0]-1));
		m_BatteUpExplain[1].text = string.Format(m_strLevelExplain[0], Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[0]);
		
		if(Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[0] >= 30)
		{
			m_BatteUpPrice.text = "MAX";
			m_BatteUpPriceSprite.SetActive(false);
		}
		else
		{
			// Level 0 costs 500, level 5 costs 3000 and level 29 costs 15000, shown with comma
			// grouping.
			m_BatteUpPrice.text = Util.Utility.ChangeStringCommaFormat(string.Format("{0}", 500+(Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[0]*500)));
			m_BatteUpPriceSprite.SetActive(true);
		}

		for(int i=0; i<m_TrainingName.Length; ++i)
		{
			// Each label uses its own GameObject name as its text key.
			m_TrainingName[i].text = BpTextResourceManager.GetInstance().GetStringWithKey(m_TrainingName[i].name);
		}
	}
	
	private void BatterUpBtnSprite(int Index, int nMaskPos)
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);

		for(int i = 0; i < 4; i++)
		{
			m_bStateUp[i] = false;
			m_BatItemBox[i].spriteName = "common2_item_box";
		}
		
		m_bStateUp[Index] = true;
		// The mask's x comes from the caller and its y is fixed at 65.
		m_BatterUpMask.transform.localPosition = new Vector3(nMaskPos, 65f, 0f);
		
		// The cover's position is the selection state that CallBackBatterUpBtn checks.
		m_BatteUpCover.localPosition = m_BatItemBox[Index].transform.localPosition;
		m_BatItemBox[Index].spriteName = "common2_item_box_active";
		
		if(Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[Index] <= 0)
		{
			m_BatteUpType[0].SetActive(true);
			m_BatteUpType[1].SetActive(false);
			m_BatteUpType[2].SetActive(false);
			m_BatteUpType[3].SetActive(true);
		}
		else
		{
			m_BatteUpType[0].SetActive(false);
			m_BatteUpType[2].SetActive(true);
			if(Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[Index] == 30)
			{
				m_BatteUpType[1].SetActive(true);
				m_BatteUpType[3].SetActive(false);
			}
			else
			{
				m_BatteUpType[1].SetActive(false);
				m_BatteUpType[3].SetActive(true);
			}
		}
		
		m_BatteUpName[0].text = string.Format("{0}", Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[Index]);
		m_BatteUpName[1].text = string.Format("{0}", Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[Index]+1);
		
		m_BatteUpExplain[0].text = string.Format(m_strLevelExplain[Index], (Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[Index]-1));
		m_BatteUpExplain[1].text = string.Format(m_strLevelExplain[Index], Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[Index]);

		if(Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[Index] >= 30)
		{
			m_BatteUpPrice.text = "MAX";
			m_BatteUpPriceSprite.SetActive(false);
		}
		else
		{
			m_BatteUpPrice.text = Util.Utility.ChangeStringCommaFormat(string.Format("{0}", 500+(Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[Index]*500)));
			m_BatteUpPriceSprite.SetActive(true);
		}
	}
	
	public void SetCoverPos(int nIndex) {
		m_BatteUpCover.localPosition = m_BatItemBox[nIndex].transform.localPosition;
	}
	// 타자 훈련 서버 처리 끝난 후에 갱신
	public void BatteUpReflash(int nLevel)	{
		// CallBackBatterUpBtn stores the type as i+1, so type 2 maps to index 1. The new level is
		// also written into the cached game info, so later selections show it.
		int nType = Network_Web.Net_Data.GetInstance().m_nHomerunLevelType-1;
		Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[nType] = nLevel;
		m_BatteUpLevel[nType].text = string.Format("Lv.{0}", nLevel);

		if(nLevel <= 0)
		{
			m_BatteUpType[0].SetActive(true);
			m_BatteUpType[1].SetActive(false);
			m_BatteUpType[2].SetActive(false);
			m_BatteUpType[3].SetActive(true);
		} else
		{
			m_BatteUpType[0].SetActive(false);
			m_BatteUpType[2].SetActive(true);
			if(nLevel == 30)
			{
				m_BatteUpType[1].SetActive(true);
				m_BatteUpType[3].SetActive(false);
			} else
			{
				m_BatteUpType[1].SetActive(false);
				m_BatteUpType[3].SetActive(true);
			}
		}
		
		m_BatteUpName[0].text = string.Format("{0}", nLevel);
		m_BatteUpName[1].text = string.Format("{0}", nLevel+1);
		// The detail panel is rewritten for nType, on the assumption that the upgraded type is the
		// one still selected.
		m_BatteUpExplain[0].text = string.Format(m_strLevelExplain[nType], (nLevel-1));
		m_BatteUpExplain[1].text = string.Format(m_strLevelExplain[nType], nLevel);
		if(nLevel >= 30)
		{
			m_BatteUpPrice.text = "MAX";
			m_BatteUpPriceSprite.SetActive(false);
		} else
		{
			m_BatteUpPrice.text = Util.Utility.ChangeStringCommaFormat(string.Format("{0}", 500+(nLevel*500)));
			m_BatteUpPriceSprite.SetActive(true);
		}
	}
	
	public void CallBackPowerUpBtn()
	{
		if(m_LockCover.activeSelf)
			return;
		
		// The mask x offsets for the four types are −145, −50, 45 and 140, about 95 apart.
		BatterUpBtnSprite(0, -145);
		
	}
	public void CallBackContUpBtn()
	{
		if(m_LockCover.activeSelf)
			return;
		
		BatterUpBtnSprite(1, -50);
	}
	public void CallBackStaUpBtn()
	{
		if(m_LockCover.activeSelf)
			return;
		
		BatterUpBtnSprite(2, 45);
	}
	public void CallBackConUpBtn()
	{
		if(m_LockCover.activeSelf)
			return;
		
		BatterUpBtnSprite(3, 140);
	}
	
	public void CallBackBatterUpBtn()
	{
		if(m_LockCover.activeSelf)
			return;
		
		// This is set before any check, so it stays set even when the purchase stops early.
		Network_Web.Net_Data.GetInstance().m_nPricebuyTab = 1;
		
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		
		for(int i = 0; i < 4; i++)
		{
			// Uses Unity's approximate Vector3 equality. Types already at level 30 are skipped, so
			// a selected maxed type matches no box and the loop ends with no popup.
			if(m_BatteUpCover.localPosition == m_BatItemBox[i].transform.localPosition && Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[i] < 30)
			{
				// 돈 소모 체크
				if(Data_Base.UserInfo.GetInstance().m_stUserInfo.nGuny - Data_Base.UserInfo.GetInstance().m_stUserInfo.nVirtualUseGuny < 500+(Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[i]*500))
				{
					Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8")
																  , BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_0")
																  , "common2_icon_nono"
																  , string.Empty
																  , PopupCtrl.GetInstance().PriceBuyEvent);
					return;
				}
				else
				{
					
					// Stored before the popup, because BatteUpReflash later reads
					// m_nHomerunLevelType to find which type to update.
					Network_Web.Net_Data.GetInstance().m_nHomerunLevelPrice = 500+(Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[i]*500);
					Network_Web.Net_Data.GetInstance().m_nHomerunLevelType = i+1;
					Network_Web.Net_Data.GetInstance().m_nHomerunLevel = Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.batterLevel[i];
					if(Network_Web.Net_Data.GetInstance().m_nHomerunLevel >= 30)
					{
						Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8")
																	  , BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text10")
																	  , string.Empty
																	  , "common2_max_level");
						
						return;
					}
					else
					{
						// Opens the upgrade box with the 1-based type and the current level; the
						// break stops the loop at the first matching box.
						Util.PopupBox.GetInstance().SetHomerunUpBox(i+1, Network_Web.Net_Data.GetInstance().m_nHomerunLevel);
					}
					break;
				}
			}
		}
	}
}
