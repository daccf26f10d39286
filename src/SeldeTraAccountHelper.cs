/*
 * Wraps a Java bridge class for account sign-in, user and friend queries, messaging and posting.
 * Each method makes one static call, packing its arguments in an object array whose order must
 * match the Java method's parameters. When no bridge exists, every call does nothing and
 * GetUserToken returns null. Apart from GetUserToken, the requests return nothing here.
 */
using UnityEngine;

public class SeldeTraAccountHelper {
	private const string m_sBridgeClassName = "bp.bridge.BridgeForQUASARENAccount";
	private AndroidJavaClass m_bridgeClass = null;
	
	/// <summary>
	/// This instance flag is checked once in the constructor; while it is false, the bridge class
	/// is created.
	/// </summary>
	private bool m_bIsUnityEditor = false;
		
	public SeldeTraAccountHelper()
	{
		if(!m_bIsUnityEditor)
			m_bridgeClass = new AndroidJavaClass(m_sBridgeClassName);
	}
	
	public string GetUserToken() {
		if(m_bridgeClass != null) {
			// The only call here that returns a value, a string taken straight from the bridge.
			return m_bridgeClass.CallStatic<string>("GetUserToken");
		}
		return null;
	}
	
	public void Request_Initialize() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestInitialize");
		}
	}
	
	public void Request_AutoSignIn() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestAutoSignIn");
		}
	}
	
	public void Request_AccountSignIn() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestAccountSignIn");
		}
	}
	
	public void Request_DeviceSignIn() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestDeviceSignIn");
		}
	}
	
	public void Request_GuestLogin() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestGuestLogin");
		}
	}

	public void Request_Logout() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestLogout");
		}
	}

	public void Request_Unregister_forKakao() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestUnregister_forKakao");
		}
	}
	
	public void Request_DisconnectChannel_forFB() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestDisconnectChannel_forFB");
		}
	}
	
	/// <summary>
	/// The Java method called is RequestGetUserInfo, a different name from this method.
	/// </summary>
	public void Request_GetMyUserInfo() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestGetUserInfo");
		}
	}
	
	public void Request_GetFriendsInfo() {
		if(m_bridgeClass != null) {
			m_bridgeClass.CallStatic("RequestGetFriendsInfo");
		}
	}
	
	public void Request_SendMessage_forKakao(int nMessageType, string sReceiverID, string sMessage, string sTemplateID, string sConnectBtnText, string sImageFilePath) {
		if(m_bridgeClass != null) {
			// Six arguments in this order: message type, receiver id, message, template id, button
			// text, image path; the Java method name differs from this one.
			object[] args = new object[6];
			args[0] = nMessageType;
			args[1] = sReceiverID;
			args[2] = sMessage;
			args[3] = sTemplateID;
			args[4] = sConnectBtnText;
			args[5] = sImageFilePath;
			m_bridgeClass.CallStatic("RequestSendLinkMessage_forKakao", args);
		}
	}

	public void Request_SendMessage_forFB(int nMessageType, string sReceiverMessageUserKey, string sTitle, string sMessage) {
		if(m_bridgeClass != null) {
			// nMessageType is boxed as an int, and the three strings follow in the order receiver
			// key, title, message.
			object[] args = new object[4];
			args[0] = nMessageType;
			args[1] = sReceiverMessageUserKey;
			args[2] = sTitle;
			args[3] = sMessage;
			
			m_bridgeClass.CallStatic("RequestSendMessage_forFB", args);
		}
	}
	
	public void Request_PostStory_forKakao(string sMessage, string sImageFilePath) {
		if(m_bridgeClass != null) {
			object[] args = new object[2];
			args[0] = sMessage;
			args[1] = sImageFilePath;
			
			m_bridgeClass.CallStatic("RequestPostStory_forKakao", args);
		}
	}
	
	/// <summary>
	/// Three strings in the order description, link URL, image URL.
	/// </summary>
	public void Request_PostWall_forFB(string sDescriptionMessage, string sLinkURL, string sImageURL) {
		if(m_bridgeClass != null) {
			object[] args = new object[3];
			args[0] = sDescriptionMessage;
			args[1] = sLinkURL;
			args[2] = sImageURL;
			m_bridgeClass.CallStatic("RequestPostWall_forFB", args);
		}
	}
	
	public void Request_InviteFriend_forFB(string sTitle, string sMessage) {
		if(m_bridgeClass != null) {
			object[] args = new object[2];
			args[0] = sTitle;
			args[1] = sMessage;
			// This Java name keeps the underscore after Request, unlike the other calls.
			m_bridgeClass.CallStatic("Request_InviteFriend_forFB", args);
		}
	}

	public void SetCallbackGameObjectName(string sGameObjectName) {
		if(m_bridgeClass != null) {
			object[] args = new object[1];
			args[0] = sGameObjectName;
			m_bridgeClass.CallStatic("SetCallbackGameObjectName", args);
		}
	}
}
