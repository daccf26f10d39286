/*
 * Runs a Unity NGUI screen for mixing cards by formula. It lists the enabled formulas in a
 * reusable grid that can be filtered by team, shows the chosen result card with its five
 * ingredient cards, and lets the player buy a formula, lock ingredient cards and compose. Start
 * fills the grid from the database formula list, builds the team filter popup from the teams found
 * in that list, and then shows the held/total formula count. DrawDestinationCard records the
 * chosen card in fields that the buy, compose and lock callbacks read later. Update counts down
 * the purchase reset timer kept in Net_Data.
 */
using UnityEngine;
using System.Collections.Generic;
using Network_Web;
using Data_Base;
using NGUIUsage;

public class ScoutMixEffect : MonoBehaviour {

    /// <summary>
    /// Slots come in pairs per ingredient: element i*2 is shown when the player owns no copy of
    /// ingredient i, and element i*2+1 when a copy is owned.
    /// </summary>
    public GameObject[] m_IngredientCard;
    public GameObject[] m_Card;

    public GameObject targetRoot;
    public GameObject[] ingrediendRoot;

    public GameObject[] m_CardLockBG;
    public UISprite[] m_CardLock;

    public GameObject searchPopup;
    public UILabel lb_search;

    public UILabel playerName;
    public UILabel playerDesc;
    public UILabel fomulaName;
    public UILabel lb_buyCount;
    public UILabel lb_remainTime;
    public UILabel lb_haveFomula;
    public UILabel lb_sale;

    public UISprite[] spr_BtnBG;
    public UISprite spr_Gold;

    public GameObject obj_sale;

    /// <summary>
    /// Indexes 0 to 4 hold the ingredient slots that DrawIngredientCard fills; StartAnim clones
    /// five of them and EndEffectEvent shows index 5.
    /// </summary>
    public GameObject[] cardBases;

    public GameObject obj_compose;
    public GameObject obj_buyBtn;
    public UILabel buyPrice;

    public GameObject m_Effect01;
    public GameObject m_Effect02;
    public GameObject effectMask;

    public GameObject[] animCards;

    public GameObject resetBuyBtn;

    /// <summary>
    /// Filled from the database on every settingTeamCard call, which Start runs before
    /// InitSortPopup and the other readers of this list.
    /// </summary>
    private List<Database.ST_MIXITEM_INFO> fomulaList;
    private UIReuseGrid m_uiReuseGrid = null;
    private UIReuseScrollView m_Scroll = null;
    /// <summary>
    /// Sprite names that mark a team button in the filter popup as having no formulas, having
    /// formulas, or currently selected; CallbackClickObject compares against the first to ignore
    /// clicks.
    /// </summary>
    private const string DISABLE_TEAM = "common_inbox_50";
    private const string ENABLE_TEAM = "common_list_bg_S";
    private const string SELECT_TEAM = "common_list_bg_S_me";
    private UILabel[] lb_selectTeam;
    private UISprite[] spr_selectTeam;
    private UILabel lb_popupBoxTamLabel;
    /// <summary>
    /// Result card objects are drawn once and then reused; they are named so that SetActiveAllChild
    /// can find them under a card base.
    /// </summary>
    private GameObject destBatterCard;
    private GameObject destPitcharCard;
    /// <summary>
    /// Zero means all teams; any other value N filters for client team index N - 1.
    /// </summary>
    private int selectTeamIndex;
    /// <summary>
    /// Collects frame time so the reset countdown ticks once per whole second.
    /// </summary>
    private float accumTime;
    private bool isAvailableCompose = false;
    private bool isHaveLockCard;

    /// <summary>
    /// Together with maxFormulaCount this forms the "held/total" label, e.g. 3 held of 12 enabled
    /// formulas shows "3/12".
    /// </summary>
    private int haveFormulaCount;
    private int maxFormulaCount;
    private int selectedCardType;
    private int selectedCardIndex;
    private int selectedCardGrade;
    private int selectedFormulaIndex;
    /// <summary>
    /// Inventory index of the held formula for the selected result card, set by checkHaveCount when
    /// asked and sent with the compose request.
    /// </summary>
    private int selectedInventoryIndex;
    private string selectedCardName;
    private bool selectedCardHave;
    private string popupTitle;
    private string strUpdateTime;
    private string strTimes;
    private int selectLockIndex;
    /// <summary>
    /// Set while a lock request is pending; ReflashLock clears it, so a second lock click in the
    /// meantime is ignored.
    /// </summary>
    private bool selectLockStart;

    /// <summary>
    /// Each of the five per-slot arrays below is indexed by ingredient slot 0 to 4, matching the
    /// five ingredients of a formula.
    /// </summary>
    private IngrediendCard[] ingredientCards = new IngrediendCard[5];
    private int destCardCount = 5;
    /// <summary>
    /// Serial of the owned copy picked for each slot, or -1 when none is owned; CallbackComposeYes
    /// sends -1 slots with type -1.
    /// </summary>
    private long[] selectedCardPrivateIndex = new long[5];
    private int[] selectedCardLevel = new int[5];
    private bool[] selectedCardLock = new bool[5];
    private int[] selectedIngredientCardType = new int[5];
    private int[] selectedIngredientCardIndex = new int[5];
    /// <summary>
    /// Position of the picked copy inside PlayerData's owned-card array, or -1, used to read and
    /// toggle its lock state.
    /// </summary>
    private int[] selectedHaveCardArrayIndex = new int[5];
    /// <summary>
    /// Distinct client team indices that have at least one enabled formula, filled left to right
    /// with -1 marking unused entries.
    /// </summary>
    private int[] searchTeamIndex = new int[24];

    /// <summary>
    /// Holds the three possibly drawn card objects for one ingredient slot; only the one matching
    /// the slot's card type is active at a time.
    /// </summary>
    private class IngrediendCard {
        public GameObject batter;
        public GameObject pitchar;
        public GameObject cheer;
    }

    private static ScoutMixEffect pInstance = null;
    /// <summary>
    /// Looks up the component on the scene object named "Mix_formula" on first use; Start also
    /// assigns the instance and OnDestroy clears it, so a reloaded screen is found again.
    /// </summary>
    public static ScoutMixEffect GetInstance() {
        if (pInstance == null)
            pInstance = GameObject.Find("Mix_formula").GetComponent<ScoutMixEffect>();

        return pInstance;
    }

