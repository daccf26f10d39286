/*
 * Turns string callbacks for account operations into calls of one registered delegate, each with
 * an event type, an integer code and a message. GetInstance creates one listener GameObject on
 * demand. OnEnable keeps that object across scene loads and hands its name to the account
 * manager's helper, so the Event_ handlers can be reached by that name. The user-info, friends and
 * invite handlers parse their JSON payload and store the result on SeldeTraAccountManager before
 * the success event fires. Success events always carry c_errorCodeSuccess and a null message,
 * while every handler in the fail group goes through EventDelegateCallForError.
 */
using UnityEngine;
using System;


namespace SeldeTraAccount
{
    /// <summary>
    /// A MonoBehaviour, so the listener lives on a GameObject whose name can be registered as the
    /// callback target. Each Event_ handler takes a single string payload.
    /// </summary>
    public class SeldeTraAccountListener : MonoBehaviour
    {
        /// <summary>
        /// The single receiver for every event. SetEventDelegate replaces it rather than combining
        /// delegates, and while it is null every event is dropped without notice.
        /// </summary>
        private SeldeTraAccountEventDelegate m_eventDelegate = null;

        /// <summary>
        /// Set only by GetInstance. SeldeTraAccountManager does not use this field; it finds the
        /// listener with GameObject.Find by name.
        /// </summary>
        private static SeldeTraAccountListener pInstance = null;

        public static SeldeTraAccountListener GetInstance()
        {
            if(pInstance == null)
            {
                // The object name must stay "SeldeTraAccountListener". The manager's message-limit
                // checks look the listener up with GameObject.Find on that exact string, and
                // OnEnable passes this name to the helper.
                GameObject listenerObject = new GameObject("SeldeTraAccountListener");
                // AddComponent on a new active GameObject runs OnEnable immediately.
                // DontDestroyOnLoad and the callback-name registration therefore happen before
                // GetInstance returns.
                pInstance = listenerObject.AddComponent<SeldeTraAccountListener>();
            }

            return pInstance;
        }

        /// <summary>
        /// Plain assignment, so only the last delegate set receives events, and passing null
        /// silences them all.
        /// </summary>
        public void SetEventDelegate(SeldeTraAccountEventDelegate eventDelegate)
        {
            m_eventDelegate = eventDelegate;
        }

        /// <summary>
        /// Public so SeldeTraAccountManager can raise the SendMessage_Fail_NotDefinedMessageType
        /// and SendMessage_Fail_TimeLimit events directly, without any handler being involved.
        /// </summary>
        public void EventDelegateCall(SeldeTraAccountEventType callbackType, Int32 nError, string sErrorMessage)
        {
            if(m_eventDelegate != null)
            {
                m_eventDelegate(callbackType, nError, sErrorMessage);
            }
        }

        /// <summary>
        /// Maps an error payload to (code, message) in four steps. An empty payload gives -500 and
        /// "Unknown error.". Unparsable JSON, or an errorCode that is not an integer, gives the
        /// JSON parse-error constants. Otherwise errorCode and errorMessage are passed through, so
        /// an errorCode reading "12" yields nError 12.
        /// </summary>
        private void EventDelegateCallForError(SeldeTraAccountEventType eventType, string sErrorData)
        {
            // Null and empty payloads are treated alike. The fixed -500 code is what
            // InviteFriend's null-data paths rely on when they pass null here.
            if(string.IsNullOrEmpty(sErrorData) == true)
            {
                EventDelegateCall(eventType, -500
                    , "Unknown error.");
                
                return ;
            }

            BpJsonUnity.JSonUnity pJsonUnity = new BpJsonUnity.JSonUnity(sErrorData);
            // A non-empty GetError means the text did not parse as JSON, so no key lookups are
            // attempted.
            if(string.IsNullOrEmpty(pJsonUnity.GetError()) == false)
            {
                EventDelegateCall(eventType, SeldeTraAccountSettings.c_errorCodeJsonParseError
                    , SeldeTraAccountSettings.c_sErrorMessageJsonParseError);
                
                return ;
            }
            
            Int32 nErrorCode = 0;
            // Int32.TryParse returns false for null as well as for non-integer text. A missing
            // errorCode therefore reports the parse-error code rather than a default of 0.
            if(Int32.TryParse(pJsonUnity.GetValueWithKey("errorCode"), out nErrorCode) == false)
            {
                EventDelegateCall(eventType, SeldeTraAccountSettings.c_errorCodeJsonParseError
                    , SeldeTraAccountSettings.c_sErrorMessageJsonParseError);
                
                return ;   
            }
            
            // The message is forwarded exactly as returned, so the delegate may receive an empty
            // or null string.
            string sMessage = pJsonUnity.GetValueWithKey("errorMessage");
            
            EventDelegateCall(eventType, nErrorCode, sMessage);
            
        }


