/*
 * Builds a three-choice goal popup. Set_MiddlePurpose picks three goals or restores them from
 * PlayerPrefs, each with a target count and a reward type, then draws them with their reward cards
 * and saves the picks back so reopening shows the same three. The select callbacks record the
 * highlighted option in m_nSelect, and the item callbacks open a detail popup for one column.
 * CallBack_Yes copies the highlighted choice, plus a weighted-random concrete reward, into the
 * shared TeamLeagueData and sends the save request. Set_MiddlePurpose must run first, because the
 * other callbacks read m_SelectValue, m_nMin and the random arrays it fills.
 */
using UnityEngine;

public class middlePurposeSetting : MonoBehaviour {

	/// <summary>
	/// Reward cards shown in each of the three columns, one per background slot. They are created
	/// on the first Set_MiddlePurpose call and reused on later calls.
	/// </summary>
	private RewardCard[] m_RewardCard_00;
	private RewardCard[] m_RewardCard_01;
	private RewardCard[] m_RewardCard_02;

	/// <summary>
	/// Slot anchors for each column. Each drawn card is parented under the slot with the same
	/// index, and these lengths size the card arrays.
	/// </summary>
	public GameObject[] m_RewardBG_0;
	public GameObject[] m_RewardBG_1;
	public GameObject[] m_RewardBG_2;

	public UILabel[] m_Text;
	public UILabel[] m_TargetText;
	public UILabel[] m_RewardTypeText;

	/// <summary>
	/// Chosen goal index for each of the three options, stored with the year offset m_nMin added.
	/// Subtract m_nMin before indexing this year's goal list.
	/// </summary>
	private int[] m_SelectValue = new int[3];

	/// <summary>
	/// Target count drawn for each option; it is saved to PlayerPrefs and copied into nCount on
	/// confirm.
	/// </summary>
	private int[] m_TargetCntRandom_00 = new int[3];
	/// <summary>
	/// Reward type for each option. It indexes the six reward-type labels and is also the first
	/// index into middleData.
	/// </summary>
	private int[] m_RewardTypeRandom = new int[3];

	public UILabel m_PriceText;
	public UISprite m_PriceSprite;

	/// <summary>
	/// Highlight overlays for the three options: the selected one gets alpha 255 and the others
	/// 0.1.
	/// </summary>
	public UISprite[] m_Cover;

