/*
 * Shows a player substitution. setPlayerInfo reads m_changeType from MatchManager and draws the
 * incoming and outgoing cards: pitcher cards for type 1, batter cards for types 2 and 3. Hiding
 * destroys both cards, so each new showing needs its own setPlayerInfo call.
 */
using UnityEngine;

public class ui_playchangeInfo : MonoBehaviour {
	public Transform cardLayer1;
	public Transform cardLayer2;

	public UILabel NowPlayer;
	public UILabel BeforePlayer;

	public GameObject NowPlayer_card;
	public GameObject BeforePlayer_card;
	
	private int m_type;

	// Use this for initialization
	void Start () 
	{
		setVisible (false);
	}

	public void setPlayerInfo()
	{
		m_type = GameManager.MatchManager.GetInstance().m_changeType;
		if(m_type == 1)
		{
			NowPlayer_card = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(GameManager.MatchManager.GetInstance().m_ChangeNowPit, gameObject.transform, null);
			BeforePlayer_card = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(GameManager.MatchManager.GetInstance().m_ChangeBeforePit, gameObject.transform, null);

		}
		else if(m_type == 2 || m_type == 3)
		{
			NowPlayer_card = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(GameManager.MatchManager.GetInstance().m_ChangeNowBat, gameObject.transform, null);
			BeforePlayer_card = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(GameManager.MatchManager.GetInstance().m_ChangeBeforeBat, gameObject.transform, null);
		}

		// Each card is reparented to its own layer and centered in it, the new player in
		// cardLayer1 and the replaced one in cardLayer2.
		NowPlayer_card.transform.parent = cardLayer1;
		BeforePlayer_card.transform.parent = cardLayer2;
		NowPlayer_card.transform.localPosition = new Vector3(0f,0f,0f);
		BeforePlayer_card.transform.localPosition = new Vector3(0f,0f,0f);
	}

	public void setVisible(bool _visible)
	{
		if (_visible == true) 
		{
			// When showing, the object is activated before the anchor moves on screen. When
			// hiding, the anchor moves and the cards are destroyed before deactivation.
			gameObject.SetActive(_visible);
			gameObject.GetComponent<UIAnchor> ().relativeOffset.y = 0;
		}
		else
		{
			gameObject.GetComponent<UIAnchor>().relativeOffset.y = -1f;
			Destroy(NowPlayer_card);
			Destroy(BeforePlayer_card);
			gameObject.SetActive(_visible);
		}
	}

}
