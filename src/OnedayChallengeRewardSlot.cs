/*
 * Fills one entry of a weekly challenge reward list for a given day index and difficulty.
 * InitDayReward is the only public entry. It highlights the entry when the index equals today's
 * day of week, then sets the day text and the game mode tag sprite and label. Last it draws the
 * reward card. The day text, the game mode and the reward list all come from the Challenge_Mode
 * singleton.
 */
using Network_Web;
using Util;
using UnityEngine;
using System;

public class OnedayChallengeRewardSlot : MonoBehaviour
{

	[SerializeField]
	private GameObject	m_SelectObj;

	[SerializeField]
	private UILabel		m_Day;

	[SerializeField]
	private UISprite	m_GameModeSprite;

	[SerializeField]
	private UILabel		m_GameModeLabel;

	/// <summary>
	/// DayOfWeek runs from Sunday as 0 to Saturday as 6, so index must use the same scale to match.
	/// DateTime.Now is the device's local time, so the highlighted day follows the local clock.
	/// </summary>
	private bool CheckDayMatch(byte index)
	{
		if ((int)DateTime.Now.DayOfWeek == index) {
			return true;
		}
		return false;
	}

	private void SetDay(byte index)
	{
		m_Day.text = Challenge_Mode.GetInstance().GetDayText((DayOfWeek)index);
	}

	/// <summary>
	/// Only modes 3, 5 and 6 set a sprite. Any other value leaves whatever sprite the slot already
	/// had.
	/// </summary>
	private void SetGameModeSprite(byte gameMode)
	{
		switch (gameMode) {
		case 3:
			m_GameModeSprite.spriteName = "common3_bosang_tag_single";
			break;
		case 5:
			m_GameModeSprite.spriteName = "common3_bosang_tag_battle";
			break;
		case 6:
			m_GameModeSprite.spriteName = "common3_bosang_tag_homerun";
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Uses the same mode values as the sprite switch. An unknown mode leaves the label text
	/// unchanged.
	/// </summary>
	private void SetGameModeLabel(byte gameMode)
	{
		switch (gameMode) {
		case 3:
			m_GameModeLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo2", new object[0]);
			break;
		case 5:
			m_GameModeLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo3", new object[0]);
			break;
		case 6:
			m_GameModeLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Challenge_WorldInfo4", new object[0]);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Nothing in this class turns the highlight off again.
	/// </summary>
	private void EnableSelectObject()
	{
		m_SelectObj.SetActive(true);
	}

	private void DrawDayReward(byte index, byte difficulty)
	{
		// Rewards are stored three per day, one per difficulty. For example, index 2 with
		// difficulty 1 reads dayRewards[7]. When the computed index is past the end of the list,
		// the method returns and no card is drawn.
		byte rewardIndex = (byte)((index * 3) + difficulty);
		if (rewardIndex >= Challenge_Mode.GetInstance().dayRewards.Count) {
			return;
		}

		// Unity names instantiated objects with a (Clone) suffix, so a later call on the same slot
		// finds and redraws the card made by the first call instead of stacking a new one.
		GameObject rewardCard = ObjectTools.findChild(gameObject, "RewardCard(Clone)", true);
		if (rewardCard == null) {
			GameObject card = AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
			rewardCard = Instantiate(card, transform.localPosition, transform.rotation);
			rewardCard.transform.parent = transform;
			rewardCard.transform.localPosition = new Vector3(0f, -101.6f, 0f);
			rewardCard.transform.localScale = Vector3.one;
			
			BoxCollider collider = rewardCard.GetComponent<BoxCollider>();
			// The card's collider is switched off, so this copy of the card receives no collider
			// hits.
			collider.enabled = false;
		}
		
		ChallengeDayReward reward = Challenge_Mode.GetInstance().dayRewards[rewardIndex];
		rewardCard.GetComponent<RewardCard>().DrawRewardCard(reward.type, reward.value, reward.count, 0, null, null, false, false);
		// For type 2 the card name is hidden when either check returns true. reward.value feeds
		// the card check and reward.count feeds the equipment check.
		if (reward.type == 2)
		{
			if (Utility.GetInstance().DB_Use_CardItemCheck(reward.value, false) || Utility.GetInstance().DB_Use_EquipItemCheck(reward.count, false))
			{
				rewardCard.GetComponent<RewardCard>().m_CardName.gameObject.SetActive(false);
			}
		}
		rewardCard.GetComponent<RewardCard>().Get_EquipItem();
	}

	public void InitDayReward(byte index, byte difficulty)
	{
		bool matched = CheckDayMatch(index);
		if (matched) {
			EnableSelectObject();
		}
		SetDay(index);
		byte gameMode = Challenge_Mode.GetInstance().GetDayGameMode(index, difficulty);
		SetGameModeSprite(gameMode);
		SetGameModeLabel(gameMode);
		DrawDayReward(index, difficulty);
	}


}
