using UnityEngine;

using BpJsonUnity;
using SeldeTraAccount;

namespace SeldeTraAccount
{
    /// <summary>
    /// Singleton facade: forwards requests to the helper, holds the latest user, friend and invite
    /// results, and checks message cooldowns before sending.
    /// </summary>
    public class SeldeTraAccountManager
    {
        private SeldeTraAccountHelper m_pHelper;

        private SeldeTraAccountUserInfo m_myUserInfo;
        private SeldeTraAccountFriendsInfoList m_friendsList;
        
        private SeldeTraAccountInviteFriendList m_inviteFriendList;

        private SeldeTraAccountManager()
        {
            m_pHelper = new SeldeTraAccountHelper();
        }

        private static SeldeTraAccountManager pInstance = null;

        public static SeldeTraAccountManager GetInstance()
        {
            if (pInstance == null)
            {
                pInstance = new SeldeTraAccountManager();
            }

            return pInstance;
        }


        #region Getter & Setter

        /**
* myUserInfo getter & setter
*
* @return myUserInfo
*/
        public SeldeTraAccountUserInfo MyUserInfo
        {
            get { return m_myUserInfo; }
            private set { m_myUserInfo = value; }
        }

        /**
* friendsList getter & setter
*
* @return friendsList
*/
        public SeldeTraAccountFriendsInfoList FriendsList
        {
            get { return m_friendsList; }
            private set { m_friendsList = value; }
        }

        public SeldeTraAccountInviteFriendList InviteFriendsList
        {
            get { return m_inviteFriendList; }
            private set { m_inviteFriendList = value; }
        }

        #endregion


        #region Login & Logout functions

        /**
* <br>Bridge가 가지고 있는 현재 사용자의 Token을 조회한다.
* <br>함수 호출 즉시 결과가 반환된다.
*
* @version 1.0

* @return 사용자 Token 값
*/
        public string GetUserToken()
        {
            return m_pHelper.GetUserToken();
        }


        /**
* <br>게임에게 로그인, 메시지, 스토리포스트, 초대하기 기능을 사용하기 위해서는 반드시 초기화과정이 필요하다
* <br>로그인에 앞서 QUASARENAccount의 초기화를 진행한다
*
* @version 1.0
*/
        public void Request_Initialize()
        {
            m_pHelper.Request_Initialize();
        }

        /**
* <br>로그인을 시도하며, 이전에 로그인 시 저장한 토큰이 있다면 새로 로그인하지 않아도 된다.
*
* @version 1.0
*/
        public void Request_AutoSignIn()
        {
            m_pHelper.Request_AutoSignIn();
        }

        /**
* <br>카카오 계정으로 로그인을 시도한다.
*
* @version 1.0
*/
        public void Request_AccountSignIn()
        {
            m_pHelper.Request_AccountSignIn();
        }

        /**
* <br>단말 계정으로 로그인을 시도한다.
*
* @version 1.0
*/
        public void Request_DeviceSignIn()
        {
            m_pHelper.Request_DeviceSignIn();
        }

        /**
* <br>Guest로 서비스 하고자 하는 경우 로그인 세션이 사라지면 해당 Guest 계정으로 다시 로그인할 수 있다
*
* @version 1.0
*/
        public void Request_GuestLogin()
        {
            m_pHelper.Request_GuestLogin();
        }

        /**
* <br>로그아웃을 시도한다.
*
* @version 1.0
*/
        public void Request_Logout()
        {
            m_pHelper.Request_Logout();
        }

        /**
* <br>카카오 계정과 게임을 연결한 내용을 해지한다.
* <br>서비스 팀이 사용자에게 카카오 계정과의 연결을 해지할 수 있는 인터페이스를 제공해야 이 기능이 동작한다.
*
* @version 1.0
*/
        public void Request_Unregister_forKakao()
        {
            m_pHelper.Request_Unregister_forKakao();
        }

        /**
* <br>Facebook 계정의 송수신 채널 연결을 해지한다
*
* @version 1.0
*/
        public void Request_DisconnectChannel_forFB()
        {
            m_pHelper.Request_DisconnectChannel_forFB();
        }

        #endregion


        #region UserInfo functions

        /**
* <br>게임에 등록된 내 사용자 정보를 요청하다.
*
* @version 1.0
*/
        public void Request_GetMyUserInfo()
        {
            m_pHelper.Request_GetMyUserInfo();
        }

        #endregion


        #region Friends functions

        /**
* <br>친구 정보를 요청한다.
*
* @version 1.0
*/
        public void Request_GetFriendsInfo()
        {
            m_pHelper.Request_GetFriendsInfo();
        }

        #endregion


        #region Message functions

