/*
 * Shows a one-line mission or achievement summary with a title, a progress count and a completion
 * effect, and opens the mission screen when tapped. Both Init methods hide the object while
 * filling its labels and show it again at the end. They then schedule RefreshBoxCollider and, for
 * finished entries, ActiveEffect after 0.3 seconds. AchieveManager.instance.isShowCompEff is
 * shared state: once it is set, the effect is no longer animated in.
 */
using UnityEngine;

using Data_Base;
using UIManager;

public class MainMissionPopup : MonoBehaviour {

	public UISprite	m_SpriteMark;
	public UILabel	m_LableRef;
	public UILabel	m_LabelTitle;
	public UILabel	m_LableDescription;

	[SerializeField]
	private TweenScale	m_CompScale;
	[SerializeField]
	private TweenAlpha	m_CompAlpha;

	public GameObject m_CompleteEffect;

	/// <summary>
	/// Fills the popup from ST_ACHIEVE_DATA; negative progress is shown as 0.
	/// </summary>
	public void Init_MainMission(Data_Base.ST_ACHIEVE_DATA _data)
	{
		gameObject.SetActive(false);

		if (_data.nProgress < 0)
		{
			_data.nProgress = 0;
		}

		string achieveType = string.Format(
			BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text26"),
			BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text25"),
			_data.strName ); 

		// Newlines in the description become spaces so the text stays on one line; the same string
		// goes to both m_LableRef and m_LableDescription.
		string desc = string.Format(
			BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text27"),
			_data.strDesc.Replace("\n"," "),
			_data.nProgress,
			_data.nTargetCnt
			);

		m_LableRef.text			= desc;
		m_LabelTitle.text		= achieveType;
		m_LableDescription.text = desc;

		Invoke ("RefreshBoxCollider", 0.3f);


		// Here ActiveEffect is the only path to the effect, and it acts only while isShowCompEff
		// is false.
		if( _data.nProgress >= _data.nTargetCnt )
		{
			Invoke ("ActiveEffect", 0.3f);
		}

		m_LabelTitle.fontSize = 16;


		gameObject.SetActive(true);

	}

	public void Init_MainMissionNew( AchieveInfo info )
	{
		gameObject.SetActive(false);

		if( info.currentValue < 0 )
		{
			info.currentValue = 0;
		}

		string achieveType = string.Format(
			BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text26"),
			BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text25"),
			info.title);

		int curValue = 0;
		int tValue = 0;
		switch (info.type)
		{
		// Level-up achievements show only done or not done: current 3 of target 5 prints 0/1, and
		// 5 of 5 prints 1/1.
		case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_NORMAL:
		case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_SPECIAL:
		case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_RARE:
		case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_PLATINUM:
		case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_ELITE:
		case EnumList.eACHIEVE.TRY_PLAYER_LEVELUP_LEGEND:
			if( info.currentValue >= info.targetValue ){
				curValue	= 1;
				tValue		= 1;
			}
			else{
				curValue	= 0;
				tValue		= 1;
			}
			break;

		default:
			curValue	= info.currentValue;
			tValue		= info.targetValue;
			break;
		}

		string addDesc = info.description;
		
		string desc = string.Format(
			BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text27"),
			addDesc.Replace("\n"," "),
			curValue,
			tValue
			);
		
		m_LableRef.text			= desc;
		m_LabelTitle.text		= achieveType;
		m_LableDescription.text = desc;
		
		Invoke ("RefreshBoxCollider", 0.3f);
		
		
		if( info.currentValue >= info.targetValue ){

			if( AchieveManager.instance.isShowCompEff == true )
			{
				// The effect has already played once, so the tweens are turned off and the effect
				// object is shown as it stands.
				m_CompScale.enabled = false;
				m_CompAlpha.enabled = false;

				m_CompleteEffect.SetActive(true);
			}
			else
			{
				Invoke ("ActiveEffect", 0.3f);
			}
		}
		
		m_LabelTitle.fontSize = 16;
		
		
		gameObject.SetActive(true);
	}

	void ActiveEffect()
	{
		// Restarts both tweens and sets the shared flag, so the animation runs only for the first
		// finished entry shown while the flag is false.
		if(AchieveManager.instance.isShowCompEff == false )
		{
			m_CompScale .ResetToBeginning();
			m_CompAlpha .ResetToBeginning();

			m_CompScale.enabled = true;
			m_CompAlpha.enabled = true;

			AchieveManager.instance.isShowCompEff = true;

			m_CompleteEffect.SetActive(true);
		}

	}

	private void RefreshBoxCollider(){
		BoxCollider refCollder = m_SpriteMark.GetComponent<UnityEngine.BoxCollider> ();
		refCollder.size = new Vector3 (m_SpriteMark.localSize.x, m_SpriteMark.localSize.y, 1.0f);
		// Centering at half the size puts the box's corner on the sprite's local origin; a 100 by
		// 40 sprite gives center (50, 20, 0).
		refCollder.center = new Vector3 (refCollder.size.x * 0.5f, refCollder.size.y * 0.5f, 0.0f);
	}


	public void CallBackPopup()
	{
		// m_bMenu_Btn_Flag drops repeated taps; it is set before the view change, so a second tap
		// during the transition returns here.
		if (Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag){
			return;
		}
		
		Network_Web.Net_Data.GetInstance().m_bMenu_Btn_Flag = true;
		Indicator.GetInstance().setMainVisible(true);

		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_18);

		// Resets the achievement list paging so the mission screen opens at its start.
		Network_Web.Net_Data.GetInstance().m_nAchieveListNextSequence = 0;
		Network_Web.Net_Data.GetInstance().achieveListSubPage = 0;
		Network_Web.Net_Data.GetInstance().missionForceChallenge = true;

		ViewManager.GetInstance().ChangeView(eMANU.MiSSION);
	}
}
