/*
 * Fills one ranking row from a score entry: a highlighted background for the logged-in player,
 * name, score, rank, gift and VS buttons, and a profile picture from PicturePool. It keeps the
 * opponent's nickname and channel id for Click_FriendBattle, which writes them into Net_Data and
 * sends a matching request with type 1.
 */
using UnityEngine;
using System.Collections;

public class Menu_BattleRankItem : MonoBehaviour {

	public UILabel m_index_label;
	public UITexture m_texture;
	public UILabel m_name_label;
	public UILabel m_point_label;

	public UIButton m_gift_btn;
	public UIButton m_vs_btn;

	private string m_otherteam_name;
	private string m_otherteam_snsid;
	// The URL of the photo this row shows, so a download that ends after the row was reused for
	// another player is not drawn on it.
	private string m_strPhotoURL;

	private UISprite m_back_sprite;

	public void Set_Active(bool _isActive)
	{
		gameObject.SetActive (_isActive);
	}

	public void Set_RankListData( Network_Web.FenreToData.MARBLE_SCOREUSER_DATA _rank, bool _isfrined )
	{
		// Entries with rankindex 0 leave the row exactly as it was, matching the skip in the list
		// callbacks.
		if(_rank.rankindex == 0)
		{
			return;
  		}

		// The UISprite on the same object is fetched once and cached.
		if(m_back_sprite == null)
			m_back_sprite = GetComponent<UISprite>();

		// The row whose channel id equals the logged-in sns_idx gets the "me" background; all
		// other rows get the plain one.
		if(_rank.channelUserId == Network_Web.Net_Data.GetInstance().m_nLoginData.sns_idx)
		{
			m_back_sprite.spriteName = "common2_ranking_list_me";
		}
		else
		{
			m_back_sprite.spriteName = "common2_ranking_list";
		}
		
		m_name_label.text = _rank.nickName;
		m_point_label.text = string.Format("{0}", _rank.score);
		m_index_label.text = string.Format("{0}", _rank.rankindex);

		// The gift button is enabled only on friend rows whose flag is false; a true flag always
		// disables it.
		if(_rank.ticketPresentRejectFlag == true)
		{
			m_gift_btn.isEnabled = false;
		}
		else
		{
			m_gift_btn.isEnabled = _isfrined;
		}

		// The VS button, like the gift button, is enabled only on friend rows.
		m_vs_btn.isEnabled = _isfrined;
		m_otherteam_name = _rank.nickName;
		m_otherteam_snsid = _rank.channelUserId;

		string url = _rank.profileUrl;
		// The URL is stored before the cache lookup, so a download still pending for an earlier
		// URL sees the change.
		m_strPhotoURL = url;
		m_texture.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture( url );
		
		if(m_texture.mainTexture == null)
		{
			m_texture.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
			StartCoroutine(DownloadKakaoImage(url, m_texture));
		}
	}

	IEnumerator DownloadKakaoImage(string _url, UITexture _target)
	{
		yield return StartCoroutine(Data_Base.PicturePool.GetInstance().load(_url));

		if (_url == m_strPhotoURL)
			_target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture( _url );
	}

	public void Click_FriendBattle()
	{
		// Matches by nickname and SNS id with type 1 and other index -1, unlike history rows,
		// which match by team index.
		Network_Web.Net_Data.GetInstance ().m_Send_BattleOtherIndex = -1;
		Network_Web.Net_Data.GetInstance ().m_strSend_OtherNick = m_otherteam_name;
		Network_Web.Net_Data.GetInstance ().m_strSend_OtherSnsIdx = m_otherteam_snsid;
		Network_Web.Net_Data.GetInstance ().m_send_BattleMatchingtype = 1;
		Network_Web.Net_Data.GetInstance ().m_Send_BattleReflash = 0;
		Network_Web.Net_Mgr.GetInstance().Web_Request (EnumList.eWEBCOMM.RANK_BATTLELEAGUEMATCHING);
	}

	/// <summary>
	/// Sends the social point request without setting any of this row's data in Net_Data first.
	/// </summary>
	public void Click_FrinedPointSend()
	{
		Network_Web.Net_Mgr.GetInstance().Web_Request (EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND);
	}
}
