/*
 * Fills one team or year entry: SetTeam shows a logo and a team name by index, or a fixed text
 * when the index is 0 in lineup mode.
 */
using UnityEngine;

public class AutoLineUpData : MonoBehaviour {
	public	UITexture		m_TeamLogo;
	public	UILabel			m_TeamText;

	public	UILabel			m_YearText;

	void Start () {	
	}
	
	/// <summary>
	/// In lineup mode, _idx 0 hides the logo and shows fixed text; any other _idx maps to name
	/// entry _idx-1, so 1 gives 0. Otherwise _idx % _MaxIdx picks the name, e.g. 12 % 10 = 2, and a
	/// _MaxIdx of 0 throws.
	/// </summary>
	public	void	SetTeam( int _idx, Texture _texture, int _MaxIdx, bool bLineUp = true ) {
		if( bLineUp ) {
			if( _idx == 0 ) {
				m_TeamLogo.gameObject.SetActive(false);
				m_TeamText.text = BpTextResourceManager.GetInstance().GetStringWithKey("MissionPage_text19");
				m_TeamText.fontSize = 28;
				m_TeamText.transform.localPosition = new Vector3 (-25, 0, 0);
			}
			else {
				m_TeamLogo.gameObject.SetActive(true);
				m_TeamLogo.mainTexture = _texture;
				m_TeamText.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_name_text1", _idx-1);
				m_TeamText.fontSize = 20;
				m_TeamText.transform.localPosition = new Vector3 (-9, 0, 0);
			}
		}
		else {
			m_TeamLogo.gameObject.SetActive(true);
			m_TeamLogo.mainTexture = _texture;
			m_TeamText.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("TEAM_name_text1", _idx%_MaxIdx);
			m_TeamText.fontSize = 20;
			m_TeamText.transform.localPosition = new Vector3 (-9, 0, 0);
		}
	}
	
	/// <summary>
	/// Only _text is used; _idx is ignored.
	/// </summary>
	public	void	SetYear( string _text, int _idx ) {
		m_YearText.text = _text;
	}
}
