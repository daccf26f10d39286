/*
 * Drives a timing-bar arrow. In easy mode the arrow follows the ball's z position every frame.
 * After a swing, SetTimngBar pins the arrow to a given timing and may show a focus-hit label that
 * jitters sideways for 0.6 s. A TweenAlpha played in reverse fades the bar, and callbackTweenEnd
 * hides it and stops tracking.
 */
using UnityEngine;

public class Bat_TimingBarInfo : MonoBehaviour {
	public Transform Arrow;
	private float curTime;
	private float DurTime;

	/// <summary>
	/// True from SetEsayTimingBar until the next SetTimngBar or callbackTweenEnd. While it is set,
	/// Update moves the arrow with the ball.
	/// </summary>
	public bool bUpdateTimingBar;


	public UILabel			m_focusHit_Txt;
	private bool			bFocusHitFlag	= false;
	private float			fFocuscurTime	= 0;
	private float			fFocusDurTime	= 0.6f;
	private Vector3			vFocusMove 		= new Vector3(10,0,0);
	/// <summary>
	/// The label's base position. Vector3.zero means it has not been captured yet.
	/// </summary>
	private Vector3			vFocusPos 		= Vector3.zero;


	void Start () {
		GetComponent<TweenAlpha>().ResetToBeginning();
		GetComponent<TweenAlpha>().PlayReverse();
		gameObject.SetActive(false);
	}

	void Update () {
		if (bUpdateTimingBar){
			// Arrow x = -(clamp((ballZ + base) * cons1 - cons2, -93, 93)) - 5, the same clamp,
			// mirror and shift that SetTimngBar applies.
			float tPos 	= baseBallManager.CBALL().transform.position.z + baseBallManager.CBATTER().batting_timingBar_Base;

			tPos *= baseBallManager.CBATTER().batting_timingBar_Cons1;
			tPos -= baseBallManager.CBATTER().batting_timingBar_Cons2;

			if(tPos> 93f)tPos = 93f;
			else if(tPos< -93f)tPos = -93f;
			tPos *= -1f;
			Arrow.localPosition = new Vector3(tPos - 5f, 19.5f, 0f); 
		}

		// 배트 안에 맞았을때 특수 타이밍 텍스트 관련 
		if( bFocusHitFlag ){
			// nPoint cycles 0, 1, 2 every 0.02 s, giving x offsets of +10, 0, -10. For example, t
			// = 0.05 gives 2.5, so nPoint is 2 and the offset is -10.
			int nPoint = (int)(fFocuscurTime/0.02) % 3;
			
			m_focusHit_Txt.transform.localPosition = vFocusPos +  vFocusMove*(   nPoint == 2?-1 :(nPoint== 1?0:1));
			fFocuscurTime +=Time.deltaTime;

			if(fFocuscurTime > fFocusDurTime)	bFocusHitFlag = false;
		}
	}

	/// <summary>
	/// Passing false does not deactivate the bar; it only stops the jitter. Deactivation happens in
	/// callbackTweenEnd.
	/// </summary>
	public void SetVibible(bool _flag)
	{	
		if(_flag){
			gameObject.SetActive(_flag);
		}else{
			bFocusHitFlag = false;
		}
	}

	public void SetEsayTimingBar()
	{
		bUpdateTimingBar = true;
		m_focusHit_Txt.gameObject.SetActive(false);
		SetVibible(true);	
		gameObject.GetComponent<TweenAlpha>().duration = 3f;
		gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		gameObject.GetComponent<TweenAlpha>().PlayReverse();
	}

	public void SetTimngBar(float _pos)
	{
		// For example, _pos 5 becomes 5 * 13.2 - 35 = 31, is mirrored to -31, and the arrow lands
		// at x = -36.
		_pos = _pos * 13.2f - 35f;
		SetVibible(true);
		m_focusHit_Txt.gameObject.SetActive(false);
		if(baseBallManager.CBATTER().m_nHittZone!= 4 )//몸 맞은경우엔 파워존을 띄우지 않음
		{
			GameManager.MatchManager.GetInstance().s_strikezone.PowerZone_Visible(true);
			//포커스 스윙 텍스트관련
			if(baseBallManager.CBATTER().Get_focusHit() && (int)baseBallManager.CBATTER().m_nTimingType < 3){
				m_focusHit_Txt.gameObject.SetActive(true);
				m_focusHit_Txt.text =  BpTextResourceManager.GetInstance().GetStringWithKey("Bat_TimingBarInfo_text0");
				// The first use captures the label's base position. Later uses reset the label to
				// it, so each jitter starts from the same spot.
				if(vFocusPos == Vector3.zero)vFocusPos = m_focusHit_Txt.transform.localPosition;
				else		m_focusHit_Txt.transform.localPosition = vFocusPos;
				bFocusHitFlag = true;
				fFocuscurTime = 0;
			}
		}
		// 타이밍위치 세팅		
		if(bUpdateTimingBar){
			gameObject.GetComponent<TweenAlpha>().duration = 3f;
		}else{
			gameObject.GetComponent<TweenAlpha>().duration = 3f;
			gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
			gameObject.GetComponent<TweenAlpha>().PlayReverse();
		}
		
		bUpdateTimingBar = false;
		if(_pos> 93f)_pos = 93f;
		else if(_pos< -93f)_pos = -93f;

		// 방향 반대로...
		_pos *= -1f;
		Arrow.localPosition = new Vector3(_pos - 5f, 19.5f, 0f); 

	}
	
	
	public void callbackTweenEnd()
	{
		gameObject.SetActive(false);
		bUpdateTimingBar = false;
	}

}
