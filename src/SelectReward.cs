/*
 * Runs a four-card reward pick screen. Reward types and indexes come from Net_Data, a random
 * mapping places them on card positions, and a chain of tween onFinished callbacks deals, reveals,
 * hides and gathers the cards. Each callback removes itself from the tween that fired it and
 * registers the next step on the last card that actually animates, so the steps run in order.
 * SelectCard reveals a pick, and reward 0 always lands on the first chosen card. After a reselect,
 * SetAginPage lifts that card away and re-deals the other three, so a second pick there shows
 * reward 1. m_nSelectCard, m_nSelectCard2 and m_ReSelect carry the pick state between these calls,
 * and CallBackEndSelect closes the screen.
 */
using System;
using Data_Base;
using Util;
using Network_Web;
using UnityEngine;

public class SelectReward : MonoBehaviour
{
	/// <summary>
	/// Start points this at the scene instance and OnDestroy clears it; GetInstance constructs one
	/// only when none is set.
	/// </summary>
	private static SelectReward pInstance = null;
	public static SelectReward GetInstance( )
	{
		if( pInstance == null ){
			pInstance = new SelectReward();
		}
		return pInstance;
	}

	public GameObject[] m_Reward;
	public GameObject[] m_RewardCover;
	public GameObject[] m_Card;
	public GameObject[] m_CardEffect;
	public TweenAlpha m_Curve1;
	public TweenPosition m_Curve2;
	public TweenScale m_Curve3;
	public GameObject m_TextLayer;
	public GameObject m_ButtonLayer;
	public GameObject m_EndLayer;
	public UISprite m_BGLayer;

	private TweenPosition[] m_CardTweenPos;
	private TweenScale[] m_CardTweenScale;
	private TweenScale[] m_RewardTweenScale;
	private UISprite[] m_RewardSprite;
	private UILabel[] m_Count;
	private UILabel[] m_Number;
	private UILabel[] m_RewardName;
	private bool m_bStart;
	private bool m_ReSelect;

	/// <summary>
	/// Index of the highlight effect to play: into m_Effect_03 for a first pick (0..3) or into
	/// m_Effect_04 for a reselect (0..2).
	/// </summary>
	public int m_nSelectCard2 = -1;
	/// <summary>
	/// Card position of the current pick, or -1 before the first SelectCard; SelectCard uses it to
	/// tell a first pick from a reselect.
	/// </summary>
	public int m_nSelectCard = -1;

	/// <summary>
	/// Resting local positions of the four dealt cards, 110 apart and centred on x = 0; index n
	/// belongs to card n.
	/// </summary>
	private Vector3[] m_Pos = {	new Vector3(-165, 0, 0),
								new Vector3(-55, 0, 0),
								new Vector3(55, 0, 0),
								new Vector3(165, 0, 0)
	};
	/// <summary>
	/// Positions of the three remaining cards after a reselect, filled in card order while skipping
	/// the first pick.
	/// </summary>
	private Vector3[] m_Pos2 = { new Vector3(-120, 0, 0),
								new Vector3(0, 0, 0),
								new Vector3(120, 0, 0)
	};
	/// <summary>
	/// The single drawn player card; SetCardData destroys it before drawing another, so at most one
	/// exists.
	/// </summary>
	GameObject m_PlayerCard;

	public GameObject m_Effect_01;
	public GameObject m_Effect_02;
	public GameObject[] m_Effect_03;
	public GameObject[] m_Effect_04;

	/// <summary>
	/// Indexed by reward number in Net_Data order, not by card position; nItemSlot maps each
	/// position to one of these.
	/// </summary>
	private int[] m_nItemIndex = new int[4];
	private int[] m_nItemType = new int[4];

	/// <summary>
	/// Reward kind set through SetType; only the value 5 triggers the roster-slot check in
	/// SelectCard.
	/// </summary>
	private int m_nType;

	void OnDestroy()
	{
		pInstance = null;
	}

