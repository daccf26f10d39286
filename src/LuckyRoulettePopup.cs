/*
 * Runs a lucky roulette popup. Init builds eight reward cards, and RouletteSetting fills them from
 * Net_Data.m_LuckyRoulette, along with the lucky-ball sprites, the accrued guny and the start
 * button. A start click only sends a use request; RoulettStart reads the result from
 * m_LuckyRouletteUse and spins the wheel toward the matching slot. Half a second after the spin
 * ends, CallBakcFinishRoulette either advances the lucky-ball cycle with its popup or jackpot
 * request, or grants the item locally and requests fresh roulette info. The m_RouletteIng and
 * m_ResetIng flags block clicks while a spin or reset is pending. Update animates the popup's guny
 * figure toward m_AccrueGuny.
 */
using UnityEngine;

public class LuckyRoulettePopup : MonoBehaviour {

	public TweenRotation m_Roulette;		//룰렛

	public GameObject[] m_RouletteObjectPos; // 보상 아이템 위치
	public UILabel[] m_RouletteObjectLabel;  // 보상 아이템 개수 표시

	public UISprite[] m_MyLuckyBall;		//방 락키볼 0/3

	public UILabel m_m_LuckyBallAccrueGuny; // 누적 구니
	public UILabel[] m_LuckyBallGuny;		//받는 구니 표시

	public GameObject m_LuckyBallPopup; //루키볼 찻음 팝업
	public bool m_RouletteIng; // 돌고잇는지 체크
	public UILabel m_m_LuckyBallAccrueGunyPopup; // 팝업 누적구니
	public UISprite[] m_MyLuckyBallPopup; // 팝업 락키볼
	public GameObject[] StartBtn; // 사용는 티켓인지 캐쉬인지
	public UILabel[] StartBtnText;
	public UILabel ResetLabel;
	public GameObject UseEffect;
	public Animator m_UseEffect;
	public Animator PointAni;
	public UILabel[] m_PopupText; // 팝업 내용
	public ParticleSystem m_LuckyBallParticle; // 락키볼 파티클
	public ParticleSystem m_RouletteResetParti;	//리셋파티클
	public GameObject m_HelpPopup; // 도움말 팝업
	public UILabel[] m_HelpLebel; // 도움말 내용

	// Popup Lucky Ball Gold Particle
	public ParticleSystem m_LuckyBallPopupGold;
	
	public GameObject m_ThreeLuckyBallEff;	// 럭키볼 3개 이펙트
	/// <summary>
	/// Cached by GetInstance and cleared in OnDestroy, so a destroyed popup is not handed out
	/// again.
	/// </summary>
	public static LuckyRoulettePopup pInstance = null;
	public bool m_ResetIng;

	/// <summary>
	/// Searches the scene with FindObjectOfType only while the cache is null; if no popup exists
	/// the result is still null.
	/// </summary>
	public static LuckyRoulettePopup GetInstance()
	{
		if (pInstance == null)
		{
			pInstance = FindObjectOfType(typeof(LuckyRoulettePopup)) as LuckyRoulettePopup;
		}		
		return pInstance;
	}

	public UILabel m_TicketCount;
	public UISprite[] m_ResetSprite;

	#region Roulette Card
	private int m_RewardType;
	private int m_RewardCount;
	private int m_RewardIndex;
	private long m_RewardSerial;
	private int m_RewardMaxCount;
	/// <summary>
	/// Copy of gunyReward taken in RouletteSetting; CallBakcFinishRoulette reads it at lucky-ball
	/// count minus one, so it must be filled before a spin finishes.
	/// </summary>
	private int[] m_RewardLuckyBallGuny; // 럭키볼 구니 원래 금액
	/// <summary>
	/// Figure currently shown in the popup's accrued-guny label, moved toward m_AccrueGuny by
	/// Update.
	/// </summary>
	private int m_ViewNum;
	private RewardCard[] m_RouletteRewardCard;
	
	private Vector3 m_CardScale;
	private Vector3 m_CardPos;
	
	private TweenScale m_LuckyBallTween;
	private Quaternion m_InitRotation;

	// For Increasing Guny Animation
	private int m_AccrueGuny; // 누적 구니

	#endregion

	void OnDestroy()
	{
		if (pInstance != null)
		{
			pInstance = null;
		}
	}

