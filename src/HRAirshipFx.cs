/*
 * Plays the airship hit sequence: a hit effect for 0.4 seconds, then, outside challenge mode, a
 * fire effect for 0.4 seconds, after which the whole object is deactivated. Gold or challenge
 * progress is only credited while the homerun battle is in its play state, but the achievement
 * update runs on every hit.
 */
using UnityEngine;

public class HRAirshipFx : MonoBehaviour {
	[SerializeField]
	private Transform m_HitFx;
	
	[SerializeField]
	private Transform m_FireFx;
	
	void Awake()
	{
		m_FireFx.gameObject.SetActive(false);
	}
	
	public void ShowHitFx() {
		AchieveManager.instance.UpdateProgress (EnumList.eACHIEVE.HOMERUN_HIT_AIRSHIP, 1);
		if(m_HitFx.gameObject.activeSelf)
			m_HitFx.gameObject.SetActive(false);
		m_HitFx.gameObject.SetActive(true);
		if(GameManager.HRBattleManager.GetInstance().Get_MainState() == EnumList.HR_STATE.HR_STATE_PLAY)
		{
			++HRBattleOnline_Game.GetInstance().airshipHitCount;
			if(!Director.MenuDirector.GetInstance().m_bChallengeMode)
				GameManager.HRBattleManager.GetInstance().hrScore.SetGoldPlus(500);
			else
				Data_Base.ChallengeData.GetInstance().SetChallengeMission(EnumList.eCHALLENGE_TYPE.HIT_AIRSHIP);
		}

		baseBallManager.CBALL().m_bStop = true;
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF120);
		// Invoke looks up HideHitFx by name, so renaming that method breaks the sequence without a
		// compile error.
		Invoke("HideHitFx", 0.4f);
	}
	
	void HideHitFx() {
		m_HitFx.gameObject.SetActive(false);
		if(!Director.MenuDirector.GetInstance().m_bChallengeMode)
		{
			ShowFireFx();
		}
	}
	
	void ShowFireFx() {
		if(m_FireFx.gameObject.activeSelf)
			m_FireFx.gameObject.SetActive(false);
		m_FireFx.gameObject.SetActive(true);
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF06);
		Invoke("HideFireFx", 0.4f);
	}
	
	void HideFireFx() {
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.shout01);
		gameObject.SetActive(false);
	}
}
