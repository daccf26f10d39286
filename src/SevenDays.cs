using UnityEngine;

public class SevenDays : MonoBehaviour {

	private const int ELITE_MODE = 0;
	private const int PLATINUM_MODE = 1;
	private const int RARE_MODE = 2;

	private const int GIVEUP = 1;
	private const int GET_REWARD = 2;
	private const int SHOW_REWARD = 3;

	public Animator m_ScoutAnim;
	public GameObject[] m_eCard;
	public GameObject[] m_BoxType;
	public GameObject[] m_BoxType_sub;
	public GameObject m_CardInbox;
	public UILabel[] m_pDayText; 
	public UILabel[] m_pOpenText;
	public Transform[] m_Cover; 
	public UILabel m_playerName;
	public UILabel m_playerPos;
	public UISprite m_playerWeather;
	public UILabel[] m_playerStateName;
	public UILabel[] m_playerStateValue;
	
	public GameObject m_popupGiveup;
	
	public GameObject m_popupScout;
	
	public UILabel[] m_SevenText;

	public UILabel m_SevenScoutText;
	
	public bool m_bSevenDaysScout = false;

	private GameObject[] m_playerCard = new GameObject[7];
	private int[] m_nIndex = new int[7];
	
	
	private string[] savePreferName = {"SevenDays_day", "SevenDays_day_Platinum", "SevenDay_Giveup", "SevenDay_GetCardNum"};
	
	private string[] borderSpriteName = {"card_border_6", "card_border_4"};
	private string[] infoTextSpriteName = {"team_create_player_info_4", "team_create_player_info_12"};

	private string notOpenText 	= "[ff0000]보류선수";
	private string openText 	= "[ffff00]보류선수\n선택하기";
	private string openTextToday 	= "[ffff00]오늘의 선수\n선택하기";

	int serverSevenDayFlag = 0;
	bool newSeven = false;
	bool isGetReward = false;
	int selectNumber = -1;
	int cardMode = -1;
	bool stopMusic = false;
	GameObject[] mGetHoldPlayerBtn = new GameObject[7];
	int m_nDay = 7;

	static SevenDays pInstance = null;
	public static SevenDays GetInstance()
	{
		if(pInstance == null)
		{
			pInstance = (SevenDays)FindObjectOfType(typeof(SevenDays));
		}

		return pInstance;
	}
	
	void OnDestroy()
	{
		pInstance = null;
	}

