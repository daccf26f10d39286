/*
 * Fills one ranking-list row in one of three layouts. Each layout is a child object in
 * m_ObjectType with its own background sprite and label array. Each SetType method activates its
 * layout and writes the rank, names and stat columns into fixed label slots. It colors the column
 * that matches the sort index differently from the rest and picks the background from the mask
 * flag and, for the first two layouts, the binning flag. Nothing here deactivates the other
 * layouts.
 */
using UnityEngine;

public class RecordRankList : MonoBehaviour
{
	public GameObject[]		m_ObjectType;

	public UISprite 		m_Type_0_Sprite;
	public UILabel[]		m_Type_0_Label;

	public UISprite 		m_Type_1_Sprite;
	public UILabel[]		m_Type_1_Label;

	public UISprite 		m_Type_2_Sprite;
	public UILabel[]		m_Type_2_Label;

	private int 			m_nType;

	/// <summary>
	/// m_Type_0_Label needs at least nine slots. Slots 4 to 8 hold the stats, and a _sort of 0 to 4
	/// picks which of them gets the highlight tag. Any other _sort leaves all five with the plain
	/// tag.
	/// </summary>
	public void SetType_0_List(int _index, string _strName, string _strPos, string _strTeamName, float _ear, int _hold, int _k, int _w, int _sv, int _sort, bool _mask , bool _binning = true)
	{
		m_ObjectType[0].SetActive(true);
		
		m_Type_0_Label[0].text = string.Format("{0}", _index);
		m_Type_0_Label[1].text = _strName;
		m_Type_0_Label[2].text = _strPos;
		m_Type_0_Label[3].text = _strTeamName;
		
		// N2 gives two decimals, so 3.456 shows as 3.46 after the color tag.
		m_Type_0_Label[4].text = string.Format("{0}{1:N2}", (_sort == 0)?"[118fff]":"[FFFFFF]", _ear);
		m_Type_0_Label[5].text = string.Format("{0}{1}", (_sort == 1)?"[118fff]":"[FFFFFF]", _w);
		m_Type_0_Label[6].text = string.Format("{0}{1}", (_sort == 2)?"[118fff]":"[FFFFFF]", _k);
		m_Type_0_Label[7].text = string.Format("{0}{1}", (_sort == 3)?"[118fff]":"[FFFFFF]", _hold);
		m_Type_0_Label[8].text = string.Format("{0}{1}", (_sort == 4)?"[118fff]":"[FFFFFF]", _sv);

		if(_mask)
		{
			m_Type_0_Sprite.spriteName = string.Format("common_list_bg_S_me");
		}
		else
		{
			m_Type_0_Sprite.spriteName = string.Format("common_list_bg_S");
		}
		
		// This runs after the mask choice, so a false _binning replaces the "_me" background as
		// well.
		if(!_binning){m_Type_0_Sprite.spriteName = string.Format("common_list_bg_S_red");}
	}

	public void SetType_1_List(int _index, string _strName, string _strPos, string _strTeamName, float _avg, float _anta, int _hr, int _rbi, int _sb, int _sort, bool _mask , bool _binning = true)
	{
		m_ObjectType[1].SetActive(true);
		
		m_Type_1_Label[0].text = string.Format("{0}",_index);
		m_Type_1_Label[1].text = _strName;
		m_Type_1_Label[2].text = _strPos;
		m_Type_1_Label[3].text = string.Format("{0}", _strTeamName);
		
		m_Type_1_Label[4].text = string.Format("{0}{1:N3}",(_sort == 0)?"[118fff]":"[FFFFFF]",_avg);
		// The slot order differs from the parameter order: slot 5 shows _hr and slot 6 shows
		// _anta. Sort index 1 highlights _hr and index 2 highlights _anta.
		m_Type_1_Label[5].text = string.Format("{0}{1}",(_sort == 1)?"[118fff]":"[FFFFFF]",_hr);
		m_Type_1_Label[6].text = string.Format("{0}{1}",(_sort == 2)?"[118fff]":"[FFFFFF]",_anta);
		m_Type_1_Label[7].text = string.Format("{0}{1}",(_sort == 3)?"[118fff]":"[FFFFFF]",_rbi);
		m_Type_1_Label[8].text = string.Format("{0}{1}",(_sort == 4)?"[118fff]":"[FFFFFF]",_sb);

		if(_mask)
		{
			m_Type_1_Sprite.spriteName = string.Format("common_list_bg_S_me");
		}
		else
		{
			m_Type_1_Sprite.spriteName = string.Format("common_list_bg_S");
		}
		
		if(!_binning){m_Type_1_Sprite.spriteName = string.Format("common_list_bg_S_red");}

	}

	public void SetType_2_List(int _index, string _strTeamName, int _win, int _draw, int _lose, float _winning, int _sort, bool _mask)
	{
		m_ObjectType[2].SetActive(true);
		m_Type_2_Label[0].text = string.Format("{0}", _index);
		m_Type_2_Label[1].text = _strTeamName;

		m_Type_2_Label[2].text = string.Format("{0}{1}",(_sort == 0)?"[118fff]":"[FFFFFF]", _win);
		m_Type_2_Label[3].text = string.Format("{0}{1}",(_sort == 1)?"[118fff]":"[FFFFFF]", _draw);
		m_Type_2_Label[4].text = string.Format("{0}{1}",(_sort == 2)?"[118fff]":"[FFFFFF]", _lose);
		
		// _winning is scaled by 0.001 before N3 formatting, so 625 shows as 0.625. This layout has
		// no binning override.
		m_Type_2_Label[5].text = string.Format("{0}{1:N3}", (_sort == 3)?"[118fff]":"[FFFFFF]",_winning * 0.001f);

		if(_mask)
		{
			m_Type_2_Sprite.spriteName = string.Format("common_list_bg_S_me");
		}
		else
		{
			m_Type_2_Sprite.spriteName = string.Format("common_list_bg_S");
		}
	}
}