    void Awake() {
        // Both are looked up among children, so the grid and scroll view must live under this
        // object before Awake runs.
        m_uiReuseGrid = GetComponentInChildren<UIReuseGrid>();
        m_Scroll = GetComponentInChildren<UIReuseScrollView>();

        for (int i = 0; i < searchTeamIndex.Length; i++) {
            searchTeamIndex[i] = -1;
        }

        BpTextResourceManager pInstance = BpTextResourceManager.GetInstance();
        popupTitle = pInstance.GetStringWithKey("Popup_CardInfo_label0");
        strUpdateTime = pInstance.GetStringWithKey("mix_text6");
        strTimes = pInstance.GetStringWithKey("mix_text7");

        // -1 means no formula chosen yet; it stays until DrawDestinationCard records one.
        selectedFormulaIndex = -1;

        Util.Utility.GetInstance().SetLabel(this.gameObject, "lb_formula_buy", "mix_text12");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "lb_title", "mix_text13");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "Right", "mix_text14");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "MissionPage_label17", "mix_text15");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "TeamSearch", "mix_text16");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "Mix_formula_label2", "Menu_BattleVsItem_text8");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "lb_search", "NewFriendManagePage_label28");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "Mix_formula_label2", "CardMixPage_label9");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "Mix_formula_label5", "mix_text17");
        Util.Utility.GetInstance().SetLabel(this.gameObject, "Mix_formula_label4", "NewShopPage_label14");
    }

    void OnDestroy() {
        if (pInstance != null)
            pInstance = null;
    }

    public int getSelectedFormulaIndex() {
        return this.selectedFormulaIndex;
    }

    private void setGrayComposeIcon(bool bGray) {
        spr_BtnBG[0].GrayScale(bGray);
        spr_BtnBG[1].GrayScale(bGray);
    }

    /// <summary>
    /// Scans the bought-formula list from the server for the first entry whose result player
    /// matches. Returns true when the player holds that formula, and when setInventoryIndex is set
    /// it also stores that entry's inventory index for the compose request.
    /// </summary>
    private bool checkHaveCount(int playerIndex, bool setInventoryIndex) {
        bool retFlag = false;
        Net_Data netData = Net_Data.GetInstance();
        Net_Data.FormulaBuyInfo[] myInfo = netData.myFormulaBuyInfo;

        if (myInfo != null) {
            for (int i = 0; i < myInfo.Length; i++) {
                if (myInfo[i].playerIndex == playerIndex) {
                    if (setInventoryIndex) {
                        this.selectedInventoryIndex = myInfo[i].inventoryIndex;
                    }

                    retFlag = true;
                    break;
                }
            }
        }

        return retFlag;
    }

    /// <summary>
    /// Rebuilds the formula grid from the database list. Disabled formulas are skipped, and each
    /// remaining formula's result card is mapped to its team, converted to a client team index, and
    /// kept when the filter allows it. Kept formulas are packed three per grid element, so seven
    /// matches give two full rows plus one row with two entries and a -1 in the third place. The
    /// total count is only recomputed while the filter is "all teams".
    /// </summary>
    private void settingTeamCard(bool init, bool initScroll) {
        fomulaList = Data_Base.Database.GetInstance().m_stMixItemInfo;

        int i, j;
        int resultType;
        int resultCardIndex;
        int formulaIndex;
        int enable;
        int teamSerial;
        int loopCount = 0;
        int count;
        count = fomulaList.Count;
        if (init) {
            m_uiReuseGrid.ClearItem(false);
            // Clearing the grid also clears the result and ingredient panels and the selection,
            // because the chosen card may no longer be listed.
            initAvailableFrame();
        }
        if (initScroll) {
            this.m_Scroll.ResetPosition();
        }
        // The total stays at the all-teams value while a team filter is active, so the held/total
        // label keeps showing the overall count.
        if (selectTeamIndex == 0) {
            maxFormulaCount = 0;
        }

        FomulaCardElement element = null;

        for (i = 0; i < count; i++) {
            resultType = fomulaList[i].nResultType;
            resultCardIndex = fomulaList[i].nResultCardIndex;
            formulaIndex = fomulaList[i].nIndex;
            enable = fomulaList[i].enable;
            teamSerial = -1;
            if (enable == 0) {
                continue;
            }

            if (resultType == (int)CARD_TYPE.BATTER) {
                teamSerial = Data_Base.PlayerData.GetInstance().GetBatterByIndex(resultCardIndex).team;
            }
            else {
                teamSerial = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(resultCardIndex).team;
            }
            teamSerial = Data_Base.Database.GetInstance().GetTeamIndexDBToClient(teamSerial);

            // With the filter at 3, only formulas whose client team index is 2 pass.
            if (selectTeamIndex == 0 || teamSerial == (selectTeamIndex - 1)) {
                // A new element starts with all three places set to -1 or false, so a partly
                // filled last row has its unused places marked empty.
                if (loopCount == 0) {
                    element = new FomulaCardElement();
                    for (j = 0; j < 3; j++) {
                        element.playerIndex[j] = -1;
                        element.playerType[j] = -1;
                        element.formulaIndex[j] = -1;
                        element.haveCount[j] = false;
                    }
                }

                element.playerIndex[loopCount] = resultCardIndex;
                element.playerType[loopCount] = resultType;
                element.formulaIndex[loopCount] = formulaIndex;
                element.haveCount[loopCount] = checkHaveCount(resultCardIndex, false);
                loopCount++;

                // A row is added as soon as its third place is filled, and the counter restarts
                // for the next row.
                if (loopCount > 2) {
                    this.m_uiReuseGrid.AddItem(element, false);
                    loopCount = 0;
                }

                if (selectTeamIndex == 0) {
                    maxFormulaCount++;
                }
            }
        }

        if (loopCount > 0) {
            //남은거 넣기
            this.m_uiReuseGrid.AddItem(element, false);
        }

        this.m_uiReuseGrid.UpdateAllItemData();
    }

    /// <summary>
    /// Toggles only the drawn card objects named battercard, pitcharcard and cheercard under the
    /// given root, leaving its other children alone.
    /// </summary>
    private void SetActiveAllChild(GameObject root, bool bActive) {
        Transform tf;
        tf = root.transform.FindChild("battercard");
        if (tf != null) {
            tf.gameObject.SetActive(bActive);
        }
        tf = root.transform.FindChild("pitcharcard");
        if (tf != null) {
            tf.gameObject.SetActive(bActive);
        }
        tf = root.transform.FindChild("cheercard");
        if (tf != null) {
            tf.gameObject.SetActive(bActive);
        }
    }

    /// <summary>
    /// Type 0 shows the compose button; any other type shows the buy button with the price
    /// formatted with group separators for the current culture, e.g. 12500 as "12,500" under en-US.
    /// </summary>
    private void SetPriceButton(int type, int price) {
        if (type == 0) {
            this.obj_compose.SetActive(true);
            this.obj_buyBtn.SetActive(false);
        }
        else {
            this.obj_compose.SetActive(false);
            this.obj_buyBtn.SetActive(true);
            this.buyPrice.text = string.Format("{0:n0}", price);
        }
    }

    /// <summary>
    /// Returns the panel to its no-selection state: slot frames, drawn cards, lock backgrounds and
    /// texts are hidden, compose is grayed, and selectedCardIndex becomes -1, which
    /// CallbackClickBuyButton treats as nothing chosen.
    /// </summary>
    private void initAvailableFrame() {
        for (int i = 0; i < this.m_IngredientCard.Length; i++) {
            this.m_IngredientCard[i].SetActive(false);
        }

        for (int i = 0; i < this.cardBases.Length; i++) {
            this.SetActiveAllChild(this.cardBases[i], false);
        }

        for (int i = 0; i < this.m_CardLockBG.Length; i++) {
            this.m_CardLockBG[i].SetActive(false);
        }

        this.playerName.gameObject.SetActive(false);
        this.playerDesc.gameObject.SetActive(false);

        setGrayComposeIcon(true);
        this.selectedCardIndex = -1;
    }

    /// <summary>
    /// The order matters: settingTeamCard loads fomulaList and computes maxFormulaCount, which
    /// InitSortPopup and formulaHaveCheck then read.
    /// </summary>
    void Start() {
        Net_Data netData = Net_Data.GetInstance();
        lb_popupBoxTamLabel = searchPopup.transform.FindChild("2.button").FindChild("Team").FindChild("Label").GetComponent<UILabel>();

        CB_Util.GetInstance().LabelManegement(this.gameObject, "Mix_formula_label0", 4);


        pInstance = this;
        netData.bNetCheck = false;
        Indicator.GetInstance().setMainVisible(false);

        // The slot holders must exist before any ingredient is drawn, since DrawIngredientCard
        // reads and stores into them.
        for (int i = 0; i < ingredientCards.Length; i++) {
            ingredientCards[i] = new IngrediendCard();
        }

        settingTeamCard(true, true);
        InitSortPopup();

        //남은 조합식 갯수 확인
        formulaHaveCheck();
        setGrayComposeIcon(true);
    }

    /// <summary>
    /// Held count is the length of the server's bought-formula list, or zero when that list is
    /// null.
    /// </summary>
    private void formulaHaveCheck() {
        Net_Data netData = Net_Data.GetInstance();
        this.haveFormulaCount = 0;

        if (netData.myFormulaBuyInfo == null)
            this.haveFormulaCount = 0;
        else
            this.haveFormulaCount = netData.myFormulaBuyInfo.Length;

        lb_haveFomula.text = string.Empty + haveFormulaCount + "/" + maxFormulaCount;
    }

    /// <summary>
    /// Raises only the shown held count by one, without reading the server list again.
    /// </summary>
    public void AddFormulaHaveCount() {
        haveFormulaCount++;
        lb_haveFomula.text = string.Empty + haveFormulaCount + "/" + maxFormulaCount;
    }

    /// <summary>
    /// Builds the team filter popup. It caches each "team&lt;i&gt;" button's label and sprite,
    /// records which client teams have enabled formulas, marks those buttons enabled and the rest
    /// disabled, hides buttons 20 to 22, shifts the buttons after them into the freed grid places,
    /// and finally marks the current filter as selected.
    /// </summary>
    private void InitSortPopup() {
        PlayerData playerData = PlayerData.GetInstance();
        BpTextResourceManager textRes = BpTextResourceManager.GetInstance();

        Transform tf = searchPopup.transform.FindChild("objteam");
        int count = tf.childCount;
        lb_selectTeam = new UILabel[count];
        spr_selectTeam = new UISprite[count];
        // Buttons must be named team0, team1 and so on without gaps, because each is found by that
        // name.
        for (int i = 0; i < count; i++) {
            Transform child = tf.FindChild("team" + i);
            lb_selectTeam[i] = child.transform.FindChild("Label").GetComponent<UILabel>();
            spr_selectTeam[i] = child.GetComponent<UISprite>();
        }

        int resultType;
        int resultCardIndex;
        int teamSerial;
        for (int i = 0; i < fomulaList.Count; i++) {
            resultType = fomulaList[i].nResultType;
            resultCardIndex = fomulaList[i].nResultCardIndex;
            teamSerial = -1;
            if (fomulaList[i].enable == 0) {
                continue;
            }

            if (resultType == (int)CARD_TYPE.BATTER) {
                teamSerial = Data_Base.PlayerData.GetInstance().GetBatterByIndex(resultCardIndex).team;
            }
            else {
                teamSerial = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(resultCardIndex).team;
            }

            teamSerial = Data_Base.Database.GetInstance().GetTeamIndexDBToClient(teamSerial);

            if (teamSerial > -1) {
                // Adds the team at the first free entry unless it is already present earlier, so
                // each team appears once; more than 24 distinct teams would not be recorded.
                for (int j = 0; j < searchTeamIndex.Length; j++) {
                    if (searchTeamIndex[j] == -1) {
                        searchTeamIndex[j] = teamSerial;
                        break;
                    }

                    if (searchTeamIndex[j] == teamSerial) {
                        break;
                    }
                }
            }
        }

        // Button 0 is the all-teams entry; button i for i of 1 or more shows client team i - 1.
        lb_selectTeam[0].text = textRes.GetStringWithKey("MissionPage_text22");

        for (int i = 1; i < count; i++) {
            if (Data_Base.Database.GetInstance().GetTeamIndexClientToDB((i - 1)) > -1) {
                string str = string.Format("{0}",
                                            textRes.GetStringIndexWithKey("TEAM_SHORT_SAMSUNG", i - 1));
                if (str != null) {
                    lb_selectTeam[i].text = str;
                }
            }
            else {
                lb_selectTeam[i].text = string.Empty;
            }
            this.spr_selectTeam[i].spriteName = DISABLE_TEAM;
            this.spr_selectTeam[i].MakePixelPerfect();

        }

        // Sorting moves the -1 entries to the front; the loop below skips them and enables button
        // team + 1 for each recorded team.
        System.Array.Sort(searchTeamIndex);

        for (int i = 0; i < searchTeamIndex.Length; i++) {
            if (searchTeamIndex[i] > -1) {
                this.spr_selectTeam[searchTeamIndex[i] + 1].spriteName = ENABLE_TEAM;
                this.spr_selectTeam[searchTeamIndex[i] + 1].MakePixelPerfect();
            }
        }

        int[] activeOffIndex = new int[] { 20, 21, 22 };
        for (int i = 0; i < activeOffIndex.Length; i++) {
            tf.FindChild("team" + activeOffIndex[i]).gameObject.SetActive(false);
        }

        // Buttons sit in a grid of seven columns, 82 units apart horizontally and 48 units apart
        // vertically, starting at (-325, 88). The loop counts grid places up to the first hidden
        // button and then places each later visible button from that place onward. With buttons
        // team0 to team23, twenty visible buttons end at column 6 of row 2, so team23 moves to
        // (-325 + 6*82, 88 - 2*48) = (167, -8).
        int tmpCol = 0;
        int tmpRow = 0;
        int offCol = -1;
        int changeCol = 0;
        int changeRow = 0;
        for (int i = 0; i < count; i++) {
            Transform child = tf.FindChild("team" + i);

            if (!child.gameObject.activeSelf) {
                if(offCol < 0) {
                    offCol = i;
                    changeCol = tmpCol;
                    changeRow = tmpRow;
                }
            }
            else {
                if(offCol < 0) {
                    tmpCol++;
                    if(tmpCol > 6) {
                        tmpRow++;
                        tmpCol = 0;
                    }
                }
                else {
                    child.localPosition = new Vector3(-325 + (changeCol * 82), 88 - (changeRow * 48), 0f);
                    changeCol++;
                    if(changeCol > 6) {
                        changeCol = 0;
                        changeRow++;
                    }
                }
            }
        }

        // With the filter still at its default of 0, the all-teams button is marked and its text
        // copied to the popup's team label.
        spr_selectTeam[selectTeamIndex].spriteName = SELECT_TEAM;
        lb_popupBoxTamLabel.text = lb_selectTeam[selectTeamIndex].text;
        searchPopup.SetActive(false);
    }

    /// <summary>
    /// Reads the server's flat price table as triples of grade, price type and price. With {3, 1,
    /// 500, 4, 2, 900} and grade 4, it returns {2, 900}. It returns null when no triple matches the
    /// grade.
    /// </summary>
    private int[] getFomulaCardPrice(int grade) {
        int[] tmp = Net_Data.GetInstance().formulaInfo;
        for (int i = 0; i < tmp.Length / 3; i++) {
            if (tmp[i * 3] == grade) {
                int[] retFlag = new int[2];
                retFlag[0] = tmp[i * 3 + 1];
                retFlag[1] = tmp[i * 3 + 2];
                return retFlag;
            }
        }

        return null;
    }
    // 2016-11-03 : 세일중 해당 카드가 있는가 체크하여 가격 대입하는 함수 호출 부분
    private int checkSalePrice(int playerIndex) {
        int retValue = 0;
        Net_Data.FormulaSaleInfo[] tmp = Net_Data.GetInstance().saleFormulaInfo;
        this.obj_sale.SetActive(false);

        if (tmp != null) {
            for (int i = 0; i < tmp.Length; i++) {
                if (tmp[i].playerIndex == playerIndex) {
                    lb_sale.text = "SALE\n" + tmp[i].discountPercent + "%";
                    this.obj_sale.SetActive(true);
                    retValue = tmp[i].discountCharge;
                }
            }
        }

        return retValue;
    }

    /// <summary>
    /// Shows the chosen formula's result card, price or compose button, description and ingredient
    /// slots, and stores the choice for the later callbacks. isAvailableCompose starts true here,
    /// and DrawIngredientCard clears it when the formula is held but not all five ingredients are
    /// owned; the check below then grays the compose button again.
    /// </summary>
    public void DrawDestinationCard(int type, int index, int formulaIndex, bool pHave) {
        for (int i = 0; i < this.cardBases.Length; i++) {
            this.SetActiveAllChild(this.cardBases[i], true);
        }
        this.playerName.gameObject.SetActive(true);
        this.playerDesc.gameObject.SetActive(true);
        setGrayComposeIcon(false);

        this.selectedCardType = type;
        this.selectedCardIndex = index;
        this.selectedFormulaIndex = formulaIndex;
        this.selectedCardHave = pHave;
        this.isHaveLockCard = false;
        this.isAvailableCompose = true;

        if (type == (int)CARD_TYPE.BATTER) {
            Data_Base.BatterInfo _s = PlayerData.GetInstance().GetBatterByIndex(index);
            this.selectedCardGrade = _s.grade;
            this.selectedCardName = _s.getPlayerName();
            // The first draw creates the card under targetRoot and names it; later draws pass the
            // existing object so it is redrawn in place. The card of the other type is hidden.
            if (this.destBatterCard == null) {
                this.destBatterCard = DrawPlayerCard.GetInstance().DrawBatterCard(_s, this.targetRoot.transform, null, 0, true);
                this.destBatterCard.name = "battercard";
            }
            else {
                this.destBatterCard.SetActive(true);
                this.destBatterCard =
                DrawPlayerCard.GetInstance().DrawBatterCard(_s, this.targetRoot.transform, this.destBatterCard, 0, true);
            }
            if (this.destPitcharCard != null) {
                this.destPitcharCard.SetActive(false);
            }
        }
        else {
            Data_Base.PitcherInfo _s = PlayerData.GetInstance().GetPitcherByIndex(index);
            this.selectedCardGrade = _s.grade;
            this.selectedCardName = _s.getPlayerName();
            if (this.destPitcharCard == null) {
                this.destPitcharCard = DrawPlayerCard.GetInstance().DrawPitcherCard(_s, this.targetRoot.transform, null, 0, true);
                this.destPitcharCard.name = "pitcharcard";
            }
            else {
                this.destPitcharCard.SetActive(true);
                this.destPitcharCard =
                DrawPlayerCard.GetInstance().DrawPitcherCard(_s, this.targetRoot.transform, this.destPitcharCard, 0, true);
            }
            if (this.destBatterCard != null) {
                this.destBatterCard.SetActive(false);
            }
        }

        //가격 셋팅
        if (!pHave) {
            int[] priceInfo = getFomulaCardPrice(selectedCardGrade);
            if (priceInfo == null) {
                //등급 가격정보 못받아옴. 일단 둘다 0으로 설정
                priceInfo = new int[2];
            }
            // The first entry of the grade triple picks the currency sprite.
            this.spr_Gold.spriteName = CB_Util.GetInstance().Get_PriceType(priceInfo[0]);
            this.spr_Gold.MakePixelPerfect();

            int salePrice = checkSalePrice(selectedCardIndex);
            if (salePrice > 0) {
                SetPriceButton(1, salePrice);
            }
            else {
                SetPriceButton(1, priceInfo[1]);
            }
        }
        else {
            SetPriceButton(0, 0);
        }

        // Only the first formula whose result card matches is used for the texts and ingredients.
        for (int i = 0; i < fomulaList.Count; i++) {
            if (fomulaList[i].nResultCardIndex == index) {
                this.playerName.text = fomulaList[i].strName;
                this.playerDesc.text = fomulaList[i].strDesc + "\n" + fomulaList[i].strDesc2;

                DrawIngredientCard(fomulaList[i].nType, fomulaList[i].nCardIndex);
                break;
            }
        }

        if (!this.isAvailableCompose) {
            setGrayComposeIcon(true);
        }

        // Refreshes every grid item after the selection fields change.
        this.m_uiReuseGrid.UpdateAllItemData();
    }

    public void callbackSortBtn() {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
        searchPopup.SetActive(true);
    }

    public void callbackCloseSortBtn() {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
        searchPopup.SetActive(false);
    }

    public void showResetTimePopup() {
        string msg = BpTextResourceManager.GetInstance().GetStringWithKey("mix_text10")
                        + " " + BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo11") + "!";

        Util.PopupBox.GetInstance().SetPopupBox_TypeFree(
            EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.CAUTION,
            "Popup_CardInfo_label0",
            msg
        );
    }

    /// <summary>
    /// Button objects are named "team&lt;N&gt;", so the text after the first four characters is
    /// parsed as the index. A click on a disabled team only plays the sound. The filter is not
    /// applied until CallbackSearchOK.
    /// </summary>
    public void CallbackClickObject(GameObject element) {
        int index = int.Parse(element.name.Substring(4));
        string str = element.transform.FindChild("Label").GetComponent<UILabel>().text;
        if (!this.spr_selectTeam[index].spriteName.Equals(DISABLE_TEAM)) {
            this.spr_selectTeam[selectTeamIndex].spriteName = ENABLE_TEAM;
            selectTeamIndex = index;
            this.spr_selectTeam[index].spriteName = SELECT_TEAM;

            searchPopup.transform.FindChild("2.button").FindChild("Team").FindChild("Label").GetComponent<UILabel>().text = str;
        }
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_20);
    }

    /// <summary>
    /// Nothing happens until a result card is chosen. An unheld formula asks to buy it. A held
    /// formula asks to compose only when compose is allowed, and any locked ingredient copy stops
    /// it with a warning before the confirm popup.
    /// </summary>
    public void CallbackClickBuyButton() {
        if(this.selectedCardIndex > -1) {
            Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
            if (!this.selectedCardHave) {
                //팝업 띄우자
                string msg = string.Format(
                                BpTextResourceManager.GetInstance().GetStringWithKey("mix_text1"),
                                this.playerName.text);
                Util.PopupBox.GetInstance().SetPopupBox_TypeFree(
                    EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.CAUTION,
                    "Popup_CardInfo_label0", msg,
                    CallbackFormulaBuyPopup);
            }
            else {
                if (this.isAvailableCompose) {
                    for (int i = 0; i < this.selectedCardLock.Length; i++) {
                        if (this.selectedCardLock[i]) {
                            string lockMsg = BpTextResourceManager.GetInstance().GetStringWithKey("mix_text18");
                            Util.PopupBox.GetInstance().SetPopupBox_TypeFree(
                                EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.CAUTION,
                                "Popup_CardInfo_label0", lockMsg);
                            return;
                        }
                    }

                    string msg = BpTextResourceManager.GetInstance().GetStringWithKey("mix_text11");
                    Util.PopupBox.GetInstance().SetPopupBox_TypeFree(
                        EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.CAUTION,
                        "Popup_CardInfo_label0", msg,
                        CallbackComposeYes);
                }
            }
        }
    }

    /// <summary>
    /// Fills the shared mix request with the held formula's inventory index and, for each of the
    /// five slots, the ingredient type and owned serial, or type -1 for a slot with no copy, and
    /// then sends it.
    /// </summary>
    public void CallbackComposeYes(int value) {
        if (value == 1) {
            Net_Data netData = Net_Data.GetInstance();
            netData.m_stMixItemData.Clear();

            //보유카드 갯수 확인하여 몇번 카드로 조합할지 결정
            checkHaveCount(this.selectedCardIndex, true);

            netData.m_stMixItemData.item_idx = this.selectedInventoryIndex;
            for (int i = 0; i < 5; i++) {
                if (this.selectedCardPrivateIndex[i] > -1) {
                    netData.m_stMixItemData.data[i].type = selectedIngredientCardType[i];
                    netData.m_stMixItemData.data[i].serial = this.selectedCardPrivateIndex[i];
                }
                else {
                    netData.m_stMixItemData.data[i].type = -1;
                }
            }

            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_COMPOSEFORMULAITMEUSE);
        }
    }

    /// <summary>
    /// Sends the chosen formula index for purchase and shows the busy indicator while the request
    /// runs.
    /// </summary>
    public void CallbackFormulaBuyPopup(int value) {
        if (value == 1) {
            Indicator.GetInstance().setMainVisible(true);
            Net_Data netData = Net_Data.GetInstance();

            netData.formulaBuyIndex = this.selectedFormulaIndex;
            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_BUY);
        }
    }

    public void CallbackBuyResetTime(int val) {
        BpTextResourceManager textRes = BpTextResourceManager.GetInstance();
        Net_Data net_Data = Net_Data.GetInstance();

        string label = textRes.GetStringWithKey("mix_text10");
        string body = textRes.GetStringWithKey("mix_text8");
        string popupYesValue = textRes.GetStringWithKey("mix_text9");

        // The popup shows the reset cost and currency kept in Net_Data; the answer goes to
        // callbackResetYes.
        Util.PopupBox.GetInstance().SetPopupBox_Magu(label, body, popupYesValue, net_Data.formulaResetCost, net_Data.formulaResetCostType, callbackResetYes);

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
    }

    public void callbackResetYes(int value) {
        // A reset is only requested while the countdown still has time left.
        if (value == 1 && Net_Data.GetInstance().formulaBuyRemainTime > 0) {
            Indicator.GetInstance().setMainVisible(true);
            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_RESET);
        }
    }

    /// <summary>
    /// Applies the team picked in the popup: the label is copied, the grid is rebuilt and scrolled
    /// back to the top, and the popup closes.
    /// </summary>
    public void CallbackSearchOK() {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);
        lb_search.text = lb_popupBoxTamLabel.text;
        settingTeamCard(true, true);
        searchPopup.SetActive(false);
    }

    private void activeOff(GameObject obj) {
        if(obj != null) {
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// Collects every owned copy of the card as level, serial and lock flag, then sorts them so the
    /// lowest level copy comes first and picks it for the slot. With copies at levels 5, 1 and 3,
    /// the level 1 copy is used. When no copy is owned, the slot's serial becomes -1.
    /// </summary>
    private bool checkHaveCards(int index, int slotNum) {
        bool retFlag = false;
        HavePlayerInfo[] tmp = PlayerData.GetInstance().m_stHavePlayer.m_HPInfo;
        List<long[]> tmpArray = new List<long[]>();
        for (int i = 0; i < tmp.Length; i++) {
            if (tmp[i].idx == index) {
                long[] info = new long[3];
                info[0] = tmp[i].level;
                info[1] = tmp[i].serial_idx;
                info[2] = tmp[i].bLockCard ? 1: 0;
                tmpArray.Add(info);
            }
        }

        if (tmpArray.Count > 0) {
            tmpArray.Sort(CheckLevel);

            this.selectedCardPrivateIndex[slotNum] = tmpArray[0][1];
            this.selectedCardLevel[slotNum] = (int)tmpArray[0][0];
            this.selectedCardLock[slotNum] = tmpArray[0][2] == 1 ? true : false;

            retFlag = true;
        }
        else {
            this.selectedCardPrivateIndex[slotNum] = -1;
        }

        return retFlag;
    }

    /// <summary>
    /// Orders by level, ascending.
    /// </summary>
    private int CheckLevel(long[] first, long[] second) {
        if (first[0] > second[0])
            return 1;
        if (first[0] < second[0])
            return -1;
        return 0;
    }

    /// <summary>
    /// Redraws all five ingredient slots from the formula's type and card index arrays. For each
    /// slot it picks the owned copy, draws a batter, pitcher or cheer card at 0.8 scale, sets the
    /// lock icon and level cover, and switches between the owned and not-owned frames. It counts
    /// owned slots for the compose check at the end.
    /// </summary>
    public void DrawIngredientCard(int[] types, int[] indexs) {
        int resultValue = 0;
        DrawPlayerCard drawPlayerCard = Data_Base.DrawPlayerCard.GetInstance();
        for (int i = 0; i < this.ingredientCards.Length; i++) {
            this.cardBases[i].SetActive(true);

            activeOff(this.ingredientCards[i].batter);
            activeOff(this.ingredientCards[i].pitchar);
            activeOff(this.ingredientCards[i].cheer);

            this.selectedIngredientCardType[i] = types[i];
            this.selectedIngredientCardIndex[i] = indexs[i];
            // The slot's serial is chosen first, and then the loop finds that copy's position in
            // the owned-card array so its own stats and lock state are drawn.
            bool retFlag = checkHaveCards(indexs[i], i);
            for (int j = 0; j < Data_Base.PlayerData.GetInstance().m_stHavePlayer.count; j++) {
                this.selectedHaveCardArrayIndex[i] = -1;
                if(Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[j].idx == indexs[i] &&
                    Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[j].serial_idx == this.selectedCardPrivateIndex[i]) {
                    this.selectedHaveCardArrayIndex[i] = j;
                    break;
                }
            }

            Transform tf = this.ingrediendRoot[i].transform;
            if (types[i] == (int)CARD_TYPE.BATTER) {
                Data_Base.BatterInfo _s = null;
                if(this.selectedHaveCardArrayIndex[i] == -1) {
                    _s = PlayerData.GetInstance().GetBatterByIndex(indexs[i]);
                }
                else {
                    _s = PlayerData.GetInstance().GetBatterByIndex(indexs[i], PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[this.selectedHaveCardArrayIndex[i]]);
                }

                if (this.ingredientCards[i].batter == null) {
                    this.ingredientCards[i].batter = drawPlayerCard.DrawBatterCard(_s, tf, null, 0, true);
                    this.ingredientCards[i].batter.name = "battercard";
                }
                else {
                    this.ingredientCards[i].batter.SetActive(true);
                    this.ingredientCards[i].batter =
                    drawPlayerCard.DrawBatterCard(_s, tf, this.ingredientCards[i].batter, 0, true);
                }
                this.ingredientCards[i].batter.transform.localScale = new Vector3((float)(0.8), (float)(0.8), (float)(0.8));

                // The lock background only appears for an owned copy; cheer slots never show it.
                if (retFlag) {
                    this.m_CardLockBG[i].SetActive(true);
                }
                else {
                    this.m_CardLockBG[i].SetActive(false);
                }

                if (_s.bLockCard) {
                    this.m_CardLock[i].spriteName = "ui_icon_lock";
                }
                else {
                    this.m_CardLock[i].spriteName = "ui_icon_unlock";
                }
            }
            else if (types[i] == (int)CARD_TYPE.PITCHER) {
                Data_Base.PitcherInfo _s = null;
                if(this.selectedHaveCardArrayIndex[i] == -1) {
                    _s = PlayerData.GetInstance().GetPitcherByIndex(indexs[i]);
                }
                else {
                    _s = PlayerData.GetInstance().GetPitcherByIndex(indexs[i], PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[this.selectedHaveCardArrayIndex[i]]);
                }
                if (this.ingredientCards[i].pitchar == null) {
                    this.ingredientCards[i].pitchar = drawPlayerCard.DrawPitcherCard(_s, tf, null, 0, true);
                    this.ingredientCards[i].pitchar.name = "pitcharcard";
                }
                else {
                    this.ingredientCards[i].pitchar.SetActive(true);
                    this.ingredientCards[i].pitchar =
                    drawPlayerCard.DrawPitcherCard(_s, tf, this.ingredientCards[i].pitchar, 0, true);
                }
                this.ingredientCards[i].pitchar.transform.localScale = new Vector3((float)(0.8), (float)(0.8), (float)(0.8));

                if (retFlag) {
                    this.m_CardLockBG[i].SetActive(true);
                }
                else {
                    this.m_CardLockBG[i].SetActive(false);
                }

                if (_s.bLockCard) {
                    this.m_CardLock[i].spriteName = "ui_icon_lock";
                }
                else {
                    this.m_CardLock[i].spriteName = "ui_icon_unlock";
                }
            }
            else if (types[i] == (int)CARD_TYPE.CHEER) {
                Data_Base.CheerInfo _s = PlayerData.GetInstance().GetCheerByIndex(indexs[i]);
                if (this.ingredientCards[i].cheer == null) {
                    this.ingredientCards[i].cheer = DrawPlayerCard.GetInstance().DrawCheerCard(_s, tf, null, 0, true);
                    this.ingredientCards[i].cheer.name = "cheercard";
                }
                else {
                    this.ingredientCards[i].cheer.SetActive(true);
                    this.ingredientCards[i].cheer =
                    DrawPlayerCard.GetInstance().DrawCheerCard(_s, tf, this.ingredientCards[i].cheer, 0, true);
                }
                this.ingredientCards[i].cheer.transform.localScale = new Vector3((float)(0.8), (float)(0.8), (float)(0.8));

                this.m_CardLockBG[i].SetActive(false);
            }

            this.m_IngredientCard[i * 2].SetActive(!retFlag);
            this.m_IngredientCard[(i * 2) + 1].SetActive(retFlag);

            PlayerCard_Piece pCP_Piece;
            if (types[i] == (int)CARD_TYPE.BATTER) {
                pCP_Piece = ObjectTools.findChild<PlayerCard_Piece>(this.ingredientCards[i].batter, this.ingredientCards[i].batter.name, true);
            }
            else if (types[i] == (int)CARD_TYPE.PITCHER) {
                pCP_Piece = ObjectTools.findChild<PlayerCard_Piece>(this.ingredientCards[i].pitchar, this.ingredientCards[i].pitchar.name, true);
            }
            else {
                pCP_Piece = ObjectTools.findChild<PlayerCard_Piece>(this.ingredientCards[i].cheer, this.ingredientCards[i].cheer.name, true);
            }

            // An owned slot shows the copy's level and lock cover; a missing one is drawn at level
            // 0.
            if (retFlag) {
                resultValue++;
                pCP_Piece.ChangeLevel(selectedCardLevel[i]);
                pCP_Piece.SetLockCover(selectedCardLock[i]);
            }
            else {
                pCP_Piece.ChangeLevel(0);
            }
        }

        // Composing needs all five slots owned; with four of five owned, the compose button is
        // grayed in DrawDestinationCard.
        if (this.selectedCardHave) {
            if (this.isAvailableCompose) {
                if (resultValue < this.destCardCount) {
                    isAvailableCompose = false;
                }
            }
        }
    }

    /// <summary>
    /// Shows the purchase reset countdown and the remaining buy count. The remaining seconds are
    /// split into units by 86400, 3600 and 60, so 90061 seconds gives 1, 1, 1, 1 for the format
    /// string.
    /// </summary>
    void updateTime() {
        Net_Data net_Data = Net_Data.GetInstance();

        int hours = 0;
        int hours2 = 0;
        int hours3 = 0;
        int minutes = 0;

        if (strTimes == null || strUpdateTime == null) {
            return;
        }

        // When the countdown has run out while the reset button is visible, the buy count is set
        // back to 1, the countdown restarts from the full reset time, and the label shows zeros.
        if (net_Data.formulaBuyRemainTime < 0) {
            if(resetBuyBtn.activeSelf) {
                resetBuyBtn.SetActive(false);
                net_Data.formulaRemainCount = 1;
                net_Data.formulaBuyRemainTime = net_Data.formulaResetFullTime;
                if (net_Data.formulaBuyRemainTime > 0) {
                    hours = net_Data.formulaBuyRemainTime / 86400;
                    hours2 = net_Data.formulaBuyRemainTime % 86400 / 3600;
                    hours3 = net_Data.formulaBuyRemainTime % 86400 % 3600 / 60;
                    minutes = net_Data.formulaBuyRemainTime % 60;
                }

                lb_remainTime.text = string.Format(strUpdateTime, 0, 0, 0, 0);
            }
        }
        else {
            accumTime += Time.deltaTime;
            // Subtracting one second keeps any overshoot, so the countdown does not drift from the
            // real frame time.
            if (accumTime > 1) {
                BpTextResourceManager pInstance = BpTextResourceManager.GetInstance();
                if (net_Data.formulaBuyRemainTime > 0) {
                    hours = net_Data.formulaBuyRemainTime / 86400;
                    hours2 = net_Data.formulaBuyRemainTime % 86400 / 3600;
                    hours3 = net_Data.formulaBuyRemainTime % 86400 % 3600 / 60;
                    minutes = net_Data.formulaBuyRemainTime % 60;
                }

                lb_remainTime.text = string.Format(strUpdateTime, hours, hours2, hours3, minutes);

                accumTime--;
                net_Data.formulaBuyRemainTime--;

                if (!resetBuyBtn.activeSelf) {
                    resetBuyBtn.SetActive(true);
                }
            }
        }

        // Runs every frame after the branches above, so the reset button ends up visible only
        // while no purchases remain.
        lb_buyCount.text = string.Format(strTimes, net_Data.formulaRemainCount);
        if(net_Data.formulaRemainCount > 0) {
            resetBuyBtn.SetActive(false);
        }
        else {
            resetBuyBtn.SetActive(true);
        }
    }

    void Update() {
        updateTime();
    }

    /// <summary>
    /// Starts the compose effect by cloning five ingredient slots, in the order 3, 2, 1, 0, 4,
    /// under the animation cards and hiding the originals. The clones are named "clone&lt;i&gt;",
    /// and TurnOnCardBase finds them by that name to remove them; animCards may hold at most five
    /// entries.
    /// </summary>
    public void StartAnim() {
        this.effectMask.SetActive(true);
        this.m_Effect01.SetActive(true);

        for(int i=0; i<this.m_IngredientCard.Length; i++) {
            this.m_IngredientCard[i].SetActive(false);
        }

        int[] turnOffIndex = new int[] { 3, 2, 1, 0, 4 };

        for (int i = 0; i < this.animCards.Length; i++) {
            GameObject clone = Instantiate(this.cardBases[turnOffIndex[i]]);
            clone.transform.parent = this.animCards[i].transform;
            clone.transform.localPosition = new Vector3(0, 0, 0);
            clone.transform.localScale = new Vector3(0.00737f, 0.00552f, 0.00543f);
            clone.name = "clone" + i;
        }

        for (int i = 0; i < this.cardBases.Length; i++) {
            this.cardBases[i].SetActive(false);
        }
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_08);
    }

    /// <summary>
    /// Called after a purchase: the grid is rebuilt while keeping the scroll position, and the card
    /// is redrawn as held so the compose button replaces the buy button.
    /// </summary>
    public void RefreshBuyFormula(int cardIndex) {
        settingTeamCard(true, false);
        DrawDestinationCard(this.selectedCardType, cardIndex, this.selectedFormulaIndex, true);
        formulaHaveCheck();
        string label = BpTextResourceManager.GetInstance().GetStringWithKey("mix_text2");
        Util.PopupBox.GetInstance().SetPopupBox_TypeFree(
                EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.CAUTION,
                "Popup_CardInfo_label0", label);
    }

    public void LastEffect() {
        this.m_Effect02.SetActive(true);
    }

    public void EndEffectEvent() {
        this.cardBases[5].SetActive(true);
    }

    /// <summary>
    /// Removes the animation clones and, after 0.7 seconds, runs TurnOnEffectAni, which Invoke
    /// finds by its name string.
    /// </summary>
    public void TurnOnCardBase() {
        for(int i=0; i<this.animCards.Length; i++) {
            Destroy(this.animCards[i].transform.FindChild("clone" + (i)).gameObject);
        }
        Invoke("TurnOnEffectAni", 0.7f);
    }

    /// <summary>
    /// Ends the effect, reports the composed card, and clears the selection so the buy and compose
    /// buttons do nothing until a new card is chosen.
    /// </summary>
    public void TurnOnEffectAni() {
        this.effectMask.SetActive(false);
        this.m_Effect01.SetActive(false);
        this.m_Effect02.SetActive(false);

        string label = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("mix_text4"), this.selectedCardName);
        Util.PopupBox.GetInstance().SetPopupBox_TypeFree(
                EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.CAUTION,
                "Popup_CardInfo_label0", label);

        this.selectedCardIndex = -1;
        setGrayComposeIcon(true);
        // The spent formula is gone from the held ones.
        formulaHaveCheck();

        Chat_Manager.GetInstance().Send_ItemData();
    }

    /// <summary>
    /// The name "result_card" opens the result card's info. Any other name is expected to start
    /// with a slot number followed by a dot, such as "2.xxx". Batter and pitcher ingredients open
    /// player info, and other types open item info; no popup opens when the index is not above
    /// zero.
    /// </summary>
    public void callbackShowPlayerInfo(string name) {
        string param;
        if(name.Equals("result_card")) {
            if (this.selectedCardIndex > 0) {
                param = string.Format("{0},{1},{2}", this.selectedCardType, this.selectedCardIndex, 1);
                Util.PopupBox.GetInstance().SetPopupCardBox(EnumList.ePOPUP.PLAYERINFO, 100, 100, param, 0, null, null, false);
            }
        }
        else {
            int value = int.Parse(name.Split('.')[0]);
            if (this.selectedIngredientCardIndex[value] > 0) {
                if (this.selectedIngredientCardType[value] == (int)CARD_TYPE.BATTER ||
                    this.selectedIngredientCardType[value] == (int)CARD_TYPE.PITCHER) {
                    param = string.Format("{0},{1},{2}", this.selectedIngredientCardType[value], this.selectedIngredientCardIndex[value], 1);
                    Util.PopupBox.GetInstance().SetPopupCardBox(EnumList.ePOPUP.PLAYERINFO, 100, 100, param, 0, null, null, false);
                }
                else {
                    Util.PopupBox.GetInstance().SetPopupBox_ItemCard(selectedIngredientCardIndex[value]);
                }
            }
        }

        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
    }

    /// <summary>
    /// The slot is the first character of the parent's name, so only slots 0 to 9 can be named. The
    /// request asks for the opposite of the copy's current lock state, and the local state changes
    /// only in ReflashLock.
    /// </summary>
    public void CallBackClickLockButton(GameObject _obj) {
        if (!this.selectLockStart) {
            this.selectLockStart = true;
            int index = int.Parse(_obj.transform.parent.name.Substring(0, 1));
            selectLockIndex = index;

            Net_Data.GetInstance().m_LockSerial = Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[this.selectedHaveCardArrayIndex[index]].serial_idx;
            Net_Data.GetInstance().m_LockState = !Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[this.selectedHaveCardArrayIndex[index]].bLockCard;
            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_LOCKCARD);
        }
    }

    /// <summary>
    /// Applies the lock change to the local owned-card data and then redraws the ingredient slots
    /// of the current result card so the icon and cover match. Clearing selectLockStart last lets
    /// the next lock click through.
    /// </summary>
    public void ReflashLock() {
        PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[this.selectedHaveCardArrayIndex[this.selectLockIndex]].bLockCard =
        !PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[this.selectedHaveCardArrayIndex[this.selectLockIndex]].bLockCard;

        for (int i = 0; i < fomulaList.Count; i++) {
            if (fomulaList[i].nResultCardIndex == this.selectedCardIndex) {
                this.playerName.text = fomulaList[i].strName;
                this.playerDesc.text = fomulaList[i].strDesc + "\n" + fomulaList[i].strDesc2;

                DrawIngredientCard(fomulaList[i].nType, fomulaList[i].nCardIndex);
                break;
            }
        }

        selectLockStart = false;
    }
}