	void Start () {
		//이벤트 구매안내
		UILabel pLabelCover1 = ObjectTools.findChild<UILabel>(this.gameObject, "CoverObjLabel00", true);
		if(pLabelCover1 != null)	{	pLabelCover1.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text128");	}

		UILabel pLabelCover2 = ObjectTools.findChild<UILabel>(this.gameObject, "CoverObjLabel01", true);
		if(pLabelCover2 != null)	{	pLabelCover2.text = BpTextResourceManager.GetInstance().GetStringWithKey("TutorialNoticePopup_label0");	}

		int i = 0;
		int j = 0;
		int numOfText = 0;
				
		m_nDay = Network_Web.Net_Data.GetInstance().m_nSevenDays_day;
		cardMode 				= Network_Web.Net_Data.GetInstance().m_sevendaysType;
		serverSevenDayFlag 		= Network_Web.Net_Data.GetInstance().m_nSevenDays_flag; 
		newSeven = int.Parse(BpTextResourceManager.GetInstance().GetStringWithKey("newseven_flag")) > 0 ? true : false;

		isGetReward = false;

		selectNumber = m_nDay;
		if(serverSevenDayFlag == GET_REWARD) {		// 해당 이벤트를 이미 시작하여 낱장정보가 내려옴
			if(PlayerPrefs.HasKey(savePreferName[3])) {
				selectNumber = PlayerPrefs.GetInt(savePreferName[3]);
			}
		}

		initOtherMode();

		for(i = 0 ; i < Network_Web.Net_Data.GetInstance().m_stSevenDaysList.Count ; i++ ) {
			j = Network_Web.Net_Data.GetInstance().m_stSevenDaysList[i].nDay-1;
			m_nIndex[j] = Network_Web.Net_Data.GetInstance().m_stSevenDaysList[i].nIndex;
		}

		numOfText = cardMode * 9;	//게이미 9개의 텍스트 , 하드 9개 텍스트  갯수가 9개
		for(i = 0 ; i < m_SevenText.Length ; i++) {
			m_SevenText[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("sevenPopup_text" + (i + numOfText));
		}

		//시즌2 테스트용
		numOfText = 0;
		if(newSeven) {
			m_BoxType[1].transform.FindChild("closeBtn").FindChild("Label").GetComponent<UILabel>().text = 
				BpTextResourceManager.GetInstance().GetStringWithKey("sevenPopup_text18");
			numOfText = ELITE_MODE + 3;
		}

		notOpenText 	= BpTextResourceManager.GetInstance().GetStringWithKey("sevengiveup_text" + (ELITE_MODE + 1 + numOfText));
		openText 		= BpTextResourceManager.GetInstance().GetStringWithKey("sevengiveup_text" + (ELITE_MODE + 2 + numOfText));
		openTextToday 	= BpTextResourceManager.GetInstance().GetStringWithKey("sevengiveup_text" + (ELITE_MODE + 3 + numOfText));

		m_ScoutAnim.enabled = false;

		InitData();

		if(PlayerPrefs.HasKey(savePreferName[cardMode])) {
			// 같은 날인지 판단
			int lastLoginDay = PlayerPrefs.GetInt(savePreferName[cardMode]);
			int curDay		 = Network_Web.Net_Data.GetInstance().m_nSevenDays_day;
			if(lastLoginDay == curDay) {
				//포기하기 안했으면 이벤트를 포기 한느 것인지 확인
				if(!newSeven && PlayerPrefs.HasKey(savePreferName[GET_REWARD]) && 
					PlayerPrefs.GetInt(savePreferName[GET_REWARD]) == GIVEUP) {	// 포기했음, 무시해야됨
					serverSevenDayFlag = GIVEUP;
				}
				// 마지막 접속한 날과 현재 날이 같으니 이벤트 flag 상태에 따라 처리한다.
				ReqEventFlag();
			}
			// 마지막 접속한 날과 다른 날에 접속
			else {
				PlayerPrefs.SetInt(savePreferName[cardMode], curDay);
				if(!newSeven) {
					PlayerPrefs.SetInt(savePreferName[GET_REWARD], 0);
				}
				PlayerPrefs.Save();
			}
		}
		else 
		{
			ReqEventFlag();

			PlayerPrefs.SetInt(savePreferName[cardMode] , Network_Web.Net_Data.GetInstance().m_nSevenDays_day);
			PlayerPrefs.SetInt(savePreferName[GET_REWARD] , 0);
			PlayerPrefs.Save();
		}
		stopMusic = false;

		Indicator.GetInstance().Disabled();
	}
	public int getSelectCardNum() { return selectNumber; }
	
	void ReqEventFlag() {
		switch(serverSevenDayFlag) {
		case 0:		//처음 이벤트에 진입함
			break;
		case GIVEUP:		//포기햇다.
			CallBackPlayerOpen(null);
			SetGiveUp();
			break;
		case GET_REWARD:		//얻을수있고 얻어서 카드를 보여줘야한다.
			CallBackPlayerOpen(null);
			SetScoutPageResult();
			SetScoutPage();
			break;
		case SHOW_REWARD:		//그냥 카드만 보여줌
			CallBackPlayerOpen(null);
			break;
		}
	}
	// Update is called once per frame
	void Update () {
	}
	
	/*############################################################################################
	#	카드 정보 초기화		
	#############################################################################################*/
	void InitData() {
		PlayerCard_Piece playerCardCtrl;
		UILabel openLabel;

		int i = 0;

		int oldCardNum = m_nDay - 1;

		m_popupGiveup.SetActive(false);
		m_popupScout.SetActive(false);
		m_Cover[0].gameObject.SetActive(true);
		m_Cover[1].gameObject.SetActive(false);
		m_Cover[2].gameObject.SetActive(false);

		for(i = 0 ; i < 7 ; ++i)
		{
			if(i == oldCardNum)
			{				
				m_pDayText[i].gameObject.SetActive(false);

				
				m_Cover[0].localPosition = m_eCard[i].transform.localPosition + m_eCard[i].transform.parent.localPosition;
				m_Cover[1].localPosition = m_eCard[i].transform.localPosition + m_eCard[i].transform.parent.localPosition;
				m_Cover[2].localPosition = m_eCard[i].transform.localPosition + m_eCard[i].transform.parent.localPosition;
			}
			else
			{		
				m_pDayText[i].gameObject.SetActive(true);
				m_pDayText[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text102" , i + 1);
			}
			
			m_pOpenText[i].gameObject.SetActive(false);
		}
		
		for(i = 0; i < oldCardNum; i++) {
			if(m_nIndex[i] >= 200000) {
				Data_Base.BatterInfo Batter = Data_Base.PlayerData.GetInstance().GetBatterByIndex(m_nIndex[i]);
				m_playerCard[i] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(Batter, m_eCard[i].transform, null, 0,  true, false, -1, false, true);
			}else {
				Data_Base.PitcherInfo Pitcher = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(m_nIndex[i]);
				m_playerCard[i] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(Pitcher, m_eCard[i].transform, null , 0, true, false, -1, false, true);
			}
			
			playerCardCtrl = m_playerCard[i].GetComponent<PlayerCard_Piece>();
			playerCardCtrl.m_CardsetAni.gameObject.SetActive(false);
			playerCardCtrl.SetEffectVisible(false);
			playerCardCtrl.Set_MI_HaveMask(true);
			playerCardCtrl.Set_MI_HaveMaskLabel(false);
			openLabel = ObjectTools.findChild<UILabel>(m_playerCard[i], "Label", true);
			openLabel.gameObject.SetActive(false);
			m_pDayText[i].gameObject.SetActive(false);
			
			SetHoldPlayerButton(i, playerCardCtrl.gameObject, false , false);
		}
		
		m_BoxType[0].SetActive(true);
		m_BoxType[1].SetActive(false);
		m_BoxType[2].SetActive(false);
		m_BoxType[3].SetActive(false);
	}
	
	void initOtherMode() {
		int i = 0;
		UILabel pLabel;

		pLabel = ObjectTools.findChild<UILabel>(this.gameObject, "subTitle", true);
		if(cardMode == ELITE_MODE) {
			pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("sevenPopup_text8");
		}
		else {
			pLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("sevenPopup_text17");
			ObjectTools.findChild(this.gameObject, "Bg", true).SetActive(false);
			ObjectTools.findChild(this.gameObject, "SubBg", true).SetActive(true);
			UISprite pSpriteTitle = ObjectTools.findChild<UISprite>(this.gameObject, "Title", true);
			pSpriteTitle.spriteName = "7day_title_2";
			pSpriteTitle.width 		= 414;
			pSpriteTitle.height 		= 130;
			
			for(i = 0 ; i < m_eCard.Length ; ++i) {
				m_eCard[i].GetComponent<UISprite>().spriteName = borderSpriteName[cardMode];
			}

			m_CardInbox.GetComponent<UISprite>().spriteName = infoTextSpriteName[cardMode];
			
			//시즌2는 신규상품여부와 상관없이 보류선수 정보가 보여짐
			newSeven = true;
			if(serverSevenDayFlag == GIVEUP) {
				serverSevenDayFlag = SHOW_REWARD;
			}
		}
	}
	// 보류 버튼
	void SetHoldPlayerButton(int number, GameObject parent, bool beOpen, bool today) {
		mGetHoldPlayerBtn[number] = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("c_playercard/ReAccept_Btn"));
		mGetHoldPlayerBtn[number].transform.parent = parent.transform;
		mGetHoldPlayerBtn[number].transform.localScale = Vector3.one;
		mGetHoldPlayerBtn[number].transform.localPosition = Vector3.zero;
		mGetHoldPlayerBtn[number].name = string.Format("{0}_{1}", number, mGetHoldPlayerBtn[number].name);
		
		ChangeHoldPlayerButtonText(number, beOpen, today);
	}
	
	void ChangeHoldPlayerButtonText(int number, bool beOpen, bool today) {
		UILabel buttonLabel;
		buttonLabel = ObjectTools.findChild<UILabel>(mGetHoldPlayerBtn[number], "Label", true);
		
		if(today) {
			buttonLabel.text	 	= (!beOpen)? notOpenText : openTextToday;
		}
		else {
			buttonLabel.text	 	= (!beOpen)? notOpenText : openText; 
		}
		buttonLabel.gameObject.SetActive(true);
	}
	
	public void OnClickSelectHoldPlayer(int selectCardNum) {
		Game_Setting.log("[OnClickSelectHoldPlayer] serverSevenDayFlag : " + serverSevenDayFlag);
		if(!newSeven || m_Cover[0].gameObject.activeSelf || 
			serverSevenDayFlag == GIVEUP || serverSevenDayFlag == GET_REWARD) {
			return;
		}

		InitPlayerInfo(selectCardNum);
		
		for(int i = 0; i < m_nDay; i++) {
			EnableCard(i, false);
		}
		EnableCard(selectCardNum, true);
		
		selectNumber = selectCardNum + 1;	//서버에서는 1부터 7까지
	}
	
	void EnableCard(int number, bool enable) {

		PlayerCard_Piece playerCardCtrl;
		playerCardCtrl = m_playerCard[number].GetComponent<PlayerCard_Piece>();
		playerCardCtrl.m_CardsetAni.gameObject.SetActive(enable);
		playerCardCtrl.SetEffectVisible(enable);
		playerCardCtrl.Set_MI_HaveMask(!enable, false);
		
		GameObject infoBtn  = ObjectTools.findChild(playerCardCtrl.gameObject , number + "_ReAccept_Btn(Clone)", true);
		
		if(infoBtn != null)
		{
			infoBtn.SetActive(!enable);
			m_Cover[0].localPosition = m_eCard[number].transform.localPosition + m_eCard[number].transform.parent.localPosition;
			m_Cover[1].localPosition = m_eCard[number].transform.localPosition + m_eCard[number].transform.parent.localPosition;
			m_Cover[2].localPosition = m_eCard[number].transform.localPosition + m_eCard[number].transform.parent.localPosition;
		}
	}
		
	void InitPlayerInfo(int arrIndex) {
		if(m_nIndex[arrIndex] >= 200000) {
			Data_Base.BatterInfo batter = Data_Base.PlayerData.GetInstance().GetBatterByIndex(m_nIndex[arrIndex]);
			
			if(batter.grade == 11) 	m_playerName.text 		= batter.player.name;
			else 							m_playerName.text 		= string.Format("{0:D2} {1}", batter.year%100, batter.player.name);
			
			m_playerWeather.spriteName = string.Format("in_game_weather_{0}", batter.weather-1);
			m_playerPos.text 			= string.Format("{0} | {1}{2}", 
												   BpTextResourceManager.GetInstance().GetStringIndexWithKey("PLAYER_POSITION_0", batter.position1-1), 
												   BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", batter.hand1-1), 
												   BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", batter.hand2-1));
			Util.Card_Utill.GetInstance().Get_Stete_Color(m_playerStateValue, m_playerStateName, batter, null, false, string.Empty);
		}
		else {
			Data_Base.PitcherInfo pitcher = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(m_nIndex[arrIndex]);
			
			if(pitcher.grade == 11) 	m_playerName.text 		= pitcher.player.name;
			else 						m_playerName.text 		= string.Format("{0:D2} {1}", pitcher.year%100, pitcher.player.name);				
			
			m_playerWeather.spriteName = string.Format("in_game_weather_{0}", pitcher.weather-1);
			m_playerPos.text 			= string.Format("{0} | {1}{2}", 
												   BpTextResourceManager.GetInstance().GetStringIndexWithKey("PLAYER_POSITION_0", pitcher.position1-1), 
												   BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", pitcher.hand1-1), 
												   BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", pitcher.hand2-1));
			
			Util.Card_Utill.GetInstance().Get_Stete_Color(m_playerStateValue, m_playerStateName, null, pitcher, false, string.Empty);
		}
	}
	
	//카드선택 버튼
	//히든_버튼_뒤지우기
	public void CallBackPlayerOpen(GameObject btn) 
	{
		if( serverSevenDayFlag > 0) 
		{
			recvPlayerOpen();
		}
		else
		{
		Network_Web.Net_Data.GetInstance().m_sevendaySelectReward = selectNumber;
		reqAcceptReward(SHOW_REWARD); // 3: 보기
		}
		
		if(btn != null) {
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		}
	}
	
	public void recvPlayerOpen() {
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF18);
		
		for(int i = 0 ; i < 3 ; i++) 
		{
			if(i == 1) 
			{
				m_BoxType[i].SetActive(true);				
				m_Cover[i].gameObject.SetActive(true);
			}
			else 
			{
				m_BoxType[i].SetActive(false);		
				m_Cover[i].gameObject.SetActive(false);
			}
		}

		// 카드 뒤집기
		m_BoxType[3].SetActive(true);
		
		if(m_nIndex[m_nDay -1] >= 200000) {
			Data_Base.BatterInfo Batter = Data_Base.PlayerData.GetInstance().GetBatterByIndex(m_nIndex[m_nDay -1]);
			m_playerCard[m_nDay -1] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(Batter, m_eCard[m_nDay -1].transform, null, 0,  true, false, -1, false, true);
			
		}else {
			Data_Base.PitcherInfo Pitcher = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(m_nIndex[m_nDay -1]);
			m_playerCard[m_nDay -1] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(Pitcher, m_eCard[m_nDay -1].transform, null , 0, true, false, -1, false, true);
		}
		
		PlayerCard_Piece cardCtrl = m_playerCard[ m_nDay -1].GetComponent<PlayerCard_Piece>();
		cardCtrl.m_CardsetAni.gameObject.SetActive(true);
		cardCtrl.SetEffectVisible(true);
		cardCtrl.Set_MI_HaveMask(false, false);
		UILabel openLabel = ObjectTools.findChild<UILabel>(m_playerCard[ m_nDay -1], "Label", true);
		openLabel.gameObject.SetActive(false);
		m_pDayText[m_nDay-1].gameObject.SetActive(false);
		
		SetHoldPlayerButton(m_nDay-1, cardCtrl.gameObject, true , true);
		mGetHoldPlayerBtn[m_nDay-1].SetActive(false);
		
		for(int i = 0; i < m_nDay-1; i++) {
			ChangeHoldPlayerButtonText(i, true , false);
		}
		InitPlayerInfo(m_nDay-1);
	}
	
	public void CallBackPlayerScout() {
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

		if(m_nDay == 7) {
			if(!m_bSevenDaysScout) {
				 m_bSevenDaysScout = true;
				Network_Web.Net_Data.GetInstance().m_sevendaySelectReward = selectNumber;
				reqAcceptReward(GET_REWARD);
			}
		}
		else {
			if(!m_bSevenDaysScout) {
				m_bSevenDaysScout = true;
				string scoutFormat = BpTextResourceManager.GetInstance().GetStringWithKey("sevenPopup_text" + (7 + cardMode * 9));
				m_SevenScoutText.text = string.Format(scoutFormat, m_playerName.text, 7 - m_nDay);
				m_popupScout.SetActive(true);
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
			}
		}
	}

	public void CallBackPlayerGiveUp() 
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF02);

		if(m_nDay == 7) 
		{
			m_popupGiveup.SetActive(true);
			
			if(cardMode == ELITE_MODE) {
				ObjectTools.findChild(m_popupGiveup, "Desc", true).GetComponent<UILabel>().text = 
				BpTextResourceManager.GetInstance().GetStringWithKey("sevenPopup_text" + 20);
			}
			else {
				ObjectTools.findChild(m_popupGiveup, "Desc", true).GetComponent<UILabel>().text = 
				BpTextResourceManager.GetInstance().GetStringWithKey("sevenPopup_text" + 19);
			}
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		}
		else {
			reqAcceptReward(GIVEUP);
		}
	}

	// 이벤트 닫기
	public void CallBackPlayerClose() 
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);

