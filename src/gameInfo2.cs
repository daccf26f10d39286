/*
 * Compact wind-and-weather panel that refreshes from matchInfo each time it is shown, using the
 * same sprite index and arrow angle rules as gameInfo.setWind.
 */
using UnityEngine;

public class gameInfo2 : MonoBehaviour {
	public UILabel winspd;
	public UISprite weather;
	public UISprite windir;

	public void setVisible(bool visible) {
		gameObject.SetActive(visible);

		// Hiding skips the refresh, so the values update only when the panel is shown.
		if( visible ) {
			if( GameManager.MatchManager.GetInstance().matchInfo.m_Weather > 0 )
				weather.spriteName = string.Format("in_game_weather_{0}", GameManager.MatchManager.GetInstance().matchInfo.m_Weather-1);
			winspd.text = string.Format("{0}m",GameManager.MatchManager.GetInstance().matchInfo.m_WindPower);
			windir.transform.localRotation = Quaternion.Euler(Vector3.forward * (180-(GameManager.MatchManager.GetInstance().matchInfo.m_WindType * 45)));
		}
	}
}