        #region success callback functions

        /// <summary>
        /// The success handlers in this group fire their event with c_errorCodeSuccess and a null
        /// message. The payload, including a user ID, is not forwarded to the delegate.
        /// </summary>
        private void Event_InitializeSuccess(string sData)
        {
            EventDelegateCall(SeldeTraAccountEventType.Initialize_Success
                , SeldeTraAccountSettings.c_errorCodeSuccess, null);
        }

        private void Event_AutoSignInSuccess(string sUserID)
        {
            EventDelegateCall(SeldeTraAccountEventType.AutoSignIn_Success
                , SeldeTraAccountSettings.c_errorCodeSuccess, null);
        }

        private void Event_AccountSignInSuccess(string sUserID)
        {
            EventDelegateCall(SeldeTraAccountEventType.AccountSignIn_Success
                , SeldeTraAccountSettings.c_errorCodeSuccess, null);
        }

        private void Event_DeviceSignInSuccess(string sUserID)
        {
            EventDelegateCall(SeldeTraAccountEventType.DeviceSignIn_Success
                , SeldeTraAccountSettings.c_errorCodeSuccess, null);
        }

        private void Event_GuestLoginSuccess(string sUserID)
        {
            EventDelegateCall(SeldeTraAccountEventType.GuestLogin_Success
                , SeldeTraAccountSettings.c_errorCodeSuccess, null);
        }

        private void Event_LogoutSuccess(string sData)
        {
            EventDelegateCall(SeldeTraAccountEventType.Logout_Success
                , SeldeTraAccountSettings.c_errorCodeSuccess, null);
        }

        private void Event_Unregister_forKakaoSuccess(string sData)
        {
            EventDelegateCall(SeldeTraAccountEventType.Unregister_forKakao_Success
                , SeldeTraAccountSettings.c_errorCodeSuccess, null);
        }

        private void Event_DisconnectChannel_forFBSuccess(string sData)
        {
            EventDelegateCall(SeldeTraAccountEventType.DisconnectChannel_forFB_Success
                , SeldeTraAccountSettings.c_errorCodeSuccess, null);
        }

