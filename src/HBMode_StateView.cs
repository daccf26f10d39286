/*
 * Switches the match screen between five states by turning its buttons, lock covers, VS marks and
 * a question-mark effect on or off. Initialize must run first, because it creates the
 * question-mark object that the searching, ready and start states use without a null check. It
 * also locks the ready and ranking buttons. ChangedStateSetting then maps each state value to one
 * handler. While searching or matched, the handlers mark the player as unable to take PvP invites,
 * and the no-match state lifts that mark.
 */
using UnityEngine;

using Network;
using Data_Base;

public class HBMode_StateView : MonoBehaviour 
{
	public GameObject 			m_EnumyPlayer;       	// 내 맞상대
	public GameObject			m_MatchButton;			// 대전 시작 버튼
	public GameObject			m_BtnMatchCancel;    	// 대전 취소
	public GameObject			m_BtnReady;          	// 준비
	public GameObject			m_BtnReadyLock;      	// 준비잠금
	public GameObject			m_BtnRanking;        	// 순위
	public GameObject			m_BtnRankingLock;    	// 순위잠금
	public GameObject			m_ShopLockCover;     	// 샵 잠금 커버판
	public VS_ModeControll		m_VSControll;			// VS컨트롤러
	public GameObject			m_VSMark;
	public GameObject			m_VSMarkEffect;

	GameObject					m_question_mark;

