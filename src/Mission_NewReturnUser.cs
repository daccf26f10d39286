/*
 * Fills and runs the popup for new or returning user missions. Awake builds the title from
 * AchieveManager's userType, sets the guide and reward label texts, and builds two reward cards
 * from mission entries 4 and 9. Awake runs once per object, so reopening the popup does not redo
 * this work. InitInfos is called separately and loads each slot with the mission entry at its own
 * index, and CloseBtn hides the popup and plays a sound.
 */
using UnityEngine;

public class Mission_NewReturnUser : MonoBehaviour {

	private static Mission_NewReturnUser m_Instance = null;
	public static Mission_NewReturnUser instance{
		get{
			// Searches the scene on every access, overwriting the cached field, and falls back to
			// the object named Mission_NewReturnUser.
			m_Instance = (Mission_NewReturnUser)FindObjectOfType(typeof(Mission_NewReturnUser));
			if(m_Instance == null)
			{
				m_Instance = GameObject.Find("Mission_NewReturnUser").GetComponent<Mission_NewReturnUser>();
			}
			
			return m_Instance;
		}
	}

	/**
	 * 컨트롤 요소
	 */
	//#region
	[SerializeField]
	private UILabel m_Title;

	[SerializeField]
	private UILabel m_Guide;

	[SerializeField]
	private UILabel m_FirstReward;

	[SerializeField]
	private UILabel m_SecondReward;

	[SerializeField]
	private Mission_NewReturnUserSlot[] m_Slots;
	//#endregion

	void Awake()
	{
		string  str = BpTextResourceManager.GetInstance().GetStringWithKey("newold_mission3");

		// A userType of 1 puts newold_mission2 into the title format; any other value puts
		// newold_mission1.
		if( AchieveManager.instance.userType.Equals( 1 ) )
			m_Title.text = string.Format(str, BpTextResourceManager.GetInstance().GetStringWithKey("newold_mission2"));
		else 
			m_Title.text = string.Format(str, BpTextResourceManager.GetInstance().GetStringWithKey("newold_mission1"));

		m_Guide.text = BpTextResourceManager.GetInstance().GetStringWithKey("newold_mission4");
		m_FirstReward.text = BpTextResourceManager.GetInstance().GetStringWithKey("newold_mission5");
		// Both reward labels show the same text; only the cards below them differ.
		m_SecondReward.text = m_FirstReward.text;
		DrawRewards();
	}

	// 보상개체 그리기
	/// <summary>
	/// Adds a card under each reward label, so it runs once, when the popup is made (Awake): the
	/// rewards are the mission list's, which a claim or a reopening (InitInfos) does not change.
	/// </summary>
	void DrawRewards()
	{
		GameObject tRewardCard = AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");

		GameObject tobject = Instantiate(tRewardCard,m_FirstReward.transform.localPosition,m_FirstReward.transform.rotation);
		tobject.transform.parent = m_FirstReward.transform;
		// Setting transform.parent keeps the world transform, so the local values are reset here.
		// The card then sits 70 units below the label's origin, at the label's own scale.
		tobject.transform.localPosition = new Vector3( 0, -70, 0 );
		tobject.transform.localScale = Vector3.one;

		Mission_NewReturnUserMgr.stNewReturnMission info = Mission_NewReturnUserMgr.instance.GetMissionInfo(4);
		tobject.GetComponent<RewardCard>().DrawRewardCard( (int)info.rewardType, info.rewardValue, info.rewardCount, 0, null, null, false, false );

		// 아이템은 보유량을 체크한다.
		if( info.rewardType == EnumList.eREWARD_TYPE.eREWARD_TYPE_USEITEM )
		{
			// For a use-item reward, the card's name label is hidden when either the card-item
			// check or the equip-item check returns true for the reward value.
			if( Util.Utility.GetInstance().DB_Use_CardItemCheck( info.rewardValue , false ) ||
			   Util.Utility.GetInstance().DB_Use_EquipItemCheck( info.rewardValue , false ) )
				tobject.GetComponent<RewardCard>().m_CardName.gameObject.SetActive( false );
		}

		GameObject tobject2 = Instantiate(tRewardCard,m_SecondReward.transform.localPosition,m_SecondReward.transform.rotation);
		tobject2.transform.parent = m_SecondReward.transform;
		tobject2.transform.localPosition = new Vector3( 0, -70, 0 );
		tobject2.transform.localScale = Vector3.one;
		
		Mission_NewReturnUserMgr.stNewReturnMission info2 = Mission_NewReturnUserMgr.instance.GetMissionInfo(9);
		tobject2.GetComponent<RewardCard>().DrawRewardCard( (int)info2.rewardType, info2.rewardValue, info2.rewardCount, 0, null, null, false, false );
		
		// 아이템은 보유량을 체크한다.
		if( info2.rewardType == EnumList.eREWARD_TYPE.eREWARD_TYPE_USEITEM )
		{
			if( Util.Utility.GetInstance().DB_Use_CardItemCheck( info2.rewardValue , false ) ||
			   Util.Utility.GetInstance().DB_Use_EquipItemCheck( info2.rewardValue , false ) )
				tobject2.GetComponent<RewardCard>().m_CardName.gameObject.SetActive( false );
		}
	}

	public void InitInfos()
	{
		// init slot control
		for( int i = 0 ; i < m_Slots.Length ; i++ )
		{
			// Slot i gets mission entry i, so the length of the slot array sets how many entries
			// are read, starting from 0.
			m_Slots[ i ].InitControls( Mission_NewReturnUserMgr.instance.GetMissionInfo( i ) );
		}
	}

	/**
	 * BUTTON EVENT HANDLERS
	 */
	//#region
	public void CloseBtn()
	{
		gameObject.SetActive( false );
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
	}
	//#endregion
}
