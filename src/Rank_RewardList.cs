/*
 * Fills one rank reward row: a rank label built from Min and Max, a background chosen by first,
 * and a reward icon and text chosen by rewardType. Each branch writes straight into the NGUI
 * widgets assigned in the Inspector.
 */
using UnityEngine;
using Data_Base;

public class Rank_RewardList : MonoBehaviour {

	// 보상 출력
	public UILabel m_Rank;
	public UILabel m_Reward;
	public UISprite m_Rewrad_Icon;

	public UISprite m_BackGround;
	public GameObject m_BackGroundMask;

	/// <summary>
	/// For the OnlyMy rank type, Min and Max are shown as they are; for other rank types they are
	/// integer-divided by 10000 (Min 25000 shows as 2).
	/// </summary>
	public void DrawRewardList(int Min, int Max, int rewardType, int rewardIndex, int rewardCount, int rankType, bool first)
	{
		// 나만의 랭크 일때
		if( rankType == (int)Global._E_Rank_Type.OnlyMy )
		{
			// 제국 한명 일때 ..
			if( Min == Max )
			{
				m_Rank.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text18", Min); // "XX위"
				// The yellow color is applied only when the range is the single rank 1.
				if( Min == 1 )
					m_Rank.color = new Color(255,255,0);
			}
			else
				m_Rank.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text96", Min, Max); // "XX ~ XX위"
		}
		else
		{
			// 제국 한명 일때 ..
			if( Min == Max )
				m_Rank.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text97", Min/10000); // "XX,XXX위"
			else
				m_Rank.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text98", Min/10000, Max/10000); // "XX,XXX~XX,XXX위"
		}

		// 순위 표시 배경 색
		if( first ) {
			m_BackGround.spriteName = string.Format("common_list_bg_S_me");
			m_BackGroundMask.SetActive(true);
		}
		else {
			m_BackGround.spriteName = string.Format("common_list_bg_S");
			m_BackGroundMask.SetActive(false);
		}

		switch( rewardType )
		{
		case (int)Global._E_ENMCLASS.Food:
		case (int)Global._E_ENMCLASS.Food_Terms:
			m_Rewrad_Icon.gameObject.SetActive(true);
			m_Rewrad_Icon.spriteName = string.Format("common_gold_3");
			// For these currency-like types, rewardIndex is printed as the amount, and x 69 leaves
			// room for the icon.
			m_Reward.text = string.Format("{0}",rewardIndex);

			m_Reward.transform.localPosition = new Vector3(69, 0, 0);

			break;

		case (int)Global._E_ENMCLASS.Frigate:
			m_Rewrad_Icon.gameObject.SetActive(true);
			m_Rewrad_Icon.spriteName = string.Format("common_gold_2");
			m_Reward.text = string.Format("{0}",rewardIndex);

			m_Reward.transform.localPosition = new Vector3(69, 0, 0);

			break;
		case (int)Global._E_ENMCLASS.UseItem:
			m_Rewrad_Icon.gameObject.SetActive(true);
			m_Rewrad_Icon.spriteName = string.Format("common_gold_1");
			m_Reward.text = string.Format("{0}",rewardIndex);

			m_Reward.transform.localPosition = new Vector3(69, 0, 0);

			break;
		case (int)Global._E_ENMCLASS.Jewel:
			m_Rewrad_Icon.gameObject.SetActive(true);
			m_Rewrad_Icon.spriteName = string.Format("common_gold_4");
			m_Reward.text = string.Format("{0}",rewardIndex);

			m_Reward.transform.localPosition = new Vector3(69, 0, 0);

			break;

		case (int)Global._E_ENMCLASS.CropsItem:
			m_Rewrad_Icon.gameObject.SetActive(false);
			// rewardIndex is used here as a key into m_stUseItemInfo, so it must exist there.
			m_Reward.text = string.Format("{0}",Database.GetInstance().m_stUseItemInfo[rewardIndex].strName);

			// With the icon hidden, the text moves right to x 101.
			m_Reward.transform.localPosition = new Vector3(101, 0, 0);

			break;

		// These cases change no widget, so the row keeps whatever icon and text it showed before.
		case (int)Global._E_ENMCLASS.thread:
			break;

		case (int)Global._E_ENMCLASS.Crafting:
		case (int)Global._E_ENMCLASS.Plunder:
		case (int)Global._E_ENMCLASS.Trading:
			break;
		}
	}
}