	#region Number_Action
	void Update()
	{
		if (m_LuckyBallPopup.activeSelf)
		{
			if (m_ViewNum <= m_AccrueGuny)
			{
				// Runs only while the lucky-ball popup is active. Each frame adds a fifth of the
				// remaining gap, at least 1, then clamps. Climbing from 0 to 1000 shows 200, 360,
				// 488 and so on, ending exactly on 1000. When m_ViewNum is already above the
				// target nothing changes, so the figure only counts upward.
				int nTempNum = (m_AccrueGuny - m_ViewNum) / 5;

				if (nTempNum < 1)
					nTempNum = 1;
				
				m_ViewNum += nTempNum;
				
				if (m_ViewNum > m_AccrueGuny)
					m_ViewNum = m_AccrueGuny;
				
				m_m_LuckyBallAccrueGunyPopup.text = Util.Utility.ChangeStringCommaFormat(m_ViewNum.ToString());
			}
		}
	}
	#endregion
	
	public UILabel[] m_ImageLabel;
	/// <summary>
	/// 럭키룰렛 팝업 초기화
	/// </summary>
	public void Init()
	{
		m_ImageLabel[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("ChallengePage_text6");
		m_ImageLabel[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("ChallengePage_text6");
		m_ImageLabel[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("LuckyRoulettepop_text12");

		// Rotation the wheel is snapped back to in RouletteSetting and ReRouletteSettingObj before
		// the next spin.
		m_InitRotation = new Quaternion(0f, 0f, 0f, 0f);

		m_AccrueGuny = 0; // 누적 구니 초기화

		// Must run before RouletteSetting, which reads these arrays. The eight cards match the
		// 45-degree wheel slots used in RoulettStart, so m_RouletteObjectPos needs at least eight
		// entries.
		m_RouletteRewardCard = new RewardCard[8];
		// Sized to the guny labels so RouletteSetting can copy one reward per label.
		m_RewardLuckyBallGuny = new int[m_LuckyBallGuny.Length];
		
		m_CardScale = new Vector3(0.7f, 0.7f, 1f);
		m_CardPos = new Vector3(0f, 25f, 0f);

		m_ViewNum = 0;
		m_ResetIng = false;
		GameObject temp = null;
		for (int i = 0; i < m_RouletteRewardCard.Length; i++)
		{
			// Each card is instantiated from the asset bundle and given its slot's position and
			// rotation.
			temp = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard"));
			temp.transform.localPosition = m_RouletteObjectPos[i].transform.localPosition;
			temp.transform.localRotation = m_RouletteObjectPos[i].transform.rotation;
			
			m_RouletteRewardCard[i] = temp.GetComponent<RewardCard>();
			
		}
		// 루렛 레벨 셋팅
		RouletteSetting();
		
	}
	
	#region Roulette Setting
	/// <summary>
	/// 럭키룰렛 셋팅 함수
	/// </summary>
	public void RouletteSetting()
	{
		// Returns the lights to their ready state and stops the pointer animation that
		// RoulettStart enabled.
		m_UseEffect.Play("Base Layer.Ani_RoulletteLight01_Leady", -1, 0f);
		PointAni.enabled = false;
		
		// Current lucky-ball count; it also indexes the filled ball sprites below, so it must not
		// exceed m_MyLuckyBall.Length.
		int temp = Network_Web.Net_Data.GetInstance().m_LuckyRoulette.luckyBallCount;
		m_Roulette.transform.rotation = m_InitRotation;

		// 럭키볼3개 모았을때 누적구니 값이 없으니 0 표시
		if (temp > 0)
		{
			// With n balls the accrued guny is gunyReward[n-1]; for example, two balls show
			// gunyReward[1].
			m_AccrueGuny = Network_Web.Net_Data.GetInstance().m_LuckyRoulette.gunyReward[temp - 1];
		}
		else
		{
			m_AccrueGuny = 0;
		}
		m_m_LuckyBallAccrueGuny.text = Util.Utility.ChangeStringCommaFormat(m_AccrueGuny.ToString());
		
		// 럭키볼이 있을경우 찬스 or 사용등으로 구분
		StartBtnSetting(Network_Web.Net_Data.GetInstance().m_LuckyRoulette.StartState);
		
		// 리셋 캐쉬
		ResetLabel.text = Network_Web.Net_Data.GetInstance().m_LuckyRoulette.resetCash.ToString();
		// A resetCashType of -1 leaves both price icons as they were.
		if (Network_Web.Net_Data.GetInstance().m_LuckyRoulette.resetCashType != -1)
		{
			m_ResetSprite[0].spriteName = CB_Util.GetInstance().Get_PriceType(Network_Web.Net_Data.GetInstance().m_LuckyRoulette.resetCashType);
			m_ResetSprite[1].spriteName = CB_Util.GetInstance().Get_PriceType(Network_Web.Net_Data.GetInstance().m_LuckyRoulette.resetCashType);
		}

		// 도움말 리셋 캐쉬
		m_HelpLebel[6].text = Network_Web.Net_Data.GetInstance().m_LuckyRoulette.resetCash.ToString();
		
		// Reads type, index and count for each of the eight slots, so those server arrays need at
		// least eight entries.
		for (int i = 0; i < m_RouletteRewardCard.Length; i++)
		{
			int type = Network_Web.Net_Data.GetInstance().m_LuckyRoulette.type[i];
			int index = Network_Web.Net_Data.GetInstance().m_LuckyRoulette.index[i];
			int cnt = Network_Web.Net_Data.GetInstance().m_LuckyRoulette.count[i];
			RouletteObjSetting(type, index, cnt,  i);
		}

		// 게임 도입부 초기화
		for (int i = 0; i < m_MyLuckyBall.Length; i++)
		{
			m_MyLuckyBall[i].spriteName = "roulette_lucky_ball_empty";
		}

		// 현재갯수 만큼
		int nBall = 0;
		// Fills the first temp sprites; nBall ends equal to temp.
		for (; nBall < temp; nBall++)
		{
			m_MyLuckyBall[nBall].spriteName = "roulette_lucky_ball";
		}
		// Sound and particle play only when at least one ball is owned, and the particle is placed
		// on the last filled ball.
		if (nBall != 0)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_25);
			m_LuckyBallParticle.transform.position = m_MyLuckyBall[nBall - 1].transform.position;
			m_LuckyBallParticle.time = 0f;
			m_LuckyBallParticle.Play();
		}

		// Help labels from index 3 onward receive the per-ball guny values (3 to 5 when there are
		// three), beside labels 0 to 2 from HelpInit and label 6 with the reset cash.
		for (int i = 0; i < m_LuckyBallGuny.Length; i++)
		{
			// 셀렉트 표시&저장
			m_RewardLuckyBallGuny[i] = Network_Web.Net_Data.GetInstance().m_LuckyRoulette.gunyReward[i];
			m_LuckyBallGuny[i].text = Util.Utility.ChangeStringCommaFormat(Network_Web.Net_Data.GetInstance().m_LuckyRoulette.gunyReward[i].ToString());

			// 도움말 구니보상 변경 작업
			m_HelpLebel[i + 3].text = Util.Utility.ChangeStringCommaFormat(Network_Web.Net_Data.GetInstance().m_LuckyRoulette.gunyReward[i].ToString());
		}
	}
	/// <summary>
	/// Plays the reset sound and particle at once and defers the card redraw by 0.5 s through
	/// Invoke, whose string must match the method name.
	/// </summary>
	public void ReRouletteSetting()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF08);
		m_RouletteResetParti.time = 0f;
		m_RouletteResetParti.Play();
		