        private void Event_GetUserInfoSuccess(string sData)
        {
            // A parse error here is reported as GetMyUserInfo_Fail with the parse-error constants,
            // never as success.
            BpJsonUnity.JSonUnity pJsonUnity = new BpJsonUnity.JSonUnity(sData);
            if( string.IsNullOrEmpty( pJsonUnity.GetError() ) == false )
            {
                EventDelegateCall(SeldeTraAccountEventType.GetMyUserInfo_Fail
                    , SeldeTraAccountSettings.c_errorCodeJsonParseError, SeldeTraAccountSettings.c_sErrorMessageJsonParseError);
                
                return;
            }
            
            try
            {
                string sID = pJsonUnity.GetValueWithKey("userKey");
                string sNickName = pJsonUnity.GetValueWithKey("nickname");
                string sImageURL = pJsonUnity.GetValueWithKey("profileImageUrl");
                string sBlock = pJsonUnity.GetValueWithKey("messageBlocked");
                string sHashedID = pJsonUnity.GetValueWithKey("hashedUserKey");
                string sChannelID = pJsonUnity.GetValueWithKey("channelUserKey");
                
                bool bBlock = false;
                
                // Empty strings become null, so callers of SeldeTraAccountUserInfo can test every
                // absent text field with a single null check.
                if(string.IsNullOrEmpty(sID) == true)
                    sID = null;
                if(string.IsNullOrEmpty(sNickName) == true)
                    sNickName = null;
                if(string.IsNullOrEmpty(sImageURL) == true)
                    sImageURL = null;
                if(string.IsNullOrEmpty(sHashedID) == true)
                    sHashedID = null;
                
                // messageBlocked defaults to false when it is empty or not boolean text.
                // Boolean.TryParse ignores case, so "True" gives true, while "1" or "yes" give
                // false.
                if(string.IsNullOrEmpty(sBlock) == true)
                {
                    bBlock = false;
                }
                else if(Boolean.TryParse(sBlock, out bBlock) == false)
                {
                    bBlock = false;
                }
                
                if(string.IsNullOrEmpty(sChannelID))
                    sChannelID = null;
                
                // The constructor takes the nickname first and the ID second, the reverse of the
                // order in which they were read above.
                SeldeTraAccountUserInfo userInfo = new SeldeTraAccountUserInfo(sNickName, sID, sImageURL, bBlock, sHashedID, sChannelID);
                
                // The info is stored on the manager before the success event, so the delegate can
                // read MyUserInfo at once. When parsing fails, the previously stored info is kept.
                SeldeTraAccountManager.GetInstance().SetUserInfo(userInfo);
                EventDelegateCall(SeldeTraAccountEventType.GetMyUserInfo_Success, SeldeTraAccountSettings.c_errorCodeSuccess, null);
            }
            catch
            {
                // Any exception thrown while reading fields or building the info ends here as
                // GetMyUserInfo_Fail with the parse-error constants.
                EventDelegateCall(SeldeTraAccountEventType.GetMyUserInfo_Fail
                    , SeldeTraAccountSettings.c_errorCodeJsonParseError, SeldeTraAccountSettings.c_sErrorMessageJsonParseError);
            }
        }

