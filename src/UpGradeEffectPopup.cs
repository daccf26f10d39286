/*
 * Shows the result of a card upgrade or evolution and handles paid retries. Init draws the cards,
 * removes the consumed card from the owned list, and schedules the sounds and StartMask. Update
 * then shrinks the card panels' clip regions until m_Finished[0] turns on, and FinishedSound shows
 * the finish buttons. A retry goes through CallBack_Retry, a confirm popup and a web request,
 * after which Set_Retry draws the new card. CloseEvnet clears the enchant data shared through
 * Card_Utill, and Net_Data's m_nGradeAndEvolutionType selects evolution data at 0 and grade data
 * otherwise.
 */
using UnityEngine;
using Network_Web;

using Director;
using Data_Base;
using Util;
using UIManager;
using EnumList;

public class UpGradeEffectPopup : MonoBehaviour 
{
	/// <summary>
	/// Init assigns itself here, so GetInstance returns the most recently initialised popup once
	/// Init has run.
	/// </summary>
	public static UpGradeEffectPopup pInstance = null;
	public static UpGradeEffectPopup GetInstance()
	{
		if (pInstance == null)
		{
			pInstance = new UpGradeEffectPopup();
		}
		
		return pInstance;
	}
	
	public UIPanel[]		m_Panel;
	public GameObject[]		m_Finished;
	public GameObject[]		m_FinishedButton;
	public GameObject[]		m_AddCardBG;
	public GameObject[]		m_AddCard;
	public UISprite[]		m_Select;
	public UISprite[]		m_RetryPriceType;
	public UILabel[]		m_RetryPrice;
	public UILabel[]		m_Text;
	public GameObject		m_CardBG;
	public GameObject		Success;
	public UIPanel[]		m_CardPanel;
	public Animator			m_Anim;
	public int				m_nSelect = 0;
	
	/// <summary>
	/// Slot 0 holds the card under m_CardBG and slot 1 the consumed card in m_CardPanel[0]. Slots 2
	/// to 5 hold result cards, so at most four results fit; a fifth would index past the array.
	/// </summary>
	private GameObject[]	m_Card		= new GameObject[6];
	private int				m_nRetryPirceType;
	private int				m_nRetryPirce_01;
	private int				m_nRetryPirce_02;
	private int				m_nRetrySailPur_01;
	private int				m_nRetrySailPur_02;
	
	private int				m_nType;
	private int				m_nIndex;
	private int				m_nGrade;
	
	/// <summary>
	/// Next free m_Card index and next m_CardPanel index for result cards. Each drawn result
	/// increments both, and Init expects them at 2 and 1 because it never resets them.
	/// </summary>
	private int				slot = 2;
	private int				slot2 = 1;
	
	/// <summary>
	/// Clip heights of the first and last used card panels, reduced by 1 per Update tick once the
	/// mask starts. After 30 ticks, about 0.9 s, each is 93.
	/// </summary>
	private float			m_y1 = 123f;
	private float			m_y2 = 123f;
	
	/// <summary>
	/// Clip centres for the same two panels; m_cy1 grows and m_cy2 falls by 1 each tick alongside
	/// the heights.
	/// </summary>
	private float			m_cy1;
	private float			m_cy2;
	/// <summary>
	/// Update moves the mask only after Time.time passes this; each step sets it 0.03 s ahead, so
	/// the clip changes about 33 times a second regardless of frame rate.
	/// </summary>
	private float			m_fNextTime;
	private bool			bCheck;
	
	/// <summary>
	/// Keeps BaseBallSound to a single scheduling per popup, since Update would otherwise invoke it
	/// every frame while masking.
	/// </summary>
	private bool			m_bBaseBallSound;
	
	void Start () 
	{
	}

