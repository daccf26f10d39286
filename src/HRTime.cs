/*
 * Runs the homerun game's countdown. The remaining time and the starting total are kept in
 * Data_Base holders, and each change is drawn as an mm:ss:hundredths label plus two gauges showing
 * the fraction of time left. The class has no Update, so its owner must call PlayTime_Update each
 * frame, and PlayTime_Stop makes that call do nothing. In the last 5 seconds a warning effect
 * turns on, with a looping sound and fever gauge sprites in local games.
 */
using UnityEngine;

public class HRTime : MonoBehaviour {
	public UILabel UILabel_timenum = null;
	private Data_Base.stDATAFLOAT	fPlayTime= new Data_Base.stDATAFLOAT();
	//전체 시간
	private Data_Base.stDATAFLOAT	fTotalPlayTime= new Data_Base.stDATAFLOAT();
	
	public UISlider UISlider_playtimeGaugeLeft = null;
	public UISlider UISlider_playtimeGaugeRight = null;
	
	public GameObject timeEffect = null;//화살표 효과
	bool bTimeEffect = false;//현재 켜져있나

	
	public void Show_HRTime()
	{
		gameObject.SetActive(true);
		PlayTime_Initialize();
	}
	
	public void Hide_HRTime()
	{
		gameObject.SetActive(false);
	}
	
	void HrTime_Effect(bool _beffect)
	{
		// Acts only when the state changes, so calling it every frame does not restart the effect
		// or the sound.
		if(bTimeEffect != _beffect)
		{
			bTimeEffect = _beffect;
			timeEffect.SetActive(false);
			if(bTimeEffect == true)
			{
				timeEffect.SetActive(true);
				if(Director.MenuDirector.GetInstance().m_networkGame == CM_NETWORM.LOCAL)
				{
					Sound_Control.GetInstance().Play_Loop(CM_SOUND.EFF113);
					UISprite_playtimeGaugeLeftBg.spriteName = "homerun_fever_gagebar";
					UISprite_playtimeGaugeRightBg.spriteName = "homerun_fever_gagebar";
				}
			}
		}
	}
	
	public void PlayTime_Initialize()
	{
		PlayTime_Go();
		HrTime_Effect(false);
		
		UISlider_playtimeGaugeLeft.value			= 1.0f;
		UISlider_playtimeGaugeRight.value			= 1.0f;

		UISprite_playtimeGaugeLeftBg.spriteName		= "homerun_time_gage";
		UISprite_playtimeGaugeRightBg.spriteName	= "homerun_time_gage";
		

		// Tutorial games run for 18 seconds; others take their length from HR_Balance[0], which
		// also becomes the total the gauges measure against.
		if(GameManager.HRBattleManager.GetInstance().bHrTutorialMgr==true)
		{
			SetPlayTime(18.0f);
		}
		else
		{
			SetPlayTime(GameManager.HRBattleManager.GetInstance().HR_Balance[0]);
		}
	}
	//시간 더해주면 플레이타임 체크
	public void PlusPlayTime( float _settime )
	{
		float _fPlayTime	= Util.Utility.G_GetFloat(fPlayTime);
		float _fTotalPlayTime	= Util.Utility.G_GetFloat(fTotalPlayTime);
		_fPlayTime += _settime;
		Util.Utility.G_SetFloat(fPlayTime, _fPlayTime);
		// Added time is capped at the starting total: with a total of 60, 55 left and 10 added, 60
		// remains.
		if(_fTotalPlayTime < _fPlayTime)
		{
			_fPlayTime = _fTotalPlayTime;
			Util.Utility.G_SetFloat(fPlayTime, _fTotalPlayTime);
		}
		PlayTime_UpdateView();
	}
	
	public void SetPlayTime(float _settime)
	{
		Util.Utility.G_SetFloat(fPlayTime, _settime);
		Util.Utility.G_SetFloat(fTotalPlayTime, _settime);
		
		PlayTime_UpdateView();
	}
	
	public float GetPlayTime()
	{
		return Util.Utility.G_GetFloat(fPlayTime);
	}
	
	bool bTimeStop 							= false;//일시정지
	public void PlayTime_Stop()
	{
		bTimeStop		= true;
	}
	
	public void PlayTime_Go()
	{
		bTimeStop		= false;
	}
	
	public void PlayTime_Update() 
	{
		if(bTimeStop==true) return;
		
		float _fPlayTime	= Util.Utility.G_GetFloat(fPlayTime);
		_fPlayTime			-= Time.deltaTime;
		Util.Utility.G_SetFloat(fPlayTime, _fPlayTime);
		
		// Reaching zero clamps the time to 0 and turns the warning off.
		if( _fPlayTime <= 0.0f )
		{
			Util.Utility.G_SetFloat(fPlayTime, 0.0f);
			HrTime_Effect(false);
		}
		else if( _fPlayTime <= 5.0f )
		{
			HrTime_Effect(true);
		}
		PlayTime_UpdateView();
	}
	
	public UISprite		UISprite_playtimeGaugeLeftBg = null;
	public UISprite		UISprite_playtimeGaugeRightBg = null;
	private void PlayTime_UpdateView()
	{
		float _fTotalPlayTime	= Util.Utility.G_GetFloat(fTotalPlayTime);
		float _fPlayTime		= Util.Utility.G_GetFloat(fPlayTime);

		// A time of 75.456 gives 1 minute, 15 seconds and 45 hundredths, shown as 01:15:45.
		int iMin = (int)(_fPlayTime/60);
		int iSec = (int)(_fPlayTime-(iMin*60));
		int iMSec = (int)((_fPlayTime-(iMin*60+iSec))*100);

		string timeMin;
		string timeSec;
		string timeMSec;
		if(iMin<10) timeMin = "0"+iMin;
		else timeMin = ""+iMin;
		if(iSec<10) timeSec = "0"+iSec;
		else timeSec = ""+iSec;
		if(iMSec<10) timeMSec = "0"+iMSec;
		else timeMSec = ""+iMSec;
		UILabel_timenum.text = timeMin+":"+timeSec+":"+timeMSec;

		UISlider_playtimeGaugeLeft.value = _fPlayTime/_fTotalPlayTime;
		
		UISlider_playtimeGaugeRight.value = _fPlayTime/_fTotalPlayTime;
	}
}