        private void Event_GetFriendsInfoSuccess(string sData)
        {
            BpJsonUnity.JSonUnity pJsonUnity = new BpJsonUnity.JSonUnity(sData);
            if(string.IsNullOrEmpty(pJsonUnity.GetError()) == false)
            {
                EventDelegateCall(SeldeTraAccountEventType.GetFriendsInfo_Fail
                    , SeldeTraAccountSettings.c_errorCodeJsonParseError, SeldeTraAccountSettings.c_sErrorMessageJsonParseError);

                // Returning here leaves the manager's FriendsList unchanged.
                return;
            }

            try
            {
                BpJsonUnity.JSonUnityArray pAppFriendArray = pJsonUnity.GetArrayWithKey("appFriends");
                BpJsonUnity.JSonUnityArray pOtherFriendArray = pJsonUnity.GetArrayWithKey("otherFriends");

                // Both arrays must be present; if either is missing, the whole response fails with
                // code -9000. Two empty arrays are still accepted and give an empty list.
                if(pAppFriendArray == null || pOtherFriendArray == null)
                {
                    EventDelegateCall(SeldeTraAccountEventType.GetFriendsInfo_Fail
                        , -9000, "Unknown error.");

                    return;
                }

                int nAppFriendCount = pAppFriendArray.Count;
                int nOtherFriendCount = pOtherFriendArray.Count;

                // The list is created with both counts known in advance. It is filled by
                // AddAppFriend and AddOtherFriend and published only after both loops complete.
                SeldeTraAccountFriendsInfoList friendInfoList = new SeldeTraAccountFriendsInfoList(nAppFriendCount, nOtherFriendCount);

                for(int i = 0; i < nAppFriendCount; i++)
                {
                    BpJsonUnity.JSonUnityObject pFriendObj;
                    pFriendObj = pAppFriendArray.GetObjectWithIndex(i);

                    string sUserID = pFriendObj.GetValueWithKey("userKey");
                    string sNickName = pFriendObj.GetValueWithKey("nickname");
                    string sProfileImageURL = pFriendObj.GetValueWithKey("profileImageUrl");
                    string sMessageBlocked = pFriendObj.GetValueWithKey("messageBlocked");
                    string sHaseUserID = pFriendObj.GetValueWithKey("hashedUserKey");
                    string sMessageUserKey = pFriendObj.GetValueWithKey("messageUserKey");

                    bool bMessageBlocked = false;
                    // App friends never read a supportedDevice key, so every app friend is built
                    // with bSupportedDevice true.
                    bool bSupportedDevice = true;

                    if(string.IsNullOrEmpty(sUserID) == true)
                        sUserID = null;
                    if(string.IsNullOrEmpty(sNickName) == true)
                        sNickName = null;
                    if(string.IsNullOrEmpty(sProfileImageURL) == true)
                        sProfileImageURL = null;
                    if(string.IsNullOrEmpty(sHaseUserID) == true)
                        sHaseUserID = null;

                    // messageBlocked follows the same rule as in the user info: false when empty
                    // or not "true"/"false" text.
                    if(string.IsNullOrEmpty(sMessageBlocked) == true)
                    {
                        bMessageBlocked = false;
                    }
                    else if(bool.TryParse(sMessageBlocked, out bMessageBlocked) == false)
                    {
                        bMessageBlocked = false;
                    }
                    if(string.IsNullOrEmpty(sMessageUserKey) == true)
                        sMessageUserKey = null;

                    SeldeTraAccountFriendInfo friendInfo = new SeldeTraAccountFriendInfo(sNickName, sUserID, sProfileImageURL
                                                                                   , bMessageBlocked, sHaseUserID
                                                                                   , bSupportedDevice, sMessageUserKey);

                    friendInfoList.AddAppFriend(friendInfo);
                }

                for(int i = 0; i < nOtherFriendCount; i++)
                {
                    BpJsonUnity.JSonUnityObject pFriendObj;
                    pFriendObj = pOtherFriendArray.GetObjectWithIndex(i);

                    string sUserID = pFriendObj.GetValueWithKey("userKey");
                    string sNickName = pFriendObj.GetValueWithKey("nickname");
                    string sProfileImageURL = pFriendObj.GetValueWithKey("profileImageUrl");
                    string sMessageBlocked = pFriendObj.GetValueWithKey("messageBlocked");
                    string sHashedUserID = pFriendObj.GetValueWithKey("hashedUserKey");
                    string sSupportedDevice = pFriendObj.GetValueWithKey("supportedDevice");
                    string sMessageUserKey = pFriendObj.GetValueWithKey("messageUserKey");

                    bool bMessageBlocked = false;
                    bool bSupportedDevice = true;

                    if(string.IsNullOrEmpty(sUserID) == true)
                        sUserID = null;
                    if(string.IsNullOrEmpty(sNickName) == true)
                        sNickName = null;
                    if(string.IsNullOrEmpty(sProfileImageURL) == true)
                        sProfileImageURL = null;
                    if(string.IsNullOrEmpty(sHashedUserID) == true)
                        sHashedUserID = null;

                    if(string.IsNullOrEmpty(sMessageBlocked) == true)
                    {
                        bMessageBlocked = false;
                    }
                    else if(bool.TryParse(sMessageBlocked, out bMessageBlocked) == false)
                    {
                        bMessageBlocked = false;
                    }

                    // supportedDevice defaults to true when it is empty or unparsable, the
                    // opposite default to messageBlocked. For example, "abc" gives true here but
                    // false for messageBlocked.
                    if(string.IsNullOrEmpty(sSupportedDevice) == true)
                    {
                        bSupportedDevice = true;
                    }
                    else if(bool.TryParse(sSupportedDevice, out bSupportedDevice) == false)
                    {
                        bSupportedDevice = true;
                    }
                    if(string.IsNullOrEmpty(sMessageUserKey) == true)
                        sMessageUserKey = null;

                    SeldeTraAccountFriendInfo friendInfo = new SeldeTraAccountFriendInfo(sNickName, sUserID, sProfileImageURL
                                                                                   , bMessageBlocked, sHashedUserID
                                                                                   , bSupportedDevice, sMessageUserKey);

                    friendInfoList.AddOtherFriend(friendInfo);
                }

                // Only the fully built list reaches the manager. An exception in either loop drops
                // the partial list and reports GetFriendsInfo_Fail instead.
                SeldeTraAccountManager.GetInstance().SetFriendsInfoList(friendInfoList);
                EventDelegateCall(SeldeTraAccountEventType.GetFriendsInfo_Success, SeldeTraAccountSettings.c_errorCodeSuccess, null);
            }
            catch
            {
                EventDelegateCall(SeldeTraAccountEventType.GetFriendsInfo_Fail
                    , SeldeTraAccountSettings.c_errorCodeJsonParseError, SeldeTraAccountSettings.c_sErrorMessageJsonParseError);
            }
        }

