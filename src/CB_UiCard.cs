/*
 * Builds and positions player-card GameObjects for two lineups of nine batters and one pitcher
 * each, away and home. Init_Card draws every card under this transform, adds a TweenPosition to
 * each and hides it. Change_CardData redraws one card in place. Init_CBPositionSet parks all cards
 * at a fixed x per side. Init_MatchInfo_PositionSet tweens each batter down from y 350 to the
 * posLineup entry of its current position, and each pitcher to entry 10. Start must run before
 * Init_MatchInfo_PositionSet because it fills posLineup, and Init_Card must run before any method
 * that indexes the card arrays.
 */
using UnityEngine;
using Data_Base;
using GameManager;

public class CB_UiCard : MonoBehaviour {

	/// <summary>
	/// Cached in Start and used as the parent for every card Init_Card and Change_CardData draw.
	/// </summary>
	Transform		m_trasform;

	/// <summary>
	/// Away cards indexed by batting-order slot 0 to 8. The arrays are allocated in the first
	/// Init_Card and released only in OnDestroy.
	/// </summary>
	GameObject[]	m_awaybatterobj;
	/// <summary>
	/// A single away pitcher card, so its only valid index is 0.
	/// </summary>
	GameObject[]	m_awaypicherobj;	
	
	/// <summary>
	/// Home-side counterparts of the away arrays, with the same sizes.
	/// </summary>
	GameObject[]	m_homepbatterobj;
	GameObject[]	m_homepicherobj;
	
	/// <summary>
	/// Target positions indexed directly by a batter's currentPosition. Start fills entries 1 to 10
	/// and leaves entry 0 at Vector3.zero. Entry 10 is shared by both pitchers.
	/// </summary>
	public Vector3[]	posLineup;

	public CB_UiCard()
	{		
	}

	/// <summary>
	/// Clears every array entry and then the array references; the card GameObjects themselves are
	/// not destroyed here.
	/// </summary>
	void OnDestroy()
	{
		if(m_awaybatterobj != null)
		{
			for(int i=0;i<m_awaybatterobj.Length;i++)
				m_awaybatterobj[i] = null;
			m_awaybatterobj = null;
		}

		if(m_awaypicherobj != null)
		{		
			for(int i=0;i<m_awaypicherobj.Length;i++)
				m_awaypicherobj[i] = null;
			m_awaypicherobj = null;
		}
		
		if(m_homepbatterobj != null)
		{	
			for(int i=0;i<m_homepbatterobj.Length;i++)
				m_homepbatterobj[i] = null;
			m_homepbatterobj = null;
		}
		
		if(m_homepicherobj != null)
		{		
			for(int i=0;i<m_homepicherobj.Length;i++)
				m_homepicherobj[i] = null;
			m_homepicherobj = null;
		}		
	}	
						
	void Start () {
		m_trasform = transform;		

		// Eleven entries so that position values 1 to 10 can be used as indices with no offset.
		posLineup = new  Vector3[11];
		// With x -110, y -10 and scale 1, entry 8 lands at (-110, 112) and entry 1 at (-10, -132).
		float x = -110f, y = -10, scale = 1f;		
		posLineup[8] = new Vector3(x, y+122*scale);	
		posLineup[7] = new Vector3(x-200, y+102*scale);		
		posLineup[9] = new Vector3(x+200, y+102*scale);
		posLineup[6] = new Vector3(x-100, y+20*scale);		
		posLineup[4] = new Vector3(x+100, y+20*scale);	
		posLineup[5] = new Vector3(x-200, y-20);	
		posLineup[3] = new Vector3(x+200, y-20);	        
		posLineup[10] = new Vector3(x,y);
		posLineup[2] = new Vector3(x, y-122*scale);
		posLineup[1] = new Vector3(x+100, y-122*scale);
	}