        /**
* <br>'톡 보내기'를 요청한다.
*
* @param   nMessageType            게임의 붂류
* @param   sReceiverID               수신자 UserID
* @param   sMessage                  메시지
* @param   sTemplateID               톡 템플릿 ID
* @param   sConnectBtnText           자세히보기 버튼 이름
* @param   sImageFilePath            이미지 파일 패스 또는 URL
*
* @version 1.0
*/
        public void Request_SendMessage_forKakao(int nMessageType, string sReceiverID, string sMessage
                                                 , string sTemplateID, string sConnectBtnText = "", string sImageFilePath = null)
        {
            // A negative message type skips both the registration check and the cooldown check and
            // is always sent.
            if(nMessageType >= 0 && SeldeTraAccountSendMsgChecker.GetInstance().IsKeyExistInTypeTerm(nMessageType) == false)
            {
                // Failures are reported only if the listener object already exists; otherwise the
                // request ends with no event.
                GameObject pListenerObj = GameObject.Find("SeldeTraAccountListener");
                if(pListenerObj != null)
                {
                    SeldeTraAccountListener pListener = pListenerObj.GetComponent<SeldeTraAccountListener>();
                    pListener.EventDelegateCall(SeldeTraAccountEventType.SendMessage_Fail_NotDefinedMessageType
                                                   , SeldeTraAccountSettings.c_errorCodeNotDefinedMessageType, "MessageType Not Defined");
                }
                
                return ;
            }

            // Cooldowns are tracked per type and per receiver, so one receiver being on cooldown
            // does not block others.
            if(nMessageType >= 0 && SeldeTraAccountSendMsgChecker.GetInstance().CanSendMessage(nMessageType, sReceiverID) == false)
            {
                GameObject pListenerObj = GameObject.Find("SeldeTraAccountListener");
                if(pListenerObj != null)
                {
                    SeldeTraAccountListener pListener = pListenerObj.GetComponent<SeldeTraAccountListener>();
                    pListener.EventDelegateCall(SeldeTraAccountEventType.SendMessage_Fail_TimeLimit
                                                   , SeldeTraAccountSettings.c_errorCodeCannotSendMessageBecauseTimeLimit, "Cannot Send Message Because MessageType's TimeLimit.");
                }
                
                return ;
            }

            m_pHelper.Request_SendMessage_forKakao(nMessageType, sReceiverID, sMessage, sTemplateID, sConnectBtnText, sImageFilePath);
        }
        
        /**
* <br>'Facebook 메시지 보내기' 요청을 시도한다.
*
* @param   nMessageType              게임의 붂류
* @param   sReceiverMessageUserKey   수신자 유저 하쉬키
* @param   sTitle                    앱명
* @param   sMessage                  메시지
*
* @version 1.0
*/
        public void Request_SendMessage_forFB(int nMessageType, string sReceiverMessageUserKey, string sTitle, string sMessage)
        {
            // The Facebook path keys cooldowns by message user key rather than user ID, so the two
            // channels share a table but not the same entries.
            if(nMessageType >= 0 && SeldeTraAccountSendMsgChecker.GetInstance().IsKeyExistInTypeTerm(nMessageType) == false)
            {
                GameObject pListenerObj = GameObject.Find("SeldeTraAccountListener");
                if(pListenerObj != null)
                {
                    SeldeTraAccountListener pListener = pListenerObj.GetComponent<SeldeTraAccountListener>();
                    pListener.EventDelegateCall(SeldeTraAccountEventType.SendMessage_Fail_NotDefinedMessageType
                                                   , SeldeTraAccountSettings.c_errorCodeNotDefinedMessageType, "MessageType Not Defined");
                }
                
                return ;
            }
            if( nMessageType >= 0 && SeldeTraAccountSendMsgChecker.GetInstance().CanSendMessage(nMessageType, sReceiverMessageUserKey) == false )
            {
                GameObject pListenerObj = GameObject.Find("SeldeTraAccountListener");
                if(pListenerObj != null)
                {
                    SeldeTraAccountListener pListener = pListenerObj.GetComponent<SeldeTraAccountListener>();
                    pListener.EventDelegateCall(SeldeTraAccountEventType.SendMessage_Fail_TimeLimit
                                                   , SeldeTraAccountSettings.c_errorCodeCannotSendMessageBecauseTimeLimit, "Cannot Send Message Because MessageType's TimeLimit.");
                }
                
                return ;
            }

            m_pHelper.Request_SendMessage_forFB(nMessageType, sReceiverMessageUserKey, sTitle, sMessage);
        }

