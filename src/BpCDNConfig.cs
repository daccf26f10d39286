using System;
using UnityEngine;
using BpJsonUnity;

/// <summary>
/// Single shared config filled from the server settings JSON; the lazy singleton is not guarded for
/// use from more than one thread.
/// </summary>
public class BpCDNConfig 
{
	/********************* Protected Variables *********************/

	// Json Format인 필드 이름의 String Data
	private static string BPCDNCONFIG_KEY_VALUE														= "value";

	private static string BPCDNCONFIG_KEY_CDNINFO													= "cdnInfo";
	private static string BPCDNCONFIG_CDNINFO_KEY_DOMAIN_WEB										= "domain_web";
	private static string BPCDNCONFIG_CDNINFO_KEY_DOMAIN_WEB_PORT									= "domain_web_port";
	private static string BPCDNCONFIG_CDNINFO_KEY_DOMAIN_UPDATE										= "domain_update";
	private static string BPCDNCONFIG_CDNINFO_KEY_DOMAIN_BATTLE										= "domain_battle";
	private static string BPCDNCONFIG_CDNINFO_KEY_DOMAIN_BATTLE_PORT								= "domain_battle_port";
	private static string BPCDNCONFIG_CDNINFO_KEY_DOMAIN_CDN										= "domain_cdn";
	private static string BPCDNCONFIG_CDNINFO_KEY_CDNDATAREVISION									= "cdndatarevision";
	private static string BPCDNCONFIG_CDNINFO_KEY_RECOMMENDPATCHVERSION								= "recommendpatchversion";
	private static string BPCDNCONFIG_CDNINFO_KEY_COMPULSIONPATCHVERSION							= "compulsionpatchversion";
	private static string BPCDNCONFIG_CDNINFO_KEY_PATCHPOPUPMESSAGE									= "patchpopupmessage";
	private static string BPCDNCONFIG_CDNINFO_KEY_COUPON_ENABLE										= "couponenable";
	private static string BPCDNCONFIG_CDNINFO_KEY_GIFT_ITEM_ENABLE									= "giftitemenable";
	private static string BPCDNCONFIG_CDNINFO_KEY_GIFT_SOCIALPOINT_ENABLE							= "giftsocialpointenable";
	private static string BPCDNCONFIG_CDNINFO_KEY_CRASHREPORT_ENABLE									= "crashreportenable";
	private static string BPCDNCONFIG_CDNINFO_KEY_GUESTLOGINPOPUP_ENABLE							= "guestloginpopupenable";
	private static string BPCDNCONFIG_CDNINFO_KEY_REVIEW_ENABLE										= "reviewenable";
	private static string BPCDNCONFIG_CDNINFO_KEY_FRIENDINVITE_ENABLE								= "friendinvite";
	private static string BPCDNCONFIG_CDNINFO_KEY_SERVER_TYPE										= "servertype";

	// 전역 객체 Instance
	private static BpCDNConfig pInstance; 

	private BpCDNConfig() {}

	// 전역 객체 반환 함수
	public static BpCDNConfig GetInstance()
	{
		if (pInstance == null)
			pInstance = new BpCDNConfig();

		return pInstance;
	}

	/********************** Public Variables ***********************/

	// 무한대전 서버 타입
	public string GameServerTYPE
	{
		get { return m_sGameServerTYPE; }
		set { m_sGameServerTYPE = value; }
	}

	// 게임 서버 URL
	public string GameServerURL
	{
		get { return m_sGameServerURL; }
		set { m_sGameServerURL = value; }
	}

	// 게임 서버 포트번호
	public int GameServerPortNum
	{
		get { return m_nGameServerPortNum; }
		set { m_nGameServerPortNum = value; }
	}

	// 게임 업데이트 URL
	public string UpdateURL
	{
		get { return m_sUpdateURL; }
		set { m_sUpdateURL = value; }
	}

	// 게임 배틀 서버 URL
	public string BattleServerURL
	{
		get { return m_sBattleServerURL; }
		set { m_sBattleServerURL = value; }
	}

