/// <summary>
/// Enums and callback delegate signatures for the native platform plugins: CDN patch download
/// progress, Google Play login and lookups, JSON value kinds, account sign-in and social features,
/// offer and popup views, in-app purchase, push, text input and web views. Each delegate reports an
/// event as one of these enum values, and some add an error code and message or a product ID.
/// Nothing here holds state or runs code; callers compare incoming values against these members.
/// </summary>
public enum eBpCDNEventType
{
	Success_StorageCheck = 0,
	Success_ConnectConfigServer,
	Success_DownloadPatchListFile,
	Success_GenerateDownloadFileList,
	Success_DownloadPatchFiles,
	Info_NotNeedToDownload_GenerateDownloadFileList,
	Info_NeedToDownload_GenerateDownloadFileList,
	CannotProcess_CompulsionPatch_ConnectConfigServer,
	CannotProcess_RecommendPatchVersion_ConnectConfigServer,
	Error_NotEnoughStorage_StorageCheck,
	Error_ServerAccessFail_ConnectConfigServer,
	Error_ServerDataParseFail_ConnectConfigServer,
	Error_CDNAccessFail_DownloadPatchListFile,
	Error_PatchListDataParseFail_DownloadPatchListFile,
	Error_CDNAssessFail_DownloadPatchFiles,
	Error_NotEnoughStorage_DownloadPatchFiles,
}

/// <summary>
/// Each step's number equals its value, 0 to 6, and the suffix of each eBpCDNEventType member names
/// the step it reports on; for example, Error_CDNAccessFail_DownloadPatchListFile belongs to
/// Step3_DownloadPatchListFile.
/// </summary>
public enum eBpCDNProcessStep
{
	Step0_None = 0,
	Step1_StorageCheck,
	Step2_ConnectConfigServer,
	Step3_DownloadPatchListFile,
	Step4_GenerateDownloadFileList,
	Step5_DownloadPatchFiles,
	Step6_DownloadComplete,
}

public enum eBpCDNServiceType
{
	Type_Dev = 0,
	Type_Qa,
	Type_Service,
}

public enum eBpCDNWWWStatus
{
	/// <summary>
	/// Connect is 0, so an unassigned field of this type reads as Connect.
	/// </summary>
	Connect = 0,
	Successed,
	TimeOut,
	Error,
}

namespace BpGooglePlayService
{
	public delegate void BpGooglePlayServiceEventDelegate(BpGooglePlayServiceEventType callbackType, string sMessage);

	public enum BpGooglePlayServiceEventType
	{
		BpGooglePlayService_Login_Success = 0,
		BpGooglePlayService_Login_Fail,
		BpGooglePlayService_Logout_Success,
		BpGooglePlayService_Get_AchievementsInfo,
		BpGooglePlayService_Get_LeaderboardInfo,

		/// <summary>
		/// An alias with the same value, 0, as BpGooglePlayService_Login_Success; one switch cannot
		/// list both as case labels because duplicate constants do not compile, and ToString on 0
		/// may return either name.
		/// </summary>
		LoginSuccess = BpGooglePlayService_Login_Success,
	}
}

namespace BpJsonUnity
{
	public enum eJSonUnityValueType
	{
		Type_None = 0,
		Type_Boolean,
		Type_Double,
		Type_Int,
		Type_Long,
		Type_Null,
		Type_String,
		Type_Array,
		Type_Object,
	}
}

namespace SeldeTraAccount
{
	public delegate void SeldeTraAccountEventDelegate(SeldeTraAccountEventType callbackType, int nError, string sErrorMessage);

	/// <summary>
	/// Most operations are listed as Success and Fail pairs, but AutoSignIn adds three specific
	/// failures and SendMessage adds two, so matching only the plain _Fail member misses those
	/// cases.
	/// </summary>
	public enum SeldeTraAccountEventType
	{
		Initialize_Success = 0,
		Initialize_Fail,
		AutoSignIn_Success,
		AutoSignIn_Fail,
		AutoSignIn_Fail_NoAccount,
		AutoSignIn_Fail_NeedDeviceSignIn,
		AutoSignIn_Fail_NeedAccountSignIn,
		AccountSignIn_Success,
		AccountSignIn_Fail,
		DeviceSignIn_Success,
		DeviceSignIn_Fail,
		GuestLogin_Success,
		GuestLogin_Fail,
		Logout_Success,
		Logout_Fail,
		Unregister_forKakao_Success,
		Unregister_forKakao_Fail,
		DisconnectChannel_forFB_Success,
		DisconnectChannel_forFB_Fail,
		GetMyUserInfo_Success,
		GetMyUserInfo_Fail,
		GetFriendsInfo_Success,
		GetFriendsInfo_Fail,
		SendMessage_Success,
		SendMessage_Fail,
		SendMessage_Fail_NotDefinedMessageType,
		SendMessage_Fail_TimeLimit,
		PostStory_forKakao_Success,
		PostStory_forKakao_Fail,
		PostWall_forFB_Success,
		PostWall_forFB_Fail,
		InviteFriend_forFB_Success,
		InviteFriend_forFB_Fail,
	}
}

namespace SeldeTraAchievement
{
	public delegate void SeldeTraAchievementEventDelegate(SeldeTraAchievementEventType callbackType);

