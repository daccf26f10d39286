/*
 * Switches the match screen's widgets to fit a match state. Initialize must run first: it creates
 * the question-mark effect, locks the ready and ranking buttons and sets the power-compare label.
 * ChangedStateSetting then sends each SB_MODE_STATE to one routine that sets the visibility of the
 * buttons, locks, panels and markers for that state. Because of this, a routine does not depend on
 * the state before it, except for the VS mark pair, which MatchReady and StartGame leave as they
 * find it. MATCH_ING and MATCH_SUCCESS call PvPInviteImpossable_Start with the GAME value on the
 * packet singleton, and MATCH_NON calls the matching End.
 */
using UnityEngine;
using Director;
using Global;
using Util;

public class SBMode_StateView : MonoBehaviour {
#region Variable
	public GameObject m_EnumyPlayer				= null;

	public GameObject m_MatchButton				= null;
	public GameObject m_BtnMatchCancel			= null;
	public GameObject m_BtnReady				= null;
	public GameObject m_BtnReadyLock			= null;
	public GameObject m_BtnRanking				= null;
	public GameObject m_BtnRankingLock			= null;
	public GameObject m_ShopLockCover			= null;

	public GameObject m_PowerCompare			= null;

	public GameObject m_ActiveSettingOn			= null;
	public GameObject m_ActiveSettingOff		= null;

	/// <summary>
	/// Shown only from MATCH_SUCCESS on; the loops call SetActive on every element, so none may be
	/// null.
	/// </summary>
	public GameObject[] m_HomeAway				= null;

	public VS_ModeControll m_VSControll			= null;
	public GameObject m_VSMark					= null;
	public GameObject m_VSMarkEffect			= null;