	public void Init_Card(TeamInfo _awayteaminfo, TeamInfo _hometeminfo)
	{
		int slot=0;
		// Arrays are allocated only on the first call; a later call draws fresh cards into the
		// same slots. Card i takes Get_Batter(i). Pitchers take each team's PitcherStartingSlot.
		// Team 0 means away and 1 means home in Set_ViewCard.
		if(m_awaybatterobj == null)
		{
			m_awaybatterobj = new GameObject[9];
			m_homepbatterobj = new GameObject[9];
			
			m_awaypicherobj = new GameObject[1];
			m_homepicherobj =  new GameObject[1];
			
		}
		
		for(int i=0;i<9;i++)
		{
			slot = i;
			m_awaybatterobj[i] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(_awayteaminfo.Get_Batter(slot), m_trasform, null, 0, true, false, -1, false, true );			
			// The later methods fetch this component with GetComponent<TweenPosition> to configure
			// and replay the slide-in.
			m_awaybatterobj[i].AddComponent<TweenPosition>();
			Set_ViewCard(0, EnumList.PLAYER_TYPE.BATTER, i, false);
			
			m_homepbatterobj[i] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(_hometeminfo.Get_Batter(slot), m_trasform, null, 0, true, false, -1, false, true );
			m_homepbatterobj[i].AddComponent<TweenPosition>();		
			Set_ViewCard(1, EnumList.PLAYER_TYPE.BATTER, i, false);
		}
		
		// Each pitcher array holds one card, so this loop runs once with i at 0.
		for(int i=0;i<m_awaypicherobj.Length;i++)
		{
			slot = _awayteaminfo.PitcherStartingSlot;
			m_awaypicherobj[i] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(_awayteaminfo.Get_Pitcher(slot), m_trasform, null, 0, true, false, -1, false, true );			
			m_awaypicherobj[i].AddComponent<TweenPosition>();
			Set_ViewCard(0, EnumList.PLAYER_TYPE.PITCHER, i, false);
		}
		 

		for(int i=0;i<m_homepicherobj.Length;i++)
		{
			slot = _hometeminfo.PitcherStartingSlot;
			m_homepicherobj[i] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(_hometeminfo.Get_Pitcher(slot), m_trasform, null, 0, true, false, -1, false, true );			
			m_homepicherobj[i].AddComponent<TweenPosition>();
			Set_ViewCard(1, EnumList.PLAYER_TYPE.PITCHER, i, false);
		}		
	
	}	

	public void Change_CardData(TeamInfo _teaminfo, EnumList.TEAM_DATA1 _team, EnumList.PLAYER_TYPE _playertype, int _playerindex,  int _slotindex)
	{			
		// _playerindex picks the player from the team info, and _slotindex picks which card to
		// reuse. The existing card is passed to the draw call, and the returned object replaces
		// it. The card is then placed at its side's fixed x and shown. Any _team other than AWAY
		// or HOME does nothing.
		if(_team == EnumList.TEAM_DATA1.AWAY)
		{		
			if(_playertype == EnumList.PLAYER_TYPE.BATTER)
			{
				m_awaybatterobj[_slotindex] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(_teaminfo.Get_Batter(_playerindex), m_trasform, m_awaybatterobj[_slotindex], 0, true, false, -1, false, true );			
				Set_GameObject(m_awaybatterobj[_slotindex], _team, true);
			}
			else
			{
				// For pitchers, _slotindex must be 0 because each pitcher array has one entry.
				m_awaypicherobj[_slotindex] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(_teaminfo.Get_Pitcher(_playerindex), m_trasform, m_awaypicherobj[_slotindex], 0, true, false, -1, false, true );
				Set_GameObject(m_awaypicherobj[_slotindex], _team, true);
			}
		}
		else if(_team == EnumList.TEAM_DATA1.HOME)
		{
			if(_playertype == EnumList.PLAYER_TYPE.BATTER)
			{
				m_homepbatterobj[_slotindex] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(_teaminfo.Get_Batter(_playerindex), m_trasform, m_homepbatterobj[_slotindex], 0, true, false, -1, false, true );
				Set_GameObject(m_homepbatterobj[_slotindex], _team, true);
			}
			else
			{
				m_homepicherobj[_slotindex] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(_teaminfo.Get_Pitcher(_playerindex), m_trasform, m_homepicherobj[_slotindex], 0, true, false, -1, false, true );
				Set_GameObject(m_homepicherobj[_slotindex], _team, true);
			}
		}
	}
	

	//유닛 대전 화면이 켰을때 로스터 위치 세팅
	public void Init_CBPositionSet(Transform _root)
	{
		// Cards stay children of this transform, so moving it under _root carries all of them
		// along.
		m_trasform.parent = _root;
		for(int index=0;index<9;index++)
		{		
			// Tweens are disabled so they cannot move cards away from the spot Set_GameObject
			// gives them. Every card ends up hidden.
			m_awaybatterobj[index].GetComponent<TweenPosition>().enabled=false;			
			m_homepbatterobj[index].GetComponent<TweenPosition>().enabled=false;
			Set_GameObject(m_awaybatterobj[index], EnumList.TEAM_DATA1.AWAY, false);								
			Set_GameObject(m_homepbatterobj[index], EnumList.TEAM_DATA1.HOME, false);		
		}

		for(int index=0;index<1;index++)
		{		
			m_awaypicherobj[index].GetComponent<TweenPosition>().enabled=false;
			m_homepicherobj[index].GetComponent<TweenPosition>().enabled=false;
			Set_GameObject(m_awaypicherobj[index], EnumList.TEAM_DATA1.AWAY, false);
			Set_GameObject(m_homepicherobj[index], EnumList.TEAM_DATA1.HOME, false);						
		}
	}