	// 게임 배틀 서버 포트번호
	public int BattleServerPortNum
	{
		get { return m_nBattleServerPortNum; }
		set { m_nBattleServerPortNum = value; }
	}

	// CDN URL
	public string CDNURL
	{
		get { return m_sCDNURL; }
		set { m_sCDNURL = value; }
	}

	// CDN 데이터 리비전
	public int CDNDataRevision
	{
		get { return m_nCDNDataRevision; }
		set { m_nCDNDataRevision = value; }
	}

	// 패치 버전 관련
	public string RecommendPatchVersion
	{
		get { return m_sRecommendPatchVersion; }
		set { m_sRecommendPatchVersion = value; }
	}

	public string CompulsionPatchVersion
	{
		get { return m_sCompulsionPatchVersion; }
		set { m_sCompulsionPatchVersion = value; }
	}

	public string CompulsionPatchPopupMessage
	{
		get { return m_sCompulsionPatchPopupMessage; }
		set { m_sCompulsionPatchPopupMessage = value; }
	}

	// 쿠폰
	public bool CouponEnable
	{
		get { return m_bCouponEnable; }
		set { m_bCouponEnable = value; }
	}

	// 아이템 선물
	public bool GiftItemEnable
	{
		get { return m_bGiftItemEnable; }
		set { m_bGiftItemEnable = value; }
	}

	// 하트 선물
	public bool GiftSocialPointEnable
	{
		get { return m_bGiftSocialPointEnable; }
		set { m_bGiftSocialPointEnable = value; }
	}

	// 비정상종료(DUMP) enable
	public bool CrashReportEnable
	{
		get { return m_bCrashReportEnable; }
		set { m_bCrashReportEnable = value; }
	}

	// Guest 경고 팝업 enable
	public bool GuestLoginPopupEnable
	{
		get { return m_bGuestLoginPopupEnable; }
		set { m_bGuestLoginPopupEnable = value; }
	}

	// 스토어 리뷰 팝업 enable
	public bool ReviewEnable
	{
		get { return m_bReviewEnable; }
		set { m_bReviewEnable = value; }
	}

	//친구초대 추천 사용
	public bool FriendInviteEnable
	{
		get { return m_bFriendInviteEnable; }
		set { m_bFriendInviteEnable = value; }
	}

	/********************** Public Functions ***********************/

