/*
 * Shows a fading weather notice. `NewMessage` makes the object visible, restarts its `TweenAlpha`
 * in reverse, sets a good or bad text and icon from index 0 or 1, and builds the player and
 * weather sprite names from the given numbers. `EndCallback` reverses the tween and hides the
 * object.
 */
using Util;
using UnityEngine;

public class ui_WeatherScript : MonoBehaviour {
	public UILabel m_desc;
	public UISprite m_nowPlayer;
	public UISprite m_nowWeather;
	public UISprite m_uiCom;
	private void Start()
	{
		CB_Util.GetInstance().LabelManegement(base.gameObject, "ui_weatherInfo_label0", 2);
	}
	private void Update()
	{
	}
	public void setVisible(bool _visible)
	{
		base.gameObject.SetActive(_visible);
	}
	public void NewMessage(int index, int _player, int _weather)
	{
		this.setVisible(true);
		TweenAlpha fadeTween = base.gameObject.GetComponent<TweenAlpha>();
		fadeTween.ResetToBeginning();
		fadeTween.PlayReverse();
		// An index other than 0 or 1 keeps the previous text and icon.
		if (index == 0)
		{
			this.m_desc.text = BpTextResourceManager.GetInstance().GetStringWithKey("INGAME_WEATHER_PLUS", new object[0]);
			this.m_uiCom.spriteName = "ingame_weather_good";
		}
		else if (index == 1)
		{
			this.m_desc.text = BpTextResourceManager.GetInstance().GetStringWithKey("INGMAE_WEATHER_MINUS", new object[0]);
			this.m_uiCom.spriteName = "ingame_weather_bad";
		}
		// The number is repeated in the name, so `_player` 3 gives "ingame_weather_33".
		this.m_nowPlayer.spriteName = string.Format("ingame_weather_{0}{1}", _player, _player);
		this.m_nowPlayer.MakePixelPerfect();
		this.m_nowWeather.spriteName = string.Format("ingame_weather_{0}{1}", _weather, _weather);
		this.m_nowWeather.MakePixelPerfect();
	}
	public void EndCallback()
	{
		base.gameObject.GetComponent<TweenAlpha>().PlayReverse();
		this.setVisible(false);
	}
}