	//경기 시작시 로스터 위치 초기화
	public void Init_MatchInfo_PositionSet()
	{
		BatterInfo batterinfo;
		
		bool[] isOut_awayslot = new bool[10];
		bool[] isOut_hometeam = new bool[10];
		for(int i=0;i<9;i++)
		{
			isOut_awayslot[i] = false;
			isOut_hometeam[i] = false;
		}
		
		//9개의 카드를 경기 데이터에 맞춰서 이동 시킨다.
		for(int i=0; i<9;i++)
		{										
			// For batting-order slot i, BatterStartingSlot[i] gives the batter. That batter's
			// currentPosition selects the posLineup target for card i.
			int getiIndex = GameManager.MatchManager.GetInstance().Match_Get_AWAYTeamType();
			OrderInfo orderinfo= MatchManager.GetInstance().Match_Get_Order(getiIndex);		
			
			batterinfo = MatchManager.GetInstance().Match_Get_Batter(getiIndex,orderinfo.BatterStartingSlot[i]);				
			// Each card drops from y 350, at its target's x, to the target. Away delays are 0.5 +
			// 0.04i seconds, so card i = 8 starts at 0.82 s.
			m_awaybatterobj[i].GetComponent<TweenPosition>().from = new Vector3(posLineup[batterinfo.currentPosition].x, 350f, 0f);
			m_awaybatterobj[i].GetComponent<TweenPosition>().to = posLineup[batterinfo.currentPosition];
			m_awaybatterobj[i].GetComponent<TweenPosition>().duration = 0.1f;
			m_awaybatterobj[i].GetComponent<TweenPosition>().delay = 0.5f+i*0.04f;   
			
			// Placing the card at the tween's start keeps it off its target until the delayed
			// tween begins.
			m_awaybatterobj[i].transform.localPosition = new Vector3(posLineup[batterinfo.currentPosition].x, 350f, 0f);
			m_awaybatterobj[i].SetActive(true);
			m_awaybatterobj[i].GetComponent<TweenPosition>().ResetToBeginning();	
			m_awaybatterobj[i].GetComponent<TweenPosition>().PlayForward();
			
			getiIndex =  GameManager.MatchManager.GetInstance().Match_Get_HOMETeamType();
			orderinfo= MatchManager.GetInstance().Match_Get_Order(getiIndex);			
			batterinfo = MatchManager.GetInstance().Match_Get_Batter(getiIndex,orderinfo.BatterStartingSlot[i]);	
			m_homepbatterobj[i].GetComponent<TweenPosition>().from =  new Vector3(posLineup[batterinfo.currentPosition].x, 350f, 0f);
			m_homepbatterobj[i].GetComponent<TweenPosition>().to = posLineup[batterinfo.currentPosition];
			m_homepbatterobj[i].GetComponent<TweenPosition>().duration = 0.1f;	
			// Home delays start at 0.1 s, so home card i = 8 starts at 0.42 s, before the first
			// away card.
			m_homepbatterobj[i].GetComponent<TweenPosition>().delay =  0.1f+i*0.04f;		   
			
			// Home cards are not activated here, so they keep whatever active state they had until
			// Change_MatchInfo_PositionSet shows them.
			m_homepbatterobj[i].GetComponent<TweenPosition>().ResetToBeginning();
			m_homepbatterobj[i].GetComponent<TweenPosition>().PlayForward();	
			m_homepbatterobj[i].transform.localPosition = new Vector3(posLineup[batterinfo.currentPosition].x, 350f, 0f);
		}
		
		// Both pitchers head to entry 10. The away pitcher waits 0.5 s and the home pitcher 0.2 s.
		m_awaypicherobj[0].GetComponent<TweenPosition>().from = new Vector3(posLineup[10].x, 350f, 0f);
		m_awaypicherobj[0].GetComponent<TweenPosition>().to = posLineup[10];
		m_awaypicherobj[0].GetComponent<TweenPosition>().duration = 0.1f;
		m_awaypicherobj[0].GetComponent<TweenPosition>().delay = 0.5f;   
			
		m_awaypicherobj[0].transform.localPosition = new Vector3(posLineup[10].x, 350f, 0f);
		m_awaypicherobj[0].SetActive(true);
		m_awaypicherobj[0].GetComponent<TweenPosition>().ResetToBeginning();	
		m_awaypicherobj[0].GetComponent<TweenPosition>().PlayForward();
				
		m_homepicherobj[0].GetComponent<TweenPosition>().from = new Vector3(posLineup[10].x, 350f, 0f);
		m_homepicherobj[0].GetComponent<TweenPosition>().to = posLineup[10];
		m_homepicherobj[0].GetComponent<TweenPosition>().duration = 0.1f;	
		m_homepicherobj[0].GetComponent<TweenPosition>().delay =  0.2f;		   
		
		m_homepicherobj[0].GetComponent<TweenPosition>().ResetToBeginning();
		m_homepicherobj[0].GetComponent<TweenPosition>().PlayForward();	
		m_homepicherobj[0].transform.localPosition = new Vector3(posLineup[10].x, 350f, 0f);

	}



