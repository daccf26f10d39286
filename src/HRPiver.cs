/*
 * Runs the homerun fever gauge. Judgment results fill a slider, and a full slider starts a timed
 * fever that darkens the stadium, switches to fever music, raises the fever level and grants gold
 * and a final ball. Update counts the fever timer down except while PlayTime_Stop is in effect,
 * and calls PiverOff at zero, which restores the colors, music and effects. Level and remaining
 * time live in Data_Base holders that are read and written only through the Util.Utility getters
 * and setters. Start looks up the fever objects and records the stadium colors before
 * PiverGauge_Initialize, which depends on both.
 */
using System.Collections.Generic;
using UnityEngine;
public class HRPiver : MonoBehaviour {
	public UISlider		UISlider_piverGauge 		= null;
	public UISprite		UISprite_piverGaugeBG 		= null;
	public UISprite		UISprite_piverGaugeX2 		= null;
	/// <summary>
	/// Target gauge fill from 0 to 1; the slider itself is tweened toward this value and can lag
	/// behind it.
	/// </summary>
	float				fPiverDrawVal				= 0.0f;
	public GameObject	goBonus_gage_lit			= null;
	public GameObject	goBonus_pung				= null;
	
	public GameObject	goFever_Continue	= null;
	public GameObject	goFever_Hit			= null;
	
	public UISlider		UISliderPiverTimer			= null;
	
	private Data_Base.stDATAINT		iPiverLevel		= new Data_Base.stDATAINT();
	public Data_Base.stDATAFLOAT	iPiverTime		= new Data_Base.stDATAFLOAT();
	
	/// <summary>
	/// Fever length in seconds for the next PiverOn. PiverStartTimePlus can lengthen it, and
	/// PiverGauge_Initialize sets it back to 10.
	/// </summary>
	float FPIVERTIME								= 10.0f;
	GameObject			goStadium				= null;
	MeshRenderer[] 		shStadium				= null;
	Color 				Stadium_ScreenDark_color= new Color(0.2f, 0.2f, 0.2f);
	public UILabel  m_ImageLabel;
	//일시정지
	bool				bTimeStop				= false;

	/// <summary>
	/// Original material color for each stadium renderer name, used to undo the darkening.
	/// </summary>
	Dictionary<string,Color>	openWith = new Dictionary<string, Color>();

	[SerializeField] Transform m_BonusBall;

	void Start () 
	{
        m_ImageLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("HomerunPage_label17");
		// These lookups must come before PiverGauge_Initialize, which deactivates both objects and
		// searches goFever_Continue for the fever body effect.
		goFever_Hit = ObjectTools.findChild(GameManager.HRBattleManager.GetInstance().UIPanel_hrui, "Fever_Hit", true);
		
		goFever_Continue = ObjectTools.findChild(GameManager.HRBattleManager.GetInstance().UIPanel_hrui, "FX_Fever_Start", true);
		
		Stadium_Screen_Init();

		goBonus_gage_lit.transform.localPosition = new Vector3(-0.670028662f, 107.5f, 0.0f);
		
		PiverGauge_Initialize();
	}
	
	public void PiverGauge_Initialize()
	{
		PlayTime_Go();
		Util.Utility.G_SetFloat(iPiverTime, 0.0f);
		Util.Utility.G_SetInt(iPiverLevel, 0);
		
		UISlider_piverGauge.value			= 0.0f;
		UISprite_piverGaugeBG.alpha			= 0.0f;
		UISprite_piverGaugeX2.alpha			= 0.0f;
		fPiverDrawVal						= 0.0f;

		UISliderPiverTimer.value			= 0.0f;
		UISliderPiverTimer.gameObject.SetActive(false);
		goBonus_gage_lit.SetActive(false);
		goFever_Hit.SetActive(false);
		
		
		if(m_Fx_Fever_Body == null)
		{
			m_Fx_Fever_Body			= ObjectTools.findChild(goFever_Continue, "Fx_Fever_Body", true);
		}
		goFever_Continue.SetActive(false);
		
		FPIVERTIME							= 10.0f;

		// The bonus ball is looked up and hidden only outside local games, and only the first time
		// through.
		if(Director.MenuDirector.GetInstance().m_networkGame != CM_NETWORM.LOCAL)
		{
			if(bonus_ball == null)
			{
				bonus_ball		= ObjectTools.findChild(gameObject, "bonus_ball", true);
				bonus_ball.SetActive(false);
			}
		}
	}
	