		if(stopMusic) {
			Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_MAIN , true);
		}
		SetClose();
	}
	
	///보류선정하기창에서 닫기 버튼
	public void SetScoutPage() {
		int i = 0;

		for(i = 0 ; i < 3 ; i++) 
		{
			m_Cover[i].gameObject.SetActive(false);			
		}

		for(i = 0 ; i < m_pDayText.Length ; ++i)
		{
			m_pDayText[i].gameObject.SetActive(false);	
		}
		
		for(int k = 0; k < m_nDay; k++) {
			EnableCard(k, false);
		}
		EnableCard(selectNumber-1, true);
		
		m_ScoutAnim.enabled = true;
		m_ScoutAnim.Play("Base Layer.Ani_7day" + string.Format("{0:D2}", selectNumber));
		Invoke("SetScoutPageResult", 2.5f);
		isGetReward = true;
	}

	/// 오늘의 선수 교체 터치 결과
	private void SetScoutPageResult() {
		int i = 0;

		for(i = 0 ; i < 3 ; i++) 
		{
			if(i == 2) 
			{
				m_BoxType[i].SetActive(true);				
			}
			else 
			{
				m_BoxType[i].SetActive(false);		
			}
		}
		
		m_BoxType[3].SetActive(true);
		m_BoxType_sub[0].SetActive(true);
		m_BoxType_sub[1].SetActive(false);
		m_bSevenDaysScout = false;
	}
	
	/// 포기하기
	public void SetGiveUp() {
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		m_popupGiveup.SetActive(false);
	}
	
	private void SetClose() {
		// 아직 카드를 받지 않았고, 이벤트 마지막 날이라면
		if(!isGetReward && m_nDay == 7) 
		{
			m_popupGiveup.SetActive(true);
			
			if(cardMode == ELITE_MODE) {
				ObjectTools.findChild(m_popupGiveup, "Desc", true).GetComponent<UILabel>().text = 
					BpTextResourceManager.GetInstance().GetStringWithKey("sevenPopup_text" + 20);
			}
			else {
				ObjectTools.findChild(m_popupGiveup, "Desc", true).GetComponent<UILabel>().text = 
					BpTextResourceManager.GetInstance().GetStringWithKey("sevenPopup_text" + 19);
			}
		}
		else 
		{	// 이미 받았거나, 마지막 날이 아니라면
			// 닫기 요청 
			if(serverSevenDayFlag != GIVEUP && serverSevenDayFlag != GET_REWARD) 
			{
				Network_Web.Net_Data.GetInstance().m_nSevenDays_flag = SHOW_REWARD;
			}
			Util.PopupBox.GetInstance().DeletePopup(int.Parse(name));
			MainLobbyPage.GetInstance().SetPopupStatus(MainLobbyPage.OPEN_ATTENDANCE);
		}
	}
	
	/// 이벤트정보 팝업 버튼
	public void CallBackPopupNo() {
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		m_popupGiveup.SetActive(false);
	}

	public void CallBackPopupYes() {
		if(serverSevenDayFlag != GIVEUP  && serverSevenDayFlag != GET_REWARD) 
		{
			Network_Web.Net_Data.GetInstance().m_nSevenDays_flag = SHOW_REWARD;
		}
		Util.PopupBox.GetInstance().DeletePopup(int.Parse(name));
		MainLobbyPage.GetInstance().SetPopupStatus(MainLobbyPage.OPEN_ATTENDANCE);
	}
	/// 오늘의 선수 터치유도 버튼
	public void CallBackPopupNo2() {
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		m_popupScout.SetActive(false);
		m_bSevenDaysScout = false;
	}

	public void CallBackPopupYes2() {
		Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM12 , false);
		stopMusic = true;
		m_popupScout.SetActive(false);
		Network_Web.Net_Data.GetInstance().m_sevendaySelectReward = selectNumber;
		reqAcceptReward(GET_REWARD);
	}

	// 결과 전송
	private void reqAcceptReward(int reqType) {

		Network_Web.Net_Data.GetInstance().m_nSevenDays_reward = reqType;
		if(cardMode == ELITE_MODE) {
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD);
		}
		else {
			Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD_PLATINUM);
		}
	}
	
	public void disableBuyBtnImage(bool gray) {
		GameObject posGO = ObjectTools.findChild(m_BoxType[1], "buyBtn");
		posGO.GetComponent<UISprite>().GrayScale(gray);
		posGO.transform.FindChild("Sprite").GetComponent<UISprite>().GrayScale(gray);
	}
}
