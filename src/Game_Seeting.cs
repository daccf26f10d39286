/*
 * Resolves build- and environment-dependent settings. The server tier, nation code and Android
 * market are read from a JSON "build" text resource and cached in static fields. Each URL getter
 * prefers a value from BpCDNConfig and otherwise picks a built-in address by nation and tier.
 * Get_Server resolves the tier that most getters need, and the nation and market getters read the
 * build file lazily on first use. Getters return an empty string when no branch matches, such as
 * an unresolved tier.
 */
using UnityEngine;
using System.Collections.Generic;
using BpJsonUnity;
using Network_Web;

/// <summary>
/// NONE marks a tier not yet resolved; the other values are cast straight from the build file's
/// integer servertype, so their numbers must match it.
/// </summary>
public enum SERVER_TYPE
{
	NONE = -1,
	TEST = 0,
	QA = 1,
	REAL = 2
}

static public class Game_Setting
{
	static Dictionary<string, int> hl;
	
	public static bool m_bCBT_Flag = true;
	
    /// <summary>
    /// Indexed by the build file's integer nation value: 0 gives kr, 1 tw, 2 jp, and any other
    /// number throws IndexOutOfRangeException.
    /// </summary>
    static string[] targetNatiton = { "kr", "tw", "jp"};
    /// <summary>
    /// Cached nation code; empty means it has not yet been read from the build file.
    /// </summary>
    static string local = string.Empty;
	/// <summary>
	/// Cached market index from the build file; -1 means it has not yet been read.
	/// </summary>
	static int marketType = -1;
	
	//! 서버 설정 후 체크
	static private SERVER_TYPE returnServer = SERVER_TYPE.NONE;
	/// <summary>
	/// A non-null GameServerTYPE from BpCDNConfig wins and is never cached; an unrecognised string
	/// there falls back to the cached tier, which is NONE if nothing was read. Otherwise the build
	/// file is read once, also filling the nation and market caches, and later calls return the
	/// cached tier.
	/// </summary>
	static public SERVER_TYPE Get_Server()
	{
		SERVER_TYPE retServerType = SERVER_TYPE.NONE;
		
		retServerType = returnServer;

        if (BpCDNConfig.GetInstance().GameServerTYPE == null)
        {
			//! NONE일경우 셋팅
			if (retServerType == SERVER_TYPE.NONE)
			{
				TextAsset buildAsset = (TextAsset)Resources.Load("build");
				if( buildAsset == null )
				{
					returnServer = SERVER_TYPE.TEST;
				}
				else
				{
					JSonUnity buildInfo = new JSonUnity (buildAsset.text);
					// int.Parse throws unless servertype is an integer string; for example "2"
					// casts to REAL.
					returnServer = (SERVER_TYPE)(int.Parse( buildInfo.GetValueWithKey("servertype") ));
					// Nation and market are filled only if still unset, so an earlier Set_Local or
					// SetMarket result is kept.
					if(  local.Equals(string.Empty) )
					{
						local = targetNatiton[ int.Parse( buildInfo.GetValueWithKey ("nation") ) ];
					}
					
					if( marketType == -1 )
					{
						//! 통신사별 마켓
						marketType = int.Parse( buildInfo.GetValueWithKey("and_market") );
					}
				}

				retServerType = returnServer;
			}
        }
        else
        {
            switch (BpCDNConfig.GetInstance().GameServerTYPE)
            {
                case "TEST":
                    retServerType = SERVER_TYPE.TEST;
                    break;
                case "QA":
                    retServerType = SERVER_TYPE.QA;
                    break;
                case "REAL":
                    retServerType = SERVER_TYPE.REAL;
                    break;
            }
        }
		
		return retServerType;
	}
	
	/*! @brief 리 비젼 */
	public static string Get_Revision()
	{
		string revision = "10559";

        return revision;
	}
	
