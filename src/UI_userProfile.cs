/*
 * Fills the head-to-head profile bar when it is enabled, with both players' pictures, nicknames
 * and rank badges, and animates the opponent's connection mark. Pictures start as the pool's empty
 * texture and are swapped in by a coroutine once loaded. The wifi bars light one by one, and the
 * cycle repeats while the mark is shown. Show and Hide slide the mark in or out, and restart or
 * end that cycle.
 */
using Data_Base;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_userProfile : MonoBehaviour
{
    public UITexture m_MyPicture;
    public UITexture m_OpponentPicture;
    public UILabel m_MyNickname;
    public UILabel m_OpponentNickname;

    public UISprite m_MyRealtimePvpRank;
    public UILabel m_MyRealtimePvpRankLabel;
    public UISprite m_OpponRealtimePvpRank;
    public UILabel m_OpponRealtimePvpRankLabel;

    public GameObject m_OpponentLiveMark;
    public GameObject[] m_OpponentLiveWifi;
    private int m_IdxOpponentWifi;
    private bool m_ShowOpponentLiveMark = true;

    /// <summary>
    /// Waits for the picture pool to finish loading the URL before reading the texture from it.
    /// </summary>
    private IEnumerator DownloadKakaoImage(string _url, UITexture _target)
    {
        yield return base.StartCoroutine(PicturePool.GetInstance().load(_url));
        _target.mainTexture = PicturePool.GetInstance().GetRoadTexture(_url);
    }

    private void OnEnable()
    {
        string profile_url = Network_Web.Net_Data.GetInstance().m_nLoginData.profile_url;
        string pictureUrl = CNetworkManager.GetInstance().m_BattleJoin.strPictureUrl;
        m_MyPicture.mainTexture = PicturePool.GetInstance().GetEmptyTexture();
        base.StartCoroutine(this.DownloadKakaoImage(profile_url, m_MyPicture));
        m_OpponentPicture.mainTexture = PicturePool.GetInstance().GetEmptyTexture();
        base.StartCoroutine(this.DownloadKakaoImage(pictureUrl, m_OpponentPicture));
        m_MyNickname.text = UserInfo.GetInstance().m_stUserInfo.strNickName;
        m_OpponentNickname.text = CNetworkManager.GetInstance().m_BattleJoin.strNickName;

        m_IdxOpponentWifi = 0;
        Invoke("OpponentWifiAnimation", 1f);

        SetMyRealtimePvpRank(UserInfo.GetInstance().m_stUserInfo.nHonorLevel);
        SetOpponentRealtimePvpRank(CNetworkManager.GetInstance().m_BattleJoin.nHonorLevel);
    }

    private void SetMyRealtimePvpRank(int nLevel)
    {
        // Levels are zero-based, so level 0 uses sprite "HonorGrade_01"; the label comes from the
        // indexed text entry.
        m_MyRealtimePvpRank.spriteName = string.Format("HonorGrade_{0:00}", nLevel + 1);
        m_MyRealtimePvpRankLabel.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("usergrade_text1", nLevel);
    }

    private void SetOpponentRealtimePvpRank(int nLevel)
    {
        m_OpponRealtimePvpRank.spriteName = string.Format("HonorGrade_{0:00}", nLevel + 1);
        m_OpponRealtimePvpRankLabel.text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("usergrade_text1", nLevel);
    }

    /// <summary>
    /// The flag starts true, so this does nothing until HideOpponentLiveMark has run. After that,
    /// it slides the mark to x 2 over one second and restarts the wifi cycle.
    /// </summary>
    public void ShowOpponentLiveMark()
    {
        if (m_ShowOpponentLiveMark)
        {
            return;
        }
        m_ShowOpponentLiveMark = true;
        TweenPosition markTween = m_OpponentLiveMark.GetComponent<TweenPosition>();
        markTween.to.x = 2f;
        TweenPosition.Begin(m_OpponentLiveMark, 1f, markTween.to);
        m_IdxOpponentWifi = 0;
        Invoke("OpponentWifiAnimation", 1f);
    }

    /// <summary>
    /// Slides the mark out to x 84. The wifi cycle stops after its current pass, because it
    /// reschedules itself only while the flag is set.
    /// </summary>
    public void HideOpponentLiveMark()
    {
        if (!m_ShowOpponentLiveMark)
        {
            return;
        }
        m_ShowOpponentLiveMark = false;
        TweenPosition markTween = m_OpponentLiveMark.GetComponent<TweenPosition>();
        markTween.to.x = 84f;
        TweenPosition.Begin(m_OpponentLiveMark, 1f, markTween.to);
    }

    /// <summary>
    /// Lights each wifi object 0.2 seconds apart and repeats 4 seconds after the last one. With
    /// three objects, they light at 0, 0.2 and 0.4 seconds, and the next pass starts at 4.6.
    /// </summary>
    private void OpponentWifiAnimation()
    {
        HideAllWifi();
        float delay = 0f;
        int wifiCount = m_OpponentLiveWifi.Length;
        for (int i = 0; i < wifiCount; i++)
        {
            Invoke("ShowEachWifi", delay);
            delay += 0.2f;
        }
        if (m_ShowOpponentLiveMark)
        {
            Invoke("OpponentWifiAnimation", delay + 4f);
        }
    }

    /// <summary>
    /// The index wraps to 0, so extra calls relight from the first object.
    /// </summary>
    private void ShowEachWifi()
    {
        if (m_IdxOpponentWifi >= m_OpponentLiveWifi.Length)
        {
            m_IdxOpponentWifi = 0;
        }
        m_OpponentLiveWifi[m_IdxOpponentWifi++].SetActive(true);
    }

    private void HideAllWifi()
    {
        int wifiCount = m_OpponentLiveWifi.Length;
        for (int i = 0; i < wifiCount; i++)
        {
            m_OpponentLiveWifi[i].SetActive(false);
        }
    }
}
