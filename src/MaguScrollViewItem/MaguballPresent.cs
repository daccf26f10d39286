/*
 * A reusable scroll-view row that shows one friend who can receive a gift: a name, a stadium
 * level, a team logo and a profile photo taken from a shared picture pool. UpdateData copies a
 * MaguballPresentData record into the labels and textures. It skips the photo while the row is
 * inactive, because a coroutine cannot start on an inactive object, so OnEnable repeats the photo
 * lookup once the row is shown. A missing photo first shows the pool's empty texture, then a
 * coroutine loads it. OnClickButton stores the chosen friend in shared network data, hides the
 * popup and starts the purchase.
 */
using UnityEngine;
using System.Collections;
using Network_Web;

namespace MaguScrollViewItem
{
    public class MaguballPresent : NGUIUsage.UIReuseScrollViewItem
    {
        public UILabel  m_NameLabel;
        public UILabel m_StadiumLevelLabel;
        public UITexture m_Photo;
        public UITexture m_TeamLogo;

        /// <summary>
        /// User index of the shown friend, kept so a click can report who was chosen.
        /// </summary>
        int m_nUserIndex;
        /// <summary>
        /// URL this row currently shows; the download coroutine compares against it when it
        /// finishes.
        /// </summary>
        string m_strPhotoURL;

        void OnEnable()
        {
            if (m_Photo != null)
            {
                m_Photo.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(m_strPhotoURL);
                // A null texture means the picture is not in the pool yet, so a placeholder is
                // shown while it loads.
                if (m_Photo.mainTexture == null)
                {
                    m_Photo.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
                    StartCoroutine(DownloadKakaoImage(m_strPhotoURL, m_Photo));
                }
            }
        }

        public override void UpdateData(NGUIUsage.IReuseItemData itemData)
        {
            MaguScrollViewItemData.MaguballPresentData presentDatas = itemData as MaguScrollViewItemData.MaguballPresentData;
            if (presentDatas == null)
                return;

            m_nUserIndex = presentDatas.UserIndex;
            m_strPhotoURL = presentDatas.m_urlPhoto;

            if (m_NameLabel != null)
                m_NameLabel.text = presentDatas.m_strName;

            if (m_StadiumLevelLabel != null)
            {
                // A level of zero or below hides both the level label and the team logo instead of
                // showing text.
                if(presentDatas.m_nStadiumLevel > 0)
                    m_StadiumLevelLabel.text = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text19", presentDatas.m_nStadiumLevel);
                else
                {
                    m_StadiumLevelLabel.gameObject.SetActive(false);
                    m_TeamLogo.gameObject.SetActive(false);
                }
            }

            if(m_Photo != null)
            {
                // Inactive rows skip this step; OnEnable does the same lookup when the row is
                // shown.
                if (gameObject.activeSelf)
                {
                    m_Photo.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(m_strPhotoURL);
                    if (m_Photo.mainTexture == null)
                    {
                        m_Photo.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
                        StartCoroutine(DownloadKakaoImage(m_strPhotoURL, m_Photo));
                    }
                }
            }

            if (m_TeamLogo != null)
            {
                // The team index is turned into a sprite name, which is then loaded as a texture
                // from an asset bundle.
                m_TeamLogo.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(Net_Data.GetInstance().getTeamLogoSprName(presentDatas.m_nTeamIndex));
            }
        }

        public void OnClickButton()
        {
            // The shop page's lock flag is set before the buy call, so further taps do nothing
            // until something resets it.
            if (NewShopPage.GetInstance().bBuyButtonLocking == false)
            {
                NewShopPage.GetInstance().bBuyButtonLocking = true;
                // The recipient's index and displayed name are stored in shared network data
                // before BUY_Button runs.
                Net_Data.GetInstance().m_Present_AccountIdx = m_nUserIndex;
                Net_Data.GetInstance().m_Present_AccountNick = this.m_NameLabel.text;
                MaguballShop.GetInstance().hideMaguballPresentPopup();
                NewShopPage.GetInstance().BUY_Button(0);
            }

        }

        private IEnumerator DownloadKakaoImage(string _url, UITexture _target)
        {
            yield return StartCoroutine(Data_Base.PicturePool.GetInstance().load(_url));
            // A reused row may have moved to another friend during the load; the texture is
            // applied only if the URL still matches.
            if (_url == m_strPhotoURL)
                _target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
        }
    }
}

namespace MaguScrollViewItemData
{
    /// <summary>
    /// Data for one row; Index and Priority come from the reuse-grid item interface.
    /// </summary>
    public class MaguballPresentData : NGUIUsage.IReuseItemData
    {
        int		m_nIndex;
		int		m_nPriority;
        int     m_nUserIndex;
        public string   m_strName;
        public int      m_nStadiumLevel;
        public string m_urlPhoto;
        public int m_nTeamIndex;


        public int Index
        {
            get { return m_nIndex; }
            set { m_nIndex = value; }
        }

        public int Priority
        {
            get { return m_nPriority; }
            set { m_nPriority = value; }
        }

        public int UserIndex
        {
            get { return m_nUserIndex; }
            set { m_nUserIndex = value; }
        }
    }
}
