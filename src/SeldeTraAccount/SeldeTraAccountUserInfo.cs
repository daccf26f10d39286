/*
 * Holds one user's profile as parsed from a user-info response: nickname, ID, image URL, blocked
 * flag, hashed ID and channel ID. All values are fixed by the constructor, because every property
 * setter is private. The listener turns empty strings into null before building it, so a null
 * field means the value was absent.
 */
using UnityEngine;

namespace SeldeTraAccount
{
    public class SeldeTraAccountUserInfo
    {
        private string m_sNickName;
        private string m_sID;
        private string m_sProfileImageURL;
        /// <summary>
        /// Set from messageBlocked; it is false when that key is empty or not boolean text.
        /// </summary>
        private bool m_bBlock;
        private string m_sHashedID;
        private string m_sChannelID;

        /// <summary>
        /// The nickname comes before the ID; the listener passes its arguments in this order.
        /// </summary>
        public SeldeTraAccountUserInfo(string sNickName, string sID , string sImageURL, bool bBlock, string sHashedID, string sChannelID)
        {
            m_sNickName = sNickName;
            m_sID = sID;
            m_sProfileImageURL = sImageURL;
            m_bBlock = bBlock;
            m_sHashedID = sHashedID;
            m_sChannelID = sChannelID;
        }
        /**
* nickName getter & setter
*
* @return nickName
*/
        public string NickName
        {
            get { return m_sNickName; }
            private set { m_sNickName = value; }
        }

        /**
* userID getter & setter
*
* @return userID
*/
        public string ID
        {
            get { return m_sID; }
            private set { m_sID = value; }
        }

        /**
* profileImageURL getter & setter
*
* @return profileImageURL
*/
        public string ImageURL
        {
            get { return m_sProfileImageURL; }
            private set { m_sProfileImageURL = value; }
        }

        /**
* messageBlocked getter & setter
*
* @return messageBlocked
*/
        public bool Block
        {
            get { return m_bBlock;}
            private set { m_bBlock = value; }
        }

        /**
* hashedUserKey getter & setter
*
* @return hashedUserKey
*/
        public string HashedID
        {
            get { return m_sHashedID;}
            private set { m_sHashedID = value; }
        }

        /**
* channelUserKey getter & setter
*
* @return channelUserKey
*/
        public string ChannelID
        {
            get { return m_sChannelID;}
            private set { m_sChannelID = value;}
        }
    }
}
