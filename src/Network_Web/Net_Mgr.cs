/*
 * Routes each web request type to its own send method on the Net_Send singleton, and runs a
 * retrying auto-match loop on top of that routing. Net_Mgr is a lazily created singleton: callers
 * fetch it through GetInstance and call Web_Request with an EnumList.eWEBCOMM value. Before
 * dispatching, Web_Request activates the Indicator singleton and clears Net_Data's m_RecvMsg
 * string, so both happen for every request type. Web_LeagueMatching reads Net_Data's first send
 * parameter and its random-opponent lists to choose among three moves: ask for a match, ask for a
 * fresh random list, or, after repeated empty lists, show a popup and leave the mode page. Its
 * retry count lives in the m_nRandomCount field, which persists between calls because callers
 * share one instance.
 */
using UnityEngine;

namespace Network_Web
{
    /// <summary>
    /// Holds only two pieces of state, the shared instance and the matching retry counter. Both
    /// methods run against whichever object GetInstance hands out. The class keeps the default
    /// public constructor, so an object made with new elsewhere would carry its own separate
    /// m_nRandomCount.
    /// </summary>
    public class Net_Mgr
    {
        /// <summary>
        /// Stays null until the first GetInstance call. Nothing in this class sets it back to null,
        /// so the first object created lives for the rest of the run.
        /// </summary>
        static Net_Mgr pInstance = null;
        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// That is why m_nRandomCount keeps counting across separate Web_LeagueMatching calls made
        /// by different callers.
        /// </summary>
        public static Net_Mgr GetInstance()
        {
            if (pInstance == null)
            {
                pInstance = new Net_Mgr();
            }

            return pInstance;
        }

