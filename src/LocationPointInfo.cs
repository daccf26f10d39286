/*
 * Provides the pitcher's aiming pad. While the press is on the object named "zone", the pad point
 * follows the touch and is clamped to the collider rectangle (±60 in the tutorial). It is then
 * mapped by CheckLimite and scaled by 0.004 into a field position, which places the strike-zone
 * marker, the ball tween target and the catcher. Press and release toggle pitcher touch and both
 * markers.
 */
using UnityEngine;

public class LocationPointInfo : MonoBehaviour {
	public Transform zone_point;
	public BoxCollider zone_boxcollider;
	public UISprite zone_sprite;
	
	/// <summary>
	/// x = min X, y = min Y, z = max X, w = max Y.
	/// </summary>
	private Vector4 zone_uilimite;
	/// <summary>
	/// Uses the same layout (left, bottom, right, top), taken from the strike-zone sprite's drawn
	/// bounds.
	/// </summary>
	private Vector4 zone_strikelimite;

	private bool pitcherPress;

	private string selectOjbecName = string.Empty;
	
	private GameObject StrikeZonePoint;
	
	/// <summary>
	/// This offset is added only to StrikeZonePoint, not to the tween target or the catcher
	/// position.
	/// </summary>
	Vector3 startvec = new Vector3(0.4f, 0.4f, 0f);//백네트는 기본적으로 꼬집혀있는 사각형에 배치되어있어서 보정치를 넣어주어야함
	
	public void Awake(){
		StrikeZonePoint = GameObject.Find ("StrikeZonePoint");
		StrikeZonePoint.SetActive(false);
	}
	
	void Start () {
		// 영역 collider기준
		float fMinX = -(zone_boxcollider.size.x ) / 2f + zone_boxcollider.center.x;
		float fMinY	= -(zone_boxcollider.size.y ) / 2f + zone_boxcollider.center.y;

		float fMaxX = ( zone_boxcollider.size.x  ) / 2f + zone_boxcollider.center.x;
		float fMaxY	=  (zone_boxcollider.size.y ) / 2f + zone_boxcollider.center.y;

		if(Director.MenuDirector.GetInstance().m_bTutorial){
			zone_uilimite = new Vector4(-60f, -60f, 60f, 60f);}
		else{
			zone_uilimite			=  new Vector4(fMinX								, fMinY								, fMaxX									, fMaxY									);}
		zone_strikelimite 			= zone_sprite.drawingDimensions;
		
		zone_point.gameObject.SetActive(false);
	}
	
	void Update () {
		if(pitcherPress && selectOjbecName == "zone"){
			// The touch is converted to world space first, then clamped in local space.
			zone_point.position				= UICamera.currentCamera.ScreenToWorldPoint((Vector3)UICamera.lastTouchPosition);//미리 좌표셋팅을 해주어야 자연스럽게 따라오는게 좋아보임
			SetLimiteRect(ref zone_point, zone_uilimite);//판정UI 이동범위 조정
			
			StrikeZonePoint.transform.localPosition = GetGapPos() + startvec;//보통 strickzone기준으로 플레이어가 조작하기 때문에 그것에 맞게 feild의strickzone에 배치된 좌표에 보정치를 구해 송출해줌
			GameManager.MatchManager.GetInstance().s_strikezone.m_ball_tween_pos.transform.localPosition	= GetGapPos();	//조정한 백네트위치를 기준으로 트윈을배치
			
			//포수 판정 위치 이동
			if(baseBallManager.CDEFENDER(1).gameObject.activeSelf)
				baseBallManager.CDEFENDER(1).SetCatchingPos(GetGapPos());
		}
	}
	
