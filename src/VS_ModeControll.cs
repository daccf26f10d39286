/*
 * Drives the status label of a versus matching screen and shows the weather and a league tag.
 * Start sets a label and reads the weather and the league flag from Net_Data. SetProgressLabelText
 * records the state and writes either the given text or the text for that state. While the state
 * is VS_SEARCH, Update rotates the label through three text keys every two seconds.
 */
using UnityEngine;
using Director;	

	public class  VS_ModeControll : MonoBehaviour {

		public UILabel  			m_ProgressLabel; 

		public UISprite				m_SprWeather;
		public UILabel				m_LabelWeather;
		
		public GameObject			m_PvPBetaTag;
		
		/// <summary>
		/// Suffix appended to the search text key; it cycles 1, 2, 3.
		/// </summary>
		private int					m_nLabelNum = 1;
		
		/// <summary>
		/// Seconds accumulated toward the next label change.
		/// </summary>
		private float				m_fPingPongTxt = 0f;

		/// <summary>
		/// Set only by SetProgressLabelText; until then it holds the enum's default value.
		/// </summary>
		private VS_CONTROLL			m_eProgressState;

		void Start()
		{
			Util.Utility.GetInstance().SetLabel(gameObject, "HomerunPage_label30", "HomerunPage_label30");

			InitWeatherSetting();
			
			Init_PvPTag(); 
		}

		void Update()
		{
			CallbackPingPongText();
		}

		/// <summary>
		/// Only VS_SEARCH animates; every other state leaves the label as it was last set.
		/// </summary>
		public void CallbackPingPongText()
		{
			switch(m_eProgressState)
			{
			case VS_CONTROLL.VS_SEARCH:
				if(PingPongPlay()) 
					m_ProgressLabel.text = GetProgressSearchLabelText();
				break;
			default:
				break;
			}
		}
		
		/// <summary>
		/// Adds the frame time and returns true once the total exceeds 2 s, then resets to 0 and
		/// drops any overshoot. At a steady 60 fps that is roughly every 121 frames.
		/// </summary>
		bool PingPongPlay()
		{
			m_fPingPongTxt += Time.deltaTime;
			if(m_fPingPongTxt > 2f)
			{
				m_fPingPongTxt = 0;
				return true;
			}
			else
				return false;
		}
		
		/// <summary>
		/// Returns the text for the current suffix, then advances it 1→2→3→1. The first call reads
		/// text1, the same key SetProgressLabelText uses for VS_SEARCH.
		/// </summary>
		string GetProgressSearchLabelText()
		{
			string labelText = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Menu_text"+ m_nLabelNum.ToString());
			if(m_nLabelNum< 3)
				m_nLabelNum++;
			else
				m_nLabelNum = 1;
			
			return labelText;
		}
		
		/// <summary>
		/// A null strText means the text is derived from the state; any other string, even an empty
		/// one, is written as given.
		/// </summary>
		public void SetProgressLabelText( VS_CONTROLL eState, string strText = null ){
			
			m_eProgressState = eState;
			if( strText != null )
				m_ProgressLabel.text = strText;
			else
				m_ProgressLabel.text = GetProgressLabelText( eState ); 
		}
		
		/// <summary>
		/// Returns an empty string for VS_GAME_START_WAIT and for any state not listed.
		/// </summary>
		public string GetProgressLabelText( VS_CONTROLL eState ){
			
			string text = string.Empty;
			
			switch( eState )
			{
			case VS_CONTROLL.VS_SELECT_WAIT: // 시간 차감중.
				text = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Menu_text11");
				break;
			case VS_CONTROLL.VS_SEARCH: // 매칭 검색중.
				text = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Menu_text1");
				break;
			case VS_CONTROLL.VS_SEARCH_OK: // 매칭완료
				text = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Menu_text5");
				break;
			case VS_CONTROLL.VS_ENUMY_IN: // 상대 등장중
				text = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleManager__text2");
				break;
			case VS_CONTROLL.VS_READY : // 선발라인업 보내고 서버의 시작 시그널 대기중.
				text = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Menu_text12");
				break;
			case VS_CONTROLL.VS_GAME_START_WAIT :  // 라이브 게임 결과 받고 게임 시작 대기중.
				break;
			case VS_CONTROLL.VS_GAME_START : // 게임이 시작되었습니다.
				text = BpTextResourceManager.GetInstance().GetStringWithKey("HRBattleOnline_Menu_text4");
				break;
			}
			return text;
		}
		
		void InitWeatherSetting()
		{
			// One weather value feeds the director's weather, the sprite name suffix and the text
			// key suffix.
			MenuDirector.GetInstance().m_Weather = Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.weather;
			m_SprWeather.spriteName = string.Format("common2_weather_{0}", Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.weather);
			m_LabelWeather.text = BpTextResourceManager.GetInstance().GetStringWithKey("Weather_text" + 
		                                                                                                Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.weather);				
		}

		void Init_PvPTag()
		{
			if(m_PvPBetaTag != null)
			{
				// NORMAL leaves the tag's active state unchanged, and nothing happens when no tag
				// is assigned.
				switch(Network_Web.Net_Data.GetInstance().m_nPvPLeagueFlag)
				{
				case NetworkDefine.ePVP_INIT_DATA.NONE :
					m_PvPBetaTag.SetActive(false);
					break;
				case NetworkDefine.ePVP_INIT_DATA.EXCEPTION :
					m_PvPBetaTag.SetActive(true);
					break;
				case NetworkDefine.ePVP_INIT_DATA.NORMAL :
					break;
				}
			}
		}
	}