        private void Event_SendMessageSuccess(string sData)
        {
            // A send time is recorded only when the payload parses and names a non-negative
            // integer messageType and a non-empty receiverID. For example, messageType "3" with
            // receiverID "abc" records type 3 for "abc" and saves the history. SendMessage_Success
            // fires in every case, even for null data.
            if( string.IsNullOrEmpty(sData) == false )
            {
                BpJsonUnity.JSonUnity pJsonUnity = new BpJsonUnity.JSonUnity(sData);
                if (string.IsNullOrEmpty(pJsonUnity.GetError()) == true)
                {
                    string sMessageType = pJsonUnity.GetValueWithKey("messageType");
                    string sReceiverID = pJsonUnity.GetValueWithKey("receiverID");

                    Int32 nMessageType = -1;

                    // Requiring nMessageType >= 0 matches SeldeTraAccountManager, which applies
                    // the type and time-limit checks only to non-negative types.
                    if(string.IsNullOrEmpty(sMessageType) == false
                       && string.IsNullOrEmpty(sReceiverID) == false
                       && Int32.TryParse(sMessageType, out nMessageType) == true
                       && nMessageType >= 0)
                    {

                        // Message_TimeValueAdd does nothing for a type not registered with
                        // MessageType_Add. The save that follows prunes expired entries before
                        // writing the history file.
                        SeldeTraAccountSendMsgChecker.GetInstance().Message_TimeValueAdd(nMessageType, sReceiverID);
                        SeldeTraAccountManager.GetInstance().SaveKakaoMessageHistoryData();
                    }


                }
            }

            EventDelegateCall(SeldeTraAccountEventType.SendMessage_Success, SeldeTraAccountSettings.c_errorCodeSuccess, null);
        }

        private void Event_PostStory_forKakaoSuccess(string sData)
        {
            EventDelegateCall(SeldeTraAccountEventType.PostStory_forKakao_Success, SeldeTraAccountSettings.c_errorCodeSuccess, null);
        }

        private void Event_PostWall_forFBSuccess(string sData)
        {
			EventDelegateCall(SeldeTraAccountEventType.PostWall_forFB_Success, SeldeTraAccountSettings.c_errorCodeSuccess, null);
        }