	// Use this for initialization
	void Start ()
	{
		// 문자열 교체 //
		UILabel oLabel = ObjectTools.findChild<UILabel>(gameObject, "Gage_bg_Label");
		if (oLabel != null)
		{
			oLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("EQUIP_BUY_LIMIT_0");
		}
		// 뽑기효과 장비 이름 글씨 교체
		CB_Util.GetInstance().LabelManegement(this.gameObject, "SelectReward_label0", 8);

		// Replaces any instance that GetInstance made before this scene object started.
		pInstance = this;

		// Every cached array is sized by m_Card, and the loop also reads m_Reward, m_CardEffect
		// and m_RewardCover at the same indexes, so those arrays need at least as many entries.
		m_CardTweenPos = new TweenPosition[m_Card.Length];
		m_CardTweenScale = new TweenScale[m_Card.Length];
		m_RewardTweenScale = new TweenScale[m_Card.Length];
		m_RewardSprite = new UISprite[m_Card.Length];
		m_RewardName = new UILabel[m_Card.Length];
		m_Count = new UILabel[m_Card.Length];
		m_Number = new UILabel[m_Card.Length];

		int nCount = 0;
		for (nCount = 0; nCount < m_Card.Length; nCount++)
		{
			m_CardTweenPos[nCount] = m_Card[nCount].GetComponent<TweenPosition>();
			m_CardTweenScale[nCount] = m_Card[nCount].GetComponent<TweenScale>();
			m_RewardTweenScale[nCount] = m_Reward[nCount].GetComponent<TweenScale>();
			m_RewardSprite[nCount] = m_Reward[nCount].GetComponent<UISprite>();
			m_RewardName[nCount] = m_Reward[nCount].findChild<UILabel>("Label");
			m_Count[nCount] = m_Reward[nCount].findChild<UILabel>("Count");
			m_Number[nCount] = m_Reward[nCount].findChild<UILabel>("Number");

			m_Count[nCount].gameObject.SetActive(false);
			m_Number[nCount].gameObject.SetActive(false);

			m_CardEffect[nCount].SetActive(false);
			m_RewardCover[nCount].SetActive(false);
		}

		m_TextLayer.SetActive(false);
		m_ButtonLayer.SetActive(false);
		m_EndLayer.SetActive(false);

		// Clearing the flag lets CallBackReSelect send one reward-again request for this screen.
		Network_Web.Net_Data.GetInstance().m_bResultRewardCheck = false;
		// The type of reward 0 becomes m_nType.
		SetType(Network_Web.Net_Data.GetInstance().m_nGameRewardType[0]);

	}

	void Update()
	{
		if (m_bStart)
		{
			// Grows the background by 10 each frame while m_bStart is set; starting from the 0 set
			// in InitAnimation, it reaches exactly 180 after 18 frames and then stops.
			if (m_BGLayer.height < 180)
			{
				m_BGLayer.height += 10;
			}
		}
	}

	//////
	//// Start
	////
	public void StartAnim()
	{
		// The effect appears at 0.2 s, and the data and deal start at 0.5 s.
		Invoke("CallBackEffect_01", 0.2f);

		// UI 애니메이션
		Invoke( "InitRewardData", 0.5f );
	}

	void CallBackEffect_01()
	{
		m_Effect_01.SetActive(true);
	}

	public void InitRewardData()
	{
		// Starts the background growth at once, deals the four server rewards to random positions,
		// and runs ResetAnimation 0.5 s later.
		int n = 0;
		InitAnimation();

		int[] nItemSlot = new int[4];
		// nSel is left at -1, so every position gets a random reward.
		CreateRandomSlot(nItemSlot);

		// 셋팅
		for (n = 0; n < 4; n++)
		{
			m_nItemType[n] = Net_Data.GetInstance().m_nGameRewardType[n];
			m_nItemIndex[n] = Net_Data.GetInstance().m_nGameRewardIndex[n];
		}

		// 카드 데이터 셋팅
		SetCardData(nItemSlot);

		// 애니메이션 재구동
		Invoke("ResetAnimation", 0.5f);
	}

	private void InitAnimation()
	{
		m_BGLayer.height = 0;
		m_bStart = true;
	}

	/// <summary>
	/// Fills nItemSlot with a permutation of 0..3 that says which reward each card position shows.
	/// Without nSel, position 0 gets a random reward and position 1 a different one, because adding
	/// 1..3 modulo 4 never gives back the same value; the two unused rewards go to positions 2 and
	/// 3 in random order. With nSel, reward 0 is forced onto position nSel. Example with nSel = 2:
	/// slot[2] = 0, slot[3] = 1..3 (say 2), and rewards 1 and 3 fill positions 0 and 1 in either
	/// order.
	/// </summary>
	private void CreateRandomSlot(int[] nItemSlot, int nSel = -1)
	{
		int n = 0;
		int nCur = nSel == -1 ? 0 : nSel;

		// 현재 뽑은 아이템
		nItemSlot[nCur % 4] = nSel == -1 ? UnityEngine.Random.Range(0, 4) : 0;
		nItemSlot[(nCur + 1) % 4] = (nItemSlot[nCur % 4] + UnityEngine.Random.Range(1, 4)) % 4;

		bool[] bArray = new bool[4];
		bArray[nItemSlot[nCur % 4]] = true;
		bArray[nItemSlot[(nCur + 1) % 4]] = true;

		int[] nArray = new int[2];
		int nCount = 0;
		for (n = 0; n < 4; n++)
		{
			if (bArray[n] == false)
			{
				nArray[nCount] = n;
				nCount++;
			}
		}

		// 나머지 랜덤하게 뿌리기
		if (UnityEngine.Random.Range(0, 1000) % 2 == 0)
		{
			nItemSlot[(nCur + 2) % 4] = nArray[0];
			nItemSlot[(nCur + 3) % 4] = nArray[1];
		}
		else
		{
			nItemSlot[(nCur + 2) % 4] = nArray[1];
			nItemSlot[(nCur + 3) % 4] = nArray[0];
		}
	}
	/// <summary>
	/// Used for a reselect. The earlier pick keeps reward 0, the new pick nSel gets reward 1, and
	/// rewards 2 and 3 go to the other two positions in random order. It expects nSel to differ
	/// from m_nSelectCard, since only then do exactly two positions stay unmarked to fill the
	/// two-entry nArray. Example: earlier pick 3 and nSel 0 give slot[3] = 0 and slot[0] = 1, and
	/// positions 1 and 2 get 2 and 3.
	/// </summary>
	private void CreateRandomSlot2(int[] nItemSlot, int nSel)
	{
		int n = 0;
		int nCur = m_nSelectCard;

		// 현재 뽑은 아이템
		nItemSlot[nCur] = 0;
		nItemSlot[nSel] = 1;

		bool[] bArray = new bool[4];
		bArray[nCur] = true;
		bArray[nSel] = true;

		int[] nArray = new int[2];
		int nCount = 0;
		for (n = 0; n < 4; n++)
		{
			if (bArray[n] == false)
			{
				nArray[nCount] = n;
				nCount++;
			}
		}

		// 나머지 랜덤하게 뿌리기
		if (UnityEngine.Random.Range(0, 1000) % 2 == 0)
		{
			nItemSlot[nArray[0]] = 2;
			nItemSlot[nArray[1]] = 3;
		}
		else
		{
			nItemSlot[nArray[0]] = 3;
			nItemSlot[nArray[1]] = 2;
		}
	}

