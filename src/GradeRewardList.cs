/*
 * Fills one row of a grade reward list. Each setter creates a RewardCard under m_Parent, copies
 * the card's name into m_Reward, writes the grade caption for the given level, and shows m_Mask
 * when bMask is true. Set_Item and Set_HonorItem differ only in the text key used for the caption.
 */
using UnityEngine;

public class GradeRewardList : MonoBehaviour
{
	public UILabel m_GradeName;
	public UILabel m_Text;
	public UILabel m_Reward;
	public GameObject m_Parent;
	public GameObject m_Mask;

	public void Set_Item(bool bMask, int type, int index, int count, int level)
	{
		GameObject go = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
		GameObject card = null;
		card = Instantiate (go, m_Parent.transform.localPosition, m_Parent.transform.rotation);
		card.transform.parent = m_Parent.transform;
		// The card's name label is read below, so DrawRewardCard has to run before m_Reward is
		// set.
		card.GetComponent<RewardCard>().DrawRewardCard(type, index, count, 0, m_Parent,null, false);
		// For card and equipment items the name label on the card is hidden, though its text is
		// still copied into the row.
		if(Util.Utility.GetInstance().DB_Use_CardItemCheck(index) || Util.Utility.GetInstance().DB_Use_EquipItemCheck(index)) {
			card.GetComponent<RewardCard>().m_CardName.gameObject.SetActive(false);
		}
		
		m_GradeName.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("EQUIP_BUY_LIMIT_0", level);
		m_Reward.text = card.GetComponent<RewardCard>().m_CardName.text;
		m_Mask.SetActive(bMask);
	}
	
	public void Set_HonorItem(bool bMask, int type, int index, int count, int level)
	{
		GameObject go = AssetBundleManager.GetInstance().LoadAsset_GameObject(string.Format("c_popup/RewardCard"));
		GameObject card = null;
		card = Instantiate (go, m_Parent.transform.localPosition, m_Parent.transform.rotation);
		card.transform.parent = m_Parent.transform;
		card.GetComponent<RewardCard>().DrawRewardCard(type, index, count, 0, m_Parent,null, false);
		if(Util.Utility.GetInstance().DB_Use_CardItemCheck(index) || Util.Utility.GetInstance().DB_Use_EquipItemCheck(index)) {
			card.GetComponent<RewardCard>().m_CardName.gameObject.SetActive(false);
		}
		
		m_GradeName.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("usergrade_text1", level); //XX 급(명예포인트 XXX 이상 보유)
		m_Reward.text = card.GetComponent<RewardCard>().m_CardName.text;
		m_Mask.SetActive(bMask);
	}
}
