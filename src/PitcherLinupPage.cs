/*
 * Draws the ten pitcher cards of the user's league team, taken from PlayerData.m_LeagueTeam at
 * nTeamIdx. Each card goes into its own slot at the local origin, with a sound effect per card.
 */
using UnityEngine;

using Data_Base;


public class PitcherLinupPage : MonoBehaviour {
	
	public GameObject[] m_gPitcherMember;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Init()
	{
		int idx = UserInfo.GetInstance().m_stUserInfo.nTeamIdx;
		GameObject gPlayer = null;
		for (int i=0;i<10;i++)
		{
			gPlayer = DrawPlayerCard.GetInstance().DrawPitcherCard(PlayerData.GetInstance().m_LeagueTeam[idx].m_tblPI[i],m_gPitcherMember[i].transform,null,0,true,false,-1,false);
			gPlayer.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF21);
			
			
		
		}
	}
	

}
