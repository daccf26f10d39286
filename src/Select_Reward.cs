/*
 * Plays a card deal animation over five fixed slots. Start caches the position and scale tweens of
 * five back cards and five reward cards, so m_BackCard and m_RewardCard need at least five entries
 * each. Finished_00 turns on m_CardAnim and slides each back card in from x = -500 to its slot in
 * m_Pos, one after another. It also schedules Finished_01, which shows the back-card background
 * one second later.
 */
using UnityEngine;

public class Select_Reward : MonoBehaviour {
    
	public GameObject m_CardAnim;
	public GameObject m_BackCardBG;
	public GameObject[] m_BackCard;
	public GameObject[] m_RewardCard;
	
	private TweenPosition[] m_BackCardPosition = new TweenPosition[5];
	private TweenScale[] m_BackCardScale = new TweenScale[5];
	private TweenPosition[] m_RewardCardPosition = new TweenPosition[5];
	private TweenScale[] m_RewardCardScale = new TweenScale[5];
	/// <summary>
	/// Slot x positions for the five cards, 110 units apart, from -165 to 275.
	/// </summary>
	private Vector3[] m_Pos = new Vector3[]
	{
		new Vector3(-165.0f, 0.0f, 0.0f),
		new Vector3(-55.0f, 0.0f, 0.0f),
		new Vector3(55.0f, 0.0f, 0.0f),
		new Vector3(165.0f, 0.0f, 0.0f),
		new Vector3(275.0f, 0.0f, 0.0f)
	};
	
    void Start() {
	
		for(int i=0; i<m_BackCardPosition.Length; i++)
		{
			m_BackCardPosition	[i] = m_BackCard[i].GetComponent<TweenPosition>();
			m_RewardCardPosition[i] = m_RewardCard[i].GetComponent<TweenPosition>();
			
			m_BackCardScale		[i] = m_BackCard[i].GetComponent<TweenScale>();
			m_RewardCardScale	[i] = m_RewardCard[i].GetComponent<TweenScale>();
		}
    }

    void Update()
	{
		
	}
	
	public void Finished_00()
	{
		m_CardAnim.SetActive(true);
		Invoke("Finished_01", 1.0f);
		for(int i=0; i<m_BackCardPosition.Length; i++)
		{
			// Each card starts 0.1 s after the one before and moves for 0.2 s. Card 4 starts at
			// 0.4 s and lands at 0.6 s, before Finished_01 fires at 1.0 s.
			float tempFloat = i*0.1f;
			
			m_BackCardPosition[i].duration		 = 0.2f;
			m_BackCardPosition[i].delay			 = tempFloat;
			m_BackCardPosition[i].from.Set(-500.0f, 0.0f, 0.0f);
			m_BackCardPosition[i].to.Set(m_Pos[i].x, m_Pos[i].y, m_Pos[i].z);
			m_BackCardPosition[i].ResetToBeginning ();
			m_BackCardPosition[i].PlayForward();
		}
	}
	
	public void Finished_01()
	{
		m_BackCardBG.SetActive(true);
	}
}