	/*! @brief CDN에서 wbase를 가져올때 */
	static public string Get_CDNInfoUrl()
	{
		string url = string.Empty;
        if (Get_Local().Equals("kr"))
        {
            switch (Get_Server())
            {
                case SERVER_TYPE.TEST:
                    url = "http://203.0.113.10/MG2Web/login/cdnBasicInfo";
                    break;
                case SERVER_TYPE.QA:
                    url = "http://203.0.113.11/MG2Web/login/cdnBasicInfo";
                    break;
                case SERVER_TYPE.REAL:
                    url = "http://gameserver-kr.example/MG2Web/login/cdnBasicInfo";
                    break;
            }
        }
        else if (Get_Local().Equals("tw"))
        {
            switch (Get_Server())
            {
                 case SERVER_TYPE.TEST:
                    url = "http://203.0.113.10/MG2TWWeb/login/cdnBasicInfo";
                    break;
                case SERVER_TYPE.QA:
                    url = "http://203.0.113.14/MG2TWWeb/login/cdnBasicInfo";
                    break;
                case SERVER_TYPE.REAL:
                    url = "http://gameserver-tw.example/MG2TWWeb/login/cdnBasicInfo";
                    break;
            }
        }
		return url;
	}
	
	/*! @brief CDN Url */
	static public string Get_CDNUrl()
	{
		string url = string.Empty;
        // A BpCDNConfig override is used as is, whatever the nation or tier; without it QA and
        // REAL share one address and NONE gives an empty string.
        if (BpCDNConfig.GetInstance().CDNURL == null)
        {
            switch (Get_Server())
            {
                case SERVER_TYPE.TEST:
                    url = "http://cdn-test.example/~devuser/build/";
                    break;
                case SERVER_TYPE.QA:
                case SERVER_TYPE.REAL:
                    url = "http://cdn.example/game/";
                    break;
            }
        }
        else
        {
            url = string.Format( "{0}", BpCDNConfig.GetInstance().CDNURL );
        }
		return url;

	}
	
	/*! @brief Country Set */
    static void Set_Local()
    {
		TextAsset buildAsset = (TextAsset)Resources.Load("build");
		JSonUnity buildInfo = new JSonUnity (buildAsset.text);
		string steTarget = buildInfo.GetValueWithKey("nation");
		if( steTarget != null )
		{
			local = targetNatiton[ int.Parse( buildInfo.GetValueWithKey("nation") ) ];
		} 
		else
		{
			local = targetNatiton[0];
		}
	}
	
	/*! @brief Country */
	public static string Get_Local()
	{
        if (local.Equals(string.Empty))
        {
            Set_Local();
        }
		return local;
	}
	
	/// <summary>
	/// Returns the carrier enum's underlying integer, so the result depends on EnumList's
	/// numbering.
	/// </summary>
	static public int Get_Market_Index()
	{
		return (int)Get_Market_type();
	}

	static private void SetMarket()
	{
		TextAsset buildAsset = (TextAsset)Resources.Load("build");
		JSonUnity buildInfo = new JSonUnity (buildAsset.text);
		marketType = int.Parse( buildInfo.GetValueWithKey ("and_market"));
	}
	
	/*! @brief Market Type ==> KR & AND 만 */
	static public EnumList.BpSystem_CarrierID Get_Market_type()
	{
		if(Get_Local() == "tw")
		{
			if( marketType == -1 )
			{
				SetMarket ();
			}
			
			switch( marketType)
			{
                case 0:
                    return EnumList.BpSystem_CarrierID.Android_Google;		//! kr 빌드
                case 1:
                    return EnumList.BpSystem_CarrierID.Android_Cayenne;		//! 친팔빌드
                case 2:
                    return EnumList.BpSystem_CarrierID.Android_Fareastone;	//! 외팔빌드
			}
			
			return EnumList.BpSystem_CarrierID.Android_Google;
		}
		
		return EnumList.BpSystem_CarrierID.Android_Google;
	}
	
