/*
 * Shows PVP network notices with a countdown gauge. SetNotice picks the message, panel and
 * duration for a notice type, and for some types freezes gameplay by setting Time.timeScale to 0.
 * Update counts down in real time and calls SetFinish(1) on expiry. SetFinish may send a
 * sync-expire request, sets timeScale back to 1 if it was frozen, and hides the panel.
 */
using UnityEngine;
using Network;
using EnumList;

public class ui_PvpNoticeScript : MonoBehaviour {

	public GameObject[] noticeObj;
	public UILabel[] noti_txt;
	public UILabel time_txt;
	public UISprite gage_bg;
	public UISprite gage_bar;
	
	public bool m_Visible = false;
	public float m_time;
	private float m_maxTime;
	private float GageBarMaxWidth;
	private PVP_NOTICE_TYPE m_Type;
	private float m_savetimescale;
	void Start() {
		// The gauge fills the background width minus 4 pixels.
		GageBarMaxWidth = gage_bg.width-4;
	}

	void Update() {
		if( m_time > 0 ) {
			// RealTime.deltaTime keeps counting while timeScale is 0.
			m_time -= RealTime.deltaTime;
			if( m_time < 0 ) {
				m_time = 0;
				SetFinish(1);
			}
			// The width shrinks linearly: with a 10-second notice and 2.5 seconds left, the bar is
			// a quarter of its full width.
			gage_bar.width = (int)(GageBarMaxWidth * (m_time/m_maxTime));
		}
	}

	public void SetNotice(PVP_NOTICE_TYPE _type) {
		time_txt.text = BpTextResourceManager.GetInstance().GetStringWithKey("PITCHERpickoff_text5");
		
		switch(_type) {
		case PVP_NOTICE_TYPE.PLAYERCHANGE :
			noticeObj[0].SetActive(true);
			noti_txt[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text32");
			// Player change, opponent connecting and own reconnect freeze the game; the other
			// types leave timeScale as it is.
			m_maxTime = m_time = 10;
			m_savetimescale = Time.timeScale;
			Time.timeScale = 0;
		break;
		
		case PVP_NOTICE_TYPE.OTHER_CONNECTING :
			noticeObj[0].SetActive(true);
			noti_txt[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text33");
			m_maxTime = m_time = 50;
			m_savetimescale = Time.timeScale;
			Time.timeScale = 0;
		break;
		
		case PVP_NOTICE_TYPE.MY_RECONNECTING :
			noticeObj[0].SetActive(true);
			noti_txt[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text34");
			m_maxTime = m_time = 100;
			m_savetimescale = Time.timeScale;
			Time.timeScale = 0;
		break;
		
		case PVP_NOTICE_TYPE.MY_STARTSCENE_CONNECTING :
			// This type runs the timer with no message shown, so only the gauge and its expiry
			// take effect.
			noticeObj[0].SetActive(false);
			m_maxTime = m_time = 100;
		break;

		case PVP_NOTICE_TYPE.SYNC_NOTI :
			noticeObj[0].SetActive(true);
			noti_txt[0].text = BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text41");
			m_maxTime = m_time = 3;
			m_savetimescale = Time.timeScale;
		break;
		
		case PVP_NOTICE_TYPE.WAIT_NOTI :
			// Wait notices use the second panel and label.
			noticeObj[1].SetActive(true);
			noti_txt[1].text = BpTextResourceManager.GetInstance().GetStringWithKey("realtime_text42");
			m_maxTime = m_time = 2;
		break;
		}
		
		m_Type = _type;

		// A saved scale of 0 is replaced by 1.
		if( m_savetimescale == 0 ) m_savetimescale = 1;
	}
	
	public void SetFinish(int _type) {
		if(_type == 0) { //완료되서 없어지는 경우
			m_time = 0;
		}else if(_type == 1) { //카운트 다 된 경우
			// Only the connection waits report expiry to the server; the other types just close.
			if(m_Type == PVP_NOTICE_TYPE.OTHER_CONNECTING || m_Type == PVP_NOTICE_TYPE.MY_RECONNECTING || m_Type == PVP_NOTICE_TYPE.MY_STARTSCENE_CONNECTING) {
				CPacketProcessFunction.GetInstance().Send_ReqBattleSyncExpire();
			}
		}
		
		if(Time.timeScale == 0)
		Time.timeScale = 1;
		
		setVisible(false);
	}

	public void setVisible(bool _visible) {
		m_Visible = _visible;
		gameObject.SetActive(_visible);
		if(_visible == false) {
			noticeObj[0].SetActive(_visible);
			noticeObj[1].SetActive(_visible);
		}
	}
	
}