	/// <summary>
	/// x is checked against .x/.z and y against .y/.w, each axis independently.
	/// </summary>
	private void SetLimiteRect(ref Transform _trangform, Vector4 _limite){
		if(_trangform.localPosition.x < _limite.x){
			_trangform.localPosition = new Vector3(_limite.x, zone_point.localPosition.y, zone_point.localPosition.z);
		}else if(_trangform.localPosition.x > _limite.z){
			_trangform.localPosition = new Vector3(_limite.z, zone_point.localPosition.y, zone_point.localPosition.z);
		}
		
		if(_trangform.localPosition.y < _limite.y){
			_trangform.localPosition = new Vector3(zone_point.localPosition.x, _limite.y, zone_point.localPosition.z);
		}else if(_trangform.localPosition.y > _limite.w){
			_trangform.localPosition = new Vector3(zone_point.localPosition.x, _limite.w, zone_point.localPosition.z);
		}
	}
	
	/// <summary>
	/// Outside the sprite bounds the overshoot is tripled. x is mirrored, and x is checked against
	/// .x/.z while y uses .y/.w.
	/// </summary>
	private Vector3 CheckLimite(Vector3 _targetpos, Vector4 _limite){
		// For example, with limits of -50 to 50 and target x = -70, the mirrored x of 70
		// overshoots by 20. The result is 70 + 60 = 130.
		float gap = 0f;
		float magnification = 3f;//배율올려줌..
		Vector3 adjustedPos	= new Vector3(-_targetpos.x, _targetpos.y, _targetpos.z);
		if(-_targetpos.x < _limite.x){
			gap = Vector2.Distance(new Vector2(-_targetpos.x, 0), new Vector2(_limite.x, 0));
			adjustedPos = new Vector3(-_targetpos.x -(gap*magnification), adjustedPos.y, adjustedPos.z);
		}else if(-_targetpos.x > _limite.z){
			gap = Vector2.Distance(new Vector2(-_targetpos.x, 0), new Vector2(_limite.z, 0));
			adjustedPos = new Vector3(-_targetpos.x +(gap*magnification), adjustedPos.y, adjustedPos.z);
		}
		
		if(_targetpos.y < _limite.y){
			gap = Vector2.Distance(new Vector2(0, _targetpos.y), new Vector2(0, _limite.y));
			adjustedPos = new Vector3(adjustedPos.x, _targetpos.y -(gap*magnification), adjustedPos.z);
		}else if(_targetpos.y > _limite.w){
			gap = Vector2.Distance(new Vector2(0, _targetpos.y), new Vector2(0, _limite.w));
			adjustedPos = new Vector3(adjustedPos.x, _targetpos.y +(gap*magnification), adjustedPos.z);
		}
		//전체적인 공스폰 보정
		return adjustedPos;
	}
	
	public Vector3 GetGapPos(){
		// Continuing the example, 130 * 0.004 = 0.52 field units.
		return CheckLimite(zone_point.localPosition, zone_strikelimite) * 0.004f;
	}
	
	public void SelPointOnpress()
	{
		// Input is ignored while the match is loading.
		if(GameManager.MatchManager.GetInstance().GetState() != EnumList.MATCH_STATE.LOADING)//타이밍문제로 로딩중엔 입력 제한
		{
			if(StrikeZonePoint != null && zone_point != null && baseBallManager.CPITCHER() != null)
			{
				pitcherPress = true;
				// Update tracks the touch only when this name is "zone".
				selectOjbecName = UICamera.currentTouch.dragged.name;
				baseBallManager.CPITCHER().SetPitchingTouch(true);
				StrikeZonePoint.SetActive(true);
				zone_point.gameObject.SetActive(true);
			}
		}
	}
	
	public void SelPointOnRelease()
	{
		if(GameManager.MatchManager.GetInstance().GetState() != EnumList.MATCH_STATE.LOADING)//타이밍문제로 로딩중엔 입력 제한
		{
			pitcherPress = false;
			baseBallManager.CPITCHER().SetPitchingTouch(false);
			StrikeZonePoint.SetActive(false);
			zone_point.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The flag is ignored, and both markers are always hidden.
	/// </summary>
	public void strikeZone_points(bool flag)
	{
		StrikeZonePoint.SetActive(false);
		zone_point.gameObject.SetActive(false);
	}
	
	public void setVisible(bool flag)
	{
		this.gameObject.SetActive(flag);
	}
}