	/// <summary>
	/// For each card position n, looks up reward nItemSlot[n] and sets the sprite and label on
	/// m_Reward[n] by reward type. Type 0 uses a fixed icon plus formatted text with the index.
	/// Types 1 and 2 read icon and name from the equip or use item tables. Type 5 draws a player
	/// card, and any other type falls back to card_icon_01. The label is reset to y = -46 and the
	/// counters are hidden first, because the same objects are reused on a reselect.
	/// </summary>
	private void SetCardData(int[] nItemSlot)
	{
		int n	= 0;
		int nImg	= 0;
		
		Vector3 vPos = new Vector3( 0, -46, 0);
		// 카드데이터
		for (n = 0; n < 4; n++)
		{
			m_RewardName[n].gameObject.SetActive( true );
			m_Count[n].gameObject.SetActive(false);
			m_Number[n].gameObject.SetActive(false);
			m_RewardName[n].transform.localPosition = vPos;

			if (m_nItemType[nItemSlot[n]] == 0)
			{
				nImg = 79;
				// D2 pads the icon number to two digits, so 7 gives card_icon_07 and 79 gives
				// card_icon_79.
				m_RewardSprite[n].spriteName = string.Format("card_icon_{0:D2}", nImg);
				m_RewardName[n].text = BpTextResourceManager.GetInstance().GetStringWithKey("SelectReward_text0",m_nItemIndex[nItemSlot[n]]);
			}
			else if (m_nItemType[nItemSlot[n]] == 1)
			{
				nImg = Database.GetInstance().m_stEquipItemInfo[m_nItemIndex[nItemSlot[n]]].nIcon;
				m_RewardSprite[n].spriteName = string.Format("card_icon_{0:D2}", nImg);
				m_RewardName[n].text = Database.GetInstance().m_stEquipItemInfo[m_nItemIndex[nItemSlot[n]]].strName;
			}
			else if (m_nItemType[nItemSlot[n]] == 2)
			{
				nImg = Database.GetInstance().m_stUseItemInfo[m_nItemIndex[nItemSlot[n]]].nIcon;
				m_RewardSprite[n].spriteName = string.Format("card_icon_{0:D2}", nImg);
				m_RewardName[n].text = Database.GetInstance().m_stUseItemInfo[m_nItemIndex[nItemSlot[n]]].strName;
				// Use items that pass either check also show their stack count, with the name
				// moved down to y = -70 to make room.
				if (Utility.GetInstance().DB_Use_CardItemCheck(m_nItemIndex[nItemSlot[n]]) == true)
				{
					m_RewardName[n].transform.localPosition = new Vector3(0, -70, 0);
					m_Number[n].gameObject.SetActive(true);
					m_Number[n].text = string.Format("{0}", Database.GetInstance().m_stUseItemInfo[m_nItemIndex[nItemSlot[n]]].nCount);
				}
				else if( Utility.GetInstance().DB_Use_EquipItemCheck( m_nItemIndex[nItemSlot[n]] ) == true )
				{
					m_RewardName[n].transform.localPosition = new Vector3( 0, -70, 0 );
					m_Number[n].gameObject.SetActive( true );
					m_Number[n].text = string.Format( "{0}", Database.GetInstance().m_stUseItemInfo[m_nItemIndex[nItemSlot[n]]].nCount );
				}
			}
			else if (m_nItemType[nItemSlot[n]] == 5)
			{
				// The drawn card takes the place of the sprite and label, so both are blanked.
				m_RewardSprite[n].spriteName = string.Empty;
				m_RewardName[n].text = string.Empty;

				if (m_PlayerCard != null)
				{
					Destroy(m_PlayerCard);
					m_PlayerCard = null;
				}

				int nPopupType = 0;

				// The index range picks the card kind, checked from the top: above 800000 is 3,
				// above 700000 is 2, above 200000 is 0, otherwise 1. For example, 750000 gives 2
				// and 150000 gives 1.
				if( m_nItemIndex[nItemSlot[n]] > 800000 )
				{
					nPopupType = 3;
				}
				else if( m_nItemIndex[nItemSlot[n]] > 700000 )
				{
					nPopupType = 2;
				}
				else if( m_nItemIndex[nItemSlot[n]] > 200000 )
				{
					nPopupType = 0;
				}
				else
				{
					nPopupType = 1;
				}
		
				if( nPopupType == 0 )
				{
					// Each branch finds the owned entry by the server reward value and the kind,
					// then draws the card as a child of this position's reward object.
					BatterInfo stBatterInfo = PlayerData.GetInstance().GetBatterByIndex( m_nItemIndex[nItemSlot[n]], PlayerData.GetInstance().DB_Get_HavePlayerData_FindToSerialIndex( Net_Data.GetInstance().m_nGameRewardValue, nPopupType ) );
					m_PlayerCard = DrawPlayerCard.GetInstance().DrawBatterCard( stBatterInfo, m_Reward[n].transform, null, 0, true, false, -1, false, true );
				}
				else if( nPopupType == 1 )
				{
					PitcherInfo stPitcherInfo = PlayerData.GetInstance().GetPitcherByIndex( m_nItemIndex[nItemSlot[n]], PlayerData.GetInstance().DB_Get_HavePlayerData_FindToSerialIndex( Net_Data.GetInstance().m_nGameRewardValue, nPopupType ) );
					m_PlayerCard = DrawPlayerCard.GetInstance().DrawPitcherCard( stPitcherInfo, m_Reward[n].transform, null, 0, true, false, -1, false, true );
				}
				else if( nPopupType == 2 )
				{
					StaffInfo stStaffInfo = PlayerData.GetInstance().GetStaffByIndex( m_nItemIndex[nItemSlot[n]], PlayerData.GetInstance().DB_Get_HavePlayerData_FindToSerialIndex( Net_Data.GetInstance().m_nGameRewardValue, nPopupType ) );
					m_PlayerCard = DrawPlayerCard.GetInstance().DrawCoachCard( stStaffInfo, m_Reward[n].transform, null, 0, true, false );
				}
				else if( nPopupType == 3 )
				{
					CheerInfo stCheerInfo = PlayerData.GetInstance().GetCheerByIndex( m_nItemIndex[nItemSlot[n]], PlayerData.GetInstance().DB_Get_HavePlayerData_FindToSerialIndex( Net_Data.GetInstance().m_nGameRewardValue, nPopupType ) );
					m_PlayerCard = DrawPlayerCard.GetInstance().DrawCheerCard( stCheerInfo, m_Reward[n].transform, null, 0, true, false );
				}
			}
			else
			{
				m_RewardSprite[n].spriteName = string.Format("card_icon_01");
			}
		}
	}