	// Use this for initialization
	void Start () 
	{	
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void		Initialize()
	{
		CreateQuestionMarkSetting ();

		m_BtnReadyLock.SetActive( true );
		m_BtnReadyLock.GetComponent<UISprite>().GrayScale(true);
		m_BtnRankingLock.SetActive( true );
		m_BtnRankingLock.GetComponent<UISprite>().GrayScale(true);	
	}

	/// <summary>
	/// Loads the prefab from the asset bundle and parents it to this object at a fixed local
	/// position and scale. It stays hidden until a search begins.
	/// </summary>
	void CreateQuestionMarkSetting()
	{
		m_question_mark = Instantiate( AssetBundleManager.GetInstance().LoadAsset_GameObject( "m_popup/UIFX_QuestionMark01" ) );
		m_question_mark.transform.parent = gameObject.transform;
		m_question_mark.transform.localPosition = new Vector3( 242f, 85f, -190f );
		m_question_mark.transform.localScale = new Vector3( 90f, 90f, 90f );
		m_question_mark.SetActive (false);
	}

	public void    ChangedStateSetting( HB_MODE_STATE eMode )
	{
		// A state not listed here leaves the screen as it is.
		switch( eMode )
		{
		case HB_MODE_STATE.MATCH_NON :
			State_MatchNon();
			break;
		case HB_MODE_STATE.MATCH_ING :
			State_MatchIng();
			break;
		case HB_MODE_STATE.MATCH_SUCCESS :
			State_MatchSuccess();
			break;
		case HB_MODE_STATE.MATCH_READY :
			State_MatchReady();
			break;
		case HB_MODE_STATE.START_GAME :
			State_StartGame();
			break;
		}
	}

	/// <summary>
	/// Only the match button is offered here. Ranking stays open and the ready button stays locked.
	/// </summary>
	void State_MatchNon()
	{
		m_VSControll.SetProgressLabelText( VS_CONTROLL.VS_SELECT_WAIT, null );
		m_EnumyPlayer.SetActive(false);
		m_MatchButton.SetActive( true );
		m_BtnMatchCancel.SetActive( false );
		m_BtnReady.SetActive( false );
		m_BtnReadyLock.SetActive( true );
		m_BtnRanking.SetActive( true );
		m_BtnRankingLock.SetActive( false );
		m_ShopLockCover.SetActive( false );

		if (m_question_mark != null)
			m_question_mark.SetActive (false);

		if (m_VSMark.activeSelf == false)
			m_VSMark.SetActive (true);

		if (m_VSMarkEffect.activeSelf == true)
			m_VSMarkEffect.SetActive (false);

		CPacketProcessFunction.GetInstance().PvPInviteImpossable_End( PVPINVITE_IMPOSSABLE.GAME );
	}

	/// <summary>
	/// While searching, only cancel is offered, and the question mark shows in the opponent's
	/// place.
	/// </summary>
	void State_MatchIng()
	{
		m_VSControll.SetProgressLabelText( VS_CONTROLL.VS_SEARCH, null );

		m_EnumyPlayer.SetActive(false);
		m_MatchButton.SetActive( false );
		m_BtnMatchCancel.SetActive( true );
		m_BtnReady.SetActive( false );
		m_BtnReadyLock.SetActive( true );
		m_BtnRanking.SetActive( true );
		m_BtnRankingLock.SetActive( false );
		m_ShopLockCover.SetActive( false );

		m_question_mark.SetActive (true);

		if (m_VSMark.activeSelf == false)
			m_VSMark.SetActive (true);

		if (m_VSMarkEffect.activeSelf == true)
			m_VSMarkEffect.SetActive (false);

		CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start( PVPINVITE_IMPOSSABLE.GAME );
	}

	/// <summary>
	/// The opponent is shown and the ready button unlocks. The plain VS mark gives way to its
	/// effect version.
	/// </summary>
	void State_MatchSuccess()
	{
		m_VSControll.SetProgressLabelText( VS_CONTROLL.VS_SEARCH_OK, null );
		m_EnumyPlayer.SetActive(true);
		m_MatchButton.SetActive( false );
		m_BtnMatchCancel.SetActive( false );
		m_BtnReady.SetActive( true );
		m_BtnReadyLock.SetActive( false );
		m_BtnRanking.SetActive( true );
		m_BtnRankingLock.SetActive( false );
		m_ShopLockCover.SetActive( false );

		if (m_question_mark != null)
			m_question_mark.SetActive (false);

		if (m_VSMark.activeSelf == true)
			m_VSMark.SetActive (false);

		if (m_VSMarkEffect.activeSelf == false)
			m_VSMarkEffect.SetActive (true);

		CPacketProcessFunction.GetInstance().PvPInviteImpossable_Start( PVPINVITE_IMPOSSABLE.GAME );

		// Invoke finds the method by its name string, so renaming Invoke_SoundEff12 silently stops
		// the sound. The sound plays half a second after the screen changes.
		Invoke ("Invoke_SoundEff12", 0.5f);
	}

	/// <summary>
	/// Once ready, ranking and the shop are locked as well. Unlike the earlier states, this one
	/// leaves the VS marks and the invite mark as they were.
	/// </summary>
	void State_MatchReady()
	{
		m_VSControll.SetProgressLabelText( VS_CONTROLL.VS_READY, null );
		m_EnumyPlayer.SetActive(true);
		m_MatchButton.SetActive( false );
		m_BtnMatchCancel.SetActive( false );
		m_BtnReady.SetActive( false );
		m_BtnReadyLock.SetActive( true );
		m_BtnRanking.SetActive( false );
		m_BtnRankingLock.SetActive( true );
		m_ShopLockCover.SetActive( true );

		m_question_mark.SetActive (false);

		Invoke ("Invoke_SoundEff102", 0.5f);
	}

	/// <summary>
	/// Uses the same layout as the ready state, but plays no sound.
	/// </summary>
	void State_StartGame()
	{
		m_VSControll.SetProgressLabelText( VS_CONTROLL.VS_GAME_START, null );

		m_EnumyPlayer.SetActive(true);
		m_MatchButton.SetActive( false );
		m_BtnMatchCancel.SetActive( false );
		m_BtnReady.SetActive( false );
		m_BtnReadyLock.SetActive( true );
		m_BtnRanking.SetActive( false );
		m_BtnRankingLock.SetActive( true );
		m_ShopLockCover.SetActive( true );

		m_question_mark.SetActive (false);
	}

	void Invoke_SoundEff12()
	{
		Sound_Control.GetInstance ().Play_MultySound(CM_SOUND.EFF12);
	}

	void Invoke_SoundEff102()
	{
		Sound_Control.GetInstance ().Play_MultySound(CM_SOUND.EFF102);
	}
}
