/*
 * Builds a horizontally scrolling row of reward cards from the golden glove list held by
 * Network_Web.Net_Data and sets the scroll bar for it. SetGoldenReward loads the card prefab once,
 * creates one card per entry under Grid, then sizes the clip region and sets the scroll position.
 * SetScroll repeats only that scroll step, using the MAX count left by the last SetGoldenReward.
 */
using UnityEngine;

public class GoldenReward : MonoBehaviour
{
	public UIScrollBar Bar;
	public UIScrollView Scroll;
	public GameObject Grid;
	public GameObject Arrow;
	
	private GameObject m_ItemCard;
	
	private int MAX;
	
	/// <summary>
	/// Cached on the first GetInstance call by looking up the scene object named "GoldenReward".
	/// </summary>
	private static GoldenReward pInstance = null;
	public static GoldenReward GetInstance()
	{
		if(pInstance == null)
			pInstance = GameObject.Find("GoldenReward").GetComponent<GoldenReward>();
		
		return pInstance;
	} 
	
	public void SetGoldenReward()
	{
		if(Network_Web.Net_Data.GetInstance().m_stGoldenGlove != null)
		{
			MAX = Network_Web.Net_Data.GetInstance().m_stGoldenGlove.Count;

			if(MAX > 0)
			{
				if(m_ItemCard == null)
					m_ItemCard = AssetBundleManager.GetInstance().LoadAsset_GameObject("c_popup/RewardCard");
				
				GameObject card;
				for(int i = 0; i < MAX; i++)
				{
					card = Instantiate(m_ItemCard, transform.position, transform.rotation);
					card.transform.parent = Grid.transform;
					card.transform.localScale = Vector3.one;
					// Cards sit 89 units apart, so entry 3 lands at x = 267.
					card.transform.localPosition = new Vector3(89 * i, 0, 0);

					int type = 0, index = 0, cnt = 0;
					
					type = Network_Web.Net_Data.GetInstance().m_stGoldenGlove[i].nType;
					index = Network_Web.Net_Data.GetInstance().m_stGoldenGlove[i].nIndex;
					cnt = Network_Web.Net_Data.GetInstance().m_stGoldenGlove[i].nCnt;
					card.GetComponent<RewardCard>().DrawRewardCard(type, index, cnt, Network_Web.Net_Data.GetInstance().m_stGoldenGlove[i].serial_idx);
				}
				
				Bar.value = 1;
				
				// Width is 89 per card up to six cards and 542 beyond that: 3 cards give 267 and 8
				// cards give 542.
				Scroll.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, MAX > 6 ? 542 : 89 * MAX, 160);
				
				// With fewer than five cards the bar sits in the middle; with five or more the
				// arrow shows and the bar starts at 0.
				if(MAX < 5)
				{
					Bar.value = 0.5f;
				}
				else
				{
					Arrow.SetActive(true);
					Bar.value = 0;
				}
			}
		}
	}
	
	public void SetScroll()
	{
		Bar.value = 1;
		
		if(MAX < 5)
		{
			Bar.value = 0.5f;
		}	
		else
		{
			Arrow.SetActive(true);
			Bar.value = 0;
		}
	}
	
	void SetInboke01()
	{
		Bar.value = 0.5f;
		Invoke("SetInboke03", 0.02f);
	}
	
	void SetInboke02()
	{
		Bar.value = 0;
	}
	
	void SetInboke03()
	{
		Scroll.enabled = false;
	}
	
	public void Set_ScrollBar(float value)
	{
		Bar.value = value;
	}
}
