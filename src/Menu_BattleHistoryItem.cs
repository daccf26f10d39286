/*
 * Fills one battle history row with the opponent's name, points, elapsed time, result sprite and
 * picture. It keeps the opponent's team index so the row's VS button can request a rematch. The
 * picture comes from the PicturePool cache, and an empty texture stands in until a download
 * finishes.
 */
using UnityEngine;
using System.Collections;

public class Menu_BattleHistoryItem : MonoBehaviour {

	public UILabel m_time_label;
	public UITexture m_texture;
	public UILabel m_name_label;
	public UILabel m_point_label;
	public UISprite m_result_sprite;
	public UIButton m_vs_btn;

	private int m_otherteam_index;
	
	public void Set_Active(bool _isActive)
	{
		gameObject.SetActive (_isActive);
	}

	public void Set_BattleListData( Network_Web.Net_Data.ST_CARD_BATTLE_HISTORY _history, bool _isDefense )
	{
		// DateTime.Parse uses the current culture and throws a FormatException when battletime
		// cannot be parsed.
		System.DateTime historydate = System.DateTime.Parse(_history.battletime);

		m_name_label.text = _history.otherName;

		// Defence rows always show 0; attack rows show the gold change.
		if(_isDefense == true)
			m_point_label.text = string.Format("{0}",0);
		else
			m_point_label.text = string.Format("{0}",_history.changegold);
		
		m_time_label.text = Convert_TimeText(System.DateTime.Now-historydate);
		m_result_sprite.spriteName = Get_ResultSprite(_history.result);
		m_otherteam_index = _history.otherTeamIdx;
		// The rematch button works only on defence rows.
		m_vs_btn.isEnabled = _isDefense;

		string url = _history.profileurl;
		m_texture.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture( url );
		
		// On a cache miss the empty texture is shown at once and the picture is fetched in the
		// background.
		if(m_texture.mainTexture == null)
		{
			m_texture.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
			StartCoroutine(DownloadKakaoImage(url, m_texture));
		}
	}

	IEnumerator DownloadKakaoImage(string _url, UITexture _target)
	{
		// Waits for PicturePool's load coroutine. GetRoadNEmptyTexture then returns the loaded
		// texture, or the empty one when none is available.
		yield return StartCoroutine(Data_Base.PicturePool.GetInstance().load(_url));

		_target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture( _url );
	}

	/// <summary>
	/// Picks the coarsest unit that is non-zero. For 1 day 3 h it uses text0 with 1 and 3; for 2 h
	/// 15 min, text1 with 2 and 15; for 40 min, text2 with 40.
	/// </summary>
	string Convert_TimeText( System.TimeSpan _time )
	{
		if(_time.Days > 0)
		{
			return "" + BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleHistoryitem_text0",_time.Days, _time.Hours);
		}
		else if(_time.Hours > 0)
		{
			return "" + BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleHistoryitem_text1",_time.Hours, _time.Minutes);
		}

		return ""+ BpTextResourceManager.GetInstance().GetStringWithKey("Menu_BattleHistoryitem_text2",_time.Minutes);
	}

	string Get_ResultSprite ( int _result )
	{
		// Result 1 is win, 2 draw and 3 lose; any other value gives an empty sprite name.
		switch(_result) 
		{
		case 1:   return "common2_txt_win";
		case 3:   return "common2_txt_lose";
		case 2:   return "common2_txt_draw";
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Matches by stored team index with matching type 0 and an empty SNS id, unlike ranking rows,
	/// which match by nickname and SNS id.
	/// </summary>
	public void Click_FriendBattle()
	{
		Network_Web.Net_Data.GetInstance ().m_strSend_OtherSnsIdx = string.Empty;		
		Network_Web.Net_Data.GetInstance ().m_Send_BattleOtherIndex = m_otherteam_index;
		Network_Web.Net_Data.GetInstance ().m_send_BattleMatchingtype = 0;
		Network_Web.Net_Data.GetInstance ().m_Send_BattleReflash = 0;
		Network_Web.Net_Mgr.GetInstance().Web_Request (EnumList.eWEBCOMM.RANK_BATTLELEAGUEMATCHING);
	}
}