	/// <summary>
	/// Not set in the Inspector; Initialize creates it, and it stays null until then.
	/// </summary>
	private GameObject m_question_mark			= null;
#endregion
#region LifeCycle
	void Start(){

	}
	void Update(){

	}
#endregion
#region Set
	public void Initialize(){
		CreateQuestionMarkSetting();

		// Both locks start shown and grayed, before any state routine runs.
		m_BtnReadyLock	.SetActive(true);
		m_BtnReadyLock	.GetComponent<UISprite>().GrayScale(true);

		m_BtnRankingLock.SetActive(true);
		m_BtnRankingLock.GetComponent<UISprite>().GrayScale(true);

		Utility.GetInstance().SetLabel(m_PowerCompare, "Label", "BattlePage_New_label10");
	}
	private void CreateQuestionMarkSetting(){
		// Loads the prefab from the asset bundle and spawns a copy owned by this view.
		m_question_mark = Instantiate(AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/UIFX_QuestionMark01"));
		// Parenting comes first, so the local position and scale below are relative to this view.
		m_question_mark.transform.parent = transform;
		m_question_mark.transform.localPosition = new Vector3(242, 85, -190);
		m_question_mark.transform.localScale = new Vector3(90, 90, 90);
		// Hidden until MATCH_ING shows it.
		m_question_mark.SetActive(false);
	}
	/// <summary>
	/// Values without a case fall through and leave the widgets unchanged.
	/// </summary>
	public void ChangedStateSetting(SB_MODE_STATE eMode){
		switch(eMode){
		case SB_MODE_STATE.MATCH_NON:		State_MatchNon();		break;
		case SB_MODE_STATE.MATCH_ING:		State_MatchIng();		break;
		case SB_MODE_STATE.MATCH_SUCCESS:	State_MatchSuccess();	break;
		case SB_MODE_STATE.MATCH_READY:		State_MatchReady();		break;
		case SB_MODE_STATE.START_GAME:		State_StartGame();		break;
		}
	}
#endregion
#region Private
	void State_MatchNon(){
		m_VSControll.SetProgressLabelText(VS_CONTROLL.VS_SELECT_WAIT);
		m_EnumyPlayer.SetActive(false);

		m_MatchButton.SetActive(true);
		m_BtnMatchCancel.SetActive(false);
		m_BtnReady.SetActive(false);	m_BtnReadyLock.SetActive(true);
		m_BtnRanking.SetActive(true);	m_BtnRankingLock.SetActive(false);
		m_ShopLockCover.SetActive(false);

		m_PowerCompare.SetActive(false);

		m_ActiveSettingOn.SetActive(true);
		m_ActiveSettingOff.SetActive(false);

		// Null-checked here, so MATCH_NON also works before Initialize has run.
		if(m_question_mark)m_question_mark.SetActive(false);

		for(int i=0;i<m_HomeAway.Length;++i) m_HomeAway[i].SetActive(false);

		if(!m_VSMark.activeSelf)m_VSMark.SetActive(true);
		if(m_VSMarkEffect.activeSelf)m_VSMarkEffect.SetActive(false);

		// Pairs with the Start calls made in MATCH_ING and MATCH_SUCCESS.
		Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_End(PVPINVITE_IMPOSSABLE.GAME);
	}
	void State_MatchIng(){
		m_VSControll.SetProgressLabelText(VS_CONTROLL.VS_SEARCH);
		m_EnumyPlayer.SetActive(false);

		m_MatchButton.SetActive(false);
		m_BtnMatchCancel.SetActive(true);
		m_BtnReady.SetActive(false);	m_BtnReadyLock.SetActive(true);
		m_BtnRanking.SetActive(true);	m_BtnRankingLock.SetActive(false);
		m_ShopLockCover.SetActive(false);

		m_PowerCompare.SetActive(false);

		m_ActiveSettingOn.SetActive(false);
		m_ActiveSettingOff.SetActive(true);

		// No null check: calling this before Initialize throws a NullReferenceException.
		m_question_mark.SetActive(true);

		for(int i=0;i<m_HomeAway.Length;++i) m_HomeAway[i].SetActive(false);

		if(!m_VSMark.activeSelf)m_VSMark.SetActive(true);
		if(m_VSMarkEffect.activeSelf)m_VSMarkEffect.SetActive(false);

		Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start(PVPINVITE_IMPOSSABLE.GAME);
	}
	void State_MatchSuccess(){
		m_VSControll.SetProgressLabelText(VS_CONTROLL.VS_SEARCH_OK);
		m_EnumyPlayer.SetActive(true);

		m_MatchButton.SetActive(false);
		m_BtnMatchCancel.SetActive(false);
		m_BtnReady.SetActive(true);	m_BtnReadyLock.SetActive(false);
		m_BtnRanking.SetActive(true);	m_BtnRankingLock.SetActive(false);
		m_ShopLockCover.SetActive(false);

		m_PowerCompare.SetActive(true);

		m_ActiveSettingOn.SetActive(false);
		m_ActiveSettingOff.SetActive(true);

		if(m_question_mark)m_question_mark.SetActive(false);

		// The home/away markers show, and the plain VS mark is swapped for its effect object.
		for(int i=0;i<m_HomeAway.Length;++i) m_HomeAway[i].SetActive(true);

		if (m_VSMark.activeSelf)    m_VSMark.SetActive(false);
		if (!m_VSMarkEffect.activeSelf)   m_VSMarkEffect.SetActive(true);

		Network.CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start(PVPINVITE_IMPOSSABLE.GAME);

        // Invoke finds the method by its name string, so renaming Invoke_SoundEff12 silently drops
        // the sound; a state change within the 0.5 seconds does not cancel it.
        Invoke("Invoke_SoundEff12", 0.5f);
	}
	void State_MatchReady(){
		m_VSControll.SetProgressLabelText(VS_CONTROLL.VS_READY);
		m_EnumyPlayer.SetActive(true);

		m_MatchButton.SetActive(false);
		m_BtnMatchCancel.SetActive(false);
		m_BtnReady.SetActive(false);	m_BtnReadyLock.SetActive(true);
		// From MATCH_READY on, ranking is locked and the shop cover is shown.
		m_BtnRanking.SetActive(false);	m_BtnRankingLock.SetActive(true);
		m_ShopLockCover.SetActive(true);

		m_PowerCompare.SetActive(true);

		m_ActiveSettingOn.SetActive(false);
		m_ActiveSettingOff.SetActive(true);

		m_question_mark.SetActive(false);

		for(int i=0;i<m_HomeAway.Length;++i) m_HomeAway[i].SetActive(true);

        // Uses the same name-string lookup as the EFF12 call above.
        Invoke("Invoke_SoundEff102", 0.5f);
	}
	/// <summary>
	/// Leaves the VS mark pair as MatchSuccess or MatchReady set it, and makes no invite or sound
	/// call.
	/// </summary>
	void State_StartGame(){
		m_VSControll.SetProgressLabelText(VS_CONTROLL.VS_GAME_START);
		m_EnumyPlayer.SetActive(true);

		m_MatchButton.SetActive(false);
		m_BtnMatchCancel.SetActive(false);
		m_BtnReady.SetActive(false);	m_BtnReadyLock.SetActive(true);
		m_BtnRanking.SetActive(false);	m_BtnRankingLock.SetActive(true);
		m_ShopLockCover.SetActive(true);

		m_PowerCompare.SetActive(false);

		m_ActiveSettingOn.SetActive(false);
		m_ActiveSettingOff.SetActive(true);

		m_question_mark.SetActive(false);

		for(int i=0;i<m_HomeAway.Length;++i) m_HomeAway[i].SetActive(true);
	}
    /// <summary>
    /// Targets of the delayed Invoke calls; each plays one sound through Play_MultySound.
    /// </summary>
    void Invoke_SoundEff12()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF12);
    }
    void Invoke_SoundEff102()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF102);
    }
#endregion
};
