/*
 * Shows one row of a reusable scroll list for inviting a contact: a name, a photo, a membership
 * badge, a status mark and a button. UpdateData reads an InviteKakaoData, stores the row index and
 * photo URL in fields, and sets the visuals. OnEnable repeats the photo step, so a row filled
 * while inactive still gets its picture once it is shown. Photos come from the shared PicturePool:
 * a placeholder is shown while DownloadKakaoImage loads the image, and the result is applied only
 * if the row still holds the same URL. A click passes the stored index to FriendManagementDriven.
 */
using UnityEngine;
using System.Collections;

namespace MaguScrollViewItem
{
    public class InviteKakao : NGUIUsage.UIReuseScrollViewItem
    {
        #region UI Handle
        public UILabel m_NameLabel;
        public UITexture m_Photo;
        public UISprite m_Magu2013Mark;
        //0이면 체크
        public UISprite[] m_Mark;
        public UIButton m_Button;
        #endregion

        /// <summary>
        /// Row index from the last UpdateData; OnClickButton sends it, so it must match the list
        /// position the driver assigned.
        /// </summary>
        int m_nIndex;

        /// <summary>
        /// Photo URL this row currently wants; OnEnable reads it, and DownloadKakaoImage compares
        /// against it to drop results for a row that has since been reused.
        /// </summary>
        string m_strPhotoURL;

        void OnEnable()
        {
            if (m_Photo != null)
            {
                m_Photo.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(m_strPhotoURL);
                // A null texture means the pool has nothing for this URL yet, so a placeholder is
                // shown and a download is started.
                if (m_Photo.mainTexture == null)
                {
                    m_Photo.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
                    StartCoroutine(DownloadKakaoImage(m_strPhotoURL, m_Photo));
                }
            }
        }
        public override void UpdateData(NGUIUsage.IReuseItemData itemData)
        {
            MaguScrollViewItemData.InviteKakaoData data = itemData as MaguScrollViewItemData.InviteKakaoData;
            if (data == null) return;

            m_nIndex = data.Index;

            if (m_NameLabel != null)
            {
                m_NameLabel.text = data.m_strName;
            }

            m_strPhotoURL = data.m_urlPhoto;
            // Unity cannot start coroutines on an inactive object, so an inactive row only stores
            // the URL and OnEnable loads the photo later.
            if (m_Photo != null && this.gameObject.activeSelf)
            {
                m_Photo.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(m_strPhotoURL);
                if (m_Photo.mainTexture == null)
                {
                    m_Photo.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
                    StartCoroutine(DownloadKakaoImage(m_strPhotoURL, m_Photo));
                }
            }

            if (m_Mark != null)
            {
                // All marks are hidden first so a reused row keeps no mark from its previous data.
                for (int i = 0; i < m_Mark.Length; ++i)
                {
                    m_Mark[i].gameObject.SetActive(false);
                }

                // Only non-negative, in-range results show a mark; NONE (-1) shows none. Example:
                // COMPLETED is 1, so m_Mark[1] is shown when the array has at least two entries.
                if (data.m_eInviteResult >= 0 && (int)data.m_eInviteResult < m_Mark.Length)
                    m_Mark[(int)data.m_eInviteResult].gameObject.SetActive(true);

                switch (data.m_eInviteResult)
                {
                    // Completed and not-invitable rows get a disabled button; NONE and CHECK keep
                    // it enabled.
                    case MaguScrollViewItemData.InviteKakaoData.eINVITE_KAKAO_TYPE.eINVITE_KAKAO_RESULT_COMPLETED:
                    case MaguScrollViewItemData.InviteKakaoData.eINVITE_KAKAO_TYPE.eINVITE_KAKAO_RESULT_CANNOT_INVITATION:
                        m_Button.enabled = false;
                        break;
                    default:
                        m_Button.enabled = true;
                        break;
                }
            }

            if (m_Magu2013Mark != null)
            {
                m_Magu2013Mark.gameObject.SetActive(data.m_bMaguUser);
            }
        }

        public void OnClickButton()
        {
            FriendManagementDriven.GetInstance().KakaoInvitationSelectBtn(m_nIndex);
        }

        IEnumerator DownloadKakaoImage(string _url, UITexture _target)
        {
            // Waits until the pool has finished loading this URL.
            yield return StartCoroutine(Data_Base.PicturePool.GetInstance().load(_url));
            // If the row was bound to another friend during the download, the loaded image is not
            // applied here.
            if (_url == m_strPhotoURL)
                _target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
        }

    }
}
