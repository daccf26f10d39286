/*
 * Shows the reward popup for a one-day challenge: InitOnedayChallengeRewards reads the difficulty
 * from the clicked object's parent name, sets the title texts for that difficulty and has each
 * reward slot fill itself from its position and the difficulty.
 */
using UnityEngine;

public class OnedayChallengeReward : MonoBehaviour {

	[SerializeField]
	UILabel m_Title;
	[SerializeField]
	UILabel m_SubText;
	[SerializeField]
	UILabel m_OK;


	[SerializeField]
	OnedayChallengeRewardSlot[] m_Slots;

	void DrawTitle(byte difficulty)
	{
		// Texts are set only when the challenge world index is 5; otherwise the labels keep what
		// they had.
		if (Challenge_Mode.GetInstance().worldindex != 5)
			return;

		int Index = Data_Base.PlayerData.GetInstance().Get_PlayerDataArrayIndex(Network_Web.Net_Data.GetInstance().m_nChallengeCur);
		string playername = string.Empty;
		string missiontext = string.Empty;

		// Each difficulty picks its own player-name and mission keys; a value above 2 leaves both
		// empty.
		if (difficulty == 0)
		{
			playername = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo14");
			missiontext = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text23");
		}
		else if (difficulty == 1)
		{
			playername = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo15");
			missiontext = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text22");
		}
		else if (difficulty == 2)
		{
			playername = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_StageInfo16");
			missiontext = BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text21");
		}

		m_Title.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("oneday_text20"), playername);
		m_SubText.text = missiontext;
		m_OK.text = BpTextResourceManager.GetInstance().GetStringWithKey("ui_single_rewardOK_label7");
		
	}

	public void ClickButton()
	{
		this.gameObject.SetActive(false);
	}

	public void InitOnedayChallengeRewards(GameObject obj)
	{
		byte difficulty = 0;

		// A parent name containing "02" gives difficulty 2, "01" gives 1, anything else 0; "02" is
		// tested first, so a name with both gives 2.
		if (obj.transform.parent.name.Contains("02"))
		{
			difficulty = 2;
		}
		else if (obj.transform.parent.name.Contains("01"))
		{
			difficulty = 1;
		}

		DrawTitle(difficulty);

		// Each slot receives its own position in the array along with the shared difficulty.
		for (byte i = 0; i < m_Slots.Length; i++)
		{
			m_Slots[i].InitDayReward(i, difficulty);
		}
	}
}
