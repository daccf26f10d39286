/*
 * Shows a small slide-in panel listing up to three challenge missions, with a check mark for each
 * mission finished in the current stage. GetInstance either finds a panel or builds one from a
 * prefab chosen by m_nChallengeWorldIdx, then loads the mission texts and completion flags.
 * Check_ChallengeMini opens the panel when a finished mission is not yet checked. After a delay,
 * View_CheckChallengeMini ticks those missions and plays a sound. Taps on the panel first slide it
 * back, then hide it.
 */
using UnityEngine;

public class ChallengeMini : MonoBehaviour
{
	public UILabel[]		m_pMissionName;
	
	public UnityEngine.GameObject[] m_pCheck;

	private TweenRelativeOffset	m_tweenrelativeoffset;
	
	private bool[] m_bChallengeTemp = new bool[3]{false, false, false};
	private bool m_tweenplay = true;

	private static ChallengeMini pInstance = null;
    public static ChallengeMini GetInstance()
    {
        if(pInstance == null)
        {
	        pInstance = FindObjectOfType<ChallengeMini>();
	        
			if(pInstance == null)
			{
				UnityEngine.GameObject		popupObj = null;
				if( Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx == 5 )
				{
					popupObj = ObjectTools.CreatePrefabs_AssetBundle("Panel", "c_popup/", "DailyChallengeMini");
				}
				else
				{
					popupObj = ObjectTools.CreatePrefabs_AssetBundle("Panel", "c_popup/", "ChallengeMini");
				}
				pInstance = popupObj.GetComponent<ChallengeMini>();
			}

			// Runs only when no cached instance existed, so an instance already cached keeps its
			// loaded missions.
			pInstance.InitPopupData();
		}
        return pInstance;
    }
    
	void OnDestroy()
	{
		pInstance = null;
	}
	
	public void SetActive_ChallengeMini(bool _isActive)
	{
		// If the panel is already active, it is turned off before being turned on again, so the
		// show runs again from the start.
		if( _isActive && gameObject.activeSelf )
		{
			gameObject.SetActive(false);
		}
		
		gameObject.SetActive(_isActive);

		if( _isActive)
		{
			Start_TweenRelativeOffset(true);
		}
	}
	
	public void InitPopupData()
	{
		// A mission_target of 0 marks an empty slot, whose label and backing sprite are hidden.
		// Otherwise target - 1 indexes m_strMission, and the mission value is placed in the text.
		Data_Base.stCHALLENGE _data = Data_Base.PlayerData.GetInstance().m_ChallengeStageList[ Network_Web.Net_Data.GetInstance().m_nChallengeCur];
		for( int _i=0; _i<3; _i++)
		{
			m_pCheck[_i].SetActive( false);
			if( _data.mission_target[_i]-1 < 0 )
			{
				m_pMissionName[_i].alpha =  0f;
				m_pMissionName[_i].parent.gameObject.GetComponent<UISprite>().alpha = 0f;
				continue;
			}
			else
			{
				m_pMissionName[_i].alpha =  1f;
				m_pMissionName[_i].parent.gameObject.GetComponent<UISprite>().alpha = 1f;
			}
			m_pMissionName[_i].text = string.Format( EnumList.CHALLENGE_STRING.m_strMission[ _data.mission_target[_i]-1], _data.mission_value[_i]);
			// Hidden slots skip this call, so their m_bChallengeTemp entry keeps whatever value it
			// had before.
			Set_ChallengeMiniData( _i, Network_Web.Net_Data.GetInstance().m_bChallengeComp[_i]);
		}
	}
	
	public void Set_ChallengeMiniData(int _index, bool _isComp)
	{
		m_bChallengeTemp[_index] = _isComp;
	}
	
	public void Check_ChallengeMini()
	{
		if( Network_Web.Net_Data.GetInstance().m_nChallengeWorldIdx == 5 )
		{
			Data_Base.stCHALLENGE _data = Data_Base.PlayerData.GetInstance().m_ChallengeStageList[ Network_Web.Net_Data.GetInstance().m_nChallengeCur];
			for( int _i=0; _i<3; _i++)
			{
				// In world 5, slots with target 0 are skipped. The panel opens at most once per
				// call, at the first finished mission that is not yet checked.
				if( _data.mission_target[_i] == 0 ) continue;
				if( m_bChallengeTemp[_i] && m_pCheck[_i].activeSelf == false )
				{
					SetActive_ChallengeMini( true);
					break;
				}
			}
		}
		else
		{
			for( int _i=0; _i<3; _i++)
			{
				if( m_bChallengeTemp[_i] && m_pCheck[_i].activeSelf == false )
				{
					SetActive_ChallengeMini( true);
					break;
				}
			}
		}
	}
	
	public void View_CheckChallengeMini()
	{
		for( int _i=0; _i<3; _i++)
		{
			// Each newly finished mission gets its check and its own sound; missions already
			// checked are skipped.
			if( m_bChallengeTemp[_i] && m_pCheck[_i].activeSelf == false )
			{
				m_pCheck[_i].SetActive( true);
				Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF14);
			}
		}
	}

	private void Start_TweenRelativeOffset( bool _isShow)
	{
		if( m_tweenrelativeoffset == null)
		{
			m_tweenrelativeoffset = GetComponent<TweenRelativeOffset>();
		}

		if( _isShow )
		{
			// The checks appear half a second after the slide-in begins. The tween is reset
			// between the two PlayForward calls so that it restarts from the beginning.
			Invoke( "View_CheckChallengeMini", 0.5f);
			m_tweenrelativeoffset.PlayForward();
			m_tweenrelativeoffset.ResetToBeginning();
			m_tweenrelativeoffset.PlayForward();
		}
		else
		{
			m_tweenrelativeoffset.PlayReverse();
		}
		// Records which way the panel last moved; CallBack_ChallengeMini uses it to decide between
		// sliding the panel back and hiding it.
		m_tweenplay = _isShow;
	}
	
	public void CallBack_ChallengeMini()
	{
		if( m_tweenplay )
		{
			Start_TweenRelativeOffset(false);
		}
		else
		{
			SetActive_ChallengeMini( false);
		}
	}
}