        /// <summary>
        /// Turns one request type into one call on Net_Send. The method returns nothing and does no
        /// waiting or result handling of its own. Any outcome of the request is not visible here
        /// and has to be read from wherever the chosen Net_Send method puts it. Web_LeagueMatching
        /// goes through this same method, so each of its retries also passes through the two set-up
        /// steps below.
        /// </summary>
        public void Web_Request(EnumList.eWEBCOMM requestType)
        {
            // Runs before the switch, so the indicator is activated even for request types that
            // end up sending nothing.
            Indicator.GetInstance().Active();
            // Empties the shared received-message string before the new send method runs, so
            // whatever text the previous request left there is gone by the time this request
            // starts.
            Net_Data.GetInstance().m_RecvMsg = string.Empty;
            // Most cases follow one pattern: the enum name after eWEBCOMM matches the suffix after
            // Web_MakePost_, and the method takes no arguments. Cases that break the pattern are
            // noted where they appear. There is no default branch, so a value not listed here only
            // does the two set-up steps above. Adding a new request type therefore needs a new
            // case here, or nothing will be sent for it.
            switch (requestType)
            {
                // 로그인
                case EnumList.eWEBCOMM.RAVEN_VERIFYRM:
                    Net_Send.GetInstance().Web_MakePost_RAVEN_VERIFYRM();
                    break;

                case EnumList.eWEBCOMM.RAVEN_REGIST:
                    Net_Send.GetInstance().Web_MakePost_RAVEN_REGIST();
                    break;

                case EnumList.eWEBCOMM.RAVEN_VERIFY:
                    Net_Send.GetInstance().Web_MakePost_RAVEN_VERIFY();
                    break;

                case EnumList.eWEBCOMM.RAVEN_CONSUME:
                    Net_Send.GetInstance().Web_MakePost_RAVEN_CONSUME();
                    break;

                case EnumList.eWEBCOMM.LOGIN_CHECKID:
                    Net_Send.GetInstance().Web_MakePost_LOGIN_CHECKID();
                    break;

                case EnumList.eWEBCOMM.LOGIN_CHECKVER:
                    Net_Send.GetInstance().Web_MakePost_LOGIN_CHECKVER();
                    break;
				case EnumList.eWEBCOMM.LOGIN_GETCERTTOKEN:
					Net_Send.GetInstance().Web_MakePost_LOGIN_GETCERTTOKEN();
					break;
				case EnumList.eWEBCOMM.LOGIN:
                    Net_Send.GetInstance().Web_MakePost_LOGIN();
                    break;

                case EnumList.eWEBCOMM.GAME_GETUSERGAMEMODEINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_GETUSERGAMEMODEINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_DAILYINFO:
                    // Breaks the naming pattern: the enum value carries a GAME_ prefix that the
                    // method name lacks. A search for GAME_DAILYINFO in Net_Send will not find
                    // this method.
                    Net_Send.GetInstance().Web_MakePost_DAILYINFO();
                    break;

                case EnumList.eWEBCOMM.ATTENDREWARDLISTREQUEST:
                    Net_Send.GetInstance().Web_MakePost_ATTENDREWARDLISTREQUEST();
                    break;

                case EnumList.eWEBCOMM.LOGIN_OPTIONSTATECHANGE:
                    Net_Send.GetInstance().Web_MakePost_LOGIN_OPTIONSTATECHANGE();
                    break;

                case EnumList.eWEBCOMM.LOGIN_KAKAOMSGSETTING:
                    Net_Send.GetInstance().Web_MakePost_LOGIN_KAKAOMSGSETTING();
                    break;

                case EnumList.eWEBCOMM.LOGIN_NICKNAMECHECK:
                    Net_Send.GetInstance().Web_MakePost_LOGIN_NICKNAMECHECK();
                    break;

                case EnumList.eWEBCOMM.GAME_TEAMCREATE:
                    Net_Send.GetInstance().Web_MakePost_GAME_TEAMCREATE();
                    break;

                case EnumList.eWEBCOMM.LOGIN_AIPLAYERINFO:
                    Net_Send.GetInstance().Web_MakePost_LOGIN_AIPLAYERINFO();
                    break;

                case EnumList.eWEBCOMM.LOGIN_ACCOUNTTEAMINFO:
                    Net_Send.GetInstance().Web_MakePost_LOGIN_ACCOUNTTEAMINFO();
                    break;

                case EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO:
                    Net_Send.GetInstance().Web_MakePost_LOGIN_OTHERACCOUNTINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_LINEUPCHANGE:
                    Net_Send.GetInstance().Web_MakePost_GAME_LINEUPCHANGE();
                    break;

                case EnumList.eWEBCOMM.GAME_RECOMMENDLINEUPCHANGE:
                    Net_Send.GetInstance().Web_MakePost_GAME_RECOMMENDLINEUPCHANGE();
                    break;

                case EnumList.eWEBCOMM.GAME_MERCENARYINIT:
                    Net_Send.GetInstance().Web_MakePost_GAME_MERCENARYINIT();
                    break;

                case EnumList.eWEBCOMM.GAME_MERCENARYEMPLOY:
                    Net_Send.GetInstance().Web_MakePost_GAME_MERCENARYEMPLOY();
                    break;

                case EnumList.eWEBCOMM.GAME_POTENTIALENABLE:
                    Net_Send.GetInstance().Web_MakePost_GAME_POTENTIALENABLE();
                    break;

                case EnumList.eWEBCOMM.GAME_POTENTIALINIT:
                    Net_Send.GetInstance().Web_MakePost_GAME_POTENTIALINIT();
                    break;

                case EnumList.eWEBCOMM.GAME_LEADERSHIPENABLE:
                    Net_Send.GetInstance().Web_MakePost_GAME_LEADERSHIPENABLE();
                    break;

                case EnumList.eWEBCOMM.GAME_PLAYERCOMPOSE:
                    Net_Send.GetInstance().Web_MakePost_GAME_PLAYERCOMPOSE();
                    break;

                case EnumList.eWEBCOMM.GAME_COMPOSEFORMULAITMEUSE:
                    // The enum value and the method share the same spelling, so a rename has to
                    // change both together for this case to keep matching.
                    Net_Send.GetInstance().Web_MakePost_GAME_COMPOSEFORMULAITMEUSE();
                    break;

                case EnumList.eWEBCOMM.GAME_COMPOSEFORMULAPLAYERREGISTER:
                    Net_Send.GetInstance().Web_MakePost_GAME_COMPOSEFORMULAPLAYERREGISTER();
                    break;

                case EnumList.eWEBCOMM.GAME_UPDATEPITCHERSTAMINA:
                    Net_Send.GetInstance().Web_MakePost_GAME_UPDATEPITCHERSTAMINA();
                    break;

                // 싱글 페넌트레이스
                case EnumList.eWEBCOMM.GAME_SINGLE_PENNANTRACECREATE:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_PENNANTRACECREATE();
                    break;

                case EnumList.eWEBCOMM.GAME_SINGLE_SEASONREWARD:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_SEASONREWARD();
                    break;

                case EnumList.eWEBCOMM.GAME_ENERGYCHECK:
                    // Sits inside the single-mode run of cases even though its name has no SINGLE
                    // part. Case order has no effect in a C# switch, so this grouping only helps
                    // readers.
                    Net_Send.GetInstance().Web_MakePost_GAME_ENERGYCHECK();
                    break;

                case EnumList.eWEBCOMM.GAME_SINGLE_SEASONRESET:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_SEASONRESET();
                    break;

                case EnumList.eWEBCOMM.GAME_SINGLE_GOLDENGLOVEREWARD:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_GOLDENGLOVEREWARD();
                    break;

                case EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_MIDDLEPURPOSEINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEREWARD:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_MIDDLEPURPOSEREWARD();
                    break;

                case EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEBASICINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_CHALLENGE_CHALLENGEMODEBASICINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEDETAILINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_CHALLENGE_CHALLENGEMODEDETAILINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEKAKAOLIST:
                    Net_Send.GetInstance().Web_MakePost_GAME_CHALLENGE_CHALLENGEMODEKAKAOLIST();
                    break;

                case EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEEND:
                    Net_Send.GetInstance().Web_MakePost_GAME_CHALLENGE_CHALLENGEMODEEND();
                    break;

                case EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEWORLDMODEEND:
                    // The world-mode end has its own enum value and send method, separate from the
                    // challenge-mode end just above, so the two are never routed to the same call.
                    Net_Send.GetInstance().Web_MakePost_GAME_CHALLENGE_CHALLENGEWORLDMODEEND();
                    break;

                case EnumList.eWEBCOMM.GAME_SINGLE_SINGLEMODEINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_SINGLEMODEINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_SINGLE_START:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_START();
                    break;

                case EnumList.eWEBCOMM.GAME_SINGLE_SINGLERANDOMITEMSAVE:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_SINGLERANDOMITEMSAVE();
                    break;

                case EnumList.eWEBCOMM.GAME_SINGLE_PENNANTRACERESULTSAVE:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_PENNANTRACERESULTSAVE();
                    break;

                case EnumList.eWEBCOMM.GAME_SINGLE_POSTSEASONSCHEDULESAVE:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_POSTSEASONSCHEDULESAVE();
                    break;

                case EnumList.eWEBCOMM.GAME_SINGLE_POSTSEASONRESULTSAVE:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_POSTSEASONRESULTSAVE();
                    break;

                case EnumList.eWEBCOMM.GAME_SINGLE_PLAYERRECORD:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_PLAYERRECORD();
                    break;

                case EnumList.eWEBCOMM.GAME_HOMERUN_START:
                    Net_Send.GetInstance().Web_MakePost_GAME_HOMERUN_START();
                    break;

                case EnumList.eWEBCOMM.GAME_HOMERUN_END:
                    Net_Send.GetInstance().Web_MakePost_GAME_HOMERUN_END();
                    break;

                case EnumList.eWEBCOMM.GAME_HOMERUN_GAMEINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_HOMERUN_GAMEINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_HOMERUN_PRODUCTINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_HOMERUN_PRODUCTINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_HOMERUN_EQUIPMENTBUY:
                    Net_Send.GetInstance().Web_MakePost_GAME_HOMERUN_EQUIPMENTBUY();
                    break;

                case EnumList.eWEBCOMM.GAME_HOMERUN_EQUIP:
                    Net_Send.GetInstance().Web_MakePost_GAME_HOMERUN_EQUIP();
                    break;

                case EnumList.eWEBCOMM.GAME_HOMERUN_LEVELENCHANT:
                    Net_Send.GetInstance().Web_MakePost_GAME_HOMERUN_LEVELENCHANT();
                    break;

                case EnumList.eWEBCOMM.GAME_FRIENDBATTERLIST:
                    Net_Send.GetInstance().Web_MakePost_GAME_FRIENDBATTERLIST();
                    break;

                case EnumList.eWEBCOMM.GAME_FRIENDBATTERDETAILINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_FRIENDBATTERDETAILINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_FRIENDBATTERUSELIST:
                    Net_Send.GetInstance().Web_MakePost_GAME_FRIENDBATTERUSELIST();
                    break;

                case EnumList.eWEBCOMM.GAME_HITTERUPDATE:
                    Net_Send.GetInstance().Web_MakePost_GAME_HITTERUPDATE();
                    break;

                case EnumList.eWEBCOMM.RANK_BATTLELEAGUEMATCHING:
                    // This is one of the two request types that Web_LeagueMatching issues on its
                    // own, for the branch where m_sendparam[0] is 2 and the battle list is not
                    // empty.
                    Net_Send.GetInstance().Web_MakePost_RANK_BATTLELEAGUEMATCHING();
                    break;

                case EnumList.eWEBCOMM.GAME_BATTLE_BASICINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_BATTLE_BASICINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_BATTLE_START:
                    Net_Send.GetInstance().Web_MakePost_GAME_BATTLE_START();
                    break;

                case EnumList.eWEBCOMM.GAME_BATTLE_JOIN:
                    Net_Send.GetInstance().Web_MakePost_GAME_BATTLE_JOIN();
                    break;

                case EnumList.eWEBCOMM.GAME_BATTLE_END:
                    Net_Send.GetInstance().Web_MakePost_GAME_BATTLE_END();
                    break;

                case EnumList.eWEBCOMM.GAME_BATTLE_PLAYERRECORD:
                    Net_Send.GetInstance().Web_MakePost_GAME_BATTLE_PLAYERRECORD();
                    break;

                case EnumList.eWEBCOMM.GAME_BATTLE_HISTORY:
                    Net_Send.GetInstance().Web_MakePost_GAME_BATTLE_HISTORY();
                    break;

                case EnumList.eWEBCOMM.GAME_BATTLE_SKILLLEVELUP:
                    Net_Send.GetInstance().Web_MakePost_GAME_BATTLE_SKILLLEVELUP();
                    break;

                case EnumList.eWEBCOMM.GAME_BATTLE_SKILLEQUIP:
                    Net_Send.GetInstance().Web_MakePost_GAME_BATTLE_SKILLEQUIP();
                    break;
                case EnumList.eWEBCOMM.GAME_BATTLE_SKILLBUY:
                    Net_Send.GetInstance().Web_MakePost_GAME_BATTLE_SKILLBUY();
                    break;

                case EnumList.eWEBCOMM.GAME_BATTLE_RANDOMITEMSAVE:
                    Net_Send.GetInstance().Web_MakePost_GAME_BATTLE_RANDOMITEMSAVE();
                    break;

                case EnumList.eWEBCOMM.GAME_BATTLE_CARDBATTLEGAMESTART:
                    Net_Send.GetInstance().Web_MakePost_GAME_BATTLE_CARDBATTLEGAMESTART();
                    break;

                case EnumList.eWEBCOMM.GAME_BATTLE_KEEPWINNINGSTREAK:
                    Net_Send.GetInstance().Web_MakePost_GAME_BATTLE_KEEPWINNINGSTREAK();
                    break;

                case EnumList.eWEBCOMM.GAME_EVENTBATTLE_START:
                    Net_Send.GetInstance().Web_MakePost_GAME_EVENTBATTLE_START();
                    break;

                case EnumList.eWEBCOMM.GAME_EVENTBATTLE_REWARDSTATE:
                    Net_Send.GetInstance().Web_MakePost_GAME_EVENTBATTLE_REWARDSTATE();
                    break;

                case EnumList.eWEBCOMM.GAME_BATTERINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_BATTERINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_TUTORIALSAVE:
                    Net_Send.GetInstance().Web_MakePost_GAME_TUTORIALSAVE();
                    break;

                case EnumList.eWEBCOMM.GAME_LEAVE:
                    Net_Send.GetInstance().Web_MakePost_GAME_LEAVE();
                    break;

                case EnumList.eWEBCOMM.GAME_LEAVECANCEL:
                    Net_Send.GetInstance().Web_MakePost_GAME_LEAVECANCEL();
                    break;

                case EnumList.eWEBCOMM.GAME_SETDIFFICULTY:
                    Net_Send.GetInstance().Web_MakePost_GAME_SETDIFFICULTY();
                    break;

                case EnumList.eWEBCOMM.GAME_ACHIEVELIST:
                    Net_Send.GetInstance().Web_MakePost_GAME_ACHIEVELIST();
                    break;

                case EnumList.eWEBCOMM.GAME_ACHIEVEREWARD:
                    Net_Send.GetInstance().Web_MakePost_GAME_ACHIEVEREWARD();
                    break;

                case EnumList.eWEBCOMM.GAME_CARDGRADEUP:
                    Net_Send.GetInstance().Web_MakePost_GAME_CARDGRADEUP();
                    break;

                case EnumList.eWEBCOMM.GAME_CARDENCHANT:
                    Net_Send.GetInstance().Web_MakePost_GAME_CARDENCHANT();
                    break;

                case EnumList.eWEBCOMM.GAME_MIXUPGRADE:
                    Net_Send.GetInstance().Web_MakePost_GAME_MIXUPGRADE();
                    break;

                case EnumList.eWEBCOMM.GAME_REWARDAGAIN:
                    Net_Send.GetInstance().Web_MakePost_GAME_REWARDAGAIN();
                    break;

                case EnumList.eWEBCOMM.ITEM_ITEMLIST:
                    Net_Send.GetInstance().Web_MakePost_ITEM_ITEMLIST();
                    break;

                case EnumList.eWEBCOMM.GAME_PLAYERLIST:
                    Net_Send.GetInstance().Web_MakePost_GAME_PLAYERLIST();
                    break;

                case EnumList.eWEBCOMM.ITEM_INAPPLIST:
                    Net_Send.GetInstance().Web_MakePost_ITEM_INAPPLIST();
                    break;

                case EnumList.eWEBCOMM.ITEM_CARDBUY:
                    Net_Send.GetInstance().Web_MakePost_ITEM_CARDBUY();
                    break;

                case EnumList.eWEBCOMM.ITEM_USEITEMCARD:
                    Net_Send.GetInstance().Web_MakePost_ITEM_USEITEMCARD();
                    break;

                case EnumList.eWEBCOMM.ITEM_USEITEMBUY:
                    Net_Send.GetInstance().Web_MakePost_ITEM_USEITEMBUY();
                    break;

                case EnumList.eWEBCOMM.ITEM_GOLDROULETTE:
                    Net_Send.GetInstance().Web_MakePost_ITEM_GOLDROULETTE();
                    break;

                case EnumList.eWEBCOMM.ITEM_ENERGYITEMLIST:
                    Net_Send.GetInstance().Web_MakePost_ITEM_ENERGYITEMLIST();
                    break;

                case EnumList.eWEBCOMM.ITEM_ENERGYITEMCHARGE:
                    Net_Send.GetInstance().Web_MakePost_ITEM_ENERGYITEMCHARGE();
                    break;

                case EnumList.eWEBCOMM.ITEM_HOMERUNITEMROULETTE:
                    Net_Send.GetInstance().Web_MakePost_ITEM_HOMERUNITEMROULETTE();
                    break;

                case EnumList.eWEBCOMM.ITEM_SCOUTEXTEND:
                    Net_Send.GetInstance().Web_MakePost_ITEM_SCOUTEXTEND();
                    break;

                case EnumList.eWEBCOMM.ITEM_HOMERUNMERCENARYROULETTE:
                    Net_Send.GetInstance().Web_MakePost_ITEM_HOMERUNMERCENARYROULETTE();
                    break;

                case EnumList.eWEBCOMM.ITEM_PACKAGEITEMBUY:
                    Net_Send.GetInstance().Web_MakePost_ITEM_PACKAGEITEMBUY();
                    break;

                case EnumList.eWEBCOMM.ITEM_PACKAGEITEMPURCHASECHECK:
                    Net_Send.GetInstance().Web_MakePost_ITEM_PACKAGEITEMPURCHASECHECK();
                    break;

                case EnumList.eWEBCOMM.ITEM_SELL:
                    Net_Send.GetInstance().Web_MakePost_ITEM_SELL();
                    break;

                case EnumList.eWEBCOMM.ITEM_SINGLEITEMBUY:
                    Net_Send.GetInstance().Web_MakePost_ITEM_SINGLEITEMBUY();
                    break;

                case EnumList.eWEBCOMM.ITEM_CARDDELETE:
                    Net_Send.GetInstance().Web_MakePost_ITEM_CARDDELETE();
                    break;

                case EnumList.eWEBCOMM.ITEM_EQUIP:
                    Net_Send.GetInstance().Web_MakePost_ITEM_EQUIP();
                    break;

                case EnumList.eWEBCOMM.ITEM_STAMINAREFRESH:
                    Net_Send.GetInstance().Web_MakePost_ITEM_STAMINAREFRESH();
                    break;

                case EnumList.eWEBCOMM.ITEM_CARDBOOSTERPRODUCT:
                    Net_Send.GetInstance().Web_MakePost_ITEM_CARDBOOSTERPRODUCT();
                    break;

                case EnumList.eWEBCOMM.ITEM_TEMP_CASHSAVE:
                    Net_Send.GetInstance().Web_MakePost_ITEM_TEMP_CASHSAVE();
                    break;

                case EnumList.eWEBCOMM.ITEM_EXCHANGELIST:
                    Net_Send.GetInstance().Web_MakePost_ITEM_EXCHANGELIST();
                    break;

                case EnumList.eWEBCOMM.ITEM_EXCHANGECASH:
                    Net_Send.GetInstance().Web_MakePost_ITEM_EXCHANGECASH();
                    break;

                case EnumList.eWEBCOMM.ITEM_EXPANDSLOT:
                    Net_Send.GetInstance().Web_MakePost_ITEM_EXPANDSLOT();
                    break;

                case EnumList.eWEBCOMM.ITEM_CARDBOOSTERUSE:
                    Net_Send.GetInstance().Web_MakePost_ITEM_CARDBOOSTERUSE();
                    break;

                case EnumList.eWEBCOMM.ITEM_USEITEMBOX:
                    Net_Send.GetInstance().Web_MakePost_ITEM_USEITEMBOX();
                    break;

                case EnumList.eWEBCOMM.ITEM_NICKNAMECHANGE:
                    Net_Send.GetInstance().Web_MakePost_ITEM_NICKNAMECHANGE();
                    break;

                case EnumList.eWEBCOMM.ITEM_TEAMCHANGE:
                    Net_Send.GetInstance().Web_MakePost_ITEM_TEAMCHANGE();
                    break;

                case EnumList.eWEBCOMM.ITEM_EQUIPMENTLIST:
                    Net_Send.GetInstance().Web_MakePost_ITEM_EQUIPMENTLIST();
                    break;

                case EnumList.eWEBCOMM.ITEM_EQUIPMENTBUY:
                    Net_Send.GetInstance().Web_MakePost_ITEM_EQUIPMENTBUY();
                    break;

                case EnumList.eWEBCOMM.ITEM_EQUIPMENTUSE:
                    Net_Send.GetInstance().Web_MakePost_ITEM_EQUIPMENTUSE();
                    break;

                case EnumList.eWEBCOMM.GAME_OTHERACCOUNTEQUIPMENTLIST:
                    Net_Send.GetInstance().Web_MakePost_GAME_OTHERACCOUNTEQUIPMENTLIST();
                    break;

                case EnumList.eWEBCOMM.GAME_SCOUTREPORTINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_SCOUTREPORTINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_SCOUTREPORTADDSLOT:
                    Net_Send.GetInstance().Web_MakePost_GAME_SCOUTREPORTADDSLOT();
                    break;

                case EnumList.eWEBCOMM.GAME_SCOUTREPORTGETPLAYER:
                    Net_Send.GetInstance().Web_MakePost_GAME_SCOUTREPORTGETPLAYER();
                    break;

                case EnumList.eWEBCOMM.GAME_STADIUMBASICINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_STADIUMBASICINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_STADIUMLEVELUP:
                    Net_Send.GetInstance().Web_MakePost_GAME_STADIUMLEVELUP();
                    break;

                case EnumList.eWEBCOMM.GAME_STADIUMVISIT:
                    Net_Send.GetInstance().Web_MakePost_GAME_STADIUMVISIT();
                    break;

                case EnumList.eWEBCOMM.GAME_STADIUMVISITREWARD:
                    Net_Send.GetInstance().Web_MakePost_GAME_STADIUMVISITREWARD();
                    break;

                case EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND:
                    Net_Send.GetInstance().Web_MakePost_FRIEND_BUDDYSOCIALPOINTSEND();
                    break;

                case EnumList.eWEBCOMM.FRIEND_MAGUUSERLIST:
                    Net_Send.GetInstance().Web_MakePost_FRIEND_MAGUUSERLIST();
                    break;

                case EnumList.eWEBCOMM.FRIEND_LISTKAKAO:
                    // FRIEND_LISTKAKAO and the FRIEND_REQUESTKAKAO case below have labels but no
                    // send call. For these two values the method only activates the indicator and
                    // clears m_RecvMsg, then returns.
                    break;

                case EnumList.eWEBCOMM.FRIEND_REQUESTKAKAO:
                    break;

                case EnumList.eWEBCOMM.FRIEND_LIST:
                    Net_Send.GetInstance().Web_MakePost_FRIEND_LIST();
                    break;

                case EnumList.eWEBCOMM.FRIEND_REQUEST:
                    Net_Send.GetInstance().Web_MakePost_FRIEND_REQUEST();
                    break;

                case EnumList.eWEBCOMM.FRIEND_REQUESTANDRECOMMENDLIST:
                    Net_Send.GetInstance().Web_MakePost_FRIEND_REQUESTANDRECOMMENDLIST();
                    break;

                case EnumList.eWEBCOMM.FRIEND_REQUESTRESULT:
                    Net_Send.GetInstance().Web_MakePost_FRIEND_REQUESTRESULT();
                    break;

                case EnumList.eWEBCOMM.FRIEND_GAMESEARCH:
                    Net_Send.GetInstance().Web_MakePost_FRIEND_GAMESEARCH();
                    break;

                case EnumList.eWEBCOMM.FRIEND_GAMEDELETE:
                    Net_Send.GetInstance().Web_MakePost_FRIEND_GAMEDELETE();
                    break;

                case EnumList.eWEBCOMM.FRIEND_AGGRO:
                    Net_Send.GetInstance().Web_MakePost_FRIEND_AGGRO();
                    break;

                case EnumList.eWEBCOMM.MESSAGE_LIST:
                    Net_Send.GetInstance().Web_MakePost_MESSAGE_LIST();
                    break;

                case EnumList.eWEBCOMM.MESSAGE_SEND:
                    Net_Send.GetInstance().Web_MakePost_MESSAGE_SEND();
                    break;

                case EnumList.eWEBCOMM.MESSAGE_RECEIVE:
                    Net_Send.GetInstance().Web_MakePost_MESSAGE_RECEIVE();
                    break;

                case EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_TODAYPLAYERINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_SCOUTTODAYPLAYER:
                    Net_Send.GetInstance().Web_MakePost_GAME_SCOUTTODAYPLAYER();
                    break;

                case EnumList.eWEBCOMM.FRIEND_RANDOMFRIENDINVITEREWARD:
                    Net_Send.GetInstance().Web_MakePost_FRIEND_RANDOMFRIENDINVITEREWARD();
                    break;
                case EnumList.eWEBCOMM.GAME_PLAYERBOOKSAVE:
                    Net_Send.GetInstance().Web_MakePost_GAME_PLAYERBOOKSAVE();
                    break;
                case EnumList.eWEBCOMM.GAME_ACHIEVEMENTGET:
                    Net_Send.GetInstance().Web_MakePost_GAME_ACHIEVEMENTGET();
                    break;
                case EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARD:
                    Net_Send.GetInstance().Web_MakePost_GAME_PLAYERBOOKREWARD();
                    break;

			case EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD:
				Net_Send.GetInstance().Web_MakePost_GAME_MISSIONANDACHIEVEREWARD();
				break;

			case EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVESAVE:
				Net_Send.GetInstance().Web_MakePost_GAME_MISSIONANDACHIEVESAVE();
				break;

			case EnumList.eWEBCOMM.GAME_MISSIONCLEARREWARD:
				Net_Send.GetInstance().Web_MakePost_GAME_MISSIONCLEARREWARD();
				break;

			case EnumList.eWEBCOMM.GAME_EVENTPLAYERBOOKLIST:
				Net_Send.GetInstance().Web_MakePost_GAME_EVENTPLAYERBOOKLIST();
				break;

			case EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARDLIST:
				Net_Send.GetInstance().Web_MakePost_GAME_PLAYERBOOKREWARDLIST();
				break;
				
			case EnumList.eWEBCOMM.GAME_GAMEOUT:
				Net_Send.GetInstance().Web_MakePost_GAME_GAMEOUT();
				break;

                case EnumList.eWEBCOMM.GAME_HOMERUN_AIINFO:
                    // The other request Web_LeagueMatching issues directly, used when
                    // m_sendparam[0] is not 2 and the homerun list is not empty.
                    Net_Send.GetInstance().Web_MakePost_GAME_HOMERUN_AIINFO();
                    break;

                case EnumList.eWEBCOMM.RANK_LEAGUEINFO:
                    Net_Send.GetInstance().Web_MakePost_RANK_LEAGUEINFO();
                    break;

                case EnumList.eWEBCOMM.RANK_LEAGUEFRIENDINFO:
                    Net_Send.GetInstance().Web_MakePost_RANK_LEAGUEFRIENDINFO();
                    break;

                case EnumList.eWEBCOMM.LOGIN_EVENTPOUPINFO:
                    Net_Send.GetInstance().Web_MakePost_LOGIN_EVENTPOUPINFO();
                    break;

                case EnumList.eWEBCOMM.ITEM_GOODSPURCHASELIST:
                    Net_Send.GetInstance().Web_MakePost_ITEM_GOODSPURCHASELIST();
                    break;

                case EnumList.eWEBCOMM.GAME_INSERTSPECIFICPLAYER:
                    Net_Send.GetInstance().Web_MakePost_GAME_INSERTSPECIFICPLAYER();
                    break;

                case EnumList.eWEBCOMM.GAME_RANDOMUSERLIST:
                    // Web_LeagueMatching sends this whenever the list for the current mode is
                    // empty, in both of its branches. So this one request type serves both the
                    // battle and homerun matching loops.
                    Net_Send.GetInstance().Web_MakePost_GAME_RANDOMUSERLIST();
                    break;

                case EnumList.eWEBCOMM.GAME_FRIENDINVITEREWARD:
                    Net_Send.GetInstance().Web_MakePost_GAME_FRIENDINVITEREWARD();
                    break;

                case EnumList.eWEBCOMM.GAME_BOASTFRIENDLIST:
                    Net_Send.GetInstance().Web_MakePost_GAME_BOASTFRIENDLIST();
                    break;

                case EnumList.eWEBCOMM.GAME_FRIENDREWARD:
                    Net_Send.GetInstance().Web_MakePost_GAME_FRIENDREWARD();
                    break;

                case EnumList.eWEBCOMM.GAME_TUTORIALREWARD:
                    Net_Send.GetInstance().Web_MakePost_GAME_TUTORIALREWARD();
                    break;

                case EnumList.eWEBCOMM.GAME_TUTORIALSKIP:
                    Net_Send.GetInstance().Web_MakePost_GAME_TUTORIALSKIP();
                    break;

                case EnumList.eWEBCOMM.ITEM_USEEQUIPITEMCARD:
                    Net_Send.GetInstance().Web_MakePost_ITEM_USEEQUIPITEMCARD();
                    break;

                case EnumList.eWEBCOMM.GAME_LOBBYCHECK:
                    Net_Send.GetInstance().Web_MakePost_GAME_LOBBYCHECK();
                    break;

                case EnumList.eWEBCOMM.LOGIN_EVENTATDINFO:
                    Net_Send.GetInstance().Web_MakePost_LOGIN_EVENTATDINFO();
                    break;

                case EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD:
                    Net_Send.GetInstance().Web_MakePost_LOGIN_EVENTATDREWARD();
                    break;

                case EnumList.eWEBCOMM.LOGIN_GUESTMESSAGE:
                    Net_Send.GetInstance().Web_MakePost_LOGIN_GUESTMESSAGE();
                    break;

                case EnumList.eWEBCOMM.GAME_ACHIEVEMENTCOMPLETE:
                    Net_Send.GetInstance().Web_MakePost_GAME_ACHIEVEMENTCOMPLETE();
                    break;

                case EnumList.eWEBCOMM.GAME_PLAYERCOUNTCHECK:
                    Net_Send.GetInstance().Web_MakePost_GAME_PLAYERCOUNTCHECK();
                    break;

                case EnumList.eWEBCOMM.GAME_PLAYERCOUNTERRORLOG:
                    Net_Send.GetInstance().Web_MakePost_GAME_PLAYERCOUNTERRORLOG();
                    break;
                case EnumList.eWEBCOMM.FRIEND_BUDDYREQUESTCLEAR:
                    Net_Send.GetInstance().Web_MakePost_FRIEND_BUDDYREQUESTCLEAR();
                    break;

                case EnumList.eWEBCOMM.GAME_INFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_INFO();
                    break;

                case EnumList.eWEBCOMM.GAME_GETPERIODCASH:
                    Net_Send.GetInstance().Web_MakePost_GAME_GETPERIODCASH();
                    break;

                case EnumList.eWEBCOMM.GAME_LUCKYROULETTEINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_LUCKYROULETTEINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_LUCKYROULETTEUSE:
                    Net_Send.GetInstance().Web_MakePost_GAME_LUCKYROULETTEUSE();
                    break;

                case EnumList.eWEBCOMM.GAME_LUCKYROULETTERESET:
                    Net_Send.GetInstance().Web_MakePost_GAME_LUCKYROULETTERESET();
                    break;

                case EnumList.eWEBCOMM.GAME_LUCKYROULETTEJACKPOTUSE:
                    Net_Send.GetInstance().Web_MakePost_GAME_LUCKYROULETTEJACKPOTUSE();
                    break;

                case EnumList.eWEBCOMM.GAME_SKIPCHECK:
                    Net_Send.GetInstance().Web_MakePost_GAME_SKIPCHECK();
                    break;

                case EnumList.eWEBCOMM.GAME_CHATTINGMSGINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_CHATTINGMSGINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_LOCKCARD:
                    Net_Send.GetInstance().Web_MakePost_GAME_LOCKCARD();
                    break;

                case EnumList.eWEBCOMM.SINGLE_INGAMEAUTO:
                    Net_Send.GetInstance().Web_MakePost_SINGLE_INGAMEAUTO();
                    break;

                case EnumList.eWEBCOMM.LOGIN_EVENTATDINFO_PLATINUM:
                    Net_Send.GetInstance().Web_MakePost_LOGIN_EVENTATDINFO_PLATINUM();
                    break;

                case EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD_PLATINUM:
                    Net_Send.GetInstance().Web_MakePost_LOGIN_EVENTATDREWARD_PLATINUM();
                    break;

                case EnumList.eWEBCOMM.FRIEND_KAKAO_FRIEND_INFO:
                    // Breaks the naming pattern: the method suffix is written in mixed case as
                    // KakaoFriendInfo rather than the upper-case enum spelling.
                    Net_Send.GetInstance().Web_MakePost_FRIEND_KakaoFriendInfo();
                    break;

                case EnumList.eWEBCOMM.FRIEND_KAKAO_INVITE_INFO:
                    // The same mixed-case mapping applies here: FRIEND_KAKAO_INVITE_INFO is sent
                    // through Web_MakePost_FRIEND_KakaoInviteInfo.
                    Net_Send.GetInstance().Web_MakePost_FRIEND_KakaoInviteInfo();
                    break;

                case EnumList.eWEBCOMM.GAME_SINGLE_YEARRESET:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_YEARRESET();
                    break;

                case EnumList.eWEBCOMM.GAME_CLIENTERRORLOG:
                    // The method suffix is the mixed-case ClientErrorLog, not the CLIENTERRORLOG
                    // spelling used by the enum value.
                    Net_Send.GetInstance().Web_MakePost_GAME_ClientErrorLog();
                    break;

                case EnumList.eWEBCOMM.ITEM_INVENTORYCOMBINE:
                    Net_Send.GetInstance().Web_MakePost_ITEM_INVENTORYCOMBINE();
                    break;

                case EnumList.eWEBCOMM.ITEM_USEMATERIALCARD:
                    Net_Send.GetInstance().Web_MakePost_ITEM_USEMATERIALCARD();
                    break;

                case EnumList.eWEBCOMM.GAME_FRIENDINVITEREWARD2:
                    Net_Send.GetInstance().Web_MakePost_GAME_FRIENDINVITEREWARD2();
                    break;

                case EnumList.eWEBCOMM.ITEM_ACCOUNTGEAREQUIP:
                    Net_Send.GetInstance().Web_MakePost_ITEM_ACCOUNTGEAREQUIP();
                    break;

                case EnumList.eWEBCOMM.ITEM_GEARGAMBLEUSE:
                    Net_Send.GetInstance().Web_MakePost_ITEM_GEARGAMBLEUSE();
                    break;

                case EnumList.eWEBCOMM.ITEM_ACCOUNTGEARINFO:
                    Net_Send.GetInstance().Web_MakePost_ITEM_ACCOUNTGEARINFO();
                    break;

                case EnumList.eWEBCOMM.ITEM_ACCOUNTGEARUNEQUIP:
                    Net_Send.GetInstance().Web_MakePost_ITEM_ACCOUNTGEARUNEQUIP();
                    break;

                case EnumList.eWEBCOMM.ITEM_GEARGAMBLEBUY:
                    Net_Send.GetInstance().Web_MakePost_ITEM_GEARGAMBLEBUY();
                    break;

                case EnumList.eWEBCOMM.ITEM_GEAREVOLUTION:
                    Net_Send.GetInstance().Web_MakePost_ITEM_GEAREVOLUTION();
                    break;

                case EnumList.eWEBCOMM.ITEM_GEARGRADEUP:
                    Net_Send.GetInstance().Web_MakePost_ITEM_GEARGRADEUP();
                    break;

                case EnumList.eWEBCOMM.ITEM_GEARTRADE:
                    Net_Send.GetInstance().Web_MakePost_ITEM_GEARTRADE();
                    break;

                case EnumList.eWEBCOMM.ITEM_GEARGAMBLESELL:
                    Net_Send.GetInstance().Web_MakePost_ITEM_GEARGAMBLESELL();
                    break;
                case EnumList.eWEBCOMM.ITEM_VIPREWARDLIST:
                    Net_Send.GetInstance().Web_MakePost_ITEM_VIPREWARDLIST();
                    break;
                case EnumList.eWEBCOMM.GAME_STADIUMLEVELINFO:
                    Net_Send.GetInstance().Web_MakePost_GAME_STADIUMLEVELINFO();
                    break;

                case EnumList.eWEBCOMM.GAME_STARTINGPITCHERUPDATE:
                    // The enum says STARTINGPITCHERUPDATE but the method says STARTPITCHERUPDATE.
                    // Search for the shorter form when tracing this request.
                    Net_Send.GetInstance().Web_MakePost_GAME_STARTPITCHERUPDATE();
                    break;

                case EnumList.eWEBCOMM.GAME_PVPSTART:
                    Net_Send.GetInstance().Web_MakePost_GAME_PVPSTART();
                    break;

                case EnumList.eWEBCOMM.GAME_PVPEND:
                    Net_Send.GetInstance().Web_MakePost_GAME_PVPEND();
                    break;

                case EnumList.eWEBCOMM.GAME_CARDGRADEUPRETRY:
                    Net_Send.GetInstance().Web_MakePost_GAME_CARDGRADEUPRETRY();
                    break;

                case EnumList.eWEBCOMM.GAME_CARDGRADEUPEXCHANGE:
                    Net_Send.GetInstance().Web_MakePost_GAME_CARDGRADEUPEXCHANGE();
                    break;

                case EnumList.eWEBCOMM.GAME_PVPREQUESTCANCEL:
                    Net_Send.GetInstance().Web_MakePost_GAME_PVPREQUESTCANCEL();
                    break;

                case EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONSAVE:
                    // The method name is spelled NEWCOMBACK, without the E that the enum has. This
                    // is the only case that passes a bool argument, and it always passes true.
                    Net_Send.GetInstance().Web_MakePost_LOGIN_NEWCOMBACKMISSIONSAVE(true);
                    break;

                case EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONREWARD:
                    // Uses the same NEWCOMBACK spelling as the save case above, so both
                    // comeback-mission methods differ from their enum names in the same way.
                    Net_Send.GetInstance().Web_MakePost_LOGIN_NEWCOMBACKMISSIONREWARD();
                    break;

                case EnumList.eWEBCOMM.LOGIN_ATDSEVENTDAYSRETRY:
                    Net_Send.GetInstance().Web_MakePost_LOGIN_ATDSEVENTDAYSRETRY();
                    break;
                case EnumList.eWEBCOMM.LOGIN_ATDSEVENDAYSCHOICE:
                    // Unlike the RETRY case just above, the enum name says SEVENDAYS rather than
                    // SEVENTDAYS, and the method name copies each spelling exactly.
                    Net_Send.GetInstance().Web_MakePost_LOGIN_ATDSEVENDAYSCHOICE();
                    break;
                case EnumList.eWEBCOMM.ITEM_CUSTOMGEARGAMBLEUSE:
                    Net_Send.GetInstance().Web_MakePost_ITEM_CUSTOMGEARGAMBLEUSE();
                    break;
                case EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_BUY:
                    // From here on, most send methods receive requestType itself, so the callee
                    // gets the very value the switch matched on. This case also shortens the name:
                    // ITEM_COMPOSE_FORMULA_BUY maps to Web_MakePost_ITEM_COMPOSE_BUY.
                    Net_Send.GetInstance().Web_MakePost_ITEM_COMPOSE_BUY(requestType);
                    break;
                case EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_RESET:
                case EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_INFO:
                    // Two stacked labels, RESET and INFO, fall into one call. The requestType
                    // argument is the only thing the shared method receives that tells the two
                    // apart, so dropping it would merge the two requests.
                    Net_Send.GetInstance().Web_MakePost_ITEM_COMPOSE_INFO_OR_RESET(requestType);
                    break;
                case EnumList.eWEBCOMM.GAME_FAILCOUNTLEVELUP:
                    // Passes requestType through even though only one enum value reaches this
                    // call. The same holds for the single-label cases that follow.
                    Net_Send.GetInstance().Web_MakePost_GAME_FAILCOUNTLEVELUP(requestType);
                    break;
                case EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSERESELECT:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_MIDDLEPURPOSERESELECT(requestType);
                    break;
                case EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSESAVE:
                    Net_Send.GetInstance().Web_MakePost_GAME_SINGLE_MIDDLEPURPOSESAVE(requestType);
                    break;
                case EnumList.eWEBCOMM.GAME_PVPREQUESTPUSH:
                    Net_Send.GetInstance().Web_MakePost_GAME_PVPREQUESTPUSH(requestType);
                    break;

                case EnumList.eWEBCOMM.CLUB_CREATE:
                    // Every club request passes requestType, following the same
                    // single-value-per-method pattern as the cases just above.
                    Net_Send.GetInstance().Web_MakePost_CLUB_CREATE(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_INFO:
                    Net_Send.GetInstance().Web_MakePost_CLUB_INFO(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_CHANGEINFO:
                    Net_Send.GetInstance().Web_MakePost_CLUB_CHANGEINFO(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_LIST:
                    Net_Send.GetInstance().Web_MakePost_CLUB_LIST(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_OTHERINFO:
                    Net_Send.GetInstance().Web_MakePost_CLUB_OTHERINFO(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_SIGNUP:
                    Net_Send.GetInstance().Web_MakePost_CLUB_SIGNUP(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_MASTERSIGNUPLIST:
                    // The enum value is CLUB_MASTERSIGNUPLIST, while the method moves the
                    // underscore and reads CLUBMASTER_SIGNUPLIST.
                    Net_Send.GetInstance().Web_MakePost_CLUBMASTER_SIGNUPLIST(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_SIGNUPRESULT:
                    Net_Send.GetInstance().Web_MakePost_CLUB_SIGNUPRESULT(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_SIGNUPCANCEL:
                    Net_Send.GetInstance().Web_MakePost_CLUB_SIGNUPCANCEL(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_SIGNUPINFO:
                    Net_Send.GetInstance().Web_MakePost_CLUB_SIGNUPINFO(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_SIGNUPINFODELETE:
                    Net_Send.GetInstance().Web_MakePost_CLUB_SIGNUPINFODELETE(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_MEMBERLIST:
                    Net_Send.GetInstance().Web_MakePost_CLUB_MEMBERLIST(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_DONATE:
                    Net_Send.GetInstance().Web_MakePost_CLUB_DONATE(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_SIGNOUT:
                    Net_Send.GetInstance().Web_MakePost_CLUB_SIGNOUT(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_FACILITYLEVELUP:
                    Net_Send.GetInstance().Web_MakePost_CLUB_FACILITYLEVELUP(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_COMMENTCHANGE:
                    Net_Send.GetInstance().Web_MakePost_CLUB_COMMENTCHANGE(requestType);
                    break;
                case EnumList.eWEBCOMM.CLUB_HISTORYLIST:
                    Net_Send.GetInstance().Web_MakePost_CLUB_HISTORYLIST(requestType);
                    break;
                case EnumList.eWEBCOMM.CHALLENGE_STAR_REWARD:
                    // Passes requestType like the club cases, although its name places it with
                    // challenge mode rather than with clubs.
                    Net_Send.GetInstance().Web_MakePost_CHALLENGE_STAR_REWARD(requestType);
                    break;
                case EnumList.eWEBCOMM.FACEBOOK_GETPOINT:
                    // The Facebook requests also forward requestType to their send methods.
                    Net_Send.GetInstance().Web_MakePost_FACEBOOK_GETPOINT(requestType);
                    break;
                case EnumList.eWEBCOMM.FACEBOOK_INVITE:
                    Net_Send.GetInstance().Web_MakePost_FACEBOOK_INVITE(requestType);
                    break;
                case EnumList.eWEBCOMM.FACEBOOK_INFO:
                    Net_Send.GetInstance().Web_MakePost_FACEBOOK_INFO(requestType);
                    break;

                case EnumList.eWEBCOMM.FACEBOOK_ITEMBUY:
                    // The method inserts an underscore that the enum lacks: FACEBOOK_ITEMBUY is
                    // sent through Web_MakePost_FACEBOOK_ITEM_BUY.
                    Net_Send.GetInstance().Web_MakePost_FACEBOOK_ITEM_BUY(requestType);
                    break;

                case EnumList.eWEBCOMM.FACEBOOK_ACCOUNT_CHANGE:
                    Net_Send.GetInstance().Web_MakePost_FACEBOOK_ACCOUNT_CHANGE(requestType);
                    break;
            }
        }

        /// <summary>
        /// Counts consecutive matching attempts that found the current mode's random list empty. It
        /// returns to 0 when a list has entries or when the method gives up. The counter is shared
        /// by the battle and homerun branches, so an empty-list attempt in one mode counts toward
        /// giving up in the other if the count was not reset between them.
        /// </summary>
        int m_nRandomCount = 0;
        /// <summary>
        /// Tries to start an automatic match and retries through a fresh random list when none is
        /// on hand. Trace with m_sendparam[0] = "2" and an empty m_RandomBattleList on every call:
        /// calls 1 to 6 see counts 0 to 5, raise the count to 1 through 6, and each send
        /// GAME_RANDOMUSERLIST. Call 7 sees 6 &gt; 5, resets the count to 0 and shows the failure
        /// popup. A non-empty list on any call sends the match request instead and resets the
        /// count.
        /// </summary>
        public void Web_LeagueMatching()
        {
            //찾을 수 없으면 메시지 출력 후 뒤로 가기
            if (m_nRandomCount > 5)
            {
                // The count is checked before the mode parameter, so this give-up path applies to
                // both modes. Resetting the count first lets the next matching attempt start from
                // zero.
                m_nRandomCount = 0;
                // Shows a type-A popup whose title and body come from localized text keys, with a
                // named icon and empty or zero values for the remaining arguments. This runs
                // before any view change below.
                Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                BpTextResourceManager.GetInstance().GetStringWithKey("Net_Mgr_text0"), "common2_icon_nono", string.Empty, null, 0, 0);
                // m_sendparam[0] must exist and parse as an int here, or the read or int.Parse
                // throws before the back-navigation below runs. The value 2 selects the
                // battle-league handling, the same test used by the branch further down.
                if (int.Parse(Net_Data.GetInstance().m_sendparam[0]) == 2)
                {
                    // For mode 2 the method also opens the ranking popup, turns the indicator on,
                    // sets the menu result mode to 0, and changes the view to the lobby. These
                    // steps happen without any web request being sent.
                    Util.PopupBox.GetInstance().SetRankingPopup();
                    Indicator.GetInstance().Active();
                    Director.MenuDirector.GetInstance().m_nResultMode = 0;
                    UIManager.ViewManager.GetInstance().ChangeView(UIManager.eMANU.LOBBY);
                }
                // This test is not an else of the mode check above, so it runs for every mode.
                // When the mode is 2 it runs after the lobby view change. The mode page's own back
                // handler is used only when m_nModeSelectPage is positive and
                // HomerunBattleModePage.GetInstance() converts to true.
                if (Director.MenuDirector.GetInstance().m_nModeSelectPage > 0 && HomerunBattleModePage.GetInstance())
                {
                    HomerunBattleModePage.GetInstance().Callback_PrevBtn();
                }
                else
                {
                    // Fallback back-navigation, taken when the select-page counter is 0 or below
                    // or the mode page instance tests false.
                    HRBattleOnline_Menu.GetInstance().Click_PrevBtn();
                }
            }
            else if (int.Parse(Net_Data.GetInstance().m_sendparam[0]) == 2)
            {
                // Mode 2 matches against m_RandomBattleList. Any entry at all is enough to send
                // the match request.
                if (Net_Data.GetInstance().m_RandomBattleList.Count > 0)
                {
                    // A list with entries ends the retry sequence, so the count goes back to 0
                    // before the match request is sent.
                    m_nRandomCount = 0;
                    //베이스 런 리그전매칭
                    Web_Request(EnumList.eWEBCOMM.RANK_BATTLELEAGUEMATCHING);
                }
                else
                {
                    // The increment comes before the list request, so the count already includes
                    // this attempt when the method is next called.
                    m_nRandomCount++;
                    //자동매칭을 위해 랜덤리스트를 요청
                    Web_Request(EnumList.eWEBCOMM.GAME_RANDOMUSERLIST);
                }

            }
            else
            {
                // Every mode other than 2 uses m_RandomHomerunList and asks for homerun AI info
                // instead of league matching.
                if (Net_Data.GetInstance().m_RandomHomerunList.Count > 0)
                {
                    // Same reset as in the battle branch. A list with entries clears the retry
                    // history.
                    m_nRandomCount = 0;
                    Web_Request(EnumList.eWEBCOMM.GAME_HOMERUN_AIINFO);
                }
                else
                {
                    // Shares the counter and the GAME_RANDOMUSERLIST request with the battle
                    // branch. A seventh call with this list still empty reaches the give-up path.
                    m_nRandomCount++;
                    //자동매칭을 위해 랜덤리스트를 요청
                    Web_Request(EnumList.eWEBCOMM.GAME_RANDOMUSERLIST);
                }
            }
        }
    }
}