		private void Event_InviteFriend_forFB_Success(string sData)
		{
			// Only null is caught here, and it is reported through EventDelegateCallForError as
			// -500 "Unknown error.". An empty string goes on to the JSON parser.
			if (sData == null)
			{
				EventDelegateCallForError (SeldeTraAccountEventType.InviteFriend_forFB_Fail, sData);
				return ;
			}

			SeldeTraAccountInviteFriendList inviteFriendList = new SeldeTraAccountInviteFriendList();

			try
			{
				BpJsonUnity.JSonUnity pJsonUnity = new BpJsonUnity.JSonUnity(sData);
				// Each element of the "data" array is read as a string invite ID.
				BpJsonUnity.JSonUnityArray data = pJsonUnity.GetArrayWithKey("data");

				// A missing "data" array is reported as a failure with the generic -500 code.
				if(data == null)
				{
					EventDelegateCallForError (SeldeTraAccountEventType.InviteFriend_forFB_Fail, null);
					return ;
				}
				// An empty data array gives an empty list and still reports
				// InviteFriend_forFB_Success.
				for(int i = 0; i < data.Count; i++)
				{
					string sInviteId = data.GetValueWithIndex(i);
					inviteFriendList.AddInviteId(sInviteId);
				}
			}
			catch(LitJson.JsonException)
			{
				// Only LitJson.JsonException becomes the failure event here. In that case the
				// manager's invite list is left as it was.
				EventDelegateCallForError (SeldeTraAccountEventType.InviteFriend_forFB_Fail, null);
				return ;
			}

			// The new list replaces any earlier one on the manager before success is reported.
			SeldeTraAccountManager.GetInstance().SetInviteFriendsList(inviteFriendList);
			EventDelegateCall(SeldeTraAccountEventType.InviteFriend_forFB_Success, SeldeTraAccountSettings.c_errorCodeSuccess, null);
		}

        #endregion


        #region fail callback functions

        /// <summary>
        /// Each fail handler forwards its payload to EventDelegateCallForError with its own event
        /// type, so the code and message come from the errorCode and errorMessage keys.
        /// </summary>
        private void Event_InitializeFail(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.Initialize_Fail, sErrorData);
        }

        private void Event_AutoSignInFail(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.AutoSignIn_Fail, sErrorData);
        }

        private void Event_AccountSignInFail(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.AccountSignIn_Fail, sErrorData);
        }

        private void Event_DeviceSignInFail(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.DeviceSignIn_Fail, sErrorData);
        }

        private void Event_GuestLoginFail(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.GuestLogin_Fail, sErrorData);
        }

        private void Event_LogoutFail(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.Logout_Fail, sErrorData);
        }

        private void Event_Unregister_forKakaoFail(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.Unregister_forKakao_Fail, sErrorData);
        }

        private void Event_DisconnectChannel_forFBFail(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.DisconnectChannel_forFB_Fail, sErrorData);
        }

        private void Event_GetUserInfoFail(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.GetMyUserInfo_Fail, sErrorData);
        }

        private void Event_GetFriendsInfoFail(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.GetFriendsInfo_Fail, sErrorData);
        }

        private void Event_SendMessageFail(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.SendMessage_Fail, sErrorData);
        }

        private void Event_PostStory_forKakaoFail(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.PostStory_forKakao_Fail, sErrorData);
        }

        private void Event_PostWall_forFBFail(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.PostWall_forFB_Fail, sErrorData);
        }

        private void Event_InviteFriend_forFB_Fail(string sErrorData)
        {
			EventDelegateCallForError(SeldeTraAccountEventType.InviteFriend_forFB_Fail, sErrorData);
        }

        /// <summary>
        /// These three map onto the AutoSignIn_Fail_* event types, so the delegate can tell which
        /// kind of sign-in the automatic attempt needs next.
        /// </summary>
        private void Event_NoAccount(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.AutoSignIn_Fail_NoAccount, sErrorData);
        }

        private void Event_NeedDeviceSignIn(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.AutoSignIn_Fail_NeedDeviceSignIn, sErrorData);
        }

        private void Event_NeedAccountSignIn(string sErrorData)
        {
            EventDelegateCallForError(SeldeTraAccountEventType.AutoSignIn_Fail_NeedAccountSignIn, sErrorData);
        }

        #endregion

        private void OnEnable()
        {
            // Keeps the listener alive across scene loads, so callbacks still find an object with
            // the registered name.
            GameObject.DontDestroyOnLoad(this.gameObject);

            // Passes this object's name to the helper so callbacks reach this listener. Calling
            // the manager here also creates the manager and its helper if they do not exist yet.
            SeldeTraAccountManager.GetInstance().GetHelper().SetCallbackGameObjectName(this.gameObject.name);
        }

    }
}
