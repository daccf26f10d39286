using UnityEngine;

/// <summary>
/// Per-turn countdown bar for online matches; its width shrinks from GageBarMaxWidth toward 0 as
/// m_time runs down.
/// </summary>
public class PvpGageScript : MonoBehaviour
{

	//---------------------------
	public UISprite PvpGage_Bg;
	public UISprite PvpGage_Bar;
	private int GageBgWidth;
	private int GageBarMaxWidth;
	public bool m_Visible;
	
	//---------------------------
	public float m_time;
	public float m_maxTime;
	float m_change_maxTime;
	bool m_bMygage;
	EnumList.PVP_GAGE_TYPE m_type;
	//---------------------------
	// Use this for initialization
	void Start ()
	{
		// Bg의 기본폭을 계산한다.
		GageBgWidth = 187;
				
		// Bg폭을 얻어온다. 
		GageBgWidth = PvpGage_Bg.gameObject.GetComponent<UISprite> ().width;
		
		// 바의 최대폭을 Bg폭에서 계산한다.
		GageBarMaxWidth = GageBgWidth - 4;
		
		// 바의 폭을 초기화한다.
		PvpGage_Bar.width = GageBarMaxWidth;

		// -1 means no midway trigger, since m_time never goes below 0 while counting.
		m_change_maxTime = -1f;

	}
	
	//---------------------------
	// Update is called once per frame
	void Update ()
	{
		// 연출 업데이트
		if (m_time > 0f)
		{
			m_time -= Time.deltaTime;
			// Fires once at the midway point of the opponent's timer and then disarms itself by
			// going back to -1.
			if( m_time < m_change_maxTime )
			{
				GameManager.MatchManager.GetInstance().ui_InMenuinfo.SetEnable( 1, false );
				GameManager.MatchManager.GetInstance().ui_InMenuinfo.SetEnable( 2, false );
				m_change_maxTime = -1f;
			}

			if (m_time < 0f)
			{
				m_time = 0f;
				SetFinish( 1 );

			}
			
			// 게이지바의 폭을 지정한다.
			PvpGage_Bar.width = (int)(GageBarMaxWidth * (m_time / m_maxTime) );
		}
	}
	
	public void SetGageTimer( bool bMygage, EnumList.PVP_GAGE_TYPE _type, float timeMax )
	{
		if(Director.MenuDirector.GetInstance().m_bContinue_SinglePvp) // 싱글전 연장이면 다시 안나타남
		{
			return;
		}

		m_time = timeMax;
		m_maxTime = timeMax;
		m_bMygage = bMygage;
		m_type = _type;

		m_change_maxTime = -1f;
		if( m_bMygage == true )
		{
			setVisible ( true );
		}
		else
		{ 
			// The opponent's timer runs 5 seconds longer than the given limit and stays hidden.
			// Example: timeMax 20 gives m_maxTime 25 and a trigger at 17.
			m_change_maxTime = m_maxTime * 0.6f + 5f;
			m_maxTime = m_maxTime + 5f;
			m_time = m_maxTime;
		}
	}
	
	//---------------------------	
	public void SetFinish( int _type )
	{
		// 강제종료
		if( _type == 0 )
		{
			m_time = 0f;
		}
		// 시간만료
		else if( _type == 1 )
		{
			// 내 게이지이면 자동으로 넘어가게 한다.
			if( m_bMygage == true )
			{
				// 타이머 만료시에는 기본 설정 값으로 게임을 진행 해 준다.
				// 로케이션 만료시에는 기본 코스로 투구하고, 아세날셀렉션 만료시에는 기본 선발진으로 게임을 진행해준다.
				// 부정체결 방지.
				if( m_type == EnumList.PVP_GAGE_TYPE.PIT_LOCATION
				   || m_type == EnumList.PVP_GAGE_TYPE.PIT_ASENALSEL )
				{
					GameManager.MatchManager.GetInstance().m_bPvpMy_Onece_AutoPlay = true;
					GUIManager.Instance.ui_pvpFormationScript.setVisible( false );
					GameManager.MatchManager.GetInstance().s_strikezone.PowerZone_Visible(false);
					baseBallManager.CBATTER().ui_BattingInfo.setVisible( false );
					
					if( baseBallManager.CPITCHER().m_nState == EnumList.PITCHING_STATE.LOCATION
					   || baseBallManager.CPITCHER().m_nState == EnumList.PITCHING_STATE.CHOOSE )
					{
						baseBallManager.CPITCHER().ui_pitchingPoint.setVisible( false );
						baseBallManager.CPITCHER().ui_pitchingArsenal.setVisible( false );

						GameManager.TootaManager.GetInstance().Change_State( EnumList.TOOTA_STATE.PITCHING_THROW, true );
					}
				}
			}
		}

		// 게이지를 숨긴다.
		setVisible(false);
	}

	/// <summary>
	/// Only the background's object is toggled; the bar is expected to be its child.
	/// </summary>
	public void setVisible( bool _flag )
	{
		m_Visible = _flag;
		if( PvpGage_Bg != null )
		{
			PvpGage_Bg.gameObject.SetActive (_flag);
		}
	}
	
}
