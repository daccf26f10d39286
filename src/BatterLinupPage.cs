/*
 * Fills the lineup page with the player's team batters as cards, one per slot.
 */
using UnityEngine;

public class BatterLinupPage : MonoBehaviour {

	public GameObject[] m_gBatterMember;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init()
	{
		int i = Data_Base.UserInfo.GetInstance().m_stUserInfo.nTeamIdx;

		GameObject goCard = null;

		// Fixed at 15: m_gBatterMember and the team's m_tblBI must each hold at least 15 entries,
		// and each card plays EFF21 on the next effect channel in rotation.
		for(int k = 0; k < 15; k++)
		{
			goCard = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(
				Data_Base.PlayerData.GetInstance().m_LeagueTeam[i].m_tblBI[k], m_gBatterMember[k].transform, 
				null, 0, true, false, -1, false, true);
			
			goCard.transform.localPosition = new Vector3(0, 0, 0);
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF21);
		}

		Util.TutorialMgr.GetInstance().ShowTutorialPop(EnumList.eTUTORIAL.CREATE_10);

	}
}
