/*
 * Keeps one shared instance of menu and game-flow state that screens read and write as the player
 * moves between the lobby, shops, single, home-run, challenge and PvP modes. GetInstance builds
 * the instance on first use, which runs the field initializers (including the saved lobby page),
 * and then sets the tutorial skip value from the bundled build settings. Most members are public
 * fields that callers set directly. The few methods are plain setters and getters, plus
 * setMainTexture, which caches the lobby background texture. The instance lives until the
 * application ends, so a value one screen leaves set is seen by the next.
 */
using UnityEngine;

using BpJsonUnity;
namespace Director
{
    public class MenuDirector
    {
        public bool m_bAutoLogin = false;
        public bool m_bGuest = false;
        public bool m_bTutorial = false;
        public bool m_bReview = false;

        public int m_nCreateIndex = -1; //! << : 튜토리얼 문제로 동방에서 정보를 가져와서 사용한다 >>

        public int m_nResultCount = 0;
        public bool m_nForYouCheck = false;

        public int m_nResultMode = -1;
        public bool m_bResultLoseMode = false;
        public int m_nResultChallenge = -1;

        public bool m_bInGameBattle = false; //! << : 진짜 배틀 중 시리즈  매치시 초기 화면이지 SINGLE mode 지 알수 있는 flag >>

        public int m_nSingleState = -1;
        public int m_nTutorialReward = -1; // 튜토리얼 리워드 지급 관련 임시 코드

        public int m_nRecordState = -1;

        public bool m_bSingleGame = true;

        /// <summary>
        /// Four slots, like m_nUseitem_state below; the arrays are created once with the instance
        /// and change only when callers write to them.
        /// </summary>
        public int[] m_nSingleItem = new int[4];

        public int m_nTutorialSkip = -1;

        /// <summary>
        /// Read once, when the instance is built by the first GetInstance call. PlayerPrefs.GetInt
        /// gives 0 when no VIEW entry is saved, and later changes to VIEW are not picked up here.
        /// </summary>
        public int m_nLobbyPage = PlayerPrefs.GetInt("VIEW");

        public int m_nMiddlePurpose = -1;

        public bool m_bAutoBtn = false;
        public bool m_bHpBtn = false;
        public bool m_bContBtn = false;
        public bool m_bRndBtn = false;
        public bool m_bHpDecineBtn;

        public bool m_bDebug = false;

        public bool m_bSetDeck = false;

        public int m_HaveItemPageTab = 0;
        public bool m_bRankingPageReset = false;
        public EnumList.HR_ONLINEMENU m_bHRMenuOnlineState = EnumList.HR_ONLINEMENU.ONLINE_CREATE;
        public bool m_bRankPage = false;
        public bool m_bCoupon = false;

        public int[] m_nShopStart = new int[3];//!<< : 상점 시스템에서 내가 특정 부분으로 바로 가고 싶을때 사용 >>

        public bool m_bTunafirststart = true;
        public Texture m_pLobbyTex;

        public int m_nTeamManagerPlayer = -1;

        public int m_myTeam = -1;
        public int m_cpuTeam = -1;
        public int m_Weather = 2;

        public EnumList.GAMEMODE m_nGameMode;
        public int m_nPrevView;
        public int m_nMixPage;
        public bool m_bPostBat;
        public bool m_bPostGlove;
        public int m_nTeamManagerTab;
        public bool m_bLeague;
        public bool m_bPostSeason;

        public bool m_bCreatePennant;

        public bool m_bSingleGameStart;

        public int m_myTeamDBIndex = -1;
        public string m_strBatInfo = string.Empty;

        /// <summary>
        /// Four enhancement slots and five item flags for the home-run mode; indexes outside 0 to 3
        /// and 0 to 4 throw.
        /// </summary>
        public int[] m_nHomerunEnhance = new int[4];
        public bool[] m_nHomerunItem = new bool[5];

        public int m_Inning;
        public int m_Stadium;
        public bool m_bFullCount = false;
        public bool m_HomeAway = false;

        /// <summary>
        /// NONE marks a local game, matching GAMETYPE.LOCAL below; other values name an online
        /// home-run match.
        /// </summary>
        public EnumList.HR_ONLINEGAME m_networkGame = EnumList.HR_ONLINEGAME.NONE;
        public bool m_bChallengeMode = false;
        public bool m_bChallengeReturnStageInfo = false;
        public bool m_bChallengeReturnStage = false;
        public bool m_bChallengeStarEffect = false;
        public bool m_bChallengeOpenEffect = false;

        public bool m_bShowNewMissionPopup = false;

        public string m_sGoogleID = string.Empty;

        public int m_nBatNum;
        public int m_nHomerunUniform;

