/*
 * Fills a three-slot list of batter cards and shows each batter's power and contact values next to
 * the change that the current game's weather makes to them. SetBatterInfo is the only entry point.
 * The cards it draws are kept in m_BatterList, so later calls redraw into the same objects instead
 * of creating new ones.
 */
using UnityEngine;
using Data_Base;

public class ChangeBatterListBox : MonoBehaviour 
{
	private const int MAX_BATTERLIST_COUNT = 3;

	public GameObject[] m_BatterBg = new GameObject[MAX_BATTERLIST_COUNT];
	public UILabel[]    m_PowNum = new UILabel[MAX_BATTERLIST_COUNT];
	public UILabel[]    m_PowAdd = new UILabel[MAX_BATTERLIST_COUNT];
	public UILabel[]    m_ConNum = new UILabel[MAX_BATTERLIST_COUNT];
	public UILabel[]    m_ConAdd = new UILabel[MAX_BATTERLIST_COUNT];

	GameObject[]		m_BatterList = new GameObject[MAX_BATTERLIST_COUNT];

	// Use this for initialization
	void Start () 
	{	
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Batters must hold at least three entries. nSelectBat picks the highlighted card, and a value
	/// outside 0 to 2 highlights none.
	/// </summary>
	public void   SetBatterInfo( BatterInfo[] Batters, int nSelectBat )
	{
		int nColor = 0;
		for ( int i = 0; i < MAX_BATTERLIST_COUNT; ++i )
		{
			if ( nSelectBat == i )
				nColor = 2;
			else
				nColor = 0;

			// On the first call the slot is empty, so null is passed and a new card is drawn under
			// this slot's background. After that, the stored card is passed back and redrawn.
			if ( m_BatterList[i] == null )
			{
				m_BatterList[i] = DrawPlayerCard.GetInstance().DrawBatterCard( Batters[i], m_BatterBg[i].transform, null, nColor, true, false, -1, false, true );
			}
			else
			{
				m_BatterList[i] = DrawPlayerCard.GetInstance().DrawBatterCard( Batters[i], m_BatterBg[i].transform, m_BatterList[i], nColor, true, false, -1, false, true );
			}

			m_PowNum[i].text = ((int)Batters[i].get_HomerunValue (EnumList.POTENTIAL_TYPE.POWER)).ToString();
			m_ConNum[i].text = ((int)Batters[i].get_HomerunValue (EnumList.POTENTIAL_TYPE.CONTACT)).ToString();

			// The game's weather and the batter's own weather give a multiplier, and each shown
			// difference is truncated toward zero. For example, power 80 with 1.25 shows "(+20)",
			// and with 0.75 it shows "(-20)".
			float fBonus = Data_Base.Database.GetInstance().DB_Get_Weather( Network_Web.Net_Data.GetInstance().m_stHomerunGameInfo.weather, Batters[i].weather );
			if ( fBonus > 1 )
			{
				m_PowAdd[i].color = Color.green;
				m_PowAdd[i].text = string.Format( "(+{0})", (int)( Batters[i].get_HomerunValue (EnumList.POTENTIAL_TYPE.POWER) * fBonus - Batters[i].get_HomerunValue (EnumList.POTENTIAL_TYPE.POWER) ) );
				m_ConAdd[i].color = Color.green;
				m_ConAdd[i].text = string.Format( "(+{0})", (int)( Batters[i].get_HomerunValue (EnumList.POTENTIAL_TYPE.CONTACT) * fBonus - Batters[i].get_HomerunValue (EnumList.POTENTIAL_TYPE.CONTACT) ) );
			}
			else if ( fBonus < 1 )
			{
				m_PowAdd[i].color = Color.red;
				m_PowAdd[i].text = string.Format( "(-{0})", (int)( Batters[i].get_HomerunValue (EnumList.POTENTIAL_TYPE.POWER) - Batters[i].get_HomerunValue (EnumList.POTENTIAL_TYPE.POWER) * fBonus ) );
				m_ConAdd[i].color = Color.red;
				m_ConAdd[i].text = string.Format( "(-{0})", (int)( Batters[i].get_HomerunValue (EnumList.POTENTIAL_TYPE.CONTACT) - Batters[i].get_HomerunValue (EnumList.POTENTIAL_TYPE.CONTACT) * fBonus ) );
			}
			else
			{
				m_PowAdd[i].color = Color.white;
				m_PowAdd[i].text = "0";
				m_ConAdd[i].color = Color.white;
				m_ConAdd[i].text = "0";
			}
		}
	}
}