	/// <summary>
	/// Sound01, Sound02, StartMask, BaseBallSound and FinishedSound are called through Invoke by
	/// name, so renaming any of them stops it from running without a compile error.
	/// </summary>
	void Sound01()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF06);
	}

	void Sound02()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF16);
	}
	
	/// <summary>
	/// Must run before the popup is used. serial finds the owned card when no retry card is stored,
	/// and index, grade and nType are kept for Close. The _01 price pair drives this first display,
	/// and the _02 pair is used by Set_Retry.
	/// </summary>
	public void Init(long serial, int index,int grade, int nType,int RetryPirceType,int RetryPirce_01,int RetryPirce_02,int RetrySailPur_01,int RetrySailPur_02)
	{
		Util.Card_Utill.GetInstance().m_stEnchantData.nRetryCnt = 0;

		pInstance = this;
		m_nType = nType;
		m_nIndex = index;
		m_nGrade = grade;
		m_nSelect = 0;
		
		m_nRetryPirceType = RetryPirceType;
		m_nRetryPirce_01 = RetryPirce_01;
		m_nRetryPirce_02 = RetryPirce_02;
		m_nRetrySailPur_01 = RetrySailPur_01;
		m_nRetrySailPur_02 = RetrySailPur_02;

		m_Text[3].text=string.Empty;
		// All three price icons show the same currency, taken from RetryPirceType.
		m_RetryPriceType[0].spriteName = m_RetryPriceType[1].spriteName = m_RetryPriceType[2].spriteName = CB_Util.GetInstance().Get_PriceType(m_nRetryPirceType);

		// Sale percent is taken off the base price: 1000 with 30 gives 1000 - 1000 * 30 / 100 = 700.
		int nPrice = m_nRetryPirce_01 - m_nRetryPirce_01 * m_nRetrySailPur_01 / 100;
		// When the discounted price comes out zero or below, the price labels keep whatever text
		// they already had.
		if (nPrice > 0)
		{
			m_RetryPrice[0].text = Utility.ChangeStringCommaFormat(nPrice.ToString());
			if (m_nRetrySailPur_01 > 0)
			{
				m_RetryPrice[1].gameObject.SetActive(true);
				m_RetryPrice[1].text = Utility.ChangeStringCommaFormat(string.Format("{0}", m_nRetryPirce_01));
				m_RetryPrice[2].text = string.Format("{0}% Sale", m_nRetrySailPur_01);
			}
		}

		// Types 1, 0 and 4 choose which balance m_Text[0] shows. Types 1 and 0 also set
		// m_nPricebuyTab to 0 and 1, and any other type changes neither.
		if (m_nRetryPirceType == 1)
		{
			Net_Data.GetInstance().m_nPricebuyTab = 0;
			m_Text[0].text = Utility.ChangeStringCommaFormat(UserInfo.GetInstance().m_stUserInfo.nCash.ToString());
		}
		else if (m_nRetryPirceType == 0)
		{
			Net_Data.GetInstance().m_nPricebuyTab = 1;
			m_Text[0].text = Utility.ChangeStringCommaFormat(UserInfo.GetInstance().m_stUserInfo.nGuny.ToString());
		}
		else if (m_nRetryPirceType == 4)
		{
			m_Text[0].text = Utility.ChangeStringCommaFormat(UserInfo.GetInstance().m_stUserInfo.nSocialPoint.ToString());
		}
		
		m_Text[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("User_UpGrade_label1");
		m_Text[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("newusergrade_text2");

		Sound_Control.GetInstance().Pause_Music_Main();
		Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM11, false);
		
		// The GameObject's name must parse as an integer, or this throws FormatException. The same
		// number sets every panel's depth and is the id CloseEvnet passes to DeletePopup.
		int ntaik = int.Parse(this.name);
		for (int i =0; i < m_Panel.Length; i++)
		{
			if (m_Panel[i] != null)
			{
				m_Panel[i].depth = ntaik;
			}
		}
		
		if (nType == 0)
		{
			// A stored retry card takes the place of the owned card. Otherwise the owned card
			// whose serial matches is drawn, and nothing is drawn into slot 0 when none matches.
			if (Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat[0] != null)
			{
				m_Card[0] = DrawPlayerCard.GetInstance().DrawBatterCard(Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat[0], m_CardBG.transform, null, 0, true, false);	
			}
			else
			{
				for (int i = 0; i < TeamData.GetInstance().m_HaveList[0].Count; i++)
				{
					if (TeamData.GetInstance().m_HaveList[0][i].serial_idx == serial)
					{
						BatterInfo playerInfo = PlayerData.GetInstance().GetBatterByIndex(TeamData.GetInstance().m_HaveList[0][i].nIndex, TeamData.GetInstance().m_HaveList[0][i].pHave);
						m_Card[0] = DrawPlayerCard.GetInstance().DrawBatterCard(playerInfo, m_CardBG.transform, null, 0, true, false);	
						break;
					}
				}
			}
		}
		else
		{
			if (Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit[0] != null)
			{
				m_Card[0] = DrawPlayerCard.GetInstance().DrawPitcherCard(Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit[0], m_CardBG.transform, null, 0, true, false);	
			}
			else
			{
				for (int i = 0; i < TeamData.GetInstance().m_HaveList[1].Count; i++) 
				{
					if (TeamData.GetInstance().m_HaveList[1][i].serial_idx == serial)
					{
						PitcherInfo playerInfo = PlayerData.GetInstance().GetPitcherByIndex(TeamData.GetInstance().m_HaveList[1][i].nIndex, TeamData.GetInstance().m_HaveList[1][i].pHave);
						m_Card[0] = DrawPlayerCard.GetInstance().DrawPitcherCard(playerInfo, m_CardBG.transform, null, 0, true, false);	
						break;
					}
				}
			}
		}

		// Branches on the enchant data's own nType, not the nType argument. The card is drawn
		// before its owned row is deleted, and TeamData.Init runs only after the deletion.
		if (Util.Card_Utill.GetInstance().m_stEnchantData.nType == 0)
		{
			BatterInfo pInfo = Util.Card_Utill.GetInstance().m_stEnchantData.batter;
			m_Card[1] = DrawPlayerCard.GetInstance().DrawBatterCard(pInfo, m_CardPanel[0].transform, null, 0, true, false);
			PlayerData.GetInstance().DB_Delete_HavePlayer(pInfo.serial_idx, TEAM_CATEGORY.BATTER);
		}
		else 
		{
			PitcherInfo pInfo = Util.Card_Utill.GetInstance().m_stEnchantData.pitcher;
			m_Card[1] = DrawPlayerCard.GetInstance().DrawPitcherCard(pInfo, m_CardPanel[0].transform, null, 0, true, false);
			PlayerData.GetInstance().DB_Delete_HavePlayer(pInfo.serial_idx, TEAM_CATEGORY.PITCHER);
		}
		
		TeamData.GetInstance().Init();

		BatterInfo batter;
		PitcherInfo pitcher;
		CheerInfo cheerGirl;
		
		// Each iteration may add up to three cards, batter then pitcher then cheer. The pitcher
		// and cheer arrays are indexed with the batter array's length, so they must be at least as
		// long.
		if (Net_Data.GetInstance().m_nGradeAndEvolutionType == 0)
		{
			for (int i = 0; i < Util.Card_Utill.GetInstance().m_stEnchantData.evolutionBat.Length; i++)
			{
				if (Util.Card_Utill.GetInstance().m_stEnchantData.evolutionBat[i] != null)
				{
					batter = Util.Card_Utill.GetInstance().m_stEnchantData.evolutionBat[i];
					m_Card[slot] = DrawPlayerCard.GetInstance().DrawBatterCard(batter, m_CardPanel[slot2].transform, null, 0, true, false);
					slot ++;
					slot2 ++;
				}
				if (Util.Card_Utill.GetInstance().m_stEnchantData.evolutionPit[i] != null)
				{
					pitcher = Util.Card_Utill.GetInstance().m_stEnchantData.evolutionPit[i];
					m_Card[slot] = DrawPlayerCard.GetInstance().DrawPitcherCard(pitcher, m_CardPanel[slot2].transform, null, 0, true, false);
					slot ++;
					slot2 ++;
				}
				if (Util.Card_Utill.GetInstance().m_stEnchantData.evolutionCheer[i] != null)
				{
					cheerGirl = Util.Card_Utill.GetInstance().m_stEnchantData.evolutionCheer[i];
					m_Card[slot] = DrawPlayerCard.GetInstance().DrawCheerCard(cheerGirl, m_CardPanel[slot2].transform, null, 0, true, false);
					slot ++;
					slot2 ++;
				}
			}
		}
		else
		{
			for (int i = 0; i < Util.Card_Utill.GetInstance().m_stEnchantData.gradeBat.Length; i++)
			{
				if (Util.Card_Utill.GetInstance().m_stEnchantData.gradeBat[i] != null)
				{
					batter = Util.Card_Utill.GetInstance().m_stEnchantData.gradeBat[i];
					m_Card[slot] = DrawPlayerCard.GetInstance().DrawBatterCard(batter, m_CardPanel[slot2].transform, null, 0, true, false);
					slot ++;
					slot2 ++;
				}
				if (Util.Card_Utill.GetInstance().m_stEnchantData.gradePit[i] != null)
				{
					pitcher = Util.Card_Utill.GetInstance().m_stEnchantData.gradePit[i];
					m_Card[slot] = DrawPlayerCard.GetInstance().DrawPitcherCard(pitcher, m_CardPanel[slot2].transform, null, 0, true, false);
					slot ++;
					slot2 ++;
				}
				if (Util.Card_Utill.GetInstance().m_stEnchantData.gradeCheer[i] != null)
				{
					cheerGirl = Util.Card_Utill.GetInstance().m_stEnchantData.gradeCheer[i];
					m_Card[slot] = DrawPlayerCard.GetInstance().DrawCheerCard(cheerGirl, m_CardPanel[slot2].transform, null, 0, true, false);
					slot ++;
					slot2 ++;
				}
			}
		}
		
		// slot2 - 2 equals the number of result cards minus one: three results leave slot2 at 4
		// and send 2.
		m_Anim.SetFloat("UpGradeEffect", slot2 - 2);			//크기에 산출식 넣어주는데로 애니메이션 나옴.
		Invoke("Sound01",0.3f);
		// Sound02 is skipped only with exactly one result card; with none, the value is -1 and it
		// still plays.
		if (slot2 - 2 != 0)
		{
			Invoke("Sound02",1.5f);	
		}
		
		// Each used panel delays the mask by 0.15 s: three results give 3 + 3 * 0.15 = 3.45 s.
		Invoke("StartMask", 3f + ((slot2 - 1) * 0.15f));
	}
	
	void Update()
	{
		if (bCheck == true)
		{
			if (Time.time > m_fNextTime)
			{
				// The Vector4 is NGUI's clip region as centre x, centre y, width, height.
				// m_CardPanel[slot2 - 1] is the last result panel, or panel 0 itself when no
				// result was drawn.
				m_CardPanel[0].baseClipRegion = new Vector4(0f, m_cy1, 92f, m_y1);
				m_CardPanel[slot2 - 1].baseClipRegion = new Vector4(0f, m_cy2, 92f, m_y2);

				m_cy1++;
				m_cy2--;
				m_y1--;
				m_y2--;
				
				m_fNextTime = Time.time + 0.03f;
			}
			
			//Finish
			if (m_bBaseBallSound == false)
			{
				m_bBaseBallSound = true;
				Invoke("BaseBallSound", 1.35f);
			}
			
			// m_Finished[0] is switched on outside Update. Once it is active, masking stops, every
			// card panel hides and the finish buttons follow 0.4 s later.
			if (m_Finished[0].activeSelf == true)
			{
				bCheck = false;
				
				for (int i = 0; i < m_CardPanel.Length; i++ )
				{
					m_CardPanel[i].gameObject.SetActive(false);
				}
				Invoke("FinishedSound", 0.4f);
			}
		}
	}

	void BaseBallSound()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF02A);
	}

	void FinishedSound()
	{
		m_Finished[1].SetActive(true);
		
		//프리패스 사용후 강화 하기 일경우 재화사용 비활성화
		if (Net_Data.GetInstance().m_nGradeAndEvolutionType == 1)
		{
			// A positive first retry price shows all three finish buttons with the text82 message;
			// otherwise only button 0 appears.
			if (m_nRetryPirce_01 > 0)
			{
				m_FinishedButton[0].SetActive(true);
				m_FinishedButton[1].SetActive(true);
				m_FinishedButton[2].SetActive(true);
				m_Text[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text82");
			}
			else
			{
				m_FinishedButton[0].SetActive(true);
				m_FinishedButton[0].transform.localPosition = Vector3.zero;			//확인 버튼 하나 밖에 없으니 가운데로.
			}
		}
		else
		{
			m_FinishedButton[0].SetActive(true);
			m_FinishedButton[0].transform.localPosition = Vector3.zero;			//확인 버튼 하나 밖에 없으니 가운데로.
		}
	}

	void StartMask()
	{
		bCheck = true;
	}

	/// <summary>
	/// The price shown is nRetryPrice at the current retry count, formatted through the currency's
	/// own text key. Currency types other than 1, 0 and 4 leave the description empty, and the
	/// popup's answer arrives in CallBack_RetryEvent.
	/// </summary>
	void CallBack_Retry()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		Util.Card_Utill.ST_ENCHANT_DATA enchant = Util.Card_Utill.GetInstance().m_stEnchantData;
		string strTitle = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");
		string strDesc = string.Empty;
		if (m_nRetryPirceType == 1)
		{
			strDesc = BpTextResourceManager.GetInstance().GetStringWithKey("gradeRetryDesc", BpTextResourceManager.GetInstance().GetStringWithKey("AttendanceBox_text2", enchant.nRetryPrice[enchant.nRetryCnt]));
		}
		else if (m_nRetryPirceType == 0)
		{
			strDesc = BpTextResourceManager.GetInstance().GetStringWithKey("gradeRetryDesc", BpTextResourceManager.GetInstance().GetStringWithKey("AttendanceBox_text5", enchant.nRetryPrice[enchant.nRetryCnt]));
		}
		else if (m_nRetryPirceType == 4)
		{
			strDesc = BpTextResourceManager.GetInstance().GetStringWithKey("gradeRetryDesc", BpTextResourceManager.GetInstance().GetStringWithKey("AttendanceBox_text4", enchant.nRetryPrice[enchant.nRetryCnt]));
		}
		
		PopupBox.GetInstance().SetPopupBox_TypeGradeUpRetry("YesNo",-1, 3320, strTitle, strDesc,"common2_icon_nono", CallBack_RetryEvent);
	}
	
	private void CallBack_RetryEvent(int value)
	{
		// An answer of 0 sends nothing; any other value requests GAME_CARDGRADEUPRETRY.
		if (value == 0)
		{
			return;
		}
		
		Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_CARDGRADEUPRETRY);
	}

	/// <summary>
	/// Writes the new card into the retry arrays at position nRetryCnt and draws it in the matching
	/// m_AddCard slot; nRetryCnt itself is not changed here. The card's level is set to 1 before
	/// drawing.
	/// </summary>
	public void Set_Retry(int index)
	{
		BatterInfo[] batter = Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat;
		PitcherInfo[] pitcher = Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit;
		
		int nRetryCnt = Util.Card_Utill.GetInstance().m_stEnchantData.nRetryCnt;
		m_AddCardBG[nRetryCnt].SetActive(true);
		if (index > 200000)
		{
			batter[nRetryCnt] = PlayerData.GetInstance().GetBatterByIndex(index);
			Utility.G_SetInt(batter[nRetryCnt].g_level, 1);
			Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat = batter;
			DrawPlayerCard.GetInstance().DrawBatterCard(batter[nRetryCnt], m_AddCard[nRetryCnt].transform, null, 0, true, false);			
		}
		else
		{
			pitcher[nRetryCnt] = PlayerData.GetInstance().GetPitcherByIndex(index);
			Utility.G_SetInt(pitcher[nRetryCnt].g_level, 1);
			Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit = pitcher;
			DrawPlayerCard.GetInstance().DrawPitcherCard(pitcher[nRetryCnt], m_AddCard[nRetryCnt].transform, null, 0, true, false);		
		}
		
		// Later retries use the second price pair, with the same sale discount as Init.
		int nPrice = m_nRetryPirce_02 - m_nRetryPirce_02 * m_nRetrySailPur_02 / 100;
		if (nPrice > 0)
		{
			m_RetryPrice[0].text = Utility.ChangeStringCommaFormat(nPrice.ToString());
			if (m_nRetrySailPur_02 > 0)
			{
				m_RetryPrice[1].gameObject.SetActive(true);
				m_RetryPrice[1].text = Utility.ChangeStringCommaFormat(string.Format("{0}", m_nRetryPirce_02));
				m_RetryPrice[2].text = string.Format("{0}% Sale", m_nRetrySailPur_02);
				m_Text[3].text = string.Empty;
			}else
			{
				m_RetryPrice[1].gameObject.SetActive(false);
			}
		}



		if (m_nRetryPirceType == 1)
		{
			Net_Data.GetInstance().m_nPricebuyTab = 0;
			m_Text[0].text = Utility.ChangeStringCommaFormat(UserInfo.GetInstance().m_stUserInfo.nCash.ToString());
		}
		else if (m_nRetryPirceType == 0)
		{
			Net_Data.GetInstance().m_nPricebuyTab = 1;
			m_Text[0].text = Utility.ChangeStringCommaFormat(UserInfo.GetInstance().m_stUserInfo.nGuny.ToString());
		}
		else if (m_nRetryPirceType == 4)
		{
			m_Text[0].text = Utility.ChangeStringCommaFormat(UserInfo.GetInstance().m_stUserInfo.nSocialPoint.ToString());
		}

		// The text83 message is written last, so it replaces anything set for m_Text[3] above.
		Success.SetActive(false);
		m_Text[3].text = BpTextResourceManager.GetInstance().GetStringWithKey("CardUpgradePopup_text83");
		
		// From retry position 2 on, button 1 hides and button 0 moves to the centre.
		if (nRetryCnt >= 2)
		{
			m_FinishedButton[0].transform.localPosition = Vector3.zero;
			m_FinishedButton[1].SetActive(false);
		}
	}
	
	void CallBack_Select(GameObject _Button)
	{
		// Selection is ignored until a retry exists. The button's name must be a numeric index
		// into m_Select; all markers are dimmed to 0.1 before the chosen one goes to full alpha.
		int nRetryCnt = Util.Card_Utill.GetInstance().m_stEnchantData.nRetryCnt;
		if (nRetryCnt == 0)
		{
			return;
		}
		
		m_nSelect = int.Parse(_Button.name);
		for (int i = 0; i < m_Select.Length; i++)
		{
			m_Select[i].alpha = 0.1f;
		}
		
		m_Select[m_nSelect].alpha = 1f;
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
	}

	public void Close()
	{
		// Mode 0 may send a chat notice and then closes at once. During a tutorial it closes only
		// when m_nTutorialReward is 1 and otherwise does nothing. Any other case needs a selection
		// and requests GAME_CARDGRADEUPEXCHANGE without closing here.
		int nRetryCnt = Util.Card_Utill.GetInstance().m_stEnchantData.nRetryCnt;
		if (Net_Data.GetInstance().m_nGradeAndEvolutionType == 0)
		{
			if (PlayerData.GetInstance().Check_ChatViewCard(m_nIndex, m_nGrade, m_nType, E_CHATACQUIRE.ALL_CHAT))
			{
				PlayerData.GetInstance().Send_InsertSpecificPlayer(m_nIndex, Net_Data.GetInstance().m_nChattingGetType, m_nType, 1);
			}
			
			Chat_Manager.GetInstance().Send_ItemData();
			CloseEvnet();
		}
		else if (MenuDirector.GetInstance().m_bTutorial == true)
		{
			if (MenuDirector.GetInstance().m_nTutorialReward == 1)
			{
				CloseEvnet();
			}
		}
		else
		{	
			if (m_nSelect == -1)
			{
				string strDesc = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text72");
				PopupBox.GetInstance().SetPopupBox_TypeFree (EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strDesc);
				return;
			}
			
			Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_CARDGRADEUPEXCHANGE);
		}
	}
	
	public void CloseEvnet()
	{
		// Clears the same evolution or grade arrays Init read, with the same length rule for
		// pitcher and cheer arrays.
		Sound_Control.GetInstance().Pause_Music_Main();
		Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_MAIN, true);
		
		if (Net_Data.GetInstance().m_nGradeAndEvolutionType == 0)
		{
			for (int i = 0; i < Util.Card_Utill.GetInstance().m_stEnchantData.evolutionBat.Length; i++)
			{
				Util.Card_Utill.GetInstance().m_stEnchantData.evolutionBat[i] = null;
				Util.Card_Utill.GetInstance().m_stEnchantData.evolutionPit[i] = null;
				Util.Card_Utill.GetInstance().m_stEnchantData.evolutionCheer[i] = null;
			}
		}
		else
		{
			for (int i = 0; i < Util.Card_Utill.GetInstance().m_stEnchantData.gradeBat.Length; i++)
			{
				Util.Card_Utill.GetInstance().m_stEnchantData.gradeBat[i] = null;
				Util.Card_Utill.GetInstance().m_stEnchantData.gradePit[i] = null;
				Util.Card_Utill.GetInstance().m_stEnchantData.gradeCheer[i] = null;
			}
		}
		
		//배열 데이터 초기화
		Util.Card_Utill.GetInstance().m_stSelectPlayerData.Clear();
		
		Util.Card_Utill.GetInstance().m_stEnchantData.batter = null;
		Util.Card_Utill.GetInstance().m_stEnchantData.pitcher = null;
		
		// Both retry arrays are cleared using the batter array's length. nRetryCnt is zeroed
		// inside the loop, so it keeps its value when that array is empty.
		for (int i = 0; i <Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat.Length; i++)
		{
			Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryBat[i] = null;
			Util.Card_Utill.GetInstance().m_stEnchantData.m_gradeRetryPit[i] = null;
			Util.Card_Utill.GetInstance().m_stEnchantData.nRetryCnt = 0;
		}

		// Uses the numeric name that Init also used for panel depth.
		PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
		
		CardEnchantPopup.GetInstance().CallBackReturnBtn();

		Net_Data.GetInstance().m_bMenu_Btn_Flag = false;

		// The team page is refreshed only when a view mode is set. When IsTutorial reports
		// MENU_TEAM_15 as false, the view also switches to the lobby and shows that tutorial.
		if (ViewManager.GetInstance().m_eViewMode != ViewMode.VM_NONE)
		{
			TeamManagerment.GetInstance().m_TeamPage.transform.localPosition = Vector3.zero;
			TeamManagerment.GetInstance().ReflashedGold();
			TeamManagerment.GetInstance().SetHaveCnt();
			TeamManagerment.GetInstance().GradeUpReflashed();
			Frame_Top.GetInstance().InitFrameTop(10);

			if(TutorialMgr.GetInstance().IsTutorial(eTUTORIAL.MENU_TEAM_15) == false)
			{
				Network_Web.Net_Data.GetInstance().nTodayCheck = 2;
				ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
				TutorialMgr.GetInstance().ShowTutorialPop(eTUTORIAL.MENU_TEAM_15, 0);
			}
		}
	}

	private void CallBack_PriceBuyBox()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);
		PopupCtrl.GetInstance().PriceBuyEvent(1);
	}

	/// <summary>
	/// Uses the same currency-to-balance mapping as Init but leaves m_nPricebuyTab alone.
	/// </summary>
	public void Reflashed()
	{
		if (m_nRetryPirceType == 1)
		{
			m_Text[0].text = Utility.ChangeStringCommaFormat(UserInfo.GetInstance().m_stUserInfo.nCash.ToString());
		}
		else if (m_nRetryPirceType == 0)
		{
			m_Text[0].text = Utility.ChangeStringCommaFormat(UserInfo.GetInstance().m_stUserInfo.nGuny.ToString());
		}
		else if (m_nRetryPirceType == 4)
		{
			m_Text[0].text = Utility.ChangeStringCommaFormat(UserInfo.GetInstance().m_stUserInfo.nSocialPoint.ToString());
		}
	}

}