        /**
* <br>톡을 보낼때, 어떤 타입으로 메시지를 보낼 것인지를 미리 등록해두어 사용자별로 얼마나 자주 메시지를 보내는지 알 수 있다.
*
* @param   nMessageTypeID          게임의 구분
* @parm    dIntervalTime           연속으로 이 구분의 메시지를 보낼수 있는 시간
* @version 1.0
*/
        public void AddMessageType(int nMessageTypeID, double dIntervalTime)
        {
            SeldeTraAccountSendMsgChecker.GetInstance().MessageType_Add(nMessageTypeID, dIntervalTime);
        }

        /**
* <br>Kakao 메시지 보내기가 가능(TimeLimit 이 지났는지)판정을 한다.
*
* @param   nMessageType            게임의 구분
* @param   sReceiverID             수신자 UserID
*
* @version 1.0
*/
        public bool CanSendKakaoMessage(int nMessageType, string sReceiverID)
        {
            return SeldeTraAccountSendMsgChecker.GetInstance().CanSendMessage(nMessageType, sReceiverID);
        }
        
        /**
* <br>Kakao 메시지 보내기 남은시간을 조회한다.
*
* @param   nMessageType                게임의 구분
* @param   sReceiverID                 수신자 UserID
*
* @return  해당 메시지를 보낸시점부터 (메시지 보내는 시점 + 메시지 보내기 간격) 시점까지의 초 단위 실수값
*
* @version 1.0
*/
        public double GetKakaoMessageSendRemainTime(int nMessageType, string sReceiverID)
        {
            return SeldeTraAccountSendMsgChecker.GetInstance().GetMessageRemainTime(sReceiverID, nMessageType);
        }

        /**
* <br>Kakao 메시지 보내기 history 파일을 Save한다.
*
* @version 1.0
*/
        public void SaveKakaoMessageHistoryData()
        {
            SeldeTraAccountSendMsgChecker.GetInstance().MessageHistory_DataSave();
        }

        /**
* <br>Kakao 메시지 보내기 history 파일을 Load한다.
*
* @version 1.0
*/
        public void LoadKakaoMessageHistoryData()
        {
            SeldeTraAccountSendMsgChecker.GetInstance().MessageHistory_DataLoad();
        }

        /**
* <br>Kakao 메시지 보내기 history 데이터를 지운다.
*
* @version 1.0
*/
        public void ClearKakaoMessageHistoryData()
        {
            SeldeTraAccountSendMsgChecker.GetInstance().MessageHistory_Clear();
        }

        #endregion


        #region Post functions

        /**
* <br>story 페이지로 이동해 사용자가 포스트를 직접작성하여 등록한다.
*
* @param   sPostMessage            제공되는 내용은 쓰지 않고 사용자가 직접 작성
*
* @version 1.0
*/
        public void Request_PostStory_forKakao(string sPostMessage, string sPostImageFilePath)
        {
            m_pHelper.Request_PostStory_forKakao(sPostMessage, sPostImageFilePath);
        }

        /**
* <br>자신 회원의 담벼락에 글을 씁니다.
*
* @param   sDescriptionMessage     설명 메시지
* @param   sLinkURL                링크 URL
* @param   sImageURL               이미지 URL
*
* @version 1.0
*/
        public void Request_PostWall_forFB(string sDescriptionMessage, string sLinkURL, string sImageURL)
        {
            m_pHelper.Request_PostWall_forFB(sDescriptionMessage, sLinkURL, sImageURL);
        }

        #endregion


        #region Invite functions

        /**
* <br>친구를 게임으로 초대한다.

* @param   sTitle            초대 메시지 창의 제목을 설정한다.
* @param   sMessage     초대 메시지를 설정합니다.
*
* @version 1.0
*/
        public void Request_InviteFriend_forFB(string sTitle, string sMessage)
        {
            m_pHelper.Request_InviteFriend_forFB(sTitle, sMessage);
        }

        #endregion


        #region ScreenShot functions

        /**
* <br>화면을 캡처하여 파일로 저장한다.
*
* @version 1.0
*/
        public void CaptureScreenShot(string sSaveFileNameInPersistentPath)
        {
            // Unity writes the file asynchronously, so it may not exist straight after this
            // returns.
            Application.CaptureScreenshot(sSaveFileNameInPersistentPath);
        }

        #endregion

        public SeldeTraAccountHelper GetHelper()
        {
            return m_pHelper;
        }

        public void SetUserInfo(SeldeTraAccountUserInfo userInfo)
        {
            m_myUserInfo = userInfo;
        }

        public void SetFriendsInfoList(SeldeTraAccountFriendsInfoList friendsInfoList)
        {
            m_friendsList = friendsInfoList;
        }

        public void SetInviteFriendsList(SeldeTraAccountInviteFriendList inviteFriendList)
        {
            m_inviteFriendList = inviteFriendList;
        }
    }
}
