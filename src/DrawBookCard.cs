/*
 * Fills one card widget from either a batter or a pitcher record: grade sprite, position
 * abbreviation, optional max-grade badge, rating, weather sprite, name, a not-owned overlay and a
 * batter/pitcher marker. The two SetCardData overloads run the same steps and differ only in their
 * position table and in which m_pBatPit entry is shown. setMaxLv sets a flag that SetCardData
 * reads, so it only has an effect when it is called before SetCardData.
 */
using UnityEngine;

public class DrawBookCard : MonoBehaviour {
	public UISprite		m_pGrade;
	public UILabel		m_pPosition;
	public UISprite		m_pMaxGrade;
	public UILabel		m_pRating;
	public UISprite		m_pWeather;
	public UILabel		m_pName;
	public GameObject	m_pHave;
	public UILabel		m_pHaveText;
	public GameObject	goMaxText;
	/// <summary>
	/// Index 0 is shown for batters and index 1 for pitchers, so the array needs at least two
	/// entries.
	/// </summary>
	public GameObject[]	m_pBatPit;

	private bool		isMax;

	void Start()
	{
		isMax = false;
	}

	void Update()
	{

	}

	public void setMaxLv(bool flag)
	{
		isMax = flag;
	}

	public void SetCardData(Data_Base.BatterInfo _bat, bool _have)
	{
		// The grade is zero-padded to two digits, so grade 5 gives the sprite name "T_Player05".
		m_pGrade.spriteName = string.Format("T_Player{0:D2}", _bat.grade);
		// Any child named "Label", searched recursively, gets the localized text for this key; if
		// no such child exists, the step is skipped.
		UILabel gradeTag = ObjectTools.findChild<UILabel>(gameObject, "Label", true);
		if (gradeTag!=null)
		{
			gradeTag.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVs_text0");
		}
		// A position that matches none of these cases leaves the label's previous text in place.
		switch(_bat.position1)
		{
		case EnumList.BATTER_POSITION.DH:
			m_pPosition.text = string.Format("DH");
			break;
		case EnumList.BATTER_POSITION.C:
			m_pPosition.text = string.Format("C");
			break;
		case EnumList.BATTER_POSITION.B1:
			m_pPosition.text = string.Format("1B");
			break;
		case EnumList.BATTER_POSITION.B2:
			m_pPosition.text = string.Format("2B");
			break;
		case EnumList.BATTER_POSITION.B3:
			m_pPosition.text = string.Format("3B");
			break;
		case EnumList.BATTER_POSITION.SS:
			m_pPosition.text = string.Format("SS");
			break;
		case EnumList.BATTER_POSITION.LF:
			m_pPosition.text = string.Format("LF");
			break;
		case EnumList.BATTER_POSITION.CF:
			m_pPosition.text = string.Format("CF");
			break;
		case EnumList.BATTER_POSITION.RF:
			m_pPosition.text = string.Format("RF");
			break;
		}

		// A max grade of 4 raises the limit to 14. With grade 5 and maxGrade 4, 5 < 14, so the
		// badge shows with sprite "cardset04". Other values compare directly: grade 3 with
		// maxGrade 3 hides the badge.
		int gradeLimit = _bat.maxGrade;
		if(gradeLimit == 4)
			gradeLimit += 10;

		if(_bat.grade != (int)EnumList.CARDGRADE.LEGEND && _bat.grade != (int)EnumList.CARDGRADE.RANKING && _bat.grade < gradeLimit)
		{
			m_pMaxGrade.gameObject.SetActive(true);
			m_pMaxGrade.spriteName = string.Format("cardset{0:00}", _bat.maxGrade);
		}
		else
		{
			m_pMaxGrade.gameObject.SetActive(false);
		}

		m_pRating.text = _bat.rating.ToString();
		m_pWeather.spriteName = string.Format("card_weather_{0}", _bat.weather);
		
		// Legend 카드는 연도 없이 이름만 표시.
		if ((int)EnumList.CARDGRADE.LEGEND == _bat.grade)
		{
			m_pName.text = _bat.player.name;
		}
		else
		{
			// The two-digit year goes before the name, so year 2005 gives "05 name".
			m_pName.text = string.Format("{0:D2} {1}", _bat.year % 100, _bat.player.name);
		}

		// This only turns the max text on; nothing here turns it off.
		if(isMax)
		{
			goMaxText.SetActive(true);
		}

		// The overlay is shown when the card is not owned.
		m_pHave.SetActive(!_have);
		m_pBatPit[0].SetActive(true);
		m_pBatPit[1].SetActive(false);
	}
	
	/// <summary>
	/// Same steps as the batter overload, but with pitcher position labels, and m_pBatPit[1] is
	/// shown instead of [0].
	/// </summary>
	public void SetCardData(Data_Base.PitcherInfo _pit, bool _have)
	{
		m_pGrade.spriteName = string.Format("T_Player{0:D2}", _pit.grade );

		UILabel gradeTag = ObjectTools.findChild<UILabel>(gameObject, "Label", true);
		if (gradeTag!=null)
		{
			gradeTag.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleVs_text0");
		}
		switch(_pit.position1)
		{
		case EnumList.PITCHER_POSITION.SP:
			m_pPosition.text = string.Format("SP");
			break;
		case EnumList.PITCHER_POSITION.RP:
			m_pPosition.text = string.Format("RP");
			break;
		case EnumList.PITCHER_POSITION.CP:
			m_pPosition.text = string.Format("CP");
			break;
		}

		int gradeLimit = _pit.maxGrade;
		if(gradeLimit == 4)
			gradeLimit += 10;

		if(_pit.grade != (int)EnumList.CARDGRADE.LEGEND && _pit.grade != (int)EnumList.CARDGRADE.RANKING && _pit.grade < gradeLimit)
		{
			m_pMaxGrade.gameObject.SetActive(true);
			m_pMaxGrade.spriteName = string.Format("cardset{0:00}", _pit.maxGrade);
		}
		else
		{
			m_pMaxGrade.gameObject.SetActive(false);
		}

		m_pRating.text = _pit.rating.ToString();
		m_pWeather.spriteName = string.Format("card_weather_{0}", _pit.weather);

		// Legend 카드는 연도 없이 이름만 표시.
		if ((int)EnumList.CARDGRADE.LEGEND == _pit.grade)
		{
			m_pName.text = _pit.player.name;
		}
		else
		{
			m_pName.text = string.Format("{0:D2} {1}", _pit.year % 100, _pit.player.name);
		}

		if(isMax)
		{
			goMaxText.SetActive(true);
		}

		m_pHave.SetActive(!_have);
		m_pBatPit[0].SetActive(false);
		m_pBatPit[1].SetActive(true);
	}
}