	////
	// 애니메이션

	public void ResetAnimation()
	{
		int n					= 0;
		float fDelay			= 0.0f;

		// Deals the cards. Each slides from x = -500 to its m_Pos spot in 0.2 s, starting 0.1 s
		// after the previous one, so card 3 (delay 0.3) lands last at 0.5 s and its onFinished
		// starts MoveFinish.
		m_TextLayer.SetActive( false );
		m_ButtonLayer.SetActive( false );
		m_EndLayer.SetActive( false );
		// Step1. 카드 들어오기
		for (n = 0; n < m_CardTweenPos.Length; n++)
		{
			fDelay = n * 0.1f;

			m_CardTweenPos[n].animationCurve = m_Curve2.animationCurve;
			m_CardTweenPos[n].duration = 0.2f;
			m_CardTweenPos[n].delay = fDelay;

			m_CardTweenPos[n].from.Set( -500f, 0, 0 );
			m_CardTweenPos[n].to.Set(m_Pos[n].x, m_Pos[n].y, m_Pos[n].z);

			m_CardTweenPos[n].ResetToBeginning();
			m_CardTweenPos[n].PlayForward();
		}
		// 애니메이션 끝났을 때 대기 UI
		m_CardTweenPos[m_CardTweenPos.Length - 1].onFinished.Add(new EventDelegate(MoveFinish));

		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_06 );
	}
	void MoveFinish()
	{
		// Removes itself first, so a later play of this tween does not run it again.
		m_CardTweenPos[m_CardTweenPos.Length - 1].RemoveOnFinished(new EventDelegate(MoveFinish));

		////////////////////////////////////////////////////////////

		int n			= 0;
		float fDelay	= 0f;

		// Step2. 카드 뒤집기
		for (n = 0; n < m_CardTweenScale.Length; n++)
		{
			// Flip: each card narrows to zero width in 0.1 s while its face widens from zero
			// starting 0.1 s later, so the face appears as the back vanishes; cards are staggered
			// by 0.1 s.
			fDelay = n * 0.1f;

			m_CardTweenScale[n].from.Set(1f, 1f, 1f);
			m_CardTweenScale[n].to.Set(0f, 1f, 1f);
			m_CardTweenScale[n].duration = 0.1f;
			m_CardTweenScale[n].delay = fDelay;

			m_CardTweenScale[n].ResetToBeginning();
			m_CardTweenScale[n].PlayForward();

			m_RewardTweenScale[n].duration = 0.1f;
			m_RewardTweenScale[n].delay = fDelay + 0.1f;

			m_RewardTweenScale[n].from.Set(0f, 1f, 1f);
			m_RewardTweenScale[n].to.Set(1f, 1f, 1f);

			m_RewardTweenScale[n].ResetToBeginning();
			m_RewardTweenScale[n].PlayForward();
		}
		// When the last face finishes, the 1 s hold begins.
		m_RewardTweenScale[m_CardTweenScale.Length - 1].onFinished.Add(new EventDelegate(ScaleFinishDelay));
	}

	void ScaleFinishDelay()
	{
		m_RewardTweenScale[m_CardTweenScale.Length - 1].RemoveOnFinished(new EventDelegate(ScaleFinishDelay));
		// Keeps the revealed faces on screen for 1 s before hiding them.
		Invoke("ScaleFinish", 1f);
	}

	void ScaleFinish()
	{
		// Reverses the flip for all cards at once: faces shrink from 0.5 s to 0.63 s and backs
		// widen from 0.8 s, leaving every card face down. The last back's finish starts
		// ScaleFinish2.
		int n = 0;
		float fDelay = 0.5f;
		// Step3. 카드 다시 넘기고
		for (n = 0; n < m_CardTweenScale.Length; n++)
		{
			m_RewardTweenScale[n].duration = 0.13f;
			m_RewardTweenScale[n].delay = fDelay;

			m_RewardTweenScale[n].from.Set(1f, 1f, 1f);
			m_RewardTweenScale[n].to.Set(0f, 1f, 1f);

			m_RewardTweenScale[n].ResetToBeginning();
			m_RewardTweenScale[n].PlayForward();

			//////////////////////////////////////

			m_CardTweenScale[n].duration = 0.13f;
			m_CardTweenScale[n].delay = fDelay + 0.3f;

			m_CardTweenScale[n].from.Set(0f, 1f, 1f);
			m_CardTweenScale[n].to.Set(1f, 1f, 1f);

			m_CardTweenScale[n].ResetToBeginning();
			m_CardTweenScale[n].PlayForward();
		}
		m_CardTweenScale[m_CardTweenScale.Length - 1].onFinished.Add(new EventDelegate(ScaleFinish2));
	}

	void ScaleFinish2()
	{
		m_CardTweenScale[m_CardTweenScale.Length - 1].RemoveOnFinished(new EventDelegate(ScaleFinish2));

		// Gathers every card from its row spot to the centre over 1 s using m_Curve3's curve.
		int n = 0;
		float fDelay = 0;
		// Step4. 카드 네비게이션 타미밍 잡아서 올라오게
		for (n = 0; n < m_CardTweenPos.Length; n++)
		{
			m_CardTweenPos[n].animationCurve = m_Curve3.animationCurve;

			m_CardTweenPos[n].duration = 1;
			m_CardTweenPos[n].delay = fDelay;
			
			m_CardTweenPos[n].from.Set(m_Pos[n].x, m_Pos[n].y, m_Pos[n].z);
			m_CardTweenPos[n].to.Set(0, 0, 0);

			m_CardTweenPos[n].ResetToBeginning();
			m_CardTweenPos[n].PlayForward();
		}
		m_CardTweenPos[m_CardTweenPos.Length - 1].onFinished.Add(new EventDelegate(ActionFinish));
	}

	void ActionFinish()
	{
		m_CardTweenPos[m_CardTweenPos.Length - 1].RemoveOnFinished(new EventDelegate(ActionFinish));

		// Showing m_TextLayer is what lets SelectCard accept taps.
		m_TextLayer.SetActive(true);
		m_Effect_02.SetActive(true);

		// 사운드처리
		Sound_Control.GetInstance().Play_Loop( CM_SOUND.EFF111 ); // 루프 
	}

	////
	// UI 선택시

	public void SelectCard(GameObject _obj)
	{
		int n = 0;
		// Ignores taps until m_TextLayer is shown, that is, until a deal or re-deal sequence has
		// finished.
		if( m_TextLayer.activeSelf == false )
		{
			return;
		}

		Sound_Control.GetInstance().Stop_Loop();

		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF_2_05 );

		// The card number is the fifth character of the object name, 1 to 4; a '3' there gives
		// nSel = 2.
		int nSel = int.Parse(_obj.name.Substring(4, 1)) - 1;

		int[] nItemSlot = new int[4];

		// 카드 선택 인지
		if (m_nSelectCard == -1)
		{
			m_TextLayer.SetActive(false);
			m_ButtonLayer.SetActive(true);
			m_EndLayer.SetActive(false);

			// First pick: reward 0 is forced onto the tapped card.
			CreateRandomSlot(nItemSlot, nSel);

			//최대 슬롯 수를 초과했을때 에러 팝업
			if (m_nType == 5)
			{
				// For kind-5 rewards, a full roster shows a popup and returns before any card
				// flips and before m_nSelectCard is set, with the button layer already shown.
				if(PlayerData.GetInstance().m_stHavePlayer.count >= UserInfo.GetInstance().m_stUserInfo.nSlot)
				{
					PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
															  "최대 슬롯을 초과하였습니다.\n선수 슬롯을 확장 후 다시 시도해주세요.", 
															  "common2_icon_nono");
					return;
				}
			}
		}
		else
		{
			// 재선택
			m_TextLayer.SetActive(false);
			m_ButtonLayer.SetActive(false);
			m_EndLayer.SetActive(true);

			// ReScaleFinish added ReScaleFinish2 to one of these tweens; removing it from all four
			// keeps the flips below from rerunning the gather sequence.
			m_CardTweenScale[0].RemoveOnFinished(new EventDelegate(ReScaleFinish2));
			m_CardTweenScale[1].RemoveOnFinished(new EventDelegate(ReScaleFinish2));
			m_CardTweenScale[2].RemoveOnFinished(new EventDelegate(ReScaleFinish2));
			m_CardTweenScale[3].RemoveOnFinished(new EventDelegate(ReScaleFinish2));

			// Reselect: reward 0 stays on the first pick and reward 1 goes to the new one.
			CreateRandomSlot2(nItemSlot, nSel);

			//최대 슬롯 수를 초과했을때 에러 팝업
			if (m_nType == 5)
			{
				if( PlayerData.GetInstance().m_stHavePlayer.count >= UserInfo.GetInstance().m_stUserInfo.nSlot )
				{
					PopupBox.GetInstance().SetPopupBox_TypeA( BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), 
															  "최대 슬롯을 초과하였습니다.\n선수 슬롯을 확장 후 다시 시도해주세요.", 
															  "common2_icon_nono");
					return;
				}
			}
		}

		SetCardData(nItemSlot);

		////////////////////////////////////////////////////////////

		// Step1. 카드 뒤집기
		float fDelay = 0f;
		for (n = 0; n < 4; n++)
		{
			// Same as n != m_nSelectCard. On a first pick every card flips; on a reselect the
			// already revealed first pick is left alone.
			if (m_nSelectCard == -1 || (m_nSelectCard != n && m_nSelectCard != -1))
			{
				// The tapped card flips at once without a cover; the others flip 0.5 s later with
				// their cover shown. Each face starts widening 0.3 s after its back starts
				// narrowing.
				if( n == nSel )
				{
					fDelay = 0f;
					m_RewardCover[n].SetActive(false);
				}
				else
				{
					fDelay = 0.5f;
					m_RewardCover[n].SetActive(true);
				}

				m_CardTweenScale[n].from.Set(1f, 1f, 1f);
				m_CardTweenScale[n].to.Set(0f, 1f, 1f);
				m_CardTweenScale[n].duration = 0.2f;
				m_CardTweenScale[n].delay = fDelay;

				m_CardTweenScale[n].ResetToBeginning();
				m_CardTweenScale[n].PlayForward();

				m_RewardTweenScale[n].duration = 0.2f;
				m_RewardTweenScale[n].delay = fDelay + 0.3f;

				m_RewardTweenScale[n].from.Set(0f, 1f, 1f);
				m_RewardTweenScale[n].to.Set(1f, 1f, 1f);

				m_RewardTweenScale[n].ResetToBeginning();
				m_RewardTweenScale[n].PlayForward();
			}
		}
		// Stored only after the flips, because the loop above compares against the previous pick.
		m_nSelectCard = nSel;

		m_CardEffect[nSel].SetActive(true);

		// On a reselect, the new pick becomes its place among the three cards that ReScaleFinish3
		// lays out, which fills m_Pos2 in card order while skipping the first pick; m_nSelectCard2
		// still holds that first pick here. Example: first pick 1 and new pick 2 leave cards 0, 2
		// and 3, so card 2 is place 1; first pick 0 and new pick 1 give place 0.
		if (m_ReSelect)
		{
			//처음 한번만 선택적용후에 재선택일때는 항상 해준다.
			//교체된 3가지 카드끼리 각자 다른 번호로 선택하게됨
			if ( nSel == 0)
			{
				m_nSelectCard2 = 0;
			}
			else if ( nSel == 1)
			{
				if (m_nSelectCard2 == 0)
				{
					m_nSelectCard2 = 0;
				}
				else
				{
					m_nSelectCard2 = 1;
				}
			}
			else if ( nSel == 2 )
			{
				if (m_nSelectCard2 == 0 || m_nSelectCard2 == 1)
				{
					m_nSelectCard2 = 1;
				}
				else
				{
					m_nSelectCard2 = 2;
				}
			}
			else if ( nSel == 3 )
			{
				m_nSelectCard2 = 2;
			}

			// Switching the effect off and then on re-enables it even when it is already active.
			m_Effect_04[m_nSelectCard2].SetActive(false);
			m_Effect_04[m_nSelectCard2].SetActive(true);

		}
		else
		{
			m_nSelectCard2 = nSel;

			m_Effect_03[nSel].SetActive(false);
			m_Effect_03[nSel].SetActive(true);
		}
	}

	//// __________재선택
	//
	public void CallBackReSelect()
	{
		// 다이아
		if (UserInfo.GetInstance().m_stUserInfo.nCash <= 0)
		{
			// With cash at zero or below, only PriceChecking(1) runs and the pick state stays as
			// it is.
			Utility.GetInstance().PriceChecking(1);
		}
		else
		{
			int n = 0;
			// 선택UI 날리고
			for (n = 0; n < 4; n++)
			{
				m_RewardCover[n].SetActive(false);
			}
			// m_ReSelect switches SelectCard to the three-card mapping for m_nSelectCard2.
			m_ReSelect = true;

			// The flag is set before sending, so repeated taps send GAME_REWARDAGAIN only once per
			// screen; Start clears it.
			if (Net_Data.GetInstance().m_bResultRewardCheck == false)
			{
				Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF07 );

				// 웹 통신을 타자
				Net_Data.GetInstance().m_bResultRewardCheck = true;
				Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_REWARDAGAIN);
			}
		}
	}

	public void SetType(int nType = 0)
	{
		m_nType = nType;
	}
	// 재선택
	public void SetAginPage()
	{
		// Moves past the first pick: its glow turns off, and its face rises 100 units while fading
		// out over 0.5 s. For example, card 1 moves from (-55, 0) to (-55, 100). A TweenPosition
		// and a TweenAlpha are added to that reward object and configured through GetComponent.
		m_CardEffect[m_nSelectCard].SetActive(false);
		int n = 0;
		////
		// Step1. 선택하지 않았던 카드 카드
		m_TextLayer.SetActive(false);
		m_ButtonLayer.SetActive(false);
		m_EndLayer.SetActive(false);

		m_Reward[m_nSelectCard].AddComponent<TweenPosition>();
		m_Reward[m_nSelectCard].GetComponent<TweenPosition>().duration = 0.5f;
		m_Reward[m_nSelectCard].GetComponent<TweenPosition>().from.Set(m_Pos[m_nSelectCard].x, m_Pos[m_nSelectCard].y, m_Pos[m_nSelectCard].z);
		m_Reward[m_nSelectCard].GetComponent<TweenPosition>().to.Set(m_Pos[m_nSelectCard].x, m_Pos[m_nSelectCard].y + 100, m_Pos[m_nSelectCard].z);

		m_Reward[m_nSelectCard].GetComponent<TweenPosition>().ResetToBeginning();
		m_Reward[m_nSelectCard].GetComponent<TweenPosition>().PlayForward();

		m_Reward[m_nSelectCard].AddComponent<TweenAlpha>();
		m_Reward[m_nSelectCard].GetComponent<TweenAlpha>().duration = 0.5f;
		m_Reward[m_nSelectCard].GetComponent<TweenAlpha>().from = 1;
		m_Reward[m_nSelectCard].GetComponent<TweenAlpha>().to = 0;

		m_Reward[m_nSelectCard].GetComponent<TweenAlpha>().ResetToBeginning();
		m_Reward[m_nSelectCard].GetComponent<TweenAlpha>().PlayForward();

		float fDelay = 0f;
		// Step2. 기존 카드 뒤집기
		for (n = 0; n < m_CardTweenScale.Length; n++)
		{
			// The other three cards replay the reveal: each back narrows from full width over 0.2
			// s, and its face widens starting at 0.2 s.
			if( n != m_nSelectCard )
			{
				m_CardTweenScale[n].from.Set(1f, 1f, 1f);
				m_CardTweenScale[n].to.Set(0f, 1f, 1f);
				m_CardTweenScale[n].duration = 0.2f;
				m_CardTweenScale[n].delay = fDelay;

				m_CardTweenScale[n].ResetToBeginning();
				m_CardTweenScale[n].PlayForward();

				m_RewardTweenScale[n].from.Set(0f, 1f, 1f);
				m_RewardTweenScale[n].to.Set(1f, 1f, 1f);

				m_RewardTweenScale[n].duration = 0.2f;
				m_RewardTweenScale[n].delay = fDelay + 0.2f;

				m_RewardTweenScale[n].ResetToBeginning();
				m_RewardTweenScale[n].PlayForward();
			}
		}

		// The selected card's tweens are not played, so the callback goes on the last card that
		// does animate: card 2 when card 3 is selected, otherwise card 3.
		if (m_nSelectCard == m_RewardTweenScale.Length - 1)
		{
			m_RewardTweenScale[m_CardTweenScale.Length - 2].onFinished.Add(new EventDelegate(ReScaleFinish));
		}
		else
		{
			m_RewardTweenScale[m_CardTweenScale.Length - 1].onFinished.Add(new EventDelegate(ReScaleFinish));
		}
	}

	void ReScaleFinish()
	{
		// Unregisters from the tween that SetAginPage chose. It then turns the three faces back
		// down (faces shrink at 0.5 s, backs widen at 0.8 s) and passes on to ReScaleFinish2 using
		// the same last-animating-card rule.
		if (m_nSelectCard == m_CardTweenScale.Length - 1)
		{
			m_RewardTweenScale[m_CardTweenScale.Length - 2].RemoveOnFinished(new EventDelegate(ReScaleFinish));
		}
		else
		{
			m_RewardTweenScale[m_CardTweenScale.Length - 1].RemoveOnFinished(new EventDelegate(ReScaleFinish));
		}

		int n = 0;
		float fDelay = 0.5f;
		// Step3. 카드 다시 넘기고
		for (n = 0; n < m_CardTweenScale.Length; n++)
		{
			if (n != m_nSelectCard)
			{
				m_RewardTweenScale[n].duration = 0.2f;
				m_RewardTweenScale[n].delay = fDelay;

				m_RewardTweenScale[n].from.Set(1f, 1f, 1f);
				m_RewardTweenScale[n].to.Set(0f, 1f, 1f);
				m_RewardTweenScale[n].ResetToBeginning();
				m_RewardTweenScale[n].PlayForward();

				m_CardTweenScale[n].duration = 0.2f;
				m_CardTweenScale[n].delay = fDelay + 0.3f;

				m_CardTweenScale[n].from.Set(0f, 1f, 1f);
				m_CardTweenScale[n].to.Set(1f, 1f, 1f);

				m_CardTweenScale[n].ResetToBeginning();
				m_CardTweenScale[n].PlayForward();
			}
		}

		if (m_nSelectCard == m_CardTweenScale.Length - 1)
		{
			m_CardTweenScale[m_CardTweenScale.Length - 2].onFinished.Add(new EventDelegate(ReScaleFinish2));
		}
		else
		{
			m_CardTweenScale[m_CardTweenScale.Length - 1].onFinished.Add(new EventDelegate(ReScaleFinish2));
		}
	}

	void ReScaleFinish2()
	{
		if (m_nSelectCard == m_CardTweenScale.Length - 1)
		{
			m_CardTweenScale[m_CardTweenScale.Length - 2].RemoveOnFinished(new EventDelegate(ScaleFinish2));
		}
		else
		{
			m_CardTweenScale[m_CardTweenScale.Length - 1].RemoveOnFinished(new EventDelegate(ScaleFinish2));
		}

		int n = 0;
		// Gathers the three remaining cards to the centre over 0.3 s with m_Curve2's curve, queues
		// ReScaleFinish3 on the last moving card and restarts the loop sound.
		float fDelay = 0f;
		// Step4. 카드 네비게이션 타미밍 잡아서 올라오게
		for (n = 0; n < m_CardTweenPos.Length; n++)
		{
			if (n != m_nSelectCard)
			{
				m_CardTweenPos[n].animationCurve = m_Curve2.animationCurve;

				m_CardTweenPos[n].duration = 0.3f;
				m_CardTweenPos[n].delay = fDelay;

				m_CardTweenPos[n].from.Set(m_Pos[n].x, m_Pos[n].y, m_Pos[n].z);
				m_CardTweenPos[n].to.Set(0, 0, 0);

				m_CardTweenPos[n].ResetToBeginning();
				m_CardTweenPos[n].PlayForward();
			}
		}
		if (m_nSelectCard == m_CardTweenPos.Length - 1)
		{
			m_CardTweenPos[m_CardTweenPos.Length - 2].onFinished.Add(new EventDelegate(ReScaleFinish3));
		}
		else
		{
			m_CardTweenPos[m_CardTweenPos.Length - 1].onFinished.Add(new EventDelegate(ReScaleFinish3));
		}

		// 사운드처리
		Sound_Control.GetInstance().Play_Loop( CM_SOUND.EFF111 ); // 루프 
	}
	void ReScaleFinish3()
	{
		// Re-enables picking by showing m_TextLayer, then spreads the three cards from the centre
		// to m_Pos2 in card order. With card 1 selected, cards 0, 2 and 3 go to x = -120, 0 and
		// 120.
		m_TextLayer.SetActive(true);
		m_ButtonLayer.SetActive(false);
		m_EndLayer.SetActive(false);

		if (m_nSelectCard == m_CardTweenPos.Length - 1)
		{
			m_CardTweenPos[m_CardTweenPos.Length - 2].RemoveOnFinished(new EventDelegate(ReScaleFinish3));
		}
		else
		{
			m_CardTweenPos[m_CardTweenPos.Length - 1].RemoveOnFinished(new EventDelegate(ReScaleFinish3));
		}

		int n = 0;
		int nIndex = 0;
		// Step5. 보상을 다시 밀어주고
		for (n = 0; n < m_CardTweenPos.Length; n++)
		{
			if (n != m_nSelectCard)
			{
				m_CardTweenPos[n].animationCurve = m_Curve2.animationCurve;
				m_CardTweenPos[n].duration = 0.3f;
				m_CardTweenPos[n].delay = 0;
				
				m_CardTweenPos[n].from.Set(0, 0, 0);
				m_CardTweenPos[n].to.Set(m_Pos2[nIndex].x, m_Pos2[nIndex].y, m_Pos2[nIndex].z);

				m_CardTweenPos[n].ResetToBeginning();
				m_CardTweenPos[n].PlayForward();

				// The reward face is snapped to the same slot, matching where its card ends up for
				// the next reveal.
				m_Reward[n].transform.localPosition = m_Pos2[nIndex];

				nIndex++;
			}
		}
	}

	////////
	// 종료
	/// ______ 나가기

	public void CallBackEndSelect()
	{
		// Unity's Destroy takes effect at the end of the frame, so the reward confirmation call
		// below still runs; OnDestroy then clears pInstance.
		Sound_Control.GetInstance().Play_MultySound( CM_SOUND.MEFF11 );
		Destroy(this.gameObject);
		Single_RewardOk.GetInstance().Show_RewardOK();
	}
}