	// CDN Json 문자열에서 변수 초기화 시키는 함수
	public void ParseBpCDNConfigJSONData(string sJsonString)
	{
		JSonUnity configJsonParser = new JSonUnity(sJsonString);
		if (!string.IsNullOrEmpty(configJsonParser.GetError()))
		{
			// Json Data 분석 실패
			return;
		}

		// 항목별 분석하여 입력

		// 1. Root
		int nValue = -1;
		// The root "value" must parse to 0, or nothing is read and the config stays invalid.
		string sValue = GetValueSafetyFromJSONRoot(configJsonParser, BPCDNCONFIG_KEY_VALUE);
		if (sValue == null)
		{
			return;
		}
		if (!int.TryParse(sValue, out nValue))
		{
			return;
		}
		if (nValue != 0)
		{
			// CDN Json Data에서 Value가 0이 아니면 Return
			// ErrorHandling
			return;
		}

		JSonUnityObject cdnInfoJsonParser = configJsonParser.GetObjectWithKey(BPCDNCONFIG_KEY_CDNINFO);
		if (cdnInfoJsonParser == null)
		{
			return;
		}
		// Fields are assigned one by one and parsing stops at the first missing or bad field, so
		// after a failure the earlier fields keep their new values while the later ones keep their
		// old ones.
		m_sGameServerURL = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_DOMAIN_WEB);
		if (m_sGameServerURL == null)
		{
			return;
		}
		// 해당 부분은 게임서버 접속에 사용되지 않음
		string sGameServerPortNum = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_DOMAIN_WEB_PORT);
		if (sGameServerPortNum == null)
		{
			return;
		}
		// TryParse writes 0 into the field on failure, so a bad port leaves 0 rather than the -1
		// default.
		if (!int.TryParse(sGameServerPortNum, out m_nGameServerPortNum))
		{
			return;
		}
		m_sUpdateURL = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_DOMAIN_UPDATE);
		if (m_sUpdateURL == null)
		{
			return;
		}
		m_sBattleServerURL = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_DOMAIN_BATTLE);
		if (m_sBattleServerURL == null)
		{
			return;
		}
		string sBattleServerPortNum = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_DOMAIN_BATTLE_PORT);
		if (sBattleServerPortNum == null)
		{
			return;
		}
		if (!int.TryParse(sBattleServerPortNum, out m_nBattleServerPortNum))
		{
			return;
		}
		m_sCDNURL = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_DOMAIN_CDN);
		if (m_sCDNURL == null)
		{
			return;
		}
		string sCDNDataRevision = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_CDNDATAREVISION);
		if (sCDNDataRevision == null)
		{
			return;
		}
		if (!int.TryParse(sCDNDataRevision, out m_nCDNDataRevision))
		{
			return;
		}

		m_sRecommendPatchVersion = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_RECOMMENDPATCHVERSION);
		if (m_sRecommendPatchVersion == null)
		{
			return;
		}

		m_sCompulsionPatchVersion = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_COMPULSIONPATCHVERSION);
		if (m_sCompulsionPatchVersion == null)
		{
			return;
		}

		m_sCompulsionPatchPopupMessage = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_PATCHPOPUPMESSAGE);
		if (m_sCompulsionPatchPopupMessage == null)
		{
			return;
		}

		// 쿠폰 enable여부
		string sCouponEnable = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_COUPON_ENABLE);
		if (sCouponEnable == null)
		{
			return;
		}
		// Only lowercase "y" or "n" are accepted; any other value, including "Y", stops parsing
		// and leaves the config invalid.
		if (sCouponEnable.CompareTo("y") == 0)
		{
			m_bCouponEnable = true;
		}
		else if (sCouponEnable.CompareTo("n") == 0)
		{
			m_bCouponEnable = false;
		}
		else
		{
			// "y", "n"만 받도록 처리함.
			return;
		}

		// 아이템 선물 enable여부
		string sGiftItemEnable = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_GIFT_ITEM_ENABLE);
		if (sGiftItemEnable == null)
		{
			return;
		}
		if (sGiftItemEnable.CompareTo("y") == 0)
		{
			m_bGiftItemEnable = true;
		}
		else if (sGiftItemEnable.CompareTo("n") == 0)
		{
			m_bGiftItemEnable = false;
		}
		else
		{
			// "y", "n"만 받도록 처리함.
			return;
		}

		// 하트 선물 enable여부
		string sGiftSocialPointEnable = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_GIFT_SOCIALPOINT_ENABLE);
		if (sGiftSocialPointEnable == null)
		{
			return;
		}
		if (sGiftSocialPointEnable.CompareTo("y") == 0)
		{
			m_bGiftSocialPointEnable = true;
		}
		else if (sGiftSocialPointEnable.CompareTo("n") == 0)
		{
			m_bGiftSocialPointEnable = false;
		}
		else
		{
			// "y", "n"만 받도록 처리함.
			return;
		}

		// 비정상종료(DUMP) enable여부
		string sCrashReportEnable = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_CRASHREPORT_ENABLE);
		if (sCrashReportEnable == null)
		{
			return;
		}
		if (sCrashReportEnable.CompareTo("y") == 0)
		{
			m_bCrashReportEnable = true;
		}
		else if (sCrashReportEnable.CompareTo("n") == 0)
		{
			m_bCrashReportEnable = false;
		}
		else
		{
			// "y", "n"만 받도록 처리함.
			return;
		}

		// Guest 경고 팝업 enable여부
		string sGuestLoginPopupEnable = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_GUESTLOGINPOPUP_ENABLE);
		if (sGuestLoginPopupEnable == null)
		{
			return;
		}
		if (sGuestLoginPopupEnable.CompareTo("y") == 0)
		{
			m_bGuestLoginPopupEnable = true;
		}
		else if (sGuestLoginPopupEnable.CompareTo("n") == 0)
		{
			m_bGuestLoginPopupEnable = false;
		}
		else
		{
			// "y", "n"만 받도록 처리함.
			return;
		}

		// 스토어 리뷰 팝업 enable여부
		string sReviewEnable = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_REVIEW_ENABLE);
		if (sReviewEnable == null)
		{
			return;
		}
		if (sReviewEnable.CompareTo("y") == 0)
		{
			m_bReviewEnable = true;
		}
		else if (sReviewEnable.CompareTo("n") == 0)
		{
			m_bReviewEnable = false;
		}
		else
		{
			// "y", "n"만 받도록 처리함.
			return;
		}

		//친구추천 Enable여부
		string sFriendInviteEnable = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_FRIENDINVITE_ENABLE);
		if (sFriendInviteEnable == null)
		{
			return;
		}
		if (sFriendInviteEnable.CompareTo("y") == 0)
		{
			m_bFriendInviteEnable = true;
		}
		else if (sFriendInviteEnable.CompareTo("n") == 0)
		{
			m_bFriendInviteEnable = false;
		}
		else
		{
			// "y", "n"만 받도록 처리함.
			return;
		}

		// Server type is optional: null here does not stop parsing or block validity.
		m_sGameServerTYPE = GetValueSafetyFromCDNInfo(cdnInfoJsonParser, BPCDNCONFIG_CDNINFO_KEY_SERVER_TYPE);

		// 여기에 넣는 이유 : 위의 Error Handling에서 return되어도 아래 변수SET되지 않음.
		m_bIsValid = true;
	}

	// Json Parsing 성공 여부 반환 함수
	public bool IsJsonParsingValid()
	{
		return m_bIsValid;
	}

	/********************** Private Functions ***********************/

	// Json Root에서 해당 Key값에 대한 Value 문자열을 반환하는 함수
	string GetValueSafetyFromJSONRoot(JSonUnity configJsonParser, string sKey)
	{
		string sValue = configJsonParser.GetValueWithKey(sKey);
		// Empty strings are treated the same as missing keys, so a field present with "" also
		// fails parsing.
		if (string.IsNullOrEmpty(sValue))
		{
			// ErrorHandling
			return null;
		}
		return sValue;
	}

	// cdnInfo Json Object에서 해당 Key값에 대한 Value 문자열을 반환하는 함수
	string GetValueSafetyFromCDNInfo(JSonUnityObject cdnInfoJsonObject, string sKey)
	{
		string sValue = cdnInfoJsonObject.GetValueWithKey(sKey);
		if (string.IsNullOrEmpty(sValue))
		{
			// ErrorHandling
			return null;
		}
		return sValue;
	}

	/********************** Private Variables ***********************/

	// 무한대전 서버 타입
	private string m_sGameServerTYPE;

	// 게임 서버 URL
	private string m_sGameServerURL;

	// 게임 서버 포트 넘버
	private int m_nGameServerPortNum = -1;

	// 게임 업데이트 URL
	private string m_sUpdateURL;

	// 배틀 서버 URL
	private string m_sBattleServerURL;

	// 배틀 서버 포트 넘버
	private int m_nBattleServerPortNum = -1;

	// CDN URL
	private string m_sCDNURL;

	// CDN 데이터 리비전
	private int m_nCDNDataRevision = -1;

	// 패치 버전
	private string m_sRecommendPatchVersion;

	// 강제 패치 버전
	private string m_sCompulsionPatchVersion;

	// 강제 패치 Popup Message
	private string m_sCompulsionPatchPopupMessage;

	// 쿠폰 기능
	private bool m_bCouponEnable;

	// 아이템 선물 기능
	private bool m_bGiftItemEnable;

	// 하트 선물 기능
	private bool m_bGiftSocialPointEnable;

	// 비정상종료(DUMP) 기능
	private bool m_bCrashReportEnable;

	// Guest 경고 팝업 기능
	private bool m_bGuestLoginPopupEnable;

	// 스토어 리뷰 팝업 기능
	private bool m_bReviewEnable;

	// 친구초대 기능
	private bool m_bFriendInviteEnable;

	// Valid한 정보인지 판별 (에러처리 되지 않으면 값이 세팅된 상태임)
	private bool m_bIsValid;
}