	/// <summary>
	/// Index 0-2 of the highlighted option. CallBack_Yes uses it to pick entries from the three
	/// per-option arrays.
	/// </summary>
	private int m_nSelect;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Resets the selection to the first option and shows the retry price. It then restores the
	/// three options from PlayerPrefs or draws new ones, fills the reward cards and fixed texts,
	/// and writes the current picks back to PlayerPrefs.
	/// </summary>
	public void Set_MiddlePurpose()
	{
		m_nSelect = 0;
		m_Cover[0].alpha = 255f;
		m_Cover[1].alpha = 0.1f;
		m_Cover[2].alpha = 0.1f;

		//가격 표시
		int nIndex = Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRetryCount;
		// Keeps the retry count inside the price table: with three prices, a retry count of 5 uses
		// index 2 and a negative count uses index 0.
		if(nIndex >= Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRetryPrice.Length)
		{
			nIndex = Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRetryPrice.Length-1;
		}
		else if(nIndex <= 0)
		{
			nIndex = 0;
		}
		int nPrice = Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRetryPrice[nIndex];
		// The price type at the same index chooses the currency sprite next to the price.
		int nSaleFlag = Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRetryPriceType[nIndex];
		m_PriceText.text = string.Format("{0}", nPrice);
		m_PriceSprite.spriteName = CB_Util.GetInstance().Get_PriceType(nSaleFlag);
		
		//1.카드
		int nYear = Data_Base.PennantData.GetInstance().m_stSchedule.myYear-1;
		if(nYear >= Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData.Count)
		{
			nYear = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData.Count-1;
		}
		Data_Base.PlayerData.stMiddlePurposeData pDataMu = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData[nYear];
		BpTextResourceManager textManager = BpTextResourceManager.GetInstance();
		
		int nDeff = 0;
		// Difficulty sets the start of a nine-wide window of goal indices to draw from: easy
		// 18-26, normal 9-17, hard 0-8. Any other value keeps the start at 0.
		switch(Data_Base.PennantData.GetInstance().m_stSchedule.difficulty)
		{
		case 0: //쉬움
			nDeff = 18;
			break;
		case 1: //보통
			nDeff = 9;
			break;
		case 2: //어려움 
			nDeff = 0;
			break;
		}
		//3장 뽑기
		System.Collections.Generic.List<int> purposeIndexes = new System.Collections.Generic.List<int>();
		for(int i=0; i<pDataMu.stMiddle.Count; i++)
		{
			purposeIndexes.Add(i);
		}
		// Offset that turns a per-year goal index into the value stored and sent. For example,
		// with 27 goals per year and nYear 2, m_nMin is 54, so local goal 5 is stored as 59.
		m_nMin = purposeIndexes.Count*nYear;
		
		// A saved entry means the options were already drawn, so they are restored instead of
		// rerolled, and reopening the popup gives the same choices.
		if(PlayerPrefs.HasKey("MiddlePurposeData") == true)
		{
			string strData = PlayerPrefs.GetString("MiddlePurposeData");
			// The saved value holds three slash-separated groups of three comma-separated ints, in
			// order goal indices, target counts and reward types, for example
			// "59,61,55/12,8,20/0,3,1".
			string[] matchArray = strData.Split(new char[] {'/'});
			for(int j=0; j<matchArray.Length; j++)
			{
				string [] secondarray = matchArray[j].Split(new char[] {','});
				if(j==0)
				{
					m_SelectValue[0] = int.Parse(secondarray[0]);
					m_SelectValue[1] = int.Parse(secondarray[1]);
					m_SelectValue[2] = int.Parse(secondarray[2]);
				}
				else if(j==1)
				{
					m_TargetCntRandom_00[0] = int.Parse(secondarray[0]);
					m_TargetCntRandom_00[1] = int.Parse(secondarray[1]);
					m_TargetCntRandom_00[2] = int.Parse(secondarray[2]);
				}
				else if(j==2)
				{
					m_RewardTypeRandom[0] = int.Parse(secondarray[0]);
					m_RewardTypeRandom[1] = int.Parse(secondarray[1]);
					m_RewardTypeRandom[2] = int.Parse(secondarray[2]);
				}
			}

			// Saved indices include the year offset. It is removed here to index pDataMu.stMiddle
			// and added back below, so the fields keep holding offset values.
			m_SelectValue[0] -= m_nMin;
			m_SelectValue[1] -= m_nMin;
			m_SelectValue[2] -= m_nMin;

			string strTitle = textManager.GetStringWithKey("MiddleAndGoldenPopup_label2");
			string strMok = textManager.GetStringWithKey("MiddleAndGoldenPopup_text18");
			string strRandom1 = Util.Utility.GetInstance().Get_MiddleText(m_SelectValue[0]);
			string strRandom2 = Util.Utility.GetInstance().Get_MiddleText(m_SelectValue[1]);
			string strRandom3 = Util.Utility.GetInstance().Get_MiddleText(m_SelectValue[2]);
			m_TargetText[0].text = string.Format("{0} : {1}\n{2} : {3}{4}", strTitle, pDataMu.stMiddle[m_SelectValue[0]].strName, strMok, m_TargetCntRandom_00[0], strRandom1);
			m_TargetText[1].text = string.Format("{0} : {1}\n{2} : {3}{4}", strTitle, pDataMu.stMiddle[m_SelectValue[1]].strName, strMok, m_TargetCntRandom_00[1], strRandom2);
			m_TargetText[2].text = string.Format("{0} : {1}\n{2} : {3}{4}", strTitle, pDataMu.stMiddle[m_SelectValue[2]].strName, strMok, m_TargetCntRandom_00[2], strRandom3);

			m_SelectValue[0] += m_nMin;
			m_SelectValue[1] += m_nMin;
			m_SelectValue[2] += m_nMin;
		}
		else
		{
			System.Collections.Generic.List<int> nInitArray = new System.Collections.Generic.List<int>();
			// Nine candidates starting at nDeff. Each pick removes its candidate from the list, so
			// the three options never repeat a goal.
			for(int k=nDeff; k<nDeff+9; k++)
			{
				nInitArray.Add(k);
			}

			int select = Random.Range(0, nInitArray.Count);
			int nIfirst = nInitArray[select];
			nInitArray.RemoveAt(select);

			select = Random.Range(0, nInitArray.Count);
			int nIsecond = nInitArray[select];
			nInitArray.RemoveAt(select);

			select = Random.Range(0, nInitArray.Count);
			int nIthird = nInitArray[select];
			nInitArray.RemoveAt(select);

			string strTitle = textManager.GetStringWithKey("MiddleAndGoldenPopup_label2");
			string strMok = textManager.GetStringWithKey("MiddleAndGoldenPopup_text18");
			string strRandom1 = Util.Utility.GetInstance().Get_MiddleText(nIfirst);
			string strRandom2 = Util.Utility.GetInstance().Get_MiddleText(nIsecond);
			string strRandom3 = Util.Utility.GetInstance().Get_MiddleText(nIthird);

			// Store the picks with the year offset, matching the form read back from PlayerPrefs
			// and sent on confirm.
			m_SelectValue[0] = nIfirst+m_nMin;
			m_SelectValue[1] = nIsecond+m_nMin;
			m_SelectValue[2] = nIthird+m_nMin;

			// Unity's integer Random.Range excludes the upper bound, so each target falls between
			// min and max-1.
			m_TargetCntRandom_00[0] = Random.Range(pDataMu.stMiddle[nIfirst].min, pDataMu.stMiddle[nIfirst].max);
			m_TargetCntRandom_00[1] = Random.Range(pDataMu.stMiddle[nIsecond].min, pDataMu.stMiddle[nIsecond].max);
			m_TargetCntRandom_00[2] = Random.Range(pDataMu.stMiddle[nIthird].min, pDataMu.stMiddle[nIthird].max);
			m_TargetText[0].text = string.Format("{0} : {1}\n{2} : {3}{4}", strTitle, pDataMu.stMiddle[nIfirst].strName, strMok, m_TargetCntRandom_00[0], strRandom1);
			m_TargetText[1].text = string.Format("{0} : {1}\n{2} : {3}{4}", strTitle, pDataMu.stMiddle[nIsecond].strName, strMok, m_TargetCntRandom_00[1], strRandom2);
			m_TargetText[2].text = string.Format("{0} : {1}\n{2} : {3}{4}", strTitle, pDataMu.stMiddle[nIthird].strName, strMok, m_TargetCntRandom_00[2], strRandom3);

			//4.중간 보상
			int nInitValue = 0;
			// Weighted pick of a reward type: roll 0-99999, then walk the cumulative ratios until
			// the roll falls inside the current entry's band. With ratios 50000, 30000 and 20000
			// and a roll of 62000, entry 0 covers 0-50000 and entry 1 covers 50000-80000, so the
			// result is 1.
			int nRandomValue = Random.Range(0, 100000);
			m_RewardTypeRandom[0] = -1;
			// Type table for this year; each stMiddle entry's ratio is its weight in the draw.
			Data_Base.PlayerData.stMiddlePurpose pRewardMu = Data_Base.PlayerData.GetInstance().m_stMiddlePurpose[nYear];
			for(int i=0; i<pRewardMu.stMiddle.Count; i++)
			{
				if(nRandomValue >= nInitValue)
				{
					if(nRandomValue <= nInitValue+pRewardMu.stMiddle[i].ratio)
					{
						//성공
						m_RewardTypeRandom[0] = i;
						break;
					}
				}
				nInitValue += pRewardMu.stMiddle[i].ratio;
			}
			nInitValue = 0;
			// The same weighted pick is rolled independently for the second option, so two options
			// can share a reward type.
			nRandomValue = Random.Range(0, 100000);
			m_RewardTypeRandom[1] = -1;
			for(int i=0; i<pRewardMu.stMiddle.Count; i++)
			{
				if(nRandomValue >= nInitValue)
				{
					if(nRandomValue <= nInitValue+pRewardMu.stMiddle[i].ratio)
					{
						//성공
						m_RewardTypeRandom[1] = i;
						break;
					}
				}
				nInitValue += pRewardMu.stMiddle[i].ratio;
			}
			nInitValue = 0;
			// Third independent roll, for the last option.
			nRandomValue = Random.Range(0, 100000);
			m_RewardTypeRandom[2] = -1;
			for(int i=0; i<pRewardMu.stMiddle.Count; i++)
			{
				if(nRandomValue >= nInitValue)
				{
					if(nRandomValue <= nInitValue+pRewardMu.stMiddle[i].ratio)
					{
						//성공
						m_RewardTypeRandom[2] = i;
						break;
					}
				}
				nInitValue += pRewardMu.stMiddle[i].ratio;
			}
		}
		
		// Six labels indexed by reward type, so the type values drawn from the ratio tables must
		// fall between 0 and 5.
		string[] strRewardRandom = new string[]
		{
			BpTextResourceManager.GetInstance().GetStringWithKey("middlepurpose_text_00"),
			BpTextResourceManager.GetInstance().GetStringWithKey("middlepurpose_text_01"),
			BpTextResourceManager.GetInstance().GetStringWithKey("middlepurpose_text_02"),
			BpTextResourceManager.GetInstance().GetStringWithKey("middlepurpose_text_03"),
			BpTextResourceManager.GetInstance().GetStringWithKey("middlepurpose_text_04"),
			BpTextResourceManager.GetInstance().GetStringWithKey("middlepurpose_text_05")
		};

		m_RewardTypeText[0].text = strRewardRandom[m_RewardTypeRandom[0]];
		m_RewardTypeText[1].text = strRewardRandom[m_RewardTypeRandom[1]];
		m_RewardTypeText[2].text = strRewardRandom[m_RewardTypeRandom[2]];

		// Per-year reward table. middleData is indexed by reward type, then by entry, and
		// middleDataMax bounds the entry index.
		Data_Base.PlayerData.stMiddlePurpose pReward = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeReward[nYear];
		// Card prefab, loaded on every call and instantiated only for slots that have no card yet.
		GameObject pPopup = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
		// Card arrays are allocated once and kept, so later calls redraw the same card objects.
		if(m_RewardCard_00 == null)
		{
			m_RewardCard_00 = new RewardCard[m_RewardBG_0.Length];
		}
		if(m_RewardCard_01 == null)
		{
			m_RewardCard_01 = new RewardCard[m_RewardBG_1.Length];
		}
		if(m_RewardCard_02 == null)
		{
			m_RewardCard_02 = new RewardCard[m_RewardBG_2.Length];
		}

		if(m_ClickPopup_r_00 == null)
		{
			m_ClickPopup_r_00 = new RewardCard[m_ClickPopup_rBG_00.Length];
		}
		if(m_ClickPopup_r_01 == null)
		{
			m_ClickPopup_r_01 = new RewardCard[m_ClickPopup_rBG_01.Length];
		}
		if(m_ClickPopup_r_02 == null)
		{
			m_ClickPopup_r_02 = new RewardCard[m_ClickPopup_rBG_02.Length];
		}

		int nCount1 = 0;
		int nCount2 = 0;
		int nCount3 = 0;
		// Walks every reward entry for this year and gives each column up to four active entries
		// from its option's reward-type row. Inactive entries do not use a slot, so the cards stay
		// packed from slot 0.
		for(int i=0; i<pReward.middleDataMax; i++)
		{
			//col1
			if(nCount1 < 4)
			{
				// A slot's card and its detail-popup twin are instantiated together, so checking
				// the main card is enough for both.
				if(m_RewardCard_00[nCount1] == null)
				{
					GameObject pCard = Instantiate(pPopup, m_RewardBG_0[nCount1].transform.localPosition, m_RewardBG_0[nCount1].transform.rotation);
					m_RewardCard_00[nCount1] = pCard.GetComponent<RewardCard>();
					
					pCard = Instantiate(pPopup, m_ClickPopup_rBG_00[nCount1].transform.localPosition, m_ClickPopup_rBG_00[nCount1].transform.rotation);
					m_ClickPopup_r_00[nCount1] = pCard.GetComponent<RewardCard>();
				}

				Data_Base.PlayerData.stMiddlePurpose.stMiddleData pMid = pReward.middleData[m_RewardTypeRandom[0], i];
				if(pMid.active == 1)
				{
					m_RewardCard_00[nCount1].DrawRewardCard(pMid.rewardType, pMid.rewardIdex, pMid.rewardCount, 0, null, null, false, false);
					// Reparent under the slot, then reset local scale and position, so the card
					// sits exactly on the anchor whatever transform it was spawned with.
					m_RewardCard_00[nCount1].transform.parent = m_RewardBG_0[nCount1].transform;
					// The collider is turned off so the card itself takes no clicks.
					m_RewardCard_00[nCount1].GetComponent<BoxCollider>().enabled = false;
					m_RewardCard_00[nCount1].transform.localScale = Vector3.one;
					m_RewardCard_00[nCount1].transform.localPosition = Vector3.zero;
					
					m_ClickPopup_r_00[nCount1].DrawRewardCard(pMid.rewardType, pMid.rewardIdex, pMid.rewardCount, 0, null, null, false, false);
					m_ClickPopup_r_00[nCount1].transform.parent = m_ClickPopup_rBG_00[nCount1].transform;
					m_ClickPopup_r_00[nCount1].GetComponent<BoxCollider>().enabled = false;
					m_ClickPopup_r_00[nCount1].transform.localScale = Vector3.one;
					m_ClickPopup_r_00[nCount1].transform.localPosition = Vector3.zero;
					
					// Gold and point rewards keep what DrawRewardCard wrote; only card rewards are
					// adjusted below.
					switch(pMid.rewardType)
					{
					case 0: //골드
					case 1: //포인트
						break;
					case 2: //카드
						//스킬인지, 장비인지
						if(Util.Utility.GetInstance().DB_Use_CardItemCheck(pMid.rewardIdex) == true || Util.Utility.GetInstance().DB_Use_EquipItemCheck(pMid.rewardIdex) == true)
						{
							m_RewardCard_00[nCount1].m_CardSerialCount.text = string.Format("-");
							m_RewardCard_00[nCount1].m_CardName.text = string.Empty;
							
							m_ClickPopup_r_00[nCount1].m_CardSerialCount.text = string.Format("-");
							m_ClickPopup_r_00[nCount1].m_CardName.text = string.Empty;
						}
						break;
					default:
						break;
					}
					// The counter advances only for active entries, which is what limits each
					// column to four drawn cards.
					nCount1 += 1;
				}
			}

			//col2
			if(nCount2 < 4)
			{
				if(m_RewardCard_01[nCount2] == null)
				{
					GameObject pCard = Instantiate(pPopup, m_RewardBG_1[nCount2].transform.localPosition, m_RewardBG_1[nCount2].transform.rotation);
					m_RewardCard_01[nCount2] = pCard.GetComponent<RewardCard>();
					
					pCard = Instantiate(pPopup, m_ClickPopup_rBG_01[nCount2].transform.localPosition, m_ClickPopup_rBG_01[nCount2].transform.rotation);
					m_ClickPopup_r_01[nCount2] = pCard.GetComponent<RewardCard>();
				}
				
				Data_Base.PlayerData.stMiddlePurpose.stMiddleData pMid = pReward.middleData[m_RewardTypeRandom[1], i];
				if(pMid.active == 1)
				{
					m_RewardCard_01[nCount2].DrawRewardCard(pMid.rewardType, pMid.rewardIdex, pMid.rewardCount, 0, null, null, false, false);
					m_RewardCard_01[nCount2].transform.parent = m_RewardBG_1[nCount2].transform;
					m_RewardCard_01[nCount2].GetComponent<BoxCollider>().enabled = false;
					m_RewardCard_01[nCount2].transform.localScale = Vector3.one;
					m_RewardCard_01[nCount2].transform.localPosition = Vector3.zero;

					m_ClickPopup_r_01[nCount2].DrawRewardCard(pMid.rewardType, pMid.rewardIdex, pMid.rewardCount, 0, null, null, false, false);
					m_ClickPopup_r_01[nCount2].transform.parent = m_ClickPopup_rBG_01[nCount2].transform;
					m_ClickPopup_r_01[nCount2].GetComponent<BoxCollider>().enabled = false;
					m_ClickPopup_r_01[nCount2].transform.localScale = Vector3.one;
					m_ClickPopup_r_01[nCount2].transform.localPosition = Vector3.zero;

					switch(pMid.rewardType)
					{
					case 0: //골드
					case 1: //포인트
						break;
					case 2: //카드
						//스킬인지, 장비인지
						if(Util.Utility.GetInstance().DB_Use_CardItemCheck(pMid.rewardIdex) == true || Util.Utility.GetInstance().DB_Use_EquipItemCheck(pMid.rewardIdex) == true)
						{
							m_RewardCard_01[nCount2].m_CardSerialCount.text = string.Format("-");
							m_RewardCard_01[nCount2].m_CardName.text = string.Empty;

							m_ClickPopup_r_01[nCount2].m_CardSerialCount.text = string.Format("-");
							m_ClickPopup_r_01[nCount2].m_CardName.text = string.Empty;
						}
						break;
					default:
						break;
					}
					nCount2 += 1;
				}
			}

			//col3
			if(nCount3 < 4)
			{
				if(m_RewardCard_02[nCount3] == null)
				{
					GameObject pCard = Instantiate(pPopup, m_RewardBG_2[nCount3].transform.localPosition, m_RewardBG_2[nCount3].transform.rotation);
					m_RewardCard_02[nCount3] = pCard.GetComponent<RewardCard>();

					pCard = Instantiate(pPopup, m_ClickPopup_rBG_02[nCount3].transform.localPosition, m_ClickPopup_rBG_02[nCount3].transform.rotation);
					m_ClickPopup_r_02[nCount3] = pCard.GetComponent<RewardCard>();
				}
				
				Data_Base.PlayerData.stMiddlePurpose.stMiddleData pMid = pReward.middleData[m_RewardTypeRandom[2], i];
				if(pMid.active == 1)
				{
					m_RewardCard_02[nCount3].DrawRewardCard(pMid.rewardType, pMid.rewardIdex, pMid.rewardCount, 0, null, null, false, false);
					m_RewardCard_02[nCount3].transform.parent = m_RewardBG_2[nCount3].transform;
					m_RewardCard_02[nCount3].GetComponent<BoxCollider>().enabled = false;
					m_RewardCard_02[nCount3].transform.localScale = Vector3.one;
					m_RewardCard_02[nCount3].transform.localPosition = Vector3.zero;

					m_ClickPopup_r_02[nCount3].DrawRewardCard(pMid.rewardType, pMid.rewardIdex, pMid.rewardCount, 0, null, null, false, false);
					m_ClickPopup_r_02[nCount3].transform.parent = m_ClickPopup_rBG_02[nCount3].transform;
					m_ClickPopup_r_02[nCount3].GetComponent<BoxCollider>().enabled = false;
					m_ClickPopup_r_02[nCount3].transform.localScale = Vector3.one;
					m_ClickPopup_r_02[nCount3].transform.localPosition = Vector3.zero;

					switch(pMid.rewardType)
					{
					case 0: //골드
					case 1: //포인트
						break;
					case 2: //카드
						//스킬인지, 장비인지
						if(Util.Utility.GetInstance().DB_Use_CardItemCheck(pMid.rewardIdex) == true || Util.Utility.GetInstance().DB_Use_EquipItemCheck(pMid.rewardIdex) == true)
						{
							m_RewardCard_02[nCount3].m_CardSerialCount.text = string.Format("-");
							m_RewardCard_02[nCount3].m_CardName.text = string.Empty;

							m_ClickPopup_r_02[nCount3].m_CardSerialCount.text = string.Format("-");
							m_ClickPopup_r_02[nCount3].m_CardName.text = string.Empty;
						}
						break;
					default:
						break;
					}
					nCount3 += 1;
				}
			}
		}

		//text
		m_Text[0].text = textManager.GetStringWithKey("MIDDLEPURPOSE_DESC_01");
		m_Text[1].text = string.Format("[ffff00]{0}", textManager.GetStringWithKey("MiddleAndGoldenPopup_label2"));
		m_Text[2].text = string.Format("[ffff00]{0}", textManager.GetStringWithKey("new_interim_text2"));
		m_Text[3].text = string.Format("[ffff00]{0}", textManager.GetStringWithKey("new_interim_text1"));
		m_Text[4].text = string.Format("{0}\n{1}", textManager.GetStringWithKey("new_interim_text3"), textManager.GetStringWithKey("new_interim_text4"));
		m_Text[5].text = textManager.GetStringWithKey("new_interim_text5");
		
		
		m_Text[6].text = textManager.GetStringWithKey("User_UpGrade_label1");
		m_Text[7].text = textManager.GetStringWithKey("New_middle_text2");

		//플레이어프랩스
		string strData1 = string.Format("{0},{1},{2}", m_SelectValue[0], m_SelectValue[1], m_SelectValue[2]);
		string strData2 = string.Format("{0},{1},{2}", m_TargetCntRandom_00[0], m_TargetCntRandom_00[1], m_TargetCntRandom_00[2]);
		string strData3 = string.Format("{0},{1},{2}", m_RewardTypeRandom[0], m_RewardTypeRandom[1], m_RewardTypeRandom[2]);
		PlayerPrefs.SetString("MiddlePurposeData", string.Format("{0}/{1}/{2}", strData1, strData2, strData3));
	}