	void Update () {
		//fever bonus time
		float fPiverTime = Util.Utility.G_GetFloat(iPiverTime);
		//piverTimer updata
		if( fPiverTime > 0.0f )
		{
			if(bTimeStop == false)
			{
				fPiverTime -= Time.deltaTime;
				Util.Utility.G_SetFloat(iPiverTime, fPiverTime);
			}
			//타임 0이다
			if(fPiverTime <= 0.0f)
			{
				PiverOff();
			}
			// The timer bar is scaled against 10 seconds, so 4 seconds left shows as 0.4.
			UISliderPiverTimer.value = fPiverTime/10.0f;
		}

		// The fever starts when the tweened slider reaches 1, not at the moment fPiverDrawVal is
		// capped. PiverOn resets the slider to 0, so this fires once per fill.
		if(UISlider_piverGauge.value >= 1.0f)
		{
			PiverOn();
		}
		
		
		// The glow marker follows the fill height and sits at 131 units when the gauge is full.
		goBonus_gage_lit.transform.localPosition = new Vector3(0.0f, UISlider_piverGauge.value*131.0f, 0.0f);
	}
	
	public void PiverOn()
	{
		if(Director.MenuDirector.GetInstance().m_networkGame == CM_NETWORM.LOCAL)
		{
			m_BonusBall.gameObject.SetActive(true);
		}

		float fPiverTime = Util.Utility.G_GetFloat(iPiverTime);
		//배경검은 마스크 넣기
		if( fPiverTime <= 0.0f )
		{
			Stadium_ScreenDark();
		}
		
		Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.HOMERUN_FEVER, 0);
		GameManager.HRBattleManager.GetInstance().iJudgmentCount[0] ++;
		GameManager.HRBattleManager.GetInstance().hrScore.SetGoldPlus(30); //보너스 지급
		
		UISlider_piverGauge.value = 0.0f;
		Util.Utility.G_SetFloat(iPiverTime, FPIVERTIME);
		UISliderPiverTimer.gameObject.SetActive(true);
		UISliderPiverTimer.value = 1.0f;
		