	/*! @brief client Url */
	static public string Get_WebServerUrl()
	{
		string url = string.Empty;

        // A GameServerURL override from BpCDNConfig wins; otherwise the base address is chosen by
        // nation and tier as in Get_CDNInfoUrl, and jp gets an empty string.
        if (BpCDNConfig.GetInstance().GameServerURL == null)
        {
            if (Get_Local().Equals("kr"))
            {
                switch (Get_Server())
                {
                    case SERVER_TYPE.TEST:
                        url = "http://203.0.113.10/MG2Web/";
                        break;
                    case SERVER_TYPE.QA:
                        url = "http://203.0.113.11/MG2Web/";
                        break;
                    case SERVER_TYPE.REAL:
                        url = "http://gameserver-kr.example/MG2Web/";
                        break;
                }
            }
            else if (Get_Local().Equals("tw"))
            {
                switch (Get_Server())
                {
                        case SERVER_TYPE.TEST:
                        url = "http://203.0.113.10/MG2TWWeb/";
                        break;
                    case SERVER_TYPE.QA:
                        url = "http://203.0.113.14/MG2TWWeb/";
                        break;
                    case SERVER_TYPE.REAL:
                        url = "http://gameserver-tw.example/MG2TWWeb/";
                        break;
                }
            }
        }
        else
        {
            url = string.Format("{0}", BpCDNConfig.GetInstance().GameServerURL);
        }

		return url;
	}
	
	/*! @brief Battle Url */
	static public string Get_TcpGameServerUrl()
	{
		string url = string.Empty;

        if (BpCDNConfig.GetInstance().BattleServerURL == null)
        {
            if (Get_Local().Equals("kr"))
            {
                switch (Get_Server())
                {
                    case SERVER_TYPE.TEST:
                        url = "172.31.10.97:30200";
                        break;
                    case SERVER_TYPE.QA:
                        url = "203.0.113.12:12050";
                        break;
                    case SERVER_TYPE.REAL:
                        url = "203.0.113.13:12050";
                        break;
                }
            }
            else
            {
                switch (Get_Server())
                {
                    case SERVER_TYPE.TEST:
                        url = "172.31.10.97:31200";
                        break;
                    case SERVER_TYPE.QA:
                        url = "203.0.113.15:12050";
                        break;
                    case SERVER_TYPE.REAL:
                        url = "203.0.113.16:12050";
                        break;
                }
            }
        }
        else
        {
            url = string.Format("{0}:{1}", BpCDNConfig.GetInstance().BattleServerURL, BpCDNConfig.GetInstance().BattleServerPortNum);
        }
		
		return url;
	}
	
	/*! @brief 로그 모드 */
	static public bool Get_Debug()
	{
		bool debugLog = false;
	
		//! 개발자용 로그
		debugLog = false;
		
		// RELEASE
		debugLog = true;
		
		return debugLog;
	}
	
	static public void log(string log)
	{
	}
	
	/*! @brief Store : 업데이트 URL */
	static public string Get_DownLoadUrl()
	{
		string url = string.Empty;
        if (BpCDNConfig.GetInstance().UpdateURL == null)
        {
            EnumList.BpSystem_CarrierID market = Get_Market_type();

            switch (market)
            {
                case EnumList.BpSystem_CarrierID.IOS_AppStore:
                    {
                        url = "https://itunes.apple.com/kr/app/magumagu2-for-kakao/id909225048?l=ko&ls=1&mt=8";
                    }
                    break;
                case EnumList.BpSystem_CarrierID.Android_Google:
                default:
                    {
                        url = "market://details?id=com.fenreto.magu2";
                    }
                    break;
            }
        }
        else
        {
            url = string.Format("{0}", BpCDNConfig.GetInstance().UpdateURL);
        }

		return url;
	}
	