	public void Change_MatchInfo_PositionSet()
	{
			// Replays the tweens whose from, to and delay Init_MatchInfo_PositionSet configured,
			// so that method must have run first. Away cards are hidden and home cards shown.
			for(int i=0; i<9;i++)
			{		
				m_awaybatterobj[i].SetActive(false);
				
				m_homepbatterobj[i].SetActive(true);
				m_homepbatterobj[i].GetComponent<TweenPosition>().ResetToBeginning();	
				m_homepbatterobj[i].GetComponent<TweenPosition>().PlayForward();		
			}
			
			m_awaypicherobj[0].SetActive(false);			
			m_homepicherobj[0].SetActive(true);
			m_homepicherobj[0].GetComponent<TweenPosition>().ResetToBeginning();
			m_homepicherobj[0].GetComponent<TweenPosition>().PlayForward();	


	}

		


	void Set_GameObject(GameObject _obj, EnumList.TEAM_DATA1 _team, bool _isActive)
	{
		// Away cards go to x -91.4 and any other team value to +91.4, with y and z at 0.
		Vector3 pos = Vector3.zero;		
		
		if(_team  == EnumList.TEAM_DATA1.AWAY)
			pos.x = -91.4f;		
		else
			pos.x = 91.4f;	
		
		_obj.transform.localPosition = pos;		
		_obj.SetActive(_isActive);
	}


	public void Set_ViewCard(int _team, EnumList.PLAYER_TYPE _type, int _index, bool _isview)
	{
		GameObject actionobj=null;
		// _team 0 selects the away arrays and any other value selects home. _index must be 0 for
		// pitchers.
		if(_team == 0)
		{
			if(_type == EnumList.PLAYER_TYPE.PITCHER)
				actionobj = m_awaypicherobj[_index];
			else
				actionobj = m_awaybatterobj[_index];
		}
		else
		{
			if(_type == EnumList.PLAYER_TYPE.PITCHER)
				actionobj = m_homepicherobj[_index];
			else
				actionobj = m_homepbatterobj[_index];			
		}
		
		if(_isview)
			actionobj.SetActive(_isview);		
		else
			actionobj.SetActive(_isview);		
	}

	public void Set_All_ViewCard()
	{
		
		// Hides all ten cards and re-parents them back under this object, undoing any parent that
		// Set_ViewCard_Pos assigned.
		bool _view = false;
		for(int i=0;i<9;i++)
		{
			m_awaybatterobj[i].SetActive(_view);
			m_homepbatterobj[i].SetActive(_view);
			m_awaybatterobj[i].gameObject.transform.parent = this.gameObject.transform;
			m_homepbatterobj[i].gameObject.transform.parent = this.gameObject.transform;
		}
		
		for(int i=0;i<1;i++)
		{			
			m_awaypicherobj[i].SetActive(_view);
			m_homepicherobj[i].SetActive(_view);
			
			m_awaypicherobj[i].gameObject.transform.parent = this.gameObject.transform;
			m_homepicherobj[i].gameObject.transform.parent = this.gameObject.transform;
		}		
	}
	


	//해당하는 선수의 카드를 보여준다.
	public void Set_ViewCard_Pos(EnumList.TEAM_DATA _team, EnumList.PLAYER_TYPE _type, int _index, bool _isview, Vector3 pos, Transform tran)
	{
		GameObject actionobj=null;
		// The side is chosen by comparing _team with the match's away index. For example,
		// m_Awayindex 1 with _team 1 picks the away cards, and any other value picks home.
		if(GameManager.MatchManager.GetInstance().matchInfo.m_Awayindex == (int)_team)
		{
			if(_type == EnumList.PLAYER_TYPE.PITCHER)
				actionobj = m_awaypicherobj[_index];
			else
				actionobj = m_awaybatterobj[_index];
		}
		else
		{
			if(_type == EnumList.PLAYER_TYPE.PITCHER)
				actionobj = m_homepicherobj[_index];
			else
				actionobj = m_homepbatterobj[_index];			
		}
		
		// Hiding leaves the card under its current parent and at its current position;
		// Set_All_ViewCard brings it back under this object.
		if(_isview)
		{
			actionobj.SetActive(_isview);			
			// Re-parented first, so pos is in the new parent's space.
			actionobj.transform.parent = tran;
			actionobj.transform.localPosition = pos;
		}
		else
			actionobj.SetActive(_isview);	
	}
	 
}