		Sound_Control.GetInstance().Pause_Music_Main();
		
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF110);
		Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_FEVER, true);
		int _PiverLevel = Util.Utility.G_GetInt(iPiverLevel);
		_PiverLevel     ++;
		Util.Utility.G_SetInt(iPiverLevel, _PiverLevel);
		
		UISprite_piverGaugeBG.alpha = 1.0f;
		UISprite_piverGaugeX2.alpha = 1.0f;
		//홈런 파이버 피니쉬 수량 추가
		GameManager.HRBattleManager.GetInstance().hrFinalBall.SetFinalBallNum_Plus();
			// The multiplier sprite shows one more than the level, so the first fever shows
			// homerun_x2.
			UISprite_piverGaugeX2.spriteName = "homerun_x"+(_PiverLevel+1);

		fPiverDrawVal = 0.0f;
		Go.to(UISlider_piverGauge, 0.15f, new GoTweenConfig().floatProp("value", fPiverDrawVal, false));
		
		goBonus_gage_lit.SetActive(false);
		goBonus_pung.SetActive(false);
		goBonus_pung.SetActive(true);

		goFever_Continue.SetActive(true);

		// The fever body effect is placed on the side that matches the batter's hand.
		if( baseBallManager.CBATTER().m_nHand == CM_HAND.LEFT )
		{
			m_Fx_Fever_Body.transform.localPosition = new Vector3(-256.9115f, 2255.0f, 29.74126f);
		}
		else
		{
			m_Fx_Fever_Body.transform.localPosition = new Vector3(219.04f, 2255.0f, 29.74126f);
		}
		
		baseBallManager.CBATTER().Destroy_FxEffect(EnumList.EFFECT_TYPE.BAT);
		// The bat effect level is the fever level minus 1 for fevers 1 to 3, giving 0 to 2, and
		// the FIRE level from the fourth fever on.
		if(_PiverLevel-1>2)
		{
			baseBallManager.CBATTER().Init_FxEffect(EnumList.EFFECT_TYPE.BAT, (int) EnumList.FX_LEVEL.FIRE);
		}
		else
		{
			baseBallManager.CBATTER().Init_FxEffect(EnumList.EFFECT_TYPE.BAT, (_PiverLevel-1));
		}
		
	}

	/// <summary>
	/// Ends the fever and restores everything PiverOn changed. The level returns to 0, so the next
	/// fever starts again at x2.
	/// </summary>
	public void PiverOff()
	{
		Util.Utility.G_SetInt(iPiverLevel, 0);
		UISprite_piverGaugeBG.alpha = 0.0f;
		UISprite_piverGaugeX2.alpha = 0.0f;
		Util.Utility.G_SetFloat(iPiverTime, 0.0f);
		
		fPiverDrawVal = 0.0f;
		Go.to(UISlider_piverGauge, 0.15f, new GoTweenConfig().floatProp("value", fPiverDrawVal, false));
		
		goBonus_gage_lit.SetActive(false);
		goBonus_pung.SetActive(false);
		
		Stadium_ScreenBasic();
		
		UISliderPiverTimer.gameObject.SetActive(false);
		baseBallManager.CBATTER().Destroy_FxEffect(EnumList.EFFECT_TYPE.BAT);
		
		Sound_Control.GetInstance().Play_Music(CM_SOUND.BGM_HOMERUN, true);
		
		goFever_Continue.SetActive(false);
		goFever_Hit.SetActive(false);
		
		goBonus_pung.SetActive(false);
	}
	
	public int PiverLevel()
	{
		return Util.Utility.G_GetInt(iPiverLevel);
	}
	
	public void PiverGauge_Plus(EnumList.HR_JUDGMENT _kind)
	{
		int _PiverLevel = Util.Utility.G_GetInt(iPiverLevel);
		
		float _PiverNum = 0.0f;
		int _iOffSet = 0;
		// The stored level is capped at 3 here.
		if( _PiverLevel >= 3 )
		{
			_PiverLevel = 3;
			Util.Utility.G_SetInt(iPiverLevel, 3);
		}
		else
		{
			_iOffSet = _PiverLevel;
		}
		
		// Each gain is the judgment's base value times a level multiplier. For levels 0 to 2 these
		// are HR_Balance[16..20] and HR_Balance[21+level], so a perfect at level 2 adds
		// HR_Balance[16]*HR_Balance[23].
		switch( _kind )
		{
		//퍼펙트
		case EnumList.HR_JUDGMENT.HR_JUDGMENT_PERFECT:
			_PiverNum = GameManager.HRBattleManager.GetInstance().HR_Balance[16]*(GameManager.HRBattleManager.GetInstance().HR_Balance[21+_iOffSet]);
			break;
		//그레잇
		case EnumList.HR_JUDGMENT.HR_JUDGMENT_GREAT:
			_PiverNum = GameManager.HRBattleManager.GetInstance().HR_Balance[17]*(GameManager.HRBattleManager.GetInstance().HR_Balance[21+_iOffSet]);
			break;
		//굿
		case EnumList.HR_JUDGMENT.HR_JUDGMENT_GOOD:
			_PiverNum = GameManager.HRBattleManager.GetInstance().HR_Balance[18]*(GameManager.HRBattleManager.GetInstance().HR_Balance[21+_iOffSet]);
			break;
		//배드
		case EnumList.HR_JUDGMENT.HR_JUDGMENT_BAD:
			_PiverNum = GameManager.HRBattleManager.GetInstance().HR_Balance[19]*(GameManager.HRBattleManager.GetInstance().HR_Balance[21+_iOffSet]);
			break;
		//미스
		case EnumList.HR_JUDGMENT.HR_JUDGMENT_MISS:
			_PiverNum = GameManager.HRBattleManager.GetInstance().HR_Balance[20]*(GameManager.HRBattleManager.GetInstance().HR_Balance[21+_iOffSet]);
			break;
		}
		
		fPiverDrawVal += _PiverNum;
		// The fill is kept within 0 to 1. The glow marker hides when the gauge is empty, shows
		// while it is partly filled and is left as it is when full.
		if(fPiverDrawVal >= 1.0f)
		{
			fPiverDrawVal = 1.0f;
		}
		else if(fPiverDrawVal <= 0.0f)
		{
			fPiverDrawVal = 0.0f;
			goBonus_gage_lit.SetActive(false);
		}
		else
		{
			goBonus_gage_lit.SetActive(true);
		}
		// A 0.15 second tween moves the slider to the new target whenever the two values differ.
		if(UISlider_piverGauge.value != fPiverDrawVal)
		{
			Go.to(UISlider_piverGauge, 0.15f, new GoTweenConfig().floatProp("value", fPiverDrawVal, false));
		}
	}
	
	public void PiverStartTimePlus(float _val)
	{
		FPIVERTIME += _val;
	}
	
	
	/// <summary>
	/// Renderers named SM_Light are left out. For repeated names only the first renderer's color is
	/// kept, so every renderer sharing that name gets that color back.
	/// </summary>
	void Stadium_Screen_Init()
	{
		goStadium = baseBallManager.CSTADIUM();
		shStadium = goStadium.GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer item in shStadium)
		{
			if(openWith.ContainsKey(item.name) == false && item.name!="SM_Light")
			{
				openWith.Add(item.name, item.material.color);
			}
		}
	}
	
	/// <summary>
	/// Renderers are fetched again on each call, so ones added after Stadium_Screen_Init are
	/// darkened too, but they have no saved color unless they share a recorded name.
	/// </summary>
	void Stadium_ScreenDark()
	{
		shStadium = goStadium.GetComponentsInChildren<MeshRenderer>();
		foreach (var item in shStadium)
		{
			item.material.color = Stadium_ScreenDark_color;
		}
	}
	void Stadium_ScreenBasic()
	{
		shStadium = goStadium.GetComponentsInChildren<MeshRenderer>();
		foreach (var item in shStadium)
		{
			if (openWith.ContainsKey(item.name))
				item.material.color = openWith[item.name];
		}
	}
	
	
	/// <summary>
	/// Pauses only the fever countdown in Update; gauge filling and PiverOn keep working.
	/// </summary>
	public void PlayTime_Stop()
	{
		bTimeStop		= true;
	}
	public void PlayTime_Go()
	{
		bTimeStop		= false;
	}
	
	
	UnityEngine.GameObject bonus_ball = null;
	UnityEngine.GameObject m_Fx_Fever_Body	= null;
}