	public enum SeldeTraAchievementEventType
	{
		AchievementViewOpen = 0,
		AchievementViewClose,
		AchievementViewFail,
		AchievementViewReward,
	}
}

namespace SeldeTraCoupon
{
	public delegate void SeldeTraCouponEventDelegate(SeldeTraCouponEventType callbackType);

	public enum SeldeTraCouponEventType
	{
		CouponViewOpen = 0,
		CouponViewClose,
		CouponViewFail,
		CouponViewReward,
	}
}

namespace SeldeTraCustomerSupport
{
	public delegate void SeldeTraCustomerSupportEventDelegate(SeldeTraCustomerSupportEventType callbackType, int nError, string sErrorMessage);

	public enum SeldeTraCustomerSupportEventType
	{
		CustomerSupportConsultSuccess = 0,
		CustomerSupportConsultFailed,
		CustomerSupportReviewSuccess,
		CustomerSupportReviewFailed,
	}

	public enum eSELDETRACustomerSupport_ShowConsult_StartPage
	{
		/// <summary>
		/// Home is 0, so an unset start page means the home page.
		/// </summary>
		eSELDETRACustomerSupport_ShowConsult_StartPage_Home = 0,
		eSELDETRACustomerSupport_ShowConsult_StartPage_FAQ,
		eSELDETRACustomerSupport_ShowConsult_StartPage_Consult,
		eSELDETRACustomerSupport_ShowConsult_StartPage_Guide,
		eSELDETRACustomerSupport_ShowConsult_StartPage_MyConsultList,
	}
}

namespace SeldeTraFreeCharge
{
	public delegate void SeldeTraFreeChargeEventDelegate(SeldeTraFreeChargeEventType callbackType);

	public enum SeldeTraFreeChargeEventType
	{
		FreeChargeViewOpen = 0,
		FreeChargeViewClose,
		FreeChargeViewFail,
		FreeChargeViewReward,
	}
}

namespace SeldeTraInApp
{
	public delegate void SeldeTraInAppCallbackDelegate(SeldeTraInAppCallbackType callbackType, int nError, string sProductID);

	public enum SeldeTraInAppCallbackType
	{
		/// <summary>
		/// None is 0, so a default value reports no purchase outcome rather than a success.
		/// </summary>
		None = 0,
		Purchase_Success,
		Purchase_Fail,
		Purchase_Cancel,
	}

	public enum eBpInApp_MarketType
	{
		/// <summary>
		/// MainMarket is 0 and therefore the default when no market is set.
		/// </summary>
		eBpInApp_MarketType_MainMarket = 0,
		eBpInApp_MarketType_CAYENNE,
		eBpInApp_MarketType_FAREASTONE,
	}
}

namespace SeldeTraMarblePop
{
	public delegate void SeldeTraMarblePopEventDelegate(SeldeTraMarblePopEventType callbackType);

	/// <summary>
	/// The Popup and Notice groups each list Open, Close, Fail and Reward in the same order, so
	/// NoticeViewOpen is 4, exactly four past PopupViewOpen.
	/// </summary>
	public enum SeldeTraMarblePopEventType
	{
		PopupViewOpen = 0,
		PopupViewClose,
		PopupViewFail,
		PopupViewReward,
		NoticeViewOpen,
		NoticeViewClose,
		NoticeViewFail,
		NoticeViewReward,
	}

	public enum eSELDETRAMarblePop_NoticeLocType
	{
		/// <summary>
		/// Numbering starts at 1, so the default value 0 matches no member; Intro is 1 and InGame
		/// is 2.
		/// </summary>
		NoticeLocType_Intro = 1,
		NoticeLocType_InGame,
	}

	public enum eSeldeTraMarblePop_LocationType
	{
		/// <summary>
		/// This enum also starts at 1, with Main 1, Event 2 and Etc 3, and 0 has no name.
		/// </summary>
		LocType_Main = 1,
		LocType_Event,
		LocType_Etc,
	}
}

namespace SeldeTraPush
{
	public delegate void SeldeTraPushReceiveRemotePushEventDelegate(string sGameData, string sAlertData);
	/// <summary>
	/// Reports the push setting as a bool alongside the event type.
	/// </summary>
	public delegate void SeldeTraPushRequestCallbackEventDelegate(SeldeTraPushRequestCallbackEventType eventType, bool bGettedPushState);
}

namespace BpTextField
{
	public enum BpTextFieldCallbackType
	{
		KeyboardShow = 0,
		KeyboardHide,
		KeyboardTouchDone,
	}

	public enum BpTextFieldKeyboardType
	{
		Default = 0,
		Ascii,
		Email,
		URL,
		Number,
	}

	public delegate void BpTextFieldUnityDelegate(BpTextFieldCallbackType callbackType);
}

namespace BpWebView
{
	public delegate void BpWebViewCallbackDelegate(BpWebViewCallbackType callbackType);

	/// <summary>
	/// WebView_None is 0 and is the only member not tied to a load result or a button touch.
	/// </summary>
	public enum BpWebViewCallbackType
	{
		WebView_None = 0,
		WebView_FinishLoad,
		WebView_FailLoad,
		WebView_ButtonTouched,
	}
}