        public int m_nHomerunRandomIdx = -1;
        public int m_nHomerunPow;
        public int m_nHomerunCon;
        public bool m_bHomerunWeather = false;
        public Data_Base.BatterInfo m_nHomerunPlayer;

        public bool m_bContinue_SinglePvp;

        public bool m_bBuffPosDown = false;

        /// <summary>
        /// Starts at the failed state, so a comparison with GoogleLoginState.LOGIN_END sees no
        /// login until a success value is stored.
        /// </summary>
        public BpGooglePlayService.BpGooglePlayServiceEventType m_eGoogleLoginState = BpGooglePlayService.BpGooglePlayServiceEventType.BpGooglePlayService_Login_Fail;
        public static class GoogleLoginState { public const BpGooglePlayService.BpGooglePlayServiceEventType LOGIN_END = BpGooglePlayService.BpGooglePlayServiceEventType.BpGooglePlayService_Login_Success; }
        // The local (single) home-run game, as m_networkGame holds it.
        public static class GAMETYPE { public const EnumList.HR_ONLINEGAME LOCAL = EnumList.HR_ONLINEGAME.NONE; }

        public bool m_bBackButton = false;

        public int[] m_nUseitem_state = new int[4];
        public Data_Base.PitcherInfo m_nSeasonPlayer;

        public bool m_bShopPage = false;
        public int m_nLevelUpPage;

        public int m_nShopPage;
        public int m_nShopMaguPage;

        public string m_strloadScene;

        public int m_nModeSelectPage;

        public enum eSELECTMODE_
        {
            NON,
            SINGLE,
            HOMERUN,
            PVP,
            TOURNAMENT,
            FORYOU,
        }
        /// <summary>
        /// global:: resolves to the top-level eSELECTMODE_, not the enum nested just above, so
        /// values of the nested type cannot be assigned here without a cast.
        /// </summary>
        public global::eSELECTMODE_ m_eSelectMode = global::eSELECTMODE_.NON;

        //! << : multi Out 방지 플래그 >>
        public bool m_bPvPLive = false;


        public bool m_ImageLabel = true;

        static MenuDirector pInstance = null;
        public static MenuDirector GetInstance()
        {
            if (pInstance == null)
            {
                pInstance = new MenuDirector();
                // pInstance is assigned before this load. If the build text asset is missing from
                // Resources, or its tutorial value does not parse, the throw still leaves the
                // instance in place with m_nTutorialSkip at its default -1, and later calls return
                // it without reading the file again.
                TextAsset txt = (TextAsset)Resources.Load("build");
                JSonUnity json = new JSonUnity(txt.text);

                // A tutorial value of 1 gives -1 and any other number gives 0; for example, a
                // value of 0 sets m_nTutorialSkip to 0.
                pInstance.m_nTutorialSkip = int.Parse(json.GetValueWithKey("tutorial")) == 1 ? -1 : 0;
            }
            return pInstance;
        }

        /// <summary>
        /// GameObject.Find only sees active objects, so this must run while LobbyBG and its 0.BG
        /// child are in the scene. The texture reference is kept after the lobby is left.
        /// </summary>
        public void setMainTexture()
        {
            var lobbyGroup = GameObject.Find("LobbyBG");
            m_pLobbyTex = ObjectTools.findChild<UITexture>(lobbyGroup, "0.BG").mainTexture;
        }

        public void setstrloadScene(string _scene)
        {
            m_strloadScene = _scene;
        }

        public void setExistPostGlove(bool _bExist)
        {
            m_bPostGlove = _bExist;
        }

        public bool IsExistPostGlove()
        {
            return m_bPostGlove;
        }

        public void setExistPostBat(bool _bExist)
        {
            m_bPostBat = _bExist;
        }

        public bool IsExistPostBat()
        {
            return m_bPostBat;
        }

        /// <summary>
        /// Stores the chosen teams and match settings together; m_HomeAway and the weather are set
        /// separately.
        /// </summary>
        public void setSelectTeam(int myTeam, int cpuTeam, int Inning, int Stadium, bool FullCount)
        {
            m_myTeam = myTeam;
            m_cpuTeam = cpuTeam;
            m_Inning = Inning;
            m_Stadium = Stadium;
            m_bFullCount = FullCount;
        }

        public void setHomeAway(bool HomeAway)
        {
            m_HomeAway = HomeAway;
        }

        public bool getHomeAway()
        {
            return m_HomeAway;
        }

        /// <summary>
        /// Returns m_nHomerunPlayer; nothing in this class fills it, so callers assign the field
        /// directly.
        /// </summary>
        public Data_Base.BatterInfo getScoutBatterInfoData()
        {
            return m_nHomerunPlayer;
        }
    }
}