	/// <summary>
	/// Highlights the first option. The second and third callbacks do the same for indices 1 and 2.
	/// </summary>
	public void CallBack_Select_01()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		m_nSelect = 0;
		m_Cover[0].alpha = 255f;
		m_Cover[1].alpha = 0.1f;
		m_Cover[2].alpha = 0.1f;
	}

	public void CallBack_Select_02()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		m_nSelect = 1;
		m_Cover[0].alpha = 0.1f;
		m_Cover[1].alpha = 255f;
		m_Cover[2].alpha = 0.1f;
	}

	public void CallBack_Select_03()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		m_nSelect = 2;
		m_Cover[0].alpha = 0.1f;
		m_Cover[1].alpha = 0.1f;
		m_Cover[2].alpha = 255f;
	}

	/// <summary>
	/// Sets the chosen goal index to -1 and sends the reselect request. It does not change the
	/// options cached in PlayerPrefs.
	/// </summary>
	public void CallBack_Retry()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nIndex = -1;
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSERESELECT);
	}

	public void CallBack_Yes()
	{
		if(m_nSelect == -1)
		{
			return;
		}
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);

		// The goal index is stored with the year offset still added.
		Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nIndex = m_SelectValue[m_nSelect];
		Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nCount = m_TargetCntRandom_00[m_nSelect];
		Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRewardType = m_RewardTypeRandom[m_nSelect];

		// The year is clamped here against the reward table's count, not the goal table's.
		int nYear = Data_Base.PennantData.GetInstance().m_stSchedule.myYear-1;
		int nInitValue = 0;
		// A second weighted roll picks the concrete reward within the chosen type's row, walking
		// the bands the same way as the type draw. If no band holds the roll, the real-reward
		// fields keep their earlier values.
		int nRandomValue = Random.Range(0, 100000);
		if(nYear >= Data_Base.PlayerData.GetInstance().m_stMiddlePurposeReward.Count)
		{
			nYear = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeReward.Count-1;
		}

		Data_Base.PlayerData.stMiddlePurpose pReward = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeReward[nYear];
		for(int i=0; i<pReward.middleDataMax; i++)
		{
			if(nRandomValue >= nInitValue)
			{
				if(nRandomValue <= nInitValue+pReward.middleData[m_RewardTypeRandom[m_nSelect], i].ratio)
				{
					Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRealRewardIndex = pReward.middleData[m_RewardTypeRandom[m_nSelect], i].rewardIdex;
					Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRealRewardType = pReward.middleData[m_RewardTypeRandom[m_nSelect], i].rewardType;
					Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRealRewardCount = pReward.middleData[m_RewardTypeRandom[m_nSelect], i].rewardCount;
					break;
				}
			}
			nInitValue += pReward.middleData[m_RewardTypeRandom[m_nSelect], i].ratio;
		}

		Data_Base.PlayerData.stMiddlePurpose pRewardMu = Data_Base.PlayerData.GetInstance().m_stMiddlePurpose[nYear];
		// The gold amount is the type table's rewardIdex for the chosen type.
		Data_Base.TeamLeagueData.GetInstance().m_stTeamLeagueData.stMiddlePurpose.nRealRewardGold = pRewardMu.stMiddle[m_RewardTypeRandom[m_nSelect]].rewardIdex;
		
		// The save request is sent only after every stMiddlePurpose field above has been written.
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSESAVE);
	}

	/// <summary>
	/// Year offset set in Set_MiddlePurpose; the item callbacks subtract it to get back a per-year
	/// goal index.
	/// </summary>
	int m_nMin;
	/// <summary>
	/// Card copies shown in the detail popup, filled at the same time as the main column cards.
	/// </summary>
	private RewardCard[] m_ClickPopup_r_00;
	private RewardCard[] m_ClickPopup_r_01;
	private RewardCard[] m_ClickPopup_r_02;

	/// <summary>
	/// Slot anchors inside the detail popup, one array per option, paired by index with the copy
	/// arrays.
	/// </summary>
	public GameObject[] m_ClickPopup_rBG_00;
	public GameObject[] m_ClickPopup_rBG_01;
	public GameObject[] m_ClickPopup_rBG_02;
	
	public UILabel m_ClickPopup_Title;
	public GameObject m_ClickPopup;
	/// <summary>
	/// One reward panel per option; the item callbacks show only the clicked option's panel.
	/// </summary>
	public GameObject[] m_ClickPopupType;

	/// <summary>
	/// Opens the detail popup for the first option, titled with the goal name, target count and
	/// reward text. The other two item callbacks do the same for options 1 and 2.
	/// </summary>
	public void CallBack_Item_00()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		m_ClickPopup.SetActive(true);
		m_ClickPopupType[0].SetActive(true);
		m_ClickPopupType[1].SetActive(false);
		m_ClickPopupType[2].SetActive(false);

		int nYear = Data_Base.PennantData.GetInstance().m_stSchedule.myYear-1;
		if(nYear >= Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData.Count)
		{
			nYear = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData.Count-1;
		}
		Data_Base.PlayerData.stMiddlePurposeData pDataMu = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData[nYear];
		BpTextResourceManager textManager = BpTextResourceManager.GetInstance();

		
		string strMok = textManager.GetStringWithKey("MIDDLEPURPOSE_DESC_04");
		// Subtracting m_nMin turns the stored offset index back into a position in this year's
		// goal list.
		string strTap = string.Format("{0} {1}{2} {3}", pDataMu.stMiddle[m_SelectValue[0]-m_nMin].strName
		                              , m_TargetCntRandom_00[0], strMok, textManager.GetStringWithKey("grade_rewardtext1"));

		m_ClickPopup_Title.text = strTap;
	}
	
	public void CallBack_Item_01()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		m_ClickPopup.SetActive(true);
		m_ClickPopupType[0].SetActive(false);
		m_ClickPopupType[1].SetActive(true);
		m_ClickPopupType[2].SetActive(false);

		int nYear = Data_Base.PennantData.GetInstance().m_stSchedule.myYear-1;
		if(nYear >= Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData.Count)
		{
			nYear = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData.Count-1;
		}
		Data_Base.PlayerData.stMiddlePurposeData pDataMu = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData[nYear];
		BpTextResourceManager textManager = BpTextResourceManager.GetInstance();
		
		
		string strMok = textManager.GetStringWithKey("MIDDLEPURPOSE_DESC_04");
		string strTap = string.Format("{0} {1}{2} {3}", pDataMu.stMiddle[m_SelectValue[1]-m_nMin].strName
		                              , m_TargetCntRandom_00[1], strMok, textManager.GetStringWithKey("grade_rewardtext1"));
		
		m_ClickPopup_Title.text = strTap;
	}
	
	public void CallBack_Item_02()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);
		m_ClickPopup.SetActive(true);
		m_ClickPopupType[0].SetActive(false);
		m_ClickPopupType[1].SetActive(false);
		m_ClickPopupType[2].SetActive(true);

		int nYear = Data_Base.PennantData.GetInstance().m_stSchedule.myYear-1;
		if(nYear >= Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData.Count)
		{
			nYear = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData.Count-1;
		}
		Data_Base.PlayerData.stMiddlePurposeData pDataMu = Data_Base.PlayerData.GetInstance().m_stMiddlePurposeData[nYear];
		BpTextResourceManager textManager = BpTextResourceManager.GetInstance();
		
		
		string strMok = textManager.GetStringWithKey("MIDDLEPURPOSE_DESC_04");
		string strTap = string.Format("{0} {1}{2} {3}", pDataMu.stMiddle[m_SelectValue[2]-m_nMin].strName
		                              , m_TargetCntRandom_00[2], strMok, textManager.GetStringWithKey("grade_rewardtext1"));
		
		m_ClickPopup_Title.text = strTap;
	}

	public void CallBack_ClickPopupClose()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
		// Flips the popup's active state rather than always turning it off.
		m_ClickPopup.SetActive(!m_ClickPopup.activeSelf);
	}
}
