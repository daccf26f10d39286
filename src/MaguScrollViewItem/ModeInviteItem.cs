/*
 * Fills one reused scroll row from a ModeInviteData. For each of two boxes it shows or hides the
 * box, chooses the season or homerun badge, and draws a pitcher or batter card into a cached card
 * object. It then sets the profile picture from the picture pool, or starts a download when the
 * pool has none. ClearSelect runs first on every update, so a recycled row never keeps the
 * selection cover of the entry it showed before.
 */
using UnityEngine;
using System.Collections;

namespace MaguScrollViewItem
{
    /// <summary>
    /// Reused row of the mode invite list: two friend boxes filled from one ModeInviteData, slot 0
    /// for the even friend and slot 1 for the odd one. A box left without a nickname is hidden.
    /// </summary>
    public class ModeInviteItem : NGUIUsage.UIReuseScrollViewItem
    {
        public delegate void SelectDelegate(int nIndex, ModeInviteItem Select);
        public delegate void PrevClearSelect(int nCurrent);

        public GameObject[] m_pFriendBox;
        public GameObject[] m_pCardBG;
        public GameObject[] m_HRMode;
        public GameObject[] m_SBMode;
        public UILabel[] m_pPow;
        public UILabel[] m_pCon;
        public UILabel[] m_TeamPow;
        public UILabel[] m_pNickName;
        public UILabel[] m_pLastTime;
        public UITexture[] m_pPicture;
        public UISprite[] m_pCover;

        /// <summary>
        /// Holds the card object drawn last time for each box. It is passed back into the draw
        /// call, which returns the object to keep, so a recycled row reuses it.
        /// </summary>
        GameObject[] m_pCard = new GameObject[2];

        public override void UpdateData(NGUIUsage.IReuseItemData itemData)
        {
            MaguScrollViewItemData.ModeInviteData data = itemData as MaguScrollViewItemData.ModeInviteData;
            if (data == null)
                return;

            // The covers are reset because this row object may have shown a different entry
            // before.
            ClearSelect();

            // At most two boxes are filled even if more are wired, and a shorter m_pFriendBox
            // array lowers that limit.
            for (int i = 0; i < m_pFriendBox.Length && i < 2; ++i)
            {
                bool bShow = string.IsNullOrEmpty(data.strNickName[i]) == false;
                m_pFriendBox[i].SetActive(bShow);
                // Mode badges are also turned off for an empty box, so badges from an earlier
                // entry do not stay visible.
                m_SBMode[i].SetActive(bShow && data.eMode == eINVITE_MODE_FR._Season);
                m_HRMode[i].SetActive(bShow && data.eMode == eINVITE_MODE_FR._Homerun);
                if (bShow == false)
                    continue;

                m_pNickName[i].text = data.strNickName[i];
                m_pLastTime[i].text = data.strLastTime[i];

                // A season row shows a pitcher card and the team power label. A homerun row shows
                // a batter card with its power and contact homerun values.
                if (data.eMode == eINVITE_MODE_FR._Season && data.Pitcher[i] != null)
                {
                    m_pCard[i] = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(data.Pitcher[i], m_pCardBG[i].transform, m_pCard[i], 0,
                        true, false, -1, false, true);
                    m_TeamPow[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("Popup_TeamInfo_label3") + " : " + data.nTeamPow[i].ToString();
                }
                else if (data.eMode == eINVITE_MODE_FR._Homerun && data.Batter[i] != null)
                {
                    m_pCard[i] = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(data.Batter[i], m_pCardBG[i].transform, m_pCard[i], 0,
                        true, false, -1, false, true);
                    m_pPow[i].text = data.Batter[i].get_HomerunValue(EnumList.POTENTIAL_TYPE.POWER).ToString();
                    m_pCon[i].text = data.Batter[i].get_HomerunValue(EnumList.POTENTIAL_TYPE.CONTACT).ToString();
                }

                // The picture is set only while the row's object is active, because StartCoroutine
                // cannot run on an inactive object.
                if (m_pPicture != null && i < m_pPicture.Length && gameObject.activeSelf)
                {
                    m_pPicture[i].mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(data.strProfileURL[i]);
                    // When the pool has no texture, the empty texture is shown now and the
                    // download coroutine replaces it later.
                    if (m_pPicture[i].mainTexture == null)
                    {
                        m_pPicture[i].mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
                        StartCoroutine(DownloadKakaoImage(data.strProfileURL[i], m_pPicture[i]));
                    }
                }
            }
        }

        public void ClearSelect()
        {
            for (int i = 0; i < m_pCover.Length; ++i)
            {
                m_pCover[i].spriteName = "common_card_select_1";
                m_pCover[i].alpha = 0.0f;
            }
        }

        IEnumerator DownloadKakaoImage(string _url, UITexture _target)
        {
            yield return StartCoroutine(Data_Base.PicturePool.GetInstance().load(_url));
            // After loading, the pool's texture for the URL, or its empty texture, is put on the
            // same UITexture passed in at start.
            _target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
        }
    }
}