		Invoke("ReRouletteSettingObj", 0.5f);
	}
	
	/// <summary>
	/// Redraws only the cards and the accrued-guny label, leaving the balls and start button as
	/// they were, and clears the m_ResetIng flag that CallBackReset set.
	/// </summary>
	private void ReRouletteSettingObj()
	{
		// 현재 누적 구니 표시
		m_m_LuckyBallAccrueGuny.text = Util.Utility.ChangeStringCommaFormat(m_AccrueGuny.ToString());
		m_Roulette.transform.rotation = m_InitRotation;
		
		for (int i = 0; i < m_RouletteRewardCard.Length; i++)
		{
			int type = Network_Web.Net_Data.GetInstance().m_LuckyRoulette.type[i];
			int index = Network_Web.Net_Data.GetInstance().m_LuckyRoulette.index[i];
			int cnt = Network_Web.Net_Data.GetInstance().m_LuckyRoulette.count[i];
			RouletteObjSetting(type, index, cnt, i);
		}
		m_ResetIng = false;
	}
	
	/// <summary>
	/// 룰렛 오브젝트 설정
	/// </summary>
	private void RouletteObjSetting(int type, int index, int cnt, int cardIndex)
	{
		// Count and name are hidden and the card is forced to 0.7 scale and a fixed offset; the
		// count text goes to m_RouletteObjectLabel instead.
		m_RouletteRewardCard[cardIndex].DrawRewardCard(type, index, cnt, 0L, m_RouletteObjectPos[cardIndex], null);
		m_RouletteRewardCard[cardIndex].m_CardCount.gameObject.SetActive(false);
		m_RouletteRewardCard[cardIndex].m_CardName.gameObject.SetActive(false);
		m_RouletteRewardCard[cardIndex].transform.localScale = m_CardScale;
		m_RouletteRewardCard[cardIndex].transform.localPosition = m_CardPos;
		
		// A card with type 14 and index 0 shows the fixed text LuckyRoulettepop_text8 instead of a
		// formatted count.
		if (index == 0 && type == 14)
		{
			m_RouletteObjectLabel[cardIndex].text = BpTextResourceManager.GetInstance().GetStringWithKey("LuckyRoulettepop_text8");
		}
		else
		{
            m_RouletteObjectLabel[cardIndex].text = BpTextResourceManager.GetInstance().GetStringWithKey("LuckyRoulettepop_text9", cnt.ToString());
		}
	}

	/// <summary>
	/// Hides every start button, then shows one by state: StartBtn[2] with the start cash,
	/// StartBtn[0] for the chance, or StartBtn[1] with the ticket count. An unmatched state leaves
	/// all of them hidden.
	/// </summary>
	private void StartBtnSetting(int i)
	{
		// 모든 창 비활성
		for (int j = 0; j < StartBtn.Length; j++)
		{
			StartBtn[j].SetActive(false);
		}

		switch (i)
		{
		// 가격
		case (int)ROULETTE_STATE.USE:
			StartBtn[2].SetActive (true); // 가격창 활성
			StartBtnText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("LuckyRoulettepop_text10", Network_Web.Net_Data.GetInstance().m_LuckyRoulette.StartCash);
			break;

		// 찬스
		case (int)ROULETTE_STATE.LUCKYBALL:
			StartBtn[0].SetActive (true); // 찬스창 활성
			break;

		// 티켓
		case (int)ROULETTE_STATE.TICKET:
			StartBtn[1].SetActive (true);		// 티켓창 활성

			// Stays -1 and is displayed as is when the user has no use-item whose nIdx is 1.
			int nTicketCount = -1;
			for (int j = 0; j < Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem.Length; j++)
			{
				if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[j].nIdx == 1)
				{
					nTicketCount = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseItem[j].nCount;
					break;
				}
			}
			m_TicketCount.text = BpTextResourceManager.GetInstance().GetStringWithKey("LuckyRoulettepop_text10",nTicketCount) ;
			StartBtnText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("LuckyRoulettepop_text11");
			break;
		}
	}
	#endregion

	/// <summary>
	/// 룰렛 스타트!
	/// </summary>
	public void RoulettStart()
	{	
		// Marks the spin as running, so start, close, reset and help clicks are ignored until
		// CallBakcFinishRoulette clears m_RouletteIng.
		Indicator.GetInstance().setMainVisible(false);

		m_RouletteIng = true;
		PointAni.enabled = true;
		PointAni.Play("Base Layer.Anim_Point01", -1, 0f);			//미니포인터
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF01);	// 버튼소리
		m_UseEffect.Play("Base Layer.Ani_RoulletteLight01", -1, 0f);		//룰렛빛

		// The reward fields are stored here because CallBakcFinishRoulette runs later through
		// Invoke and reads them then.
		int nIndex = -1;
		// 보상 저장
		m_RewardType = Network_Web.Net_Data.GetInstance().m_LuckyRouletteUse.type;
		m_RewardIndex = Network_Web.Net_Data.GetInstance().m_LuckyRouletteUse.index;
		m_RewardCount = Network_Web.Net_Data.GetInstance().m_LuckyRouletteUse.count;
		m_RewardSerial = Network_Web.Net_Data.GetInstance().m_LuckyRouletteUse.serial;
		m_RewardMaxCount = Network_Web.Net_Data.GetInstance().m_LuckyRouletteUse.maxCount;

		// 어디로 갈지 아이템 체크
		for (int i = 0; i < Network_Web.Net_Data.GetInstance().m_LuckyRoulette.type.Length; i++)
		{
			if (Network_Web.Net_Data.GetInstance().m_LuckyRoulette.type[i] == Network_Web.Net_Data.GetInstance().m_LuckyRouletteUse.type &&
			    Network_Web.Net_Data.GetInstance().m_LuckyRoulette.count[i] == Network_Web.Net_Data.GetInstance().m_LuckyRouletteUse.count &&
			    Network_Web.Net_Data.GetInstance().m_LuckyRoulette.index[i] == Network_Web.Net_Data.GetInstance().m_LuckyRouletteUse.index)
			{
				nIndex = i + 2; // 처음 2칸 띄우기
				
				break;
			}
		}
		
		// Each slot is 45 degrees, and up to 29 degrees are subtracted at random. Slot 3 gives
		// nIndex 5 and a stop of 196 to 225; no match gives -45 to -74.
		int randomStop = 45 * nIndex - Random.Range(0, 30);
		Quaternion initTemp = this.transform.rotation;
		m_Roulette.from = new Vector3(initTemp.x, initTemp.y, initTemp.z);
		// The tween starts from this object's rotation components and adds seven full turns (2520
		// degrees) plus randomStop on z, over seven seconds.
		m_Roulette.to = new Vector3(initTemp.x, initTemp.y, initTemp.z + 7 * 360 + randomStop);
		m_Roulette.duration = 7f;
		m_Roulette.ResetToBeginning();
		m_Roulette.PlayForward();
		
		// Result handling fires half a second after the tween ends; the Invoke string must match
		// CallBakcFinishRoulette.
		float duration = m_Roulette.duration + 0.5f;
		
		Invoke("CallBakcFinishRoulette", duration);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF27);
		
	}

	#region Popup Feature
	private void LuckyBallPopupInit()
	{
		m_LuckyBallPopup.SetActive(true);
		// The TweenScale is fetched once and reused on later openings.
		if(m_LuckyBallTween==null)
		    m_LuckyBallTween =m_LuckyBallPopup.GetComponent<TweenScale>();
		
		m_LuckyBallTween.ResetToBeginning();
		m_LuckyBallTween.duration = 0.2f;
		m_LuckyBallTween.PlayForward();
		
		float duration = m_LuckyBallTween.duration + 0.1f;
		
		// The particle callback fires 0.1 s after the 0.2 s scale-in.
		Invoke("LuckyBallPopupCallback", duration);

		// Ball count from the use result, which must not exceed m_MyLuckyBallPopup.Length.
		int temp = Network_Web.Net_Data.GetInstance().m_LuckyRouletteUse.luckyBallCount;

		// While the popup is active, Update keeps overwriting this label with the climbing
		// m_ViewNum.
		m_m_LuckyBallAccrueGunyPopup.text = Util.Utility.ChangeStringCommaFormat(m_AccrueGuny.ToString());
		m_PopupText[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("LuckyRoulettepop_text2");
		m_PopupText[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("LuckyRoulettepop_text3");

		for (int i = 0; i < m_MyLuckyBallPopup.Length; i++)
		{
			m_MyLuckyBallPopup[i].spriteName = "roulette_lucky_ball_empty";
		}

		for (int i = 0; i < temp; i++)
		{
			m_MyLuckyBallPopup[i].spriteName = "roulette_lucky_ball";
		}
	}

	public void LuckyBallPopupCallback()
	{
		// 팝업 락키볼 파티클
		int nTemp = Network_Web.Net_Data.GetInstance().m_LuckyRouletteUse.luckyBallCount;
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_25);
		m_LuckyBallParticle.transform.position = m_MyLuckyBallPopup[nTemp - 1].transform.position;
		m_LuckyBallParticle.time = 0f;
		m_LuckyBallParticle.Play();

		// 팝업 골드 파티클
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF07);
		m_LuckyBallPopupGold.time = 0f;
		m_LuckyBallPopupGold.Play();
	}
	#endregion
	
	public void CallBakcFinishRoulette()
	{
		PointAni.enabled = false;
		m_UseEffect.Play("Base Layer.Ani_RoulletteLight01_Leady", -1, 0f);
		
		// Lucky-ball count after this spin, as reported in the use result.
		int temp = Network_Web.Net_Data.GetInstance().m_LuckyRouletteUse.luckyBallCount; // 차벳을 0? 1? 2? 3?
		
		// A won lucky ball (index 0 of the LUCKYBALL category) takes its guny from the copy made
		// at setting time; a count of 2 gives m_RewardLuckyBallGuny[1]. Below three balls the
		// choice popup opens. At three or more the jackpot request is sent, the three-ball effect
		// shows for 4 s, and the go check and accrued guny reset to 0.
		if (m_RewardIndex == 0 && m_RewardType == (int)EnumList.eITEM_CNS_CTG.LUCKYBALL)
		{
			m_AccrueGuny = m_RewardLuckyBallGuny[temp-1];  // 누적 구니 배열 찬스 0 1 2 -> 구니 0 1 2
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF18);
			
			if (temp < 3)
			{
				LuckyBallPopupInit();
			}
			else if (temp >= 3)
			{
				// 3개 초기화 시키고
				Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_LUCKYROULETTEJACKPOTUSE);
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.shout01);
				
				m_ThreeLuckyBallEff.SetActive(true);
				Invoke ("ThreeLuckyBallEffect", 4f);
				
				// 럭키볼 3개 사이클로 갈지 아님 탈지 결정
				Network_Web.Net_Data.GetInstance().m_LuckyBallGoCheck = 0;
				m_AccrueGuny = 0; // 구니 다시 0으로 초기화
			}
		}
		else if(m_RewardType != -1)
		{
			m_AccrueGuny = 0; // 누적 구니 초기화

			Network_Web.Net_Data.GetInstance().m_RecvGiftList.Clear();
			Data_Base.ST_GIFT_INFO temp2 = new Data_Base.ST_GIFT_INFO();
			temp2.Clear();
			temp2.nType = m_RewardType;
			temp2.nIndex = m_RewardIndex;
			temp2.nCount = m_RewardCount;
			temp2.nGiftSerialIndex = m_RewardSerial;
			// maxCount goes into nSumCount, which RewardItem stores as the new value for currency
			// categories.
			temp2.nSumCount = m_RewardMaxCount;

			// 구니 적용 시킴 
			RewardItem(temp2);
			
			Network_Web.Net_Data.GetInstance().m_RecvGiftList.Add(temp2);
			Util.PopupBox.GetInstance().Set_ItemAcquireBox(Network_Web.Net_Data.GetInstance().m_RecvGiftList, EnumList.eITEM_ACQUIRE.NORMAL);         

			// 룰렛 리로드
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_LUCKYROULETTEINFO);
		}

		// Cleared whatever the result, so a type of -1 only re-enables the buttons.
		m_RouletteIng = false;
	}

	/// <summary>
	/// 보상아이템 DB에 집어 넣기
	/// </summary>
	public void RewardItem(Data_Base.ST_GIFT_INFO temp)
	{
		// Applies a granted item to local data by category. Currency cases store nSumCount and
		// refresh the top bar; equipment and players add owned entries; unlisted categories do
		// nothing.
		switch (temp.nType)
		{
		case (int)EnumList.eITEM_CNS_CTG.NEOCASH:			// 네오캐쉬
			Data_Base.UserInfo.GetInstance().DB_Set_UserInfo_Cash(temp.nSumCount);
			Frame_Top.GetInstance().CallBackCashReflash(false);
			break;
		case (int)EnumList.eITEM_CNS_CTG.GUNNY:			// 구니
			Data_Base.UserInfo.GetInstance().DB_Set_UserInfo_Guny(temp.nSumCount);
			Frame_Top.GetInstance().CallBackGunyReflash(false);
			break;
		case (int)EnumList.eITEM_CNS_CTG.SOCIALPOINT:	// 소셜포인트
			Data_Base.UserInfo.GetInstance().DB_Set_UserInfo_SocialPoint(temp.nSumCount);
			Frame_Top.GetInstance().CallBackSocialReflash(false);
			break;
		case (int)EnumList.eITEM_CNS_CTG.NEOCASH_BONUS:	// 네오캐쉬 보너스	
			Data_Base.MaguBallData.GetInstance().m_stMaguBat.nCount = temp.nSumCount;
			Frame_Top.GetInstance().CallBackCashReflash(false); // 네오캐쉬도 갱신해야한다.
			break;
		case (int)EnumList.eITEM_CNS_CTG.USE_ITEM:		// 소비아이템
			Data_Base.UserInfo.GetInstance().DB_Insert_UseItem(temp.nGiftSerialIndex, temp.nSumCount, temp.nIndex); // 소비아이템의 개수를 센다.
			break;
		case (int)EnumList.eITEM_CNS_CTG.EQUIP:			// 장비	
			int i;
			Network_Web.Net_Data.ST_EQUIP_HAVE_LIST equiptemp = new Network_Web.Net_Data.ST_EQUIP_HAVE_LIST();
			// Copies master data for the first equipment whose index matches, as level 0 and not
			// worn. If none matches, nothing is added.
			for (i = 0; i < Data_Base.PlayerData.GetInstance().m_stAllEquipList.Count; i++)
			{
				if(Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nIndex == temp.nIndex)
				{
					equiptemp.nIndex = temp.nIndex;
					equiptemp.nSerial = (int)temp.nGiftSerialIndex;
					equiptemp.nResource = Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nResource;
					equiptemp.nIndex = Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nIndex;
					equiptemp.nParts = Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nParts;
					equiptemp.nLevel = 0;
					equiptemp.nWear = 0;
					equiptemp.nGrade = Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nGrade;
					equiptemp.strName = Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].strName;
					equiptemp.nAddAbility = Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nAddAbility;
					equiptemp.nAddAbilityType = Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nAddAbilityType;
					equiptemp.nAddGrade = Data_Base.PlayerData.GetInstance().m_stAllEquipList[i].nAddGrade;
					Network_Web.Net_Data.GetInstance().m_nHaveEquipCnt++;
					Network_Web.Net_Data.GetInstance().m_stEquipHaveList.Add(equiptemp);
					break;
				}
			}
			break;
		case (int)EnumList.eITEM_CNS_CTG.BATTER:		// 타자
		case (int)EnumList.eITEM_CNS_CTG.PITCHER:		// 투수
		case (int)EnumList.eITEM_CNS_CTG.CHEER:			// 응원단
			// Players are recorded only while owned players are fewer than the user's slots.
			if(Data_Base.PlayerData.GetInstance().m_stHavePlayer.count < Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot)
			{
				Network_Web.Net_Data.GetInstance().m_nChattingGetType = (int)E_CHATACQUIRE.MONEY;
				int nClass = 0;
				int nCount = 0;
				int nGrade = 0;
				int nBatterRangeMAX = 800000;
				int nPitcherRangeMAX = 700000;
				int nCheerRangeMAX = 200000;

				// Class is picked by index range, checked from the top: 900000 gives CHEER, 750000
				// STAFF, 300000 BAT, and 150000 PIT.
				if (temp.nIndex > nBatterRangeMAX)
				{
					nClass = (int)EnumList.ePLAYER_POSITION.CHEER;
				}
				else
				{
					if (temp.nIndex > nPitcherRangeMAX)
					{
						nClass = (int)EnumList.ePLAYER_POSITION.STAFF;
					}
					else
					{
						if (temp.nIndex > nCheerRangeMAX)
						{
							nClass = (int)EnumList.ePLAYER_POSITION.BAT;
						}
						else
						{
							nClass = (int)EnumList.ePLAYER_POSITION.PIT;
						}
					}
				}
				
				nCount = temp.nCount;
				nGrade = 0;
				if (nClass == (int)EnumList.ePLAYER_POSITION.BAT)
				{
					// The grade is looked up only for the chat check below.
					Data_Base.BatterInfo batterinfotemp = Data_Base.PlayerData.GetInstance().GetBatterByIndex(temp.nIndex, Data_Base.PlayerData.GetInstance().DB_Get_HavePlayerData_FindToSerialIndex(temp.nGiftSerialIndex, nClass));
					nGrade = batterinfotemp.grade;
				}
				else if (nClass == (int)EnumList.ePLAYER_POSITION.PIT)
				{
					Data_Base.PitcherInfo pitcherinfotemp = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(temp.nIndex, Data_Base.PlayerData.GetInstance().DB_Get_HavePlayerData_FindToSerialIndex(temp.nGiftSerialIndex, nClass));
					nGrade = pitcherinfotemp.grade;
				}
				else if (nClass == (int)EnumList.ePLAYER_POSITION.STAFF)
				{
					Data_Base.StaffInfo staffinfotemp = Data_Base.PlayerData.GetInstance().GetStaffByIndex(temp.nIndex, Data_Base.PlayerData.GetInstance().DB_Get_HavePlayerData_FindToSerialIndex(temp.nGiftSerialIndex, nClass));
					nGrade = staffinfotemp.grade;
				}
				else if (nClass == (int)EnumList.ePLAYER_POSITION.CHEER)
				{
					Data_Base.CheerInfo cheerinfotemp = Data_Base.PlayerData.GetInstance().GetCheerByIndex(temp.nIndex, Data_Base.PlayerData.GetInstance().DB_Get_HavePlayerData_FindToSerialIndex(temp.nGiftSerialIndex, nClass));
					nGrade = cheerinfotemp.grade;
				}
				
				// The player is inserted first; a chat notice is sent only when Check_ChatViewCard
				// accepts the index, grade and class.
				Data_Base.PlayerData.GetInstance().DB_Insert_HavePlayer(temp.nGiftSerialIndex, temp.nIndex, nClass, 0, temp.nCount, false);
				if (Data_Base.PlayerData.GetInstance().Check_ChatViewCard(temp.nIndex, nGrade, nClass, E_CHATACQUIRE.ALL_CHAT ) == true)
				{
					Data_Base.PlayerData.GetInstance().Send_InsertSpecificPlayer(temp.nIndex, (int)EnumList.eITEM_ACQUIRE.MONEY, nClass, nCount);
				}
			}
			break;
		default:
			break;
		}
	}
	#region Help Feature

	private void HelpInit()
	{
		// Fills the three text entries of the help popup; RouletteSetting fills the numeric ones.
		m_HelpLebel[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("LuckyRoulettepop_text6");
		m_HelpLebel[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("LuckyRoulettepop_text7");
		m_HelpLebel[2].text = BpTextResourceManager.GetInstance().GetStringWithKey("LuckyRoulettepop_text5");
	}
	
	private void ThreeLuckyBallEffect()
	{
		m_ThreeLuckyBallEff.SetActive(false);
	}

	#endregion

	#region CallBack 함수들

	public void CallBackStartBtn()
	{
		// 룰렛 돌고있을경우 클릭을 무시
		if (!m_RouletteIng)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF01);
			// 서버 통신!
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_LUCKYROULETTEUSE);
		}
	}

	public void CallBackCloseBtn()
	{
		// 룰렛 돌고있을경우 클릭을 무시
		if (!m_RouletteIng)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
			// Popup ids come from this object's name, which must parse as an integer; the id one
			// above it is deleted first.
			Util.PopupBox.GetInstance().DeletePopup(int.Parse(this.name) + 1);
			Util.PopupBox.GetInstance().DeletePopup(int.Parse(this.name));
			Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.RULLET);
			Network_Web.Net_Data.GetInstance().m_RouletteIng = false;
			MainMenu.GetInstance().SetChangeStadiumAni(0);
			MainLobbyPage.GetInstance().hideTabs(true);
		}
	}

	/// <summary>
	/// 리셋 캐쉬 지불
	/// </summary>
	public void CallBackReset()
	{
		// 룰렛 돌고있을경우 클릭을 무시
		if (!m_RouletteIng && !m_ResetIng)
		{
			// Blocks repeated resets until ReRouletteSettingObj clears the flag.
			m_ResetIng = true;
			// 서버 통신!
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_LUCKYROULETTERESET);
		}
	}

	/// <summary>
	/// 럭키팝업 계속 진행
	/// </summary>
	public void CallBackLuckyPopupGO()
	{
		// Continuing keeps m_AccrueGuny, sets the go check to 1 and reloads roulette info.
		m_LuckyBallPopup.SetActive(false);

		// 럭키볼 3개 사이클로 갈지 아님 탈지 결정
		Network_Web.Net_Data.GetInstance().m_LuckyBallGoCheck = 1;
		// 리로드
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_LUCKYROULETTEINFO);
	}

	/// <summary>
	/// 럭키팝업 그만 하기
	/// </summary>
	public void CallBackLuckyPopupStop()
	{
		// Stopping sets the go check to 0, sends the jackpot request and zeroes the accrued guny.
		Network_Web.Net_Data.GetInstance().m_LuckyBallGoCheck = 0;
		m_LuckyBallPopup.SetActive(false);
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_LUCKYROULETTEJACKPOTUSE);
		m_AccrueGuny = 0;
	}

	// 도움말 팝업
	public void CallBackHelpPopup()
	{
		// 돌고 있는지 체크
		if (!m_RouletteIng)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);
			m_HelpPopup.SetActive(true);
			HelpInit();
		}
	}
	public void CallBackHelpPopupClose()
	{
		// Closing plays its sound only when the help popup is actually open.
		if (m_HelpPopup.activeSelf)
		{
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
			m_HelpPopup.SetActive(false);
		}
	}
	#endregion

}