	/*! @brief 앱 리뷰 */
	static public string Get_ReviewUrl()
	{
		string url = string.Empty;
		// 리뷰 URL
		EnumList.BpSystem_CarrierID market = Get_Market_type();
		switch( market )
		{
			case EnumList.BpSystem_CarrierID.IOS_AppStore:
			{
				url = "https://itunes.apple.com/kr/app/magumagu2-for-kakao/id909225048?l=ko&ls=1&mt=8";
			}
			break;
			case EnumList.BpSystem_CarrierID.Android_Google:
			{
				url = "https://play.google.com/store/apps/details?id=com.fenreto.magu2";
			}
			break;
			case EnumList.BpSystem_CarrierID.Android_Cayenne:
			{
				url = string.Empty;
			}
			break;
			case EnumList.BpSystem_CarrierID.Android_Fareastone:
			{
				url = string.Empty;
			}
			break;
			default :
			{
				url = string.Empty;
			}
			break;
		}
		
		return url;
	}

	/*! @brief 배너 Url */
	static public string Get_BannerUrl()
	{
		string url = string.Empty;
		EnumList.BpSystem_CarrierID market = Get_Market_type();
		
		if (Get_Local().Equals("kr"))
		{
			switch( market )
			{
			case EnumList.BpSystem_CarrierID.IOS_AppStore:
				url = "http://webview-kr.example:9873/webview/banner/banner.php?market=30";
				break;
			case EnumList.BpSystem_CarrierID.Android_Google:
				url = "http://webview-kr.example:9873/webview/banner/banner.php?market=31";
				break;
			default :
				url = "http://webview-kr.example:9873/webview/banner/banner.php?market=31";
				break;
			}
		}
		else
		{
			switch( market )
			{
			case EnumList.BpSystem_CarrierID.IOS_AppStore:
				url = BpTextResourceManager.GetInstance().GetStringWithKey("ShopUrlios");
				break;
			case EnumList.BpSystem_CarrierID.Android_Google:
				url = BpTextResourceManager.GetInstance().GetStringWithKey("ShopUrlaos");
				break;
			default :
				url = BpTextResourceManager.GetInstance().GetStringWithKey("ShopUrlaos");
				break;
			}
		}
		
		return url;
	}
	
	/*! @brief 인트로 화면 Url */
	static public string Get_IntroUrl()
	{
        string url = "http://webview-kr.example:9873/webview/intro/intro.html";
        if (Get_Local().Equals("tw"))
        {
            url = "http://webview-tw.example:9873/webview/intro/intro.html";
        }

		return url;
	}

	/*! @brief 도움말 Url */
	static public string Get_HelpUrl()
	{
		return "http://webview-kr.example:9873/webview/help/help.html";
	}

	/*! @brief 팀현황 Url */
	static public string Get_TeamStateUrl()
	{
		return "http://webview-kr.example:9873/webview/teamstate/teamstate.php";
	}

	/*! @brief 옵션 홈페이지 Url */
	static public string Get_OptionHomePageUrl()
	{
		return BpTextResourceManager.GetInstance().GetStringWithKey("cafe_url_text1");
	}


    /*! @brief 퀵버튼 홈페이지 Url */
    static public string Get_QuickPageHomePageUrl()
    {
        return "http://m.homepage.example/";
    }

	/// <summary>
	/// Type 0 gives the server tier name, VER and the login data's app version; any other type also
	/// appends Get_Revision's value, and an unresolved tier prints NONE.
	/// </summary>
	static public string Get_VersionText(int _type = 0)
	{
		string ver = string.Empty;
		string version = Network_Web.Net_Data.GetInstance ().m_nLoginData.app_version;
		if(_type == 0)
		{
			ver = string.Format ("{0} VER {1}", Get_Server().ToString(), version );
		}
		else
		{
			string revison = Get_Revision ();
			ver = string.Format ("{0} VER {1} {2}", Get_Server().ToString(), version, revison);
		}
		return ver;
	}
}
