/*
 * Holds one invite row's data: index, sort priority, user id, display name, photo URL, membership,
 * device support, block flag and invite result. InviteKakaoDriven fills it, and InviteKakao reads
 * it to draw the row.
 */
using UnityEngine;

namespace MaguScrollViewItemData
{
    public class InviteKakaoData : NGUIUsage.IReuseItemData
    {
        int m_nIndex;
        int m_nPriority;
        int m_nUserIndex;
        public string m_strName;
        public string m_urlPhoto;       //< unity www
        public bool m_bMaguUser = false;
        public bool m_bDeviceSupport;
        public bool m_bBlock;

        /// <summary>
        /// The numeric values also serve as indexes into InviteKakao.m_Mark; NONE is -1, so it
        /// selects no mark.
        /// </summary>
        public enum eINVITE_KAKAO_TYPE
        {
            eINVITE_KAKAO_RESULT_NONE = -1,
            eINVITE_KAKAO_RESULT_CHECK = 0,
            eINVITE_KAKAO_RESULT_COMPLETED,
            eINVITE_KAKAO_RESULT_CANNOT_INVITATION,
        }

        /// <summary>
        /// Defaults to NONE, so a row whose result is never set shows no mark and keeps an enabled
        /// button.
        /// </summary>
        public eINVITE_KAKAO_TYPE m_eInviteResult = eINVITE_KAKAO_TYPE.eINVITE_KAKAO_RESULT_NONE;

        public int Index
        {
            get
            {
                return m_nIndex;
            }

            set
            {
                m_nIndex = value;
            }
        }

        public int Priority
        {
            get
            {
                return m_nPriority;
            }

            set
            {
                m_nPriority = value;
            }
        }

        public int UserIndex
        {
            get
            {
                return m_nUserIndex;
            }

            set
            {
                m_nUserIndex = value;
            }
        }

        public void changeType(eINVITE_KAKAO_TYPE type)
        {
            m_eInviteResult = type;
        }
    }

}
