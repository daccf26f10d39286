/*
 * Routes every web reply. It checks the transport result first, then reads the "value" code and
 * checks the server version, then sends the reply either to the parser for its request type or to
 * the error branch for its code and type. It shares state with the rest of Net_Recv (m_nRetry, the
 * two resend slots m_eErrorRecvType and m_eErrorRecvType2, and the m_pArray fields). It also
 * shares Net_Data flags that other screens read, such as endWebResponse, m_bMenu_Btn_Flag and
 * m_bCard_Change_Flag. The order matters: the indicator is released first, the raw message is
 * stored before parsing, the version check runs before any parser, and endWebResponse is set on
 * success only after the parser returns. Error paths reset UI lock flags before any popup opens.
 */
using System;
using UnityEngine;
using Data_Base;
using UIManager;
using Director;

namespace Network_Web
{
    public partial class Net_Recv
    {
        /// <summary>
        /// Handles the reply to every web request. Success replies with "value" 0 go to the
        /// matching Web_Parsing_ method. Other "value" codes get a popup, a flag reset or a
        /// follow-up request. Transport failures are retried, then the user is offered a resend.
        /// </summary>
        public void WWWCallbackDelegate(eWWWNetworkResult eResult, string resultMessage, string sErrorMessage, EnumList.eWEBCOMM eType)
        {
            // Disabled first so the indicator is released on every path, including the early
            // returns.
            Indicator.GetInstance().Disabled();

            // This is the transport result; the server's own result is the "value" code read
            // below.
            if (eResult == eWWWNetworkResult.Success)
            {
                // A success gives the next failure a fresh set of two silent retries.
                m_nRetry = 0;

                // The raw reply is stored before parsing, so parsers can read m_RecvMsg as well as
                // jData.
                Net_Data.GetInstance().m_RecvMsg = resultMessage;

                // Built from m_RecvMsg, the string stored on the line above.
                BpJsonUnity.JSonUnity jData = new BpJsonUnity.JSonUnity(Net_Data.GetInstance().m_RecvMsg);

                // int.Parse throws if "value" is missing or not numeric. Nothing here catches it.
                int nRet = int.Parse(jData.GetValueWithKey("value"));

                // Only request types whose enum value is above 7 are checked against server_ver.
                // Lower values skip the check and never parse that key.
                if ((int)eType > 7)
                {
                    // Throws the same way if a checked reply has no numeric server_ver.
                    int nServerVersion = int.Parse(jData.GetValueWithKey("server_ver"));

                    // m_nServerVersion is set by the LOGIN reply. A newer server version sends the
                    // user to the title screen instead of parsing the reply. GAME_LEAVECANCEL and
                    // LOGIN_GUESTMESSAGE are exempt.
                    if ((Net_Data.GetInstance().m_nServerVersion < nServerVersion) && eType != EnumList.eWEBCOMM.GAME_LEAVECANCEL && eType != EnumList.eWEBCOMM.LOGIN_GUESTMESSAGE)
                    {
                        // The popup text is preset here instead of taken from the reply, and
                        // ErrorEvent is the popup callback.
                        Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), "게임을 진행하기 위해서는 추가 데이터를 다운받아야 합니다.\n타이틀 화면으로 돌아갑니다.", "common2_icon_nono", "", ErrorEvent);
                        // endWebResponse is set even though no parser ran, so anything waiting on
                        // it is released.
                        Net_Data.GetInstance().endWebResponse = true;
                        // This early return skips the GAME_OTHERACCOUNTEQUIPMENTLIST reset at the
                        // end of the method.
                        return;
                    }
                }

                // Only value 0 reaches the parsers. Every other code goes to the error chain
                // below.
                if (nRet == 0)		// success
                {

                    // Clears any pending resend slot for this type, so a later resend popup will
                    // not repeat a request that has now succeeded.
                    if (m_eErrorRecvType == eType)
                    {
                        m_eErrorRecvType = EnumList.eWEBCOMM.WEBCOMM_NONE;
                    }
                    if (m_eErrorRecvType2 == eType)
                    {
                        m_eErrorRecvType2 = EnumList.eWEBCOMM.WEBCOMM_NONE;
                    }

                    // One case per request type. A type with no case is accepted without parsing
                    // but still sets endWebResponse after the switch.
                    switch (eType)
                    {
                        // When this type fails with an error code while the previous main view was
                        // LOGIN, this same parser is called with null instead.
                        case EnumList.eWEBCOMM.RAVEN_VERIFYRM:
                            {
                                Web_Parsing_RAVEN_VERIFYRM(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.RAVEN_REGIST:
                            {
                                Web_Parsing_RAVEN_REGIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.RAVEN_VERIFY:
                            {
                                Web_Parsing_RAVEN_VERIFY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.RAVEN_CONSUME:
                            {
                                Web_Parsing_RAVEN_CONSUME(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.LOGIN_CHECKID:
                            {
                                Web_Parsing_LOGIN_CHECKID(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.LOGIN_CHECKVER:
                            {
                                Web_Parsing_LOGIN_CHECKVER(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.LOGIN_GETCERTTOKEN:
                            {
                                // This type is parsed by Web_Parsing_LOGIN_LOGIN_GETCERTTOKEN,
                                // whose name repeats LOGIN.
                                Web_Parsing_LOGIN_LOGIN_GETCERTTOKEN(jData);
                            }
                            break;
                        // For this type, error code -105 sends the APK error log and shows the
                        // modulationPopup_text1 text.
                        case EnumList.eWEBCOMM.LOGIN:
                            {
                                // The version is stored before the reply is parsed, so every later
                                // reply is compared against this login's version.
                                Net_Data.GetInstance().m_nServerVersion = int.Parse(jData.GetValueWithKey("server_ver"));
                                Web_Parsing_LOGIN(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_GETUSERGAMEMODEINFO:
                            {
                                Web_Parsing_GAME_GETUSERGAMEMODEINFO(jData);
                            }
                            break;
                        // Error code 703 for this type opens no popup.
                        case EnumList.eWEBCOMM.GAME_DAILYINFO:
                            {
                                Web_Parsing_GAME_DAILYINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ATTENDREWARDLISTREQUEST:
                            {
                                Web_Parsing_ATTENDREWARDLISTREQUEST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.LOGIN_OPTIONSTATECHANGE:
                            {
                                Web_Parsing_LOGIN_OPTIONSTATECHANGE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.LOGIN_KAKAOMSGSETTING:
                            {
                                Web_Parsing_LOGIN_KAKAOMSGSETTING(jData);
                            }
                            break;
                        // Error codes 24 and 202 for this type use popup variant 0, where most
                        // other types get variant 1.
                        case EnumList.eWEBCOMM.LOGIN_NICKNAMECHECK:
                            {
                                Web_Parsing_LOGIN_NICKNAMECHECK(jData);
                            }
                            break;
                        // On an error code, m_bCreateTeamCheck is cleared so that team creation
                        // can be requested again.
                        case EnumList.eWEBCOMM.GAME_TEAMCREATE:
                            {
                                Web_Parsing_GAME_TEAMCREATE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.LOGIN_AIPLAYERINFO:
                            {
                                Web_Parsing_LOGIN_AIPLAYERINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.LOGIN_ACCOUNTTEAMINFO:
                            {
                                Web_Parsing_LOGIN_ACCOUNTTEAMINFO(jData);
                            }
                            break;
                        // Error codes 901 and 906 for this type get the same ranking and matching
                        // handling as RANK_BATTLELEAGUEMATCHING.
                        case EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO:
                            {
                                Web_Parsing_LOGIN_OTHERACCOUNTINFO(jData);
                            }
                            break;
                        // On an error code, this type and GAME_RECOMMENDLINEUPCHANGE clear
                        // m_bCard_Change_Flag.
                        case EnumList.eWEBCOMM.GAME_LINEUPCHANGE:
                            {
                                Web_Parsing_GAME_LINEUPCHANGE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_RECOMMENDLINEUPCHANGE:
                            {
                                Web_Parsing_GAME_RECOMMENDLINEUPCHANGE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_MERCENARYINIT:
                            {
                                Web_Parsing_GAME_MERCENARYINIT(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_MERCENARYEMPLOY:
                            {
                                Web_Parsing_GAME_MERCENARYEMPLOY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_POTENTIALENABLE:
                            {
                                Web_Parsing_GAME_POTENTIALENABLE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_POTENTIALINIT:
                            {
                                Web_Parsing_GAME_POTENTIALINIT(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_LEADERSHIPENABLE:
                            {
                                Web_Parsing_GAME_LEADERSHIPENABLE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_PLAYERCOMPOSE:
                            {
                                Web_Parsing_GAME_PLAYERCOMPOSE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_COMPOSEFORMULAITMEUSE:
                            {
                                Web_Parsing_GAME_COMPOSEFORMULAITMEUSE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_COMPOSEFORMULAPLAYERREGISTER:
                            {
                                Web_Parsing_GAME_COMPOSEFORMULAPLAYERREGISTER(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_UPDATEPITCHERSTAMINA:
                            {
                                Web_Parsing_GAME_UPDATEPITCHERSTAMINA(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SINGLE_PENNANTRACECREATE:
                            {
                                Web_Parsing_GAME_SINGLE_PENNANTRACECREATE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SINGLE_SEASONREWARD:
                            {
                                Web_Parsing_GAME_SINGLE_SEASONREWARD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_ENERGYCHECK:
                            {
                                Web_Parsing_GAME_ENERGYCHECK(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SINGLE_SEASONRESET:
                            {
                                Web_Parsing_GAME_SINGLE_SEASONRESET(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SINGLE_GOLDENGLOVEREWARD:
                            {
                                Web_Parsing_GAME_SINGLE_GOLDENGLOVEREWARD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEINFO:
                            {
                                Web_Parsing_GAME_SINGLE_MIDDLEPURPOSEINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSEREWARD:
                            {
                                Web_Parsing_GAME_SINGLE_MIDDLEPURPOSEREWARD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEBASICINFO:
                            {
                                Web_Parsing_GAME_CHALLENGE_CHALLENGEMODEBASICINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEDETAILINFO:
                            {
                                Web_Parsing_GAME_CHALLENGE_CHALLENGEMODEDETAILINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEKAKAOLIST:
                            {
                                Web_Parsing_GAME_CHALLENGE_CHALLENGEMODEKAKAOLIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEEND:
                            {
                                Web_Parsing_GAME_CHALLENGE_CHALLENGEMODEEND(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEWORLDMODEEND:
                            {
                                Web_Parsing_GAME_CHALLENGE_CHALLENGEWORLDMODEEND(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SINGLE_SINGLEMODEINFO:
                            {
                                Web_Parsing_GAME_SINGLE_SINGLEMODEINFO(jData);
                            }
                            break;
                        // On an error code, this type clears the challenge or single page start
                        // flag, except for code 287, which opens the ErrorChallenge popup instead.
                        case EnumList.eWEBCOMM.GAME_SINGLE_START:
                            {
                                Web_Parsing_GAME_SINGLE_START(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SINGLE_SINGLERANDOMITEMSAVE:
                            {
                                Web_Parsing_GAME_SINGLE_SINGLERANDOMITEMSAVE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SINGLE_PENNANTRACERESULTSAVE:
                            {
                                Web_Parsing_GAME_SINGLE_PENNANTRACERESULTSAVE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SINGLE_POSTSEASONRESULTSAVE:
                            {
                                // POSTSEASONRESULTSAVE replies use the pennant race result parser.
                                Web_Parsing_GAME_SINGLE_PENNANTRACERESULTSAVE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SINGLE_PLAYERRECORD:
                            {
                                Web_Parsing_GAME_SINGLE_PLAYERRECORD(jData);
                            }
                            break;
                        // On an error code, HomerunPage.m_bStart is cleared, if the page exists,
                        // before the server text is shown.
                        case EnumList.eWEBCOMM.GAME_HOMERUN_START:
                            {
                                Web_Parsing_GAME_HOMERUN_START(jData);
                            }
                            break;
                        // Error codes 263 and 710 for this type and the two challenge end types
                        // show a preset text with ErrorEvent7 as callback.
                        case EnumList.eWEBCOMM.GAME_HOMERUN_END:
                            {
                                Web_Parsing_GAME_HOMERUN_END(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_HOMERUN_GAMEINFO:
                            {
                                Web_Parsing_GAME_HOMERUN_GAMEINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_HOMERUN_PRODUCTINFO:
                            {
                                Web_Parsing_GAME_HOMERUN_PRODUCTINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_HOMERUN_EQUIPMENTBUY:
                            {
                                Web_Parsing_GAME_HOMERUN_EQUIPMENTBUY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_HOMERUN_EQUIP:
                            {
                                Web_Parsing_GAME_HOMERUN_EQUIP(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_HOMERUN_LEVELENCHANT:
                            {
                                Web_Parsing_GAME_HOMERUN_LEVELENCHANT(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_FRIENDBATTERLIST:
                            {
                                Web_Parsing_GAME_FRIENDBATTERLIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_FRIENDBATTERDETAILINFO:
                            {
                                Web_Parsing_GAME_FRIENDBATTERDETAILINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_FRIENDBATTERUSELIST:
                            {
                                Web_Parsing_GAME_FRIENDBATTERUSELIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_HITTERUPDATE:
                            {
                                Web_Parsing_GAME_HITTERUPDATE(jData);
                            }
                            break;
                        // Error code 901 for this type restarts the ranking check when the ranking
                        // page is open, and code 906 resets the matching index and requests
                        // matching again.
                        case EnumList.eWEBCOMM.RANK_BATTLELEAGUEMATCHING:
                            {
                                Web_Parsing_RANK_BATTLELEAGUEMATCHING(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_BATTLE_BASICINFO:
                            {
                                Web_Parsing_GAME_BATTLE_BASICINFO(jData);
                            }
                            break;
                        // On an error code, m_vs_panel.m_bStart is cleared, and a MaguBallData
                        // count of 0 or less opens the LACK_MONEY_5 popup with PriceBuyEvent.
                        case EnumList.eWEBCOMM.GAME_BATTLE_START:
                            {
                                Web_Parsing_GAME_BATTLE_START(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_BATTLE_JOIN:
                            {
                                Web_Parsing_GAME_BATTLE_JOIN(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_BATTLE_END:
                            {
                                Web_Parsing_GAME_BATTLE_END(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_BATTLE_PLAYERRECORD:
                            {
                                Web_Parsing_GAME_BATTLE_PLAYERRECORD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_BATTLE_HISTORY:
                            {
                                Web_Parsing_GAME_BATTLE_HISTORY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_BATTLE_SKILLLEVELUP:
                            {
                                Web_Parsing_GAME_BATTLE_SKILLLEVELUP(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_BATTLE_SKILLEQUIP:
                            {
                                Web_Parsing_GAME_BATTLE_SKILLEQUIP(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_BATTLE_SKILLBUY:
                            {
                                Web_Parsing_GAME_BATTLE_SKILLBUY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_BATTLE_RANDOMITEMSAVE:
                            {
                                Web_Parsing_GAME_BATTLE_RANDOMITEMSAVE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_BATTLE_CARDBATTLEGAMESTART:
                            {
                                Web_Parsing_GAME_BATTLE_CARDBATTLEGAMESTART(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_BATTLE_KEEPWINNINGSTREAK:
                            {
                                Web_Parsing_GAME_BATTLE_KEEPWINNINGSTREAK(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_EVENTBATTLE_START:
                            {
                                Web_Parsing_GAME_EVENTBATTLE_START(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_EVENTBATTLE_REWARDSTATE:
                            {
                                Web_Parsing_GAME_EVENTBATTLE_REWARDSTATE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_BATTERINFO:
                            {
                                Web_Parsing_GAME_BATTERINFO(jData);
                            }
                            break;
                        // Error code 286 for this type marks tutorial entries 87 to 103 done and
                        // sends this same request again, unless MENU_TEAM_10 is active.
                        case EnumList.eWEBCOMM.GAME_TUTORIALSAVE:
                            {
                                Web_Parsing_GAME_TUTORIALSAVE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_LEAVE:
                            {
                                Web_Parsing_GAME_LEAVE(jData);
                            }
                            break;
                        // This type skips the version check, and error code 27 gives it popup
                        // variant 3 instead of 0.
                        case EnumList.eWEBCOMM.GAME_LEAVECANCEL:
                            {
                                Web_Parsing_GAME_LEAVECANCEL(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SETDIFFICULTY:
                            {
                                Web_Parsing_GAME_SETDIFFICULTY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_ACHIEVELIST:
                            {
                                Web_Parsing_GAME_ACHIEVELIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_ACHIEVEREWARD:
                            {
                                Web_Parsing_GAME_ACHIEVEREWARD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_CARDGRADEUP:
                            {
                                Web_Parsing_GAME_CARDGRADEUP(jData);
                            }
                            break;
                        // Error code 276 for this type shows an empty message with
                        // ErrorEvent_BattleLeagueMatching as callback. Other codes go on to the
                        // later branches.
                        case EnumList.eWEBCOMM.GAME_CARDENCHANT:
                            {
                                Web_Parsing_GAME_CARDENCHANT(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_MIXUPGRADE:
                            {
                                Web_Parsing_GAME_MIXUPGRADE(jData);
                            }
                            break;
                        // On an error code, m_bResultRewardCheck is cleared before the server text
                        // is shown.
                        case EnumList.eWEBCOMM.GAME_REWARDAGAIN:
                            {
                                Web_Parsing_GAME_REWARDAGAIN(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_ITEMLIST:
                            {
                                Web_Parsing_ITEM_ITEMLIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_PLAYERLIST:
                            {
                                Web_Parsing_GAME_PLAYERLIST(jData);
                            }
                            break;
                        // Error code -100 for this type and for ITEM_TEMP_CASHSAVE shows
                        // Net_Recv_text2 with variant 0, not Net_Recv_text3 with variant 2.
                        case EnumList.eWEBCOMM.ITEM_INAPPLIST:
                            {
                                Web_Parsing_ITEM_INAPPLIST(jData);
                            }
                            break;
                        // This type, ITEM_USEITEMCARD and ITEM_ENERGYITEMCHARGE share one purchase
                        // error branch, which checks the 250 player slot limit.
                        case EnumList.eWEBCOMM.ITEM_CARDBUY:
                            {
                                Web_Parsing_ITEM_CARDBUY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_USEITEMCARD:
                            {
                                Web_Parsing_ITEM_USEITEMCARD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_USEITEMBUY:
                            {
                                Web_Parsing_ITEM_USEITEMBUY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_GOLDROULETTE:
                            {
                                Web_Parsing_ITEM_GOLDROULETTE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_ENERGYITEMLIST:
                            {
                                Web_Parsing_ITEM_ENERGYITEMLIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_ENERGYITEMCHARGE:
                            {
                                Web_Parsing_ITEM_ENERGYITEMCHARGE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_HOMERUNITEMROULETTE:
                            {
                                Web_Parsing_ITEM_HOMERUNITEMROULETTE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_SCOUTEXTEND:
                            {
                                Web_Parsing_ITEM_SCOUTEXTEND(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_HOMERUNMERCENARYROULETTE:
                            {
                                Web_Parsing_ITEM_HOMERUNMERCENARYROULETTE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_PACKAGEITEMBUY:
                            {
                                Web_Parsing_ITEM_PACKAGEITEMBUY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_PACKAGEITEMPURCHASECHECK:
                            {
                                Web_Parsing_ITEM_PACKAGEITEMPURCHASECHECK(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_SELL:
                            {
                                Web_Parsing_ITEM_SELL(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_SINGLEITEMBUY:
                            {
                                Web_Parsing_ITEM_SINGLEITEMBUY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_CARDDELETE:
                            {
                                Web_Parsing_ITEM_CARDDELETE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_EQUIP:
                            {
                                Web_Parsing_ITEM_EQUIP(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_STAMINAREFRESH:
                            {
                                Web_Parsing_ITEM_STAMINAREFRESH(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_CARDBOOSTERPRODUCT:
                            {
                                Web_Parsing_ITEM_CARDBOOSTERPRODUCT(jData);
                            }
                            break;
                        // Shares the -100 handling of ITEM_INAPPLIST.
                        case EnumList.eWEBCOMM.ITEM_TEMP_CASHSAVE:
                            {
                                Web_Parsing_ITEM_TEMP_CASHSAVE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_EXCHANGELIST:
                            {
                                Web_Parsing_ITEM_EXCHANGELIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_EXCHANGECASH:
                            {
                                Web_Parsing_ITEM_EXCHANGECASH(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_EXPANDSLOT:
                            {
                                Web_Parsing_ITEM_EXPANDSLOT(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_CARDBOOSTERUSE:
                            {
                                Web_Parsing_ITEM_CARDBOOSTERUSE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_USEITEMBOX:
                            {
                                Web_Parsing_ITEM_USEITEMBOX(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_NICKNAMECHANGE:
                            {
                                Web_Parsing_ITEM_NICKNAMECHANGE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_TEAMCHANGE:
                            {
                                Web_Parsing_ITEM_TEAMCHANGE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_EQUIPMENTLIST:
                            {
                                Web_Parsing_ITEM_EQUIPMENTLIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_EQUIPMENTBUY:
                            {
                                Web_Parsing_ITEM_EQUIPMENTBUY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_EQUIPMENTUSE:
                            {
                                Web_Parsing_ITEM_EQUIPMENTUSE(jData);
                            }
                            break;
                        // For this type, the ranking page's m_bGameStart is also cleared at the
                        // end of the method, whatever the result.
                        case EnumList.eWEBCOMM.GAME_OTHERACCOUNTEQUIPMENTLIST:
                            {
                                Web_Parsing_GAME_OTHERACCOUNTEQUIPMENTLIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SCOUTREPORTINFO:
                            {
                                Web_Parsing_GAME_SCOUTREPORTINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SCOUTREPORTADDSLOT:
                            {
                                Web_Parsing_GAME_SCOUTREPORTADDSLOT(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SCOUTREPORTGETPLAYER:
                            {
                                Web_Parsing_GAME_SCOUTREPORTGETPLAYER(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_STADIUMBASICINFO:
                            {
                                Web_Parsing_GAME_STADIUMBASICINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_STADIUMLEVELUP:
                            {
                                Web_Parsing_GAME_STADIUMLEVELUP(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_STADIUMVISIT:
                            {
                                Web_Parsing_GAME_STADIUMVISIT(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_STADIUMVISITREWARD:
                            {
                                Web_Parsing_GAME_STADIUMVISITREWARD(jData);
                            }
                            break;
                        // Error codes 403 and 33 for this type continue a send-to-all run with the
                        // next friend instead of stopping it.
                        case EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND:
                            {
                                Web_Parsing_FRIEND_BUDDYSOCIALPOINTSEND(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.FRIEND_MAGUUSERLIST:
                            {
                                Web_Parsing_FRIEND_MAGUUSERLIST(jData);
                            }
                            break;
                        // These two types are accepted with no parsing.
                        case EnumList.eWEBCOMM.FRIEND_LISTKAKAO:
                        case EnumList.eWEBCOMM.FRIEND_REQUESTKAKAO:
                            {
                            }
                            break;
                        case EnumList.eWEBCOMM.FRIEND_LIST:
                            {
                                Web_Parsing_FRIEND_LIST(jData);
                            }
                            break;
                        // Error code 2 for this type calls FriendRequestListSave(false) and shows
                        // no popup here.
                        case EnumList.eWEBCOMM.FRIEND_REQUEST:
                            {
                                Web_Parsing_FRIEND_REQUEST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.FRIEND_REQUESTANDRECOMMENDLIST:
                            {
                                Web_Parsing_FRIEND_REQUESTANDRECOMMENDLIST(jData);
                            }
                            break;
                        // Error code 408 for this type removes the selected entry from the
                        // received list and rebuilds the request view.
                        case EnumList.eWEBCOMM.FRIEND_REQUESTRESULT:
                            {
                                Web_Parsing_FRIEND_REQUESTRESULT(jData);
                            }
                            break;
                        // Error code 201 for this type shows the searched ID inside the Jp_text85
                        // text.
                        case EnumList.eWEBCOMM.FRIEND_GAMESEARCH:
                            {
                                Web_Parsing_FRIEND_GAMESEARCH(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.FRIEND_GAMEDELETE:
                            {
                                Web_Parsing_FRIEND_GAMEDELETE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.FRIEND_AGGRO:
                            {
                                Web_Parsing_FRIEND_AGGRO(jData);
                            }
                            break;
                        // Error code 259 shows Net_Recv_ErrorText_14 only for this type.
                        case EnumList.eWEBCOMM.MESSAGE_LIST:
                            {
                                Web_Parsing_MESSAGE_LIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.MESSAGE_SEND:
                            {
                                Web_Parsing_MESSAGE_SEND(jData);
                            }
                            break;
                        // Error code 1001 shows Net_Recv_ErrorText_16 only for this type.
                        case EnumList.eWEBCOMM.MESSAGE_RECEIVE:
                            {
                                Web_Parsing_MESSAGE_RECEIVE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_TODAYPLAYERINFO:
                            {
                                Web_Parsing_GAME_TODAYPLAYERINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SCOUTTODAYPLAYER:
                            {
                                Web_Parsing_GAME_SCOUTTODAYPLAYER(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.FRIEND_RANDOMFRIENDINVITEREWARD:
                            {
                                Web_Parsing_FRIEND_RANDOMFRIENDINVITEREWARD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_PLAYERBOOKSAVE:
                            {
                                Web_Parsing_GAME_PLAYERBOOKSAVE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_ACHIEVEMENTGET:
                            {
                                Web_Parsing_GAME_ACHIEVEMENTGET(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARD:
                            {
                                Web_Parsing_GAME_PLAYERBOOKREWARD(jData);
                            }
                            break;
                        // Error code 709 for this type sends a forced mission and achievement save
                        // before its popup opens.
                        case EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD:
                            {
                                Web_Parsing_GAME_MISSIONANDACHIEVEREWARD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVESAVE:
                            {
                                Web_Parsing_GAME_MISSIONANDACHIEVESAVE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_MISSIONCLEARREWARD:
                            {
                                Web_Parsing_GAME_MISSIONCLEARREWARD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_EVENTPLAYERBOOKLIST:
                            {
                                Web_Parsing_GAME_EVENTPLAYERBOOKLIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_PLAYERBOOKREWARDLIST:
                            {
                                Web_Parsing_GAME_PLAYERBOOKREWARDLIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_GAMEOUT:
                            {
                                Web_Parsing_GAME_GAMEOUT(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_HOMERUN_AIINFO:
                            {
                                Web_Parsing_GAME_HOMERUN_AIINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.RANK_LEAGUEINFO:
                            {
                                Web_Parsing_RANK_LEAGUEINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.RANK_LEAGUEFRIENDINFO:
                            {
                                Web_Parsing_RANK_LEAGUEFRIENDINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.LOGIN_EVENTPOUPINFO:
                            {
                                Web_Parsing_LOGIN_EVENTPOUPINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_GOODSPURCHASELIST:
                            {
                                Web_Parsing_ITEM_GOODSPURCHASELIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_INSERTSPECIFICPLAYER:
                            {
                                Web_Parsing_GAME_INSERTSPECIFICPLAYER(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_RANDOMUSERLIST:
                            {
                                Web_Parsing_GAME_RANDOMUSERLIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_FRIENDINVITEREWARD:
                            {
                                Web_Parsing_GAME_FRIENDINVITEREWARD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_BOASTFRIENDLIST:
                            {
                                Web_Parsing_GAME_BOASTFRIENDLIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_FRIENDREWARD:
                            {
                                Web_Parsing_GAME_FRIENDREWARD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_TUTORIALREWARD:
                            {
                                Web_Parsing_GAME_TUTORIALREWARD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_TUTORIALSKIP:
                            {
                                Web_Parsing_GAME_TUTORIALSKIP(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_USEEQUIPITEMCARD:
                            {
                                Web_Parsing_ITEM_USEEQUIPITEMCARD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_LOBBYCHECK:
                            {
                                Web_Parsing_GAME_LOBBYCHECK(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.LOGIN_EVENTATDINFO:
                            {
                                Web_Parsing_LOGIN_EVENTATDINFO(jData);
                            }
                            break;
                        // On an error code, SevenDays.m_bSevenDaysScout is cleared.
                        case EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD:
                            {
                                Web_Parsing_LOGIN_EVENTATDREWARD(jData);
                            }
                            break;
                        // This type also skips the version check.
                        case EnumList.eWEBCOMM.LOGIN_GUESTMESSAGE:
                            {
                                Web_Parsing_LOGIN_GUESTMESSAGE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_ACHIEVEMENTCOMPLETE:
                            {
                                Web_Parsing_GAME_ACHIEVEMENTCOMPLETE(jData);
                            }
                            break;
                        // Error code 130 for this type clears the m_pArray fields and the
                        // have-count, then sends GAME_PLAYERCOUNTERRORLOG.
                        case EnumList.eWEBCOMM.GAME_PLAYERCOUNTCHECK:
                            {
                                Web_Parsing_GAME_PLAYERCOUNTCHECK(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_PLAYERCOUNTERRORLOG:
                            {
                                Web_Parsing_GAME_PLAYERCOUNTERRORLOG(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.FRIEND_BUDDYREQUESTCLEAR:
                            {
                                Web_Parsing_FRIEND_BUDDYREQUESTCLEAR(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_INFO:
                            {
                                Web_Parsing_GAME_INFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_GETPERIODCASH:
                            {
                                Web_Parsing_GAME_GETPERIODCASH(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_LUCKYROULETTEINFO:
                            {
                                Web_Parsing_GAME_LUCKYROULETTEINFO(jData);
                            }
                            break;
                        // Error codes 114 and 207 for this type and GAME_LUCKYROULETTERESET call
                        // PriceChecking(1) and clear both roulette busy flags.
                        case EnumList.eWEBCOMM.GAME_LUCKYROULETTEUSE:
                            {
                                Web_Parsing_GAME_LUCKYROULETTEUSE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_LUCKYROULETTERESET:
                            {
                                Web_Parsing_GAME_LUCKYROULETTERESET(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_LUCKYROULETTEJACKPOTUSE:
                            {
                                Web_Parsing_GAME_LUCKYROULETTEJACKPOTUSE(jData);
                            }
                            break;
                        // Error code 114 for this type only activates the in-match end
                        // description.
                        case EnumList.eWEBCOMM.GAME_SKIPCHECK:
                            {
                                Web_Parsing_GAME_SKIPCHECK(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_CHATTINGMSGINFO:
                            {
                                Web_Parsing_GAME_CHATTINGMSGINFO(jData);
                            }
                            break;
                        // On an error code, m_bLockFlag is cleared, but only while the team view
                        // is shown.
                        case EnumList.eWEBCOMM.GAME_LOCKCARD:
                            {
                                Web_Parsing_GAME_LOCKCARD(jData);
                            }
                            break;
                        // Error codes 113, 114, 206 and 207 for this type only activate the auto
                        // play description.
                        case EnumList.eWEBCOMM.SINGLE_INGAMEAUTO:
                            {
                                Web_Parsing_SINGLE_INGAMEAUTO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.LOGIN_EVENTATDINFO_PLATINUM:
                            {
                                Web_Parsing_LOGIN_EVENTATDINFO_PLATINUM(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD_PLATINUM:
                            {
                                Web_Parsing_LOGIN_EVENTATDREWARD_PLATINUM(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.FRIEND_KAKAO_FRIEND_INFO:
                            {
                                Web_Parsing_FRIEND_KakaoFriendInfo(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.FRIEND_KAKAO_INVITE_INFO:
                            {
                                Web_Parsing_FRIEND_KakaoInviteInfo(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SINGLE_YEARRESET:
                            {
                                Web_Parsing_GAME_SINGLE_YEARRESET(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_CLIENTERRORLOG:
                            {
                                Web_Parsing_GAME_clientErrorLog(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_INVENTORYCOMBINE:
                            {
                                Web_Parsing_ITEM_INVENTORYCOMBINE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_USEMATERIALCARD:
                            {
                                Web_Parsing_ITEM_USEMATERIALCARD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_FRIENDINVITEREWARD2:
                            {
                                Web_Parsing_GAME_FRIENDINVITEREWARD2(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_ACCOUNTGEAREQUIP:
                            {
                                Web_Parsing_ITEM_ACCOUNTGEAREQUIP(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_GEARGAMBLEUSE:
                            {
                                Web_Parsing_ITEM_GEARGAMBLEUSE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_ACCOUNTGEARINFO:
                            {
                                Web_Parsing_ITEM_ACCOUNTGEARINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_ACCOUNTGEARUNEQUIP:
                            {
                                Web_Parsing_ITEM_ACCOUNTGEARUNEQUIP(jData);
                            }
                            break;
                        // Error code 18 for this type checks the 150 equipment slot limit instead
                        // of showing the shop text.
                        case EnumList.eWEBCOMM.ITEM_GEARGAMBLEBUY:
                            {
                                Web_Parsing_ITEM_GEARGAMBLEBUY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_GEAREVOLUTION:
                            {
                                Web_Parsing_ITEM_GEAREVOLUTION(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_GEARGRADEUP:
                            {
                                Web_Parsing_ITEM_GEARGRADEUP(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_GEARTRADE:
                            {
                                Web_Parsing_ITEM_GEARTRADE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_GEARGAMBLESELL:
                            {
                                Web_Parsing_ITEM_GEARGAMBLESELL(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_VIPREWARDLIST:
                            {
                                Web_Parsing_ITEM_VIPREWARDLIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_STADIUMLEVELINFO:
                            {
                                Web_Parsing_GAME_STADIUMLEVELINFO(jData);
                            }
                            break;
                        // A transport failure for this type while PvP is active ends with no retry
                        // and no popup.
                        case EnumList.eWEBCOMM.PVP_BATTLE_REQUEST:
                            {
                                Web_Parsing_PVP_BATTLE_REQUEST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_STARTINGPITCHERUPDATE:
                            {
                                // This type is parsed by Web_Parsing_GAME_PITCHERUPDATE, whose
                                // name has no STARTING.
                                Web_Parsing_GAME_PITCHERUPDATE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_PVPSTART:
                            {
                                Web_Parsing_GAME_PVPSTART(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_PVPEND:
                            {
                                Web_Parsing_GAME_PVPEND(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.FRIEND_INVITELISTREFRESH:
                            {
                                Web_Parsing_FRIEND_INVITELISTREFRESH(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_CARDGRADEUPRETRY:
                            {
                                Web_Parsing_GAME_CARDGRADEUPRETRY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_CARDGRADEUPEXCHANGE:
                            {
                                Web_Parsing_GAME_CARDGRADEUPEXCHANGE(jData);
                            }
                            break;
                        // The parser name spells NEWCOMBACK. Error code 709 for this type calls
                        // Web_MakePost_LOGIN_NEWCOMBACKMISSIONSAVE(false).
                        case EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONREWARD:
                            {
                                Web_Parsing_LOGIN_NEWCOMBACKMISSIONREWARD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.LOGIN_ATDSEVENTDAYSRETRY:
                            {
                                Web_Parsing_LOGIN_ATDSEVENTDAYSRETRY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.LOGIN_ATDSEVENDAYSCHOICE:
                            {
                                Web_Parsing_LOGIN_ATDSEVENDAYSCHOICE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_CUSTOMGEARGAMBLEUSE:
                            {
                                Web_Parsing_ITEM_CUSTOMGEARGAMBLEUSE(jData);
                            }
                            break;
                        // Error code 297 for this type shows the server text with
                        // ScoutMixEffect.CallbackBuyResetTime as callback.
                        case EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_BUY:
                            {
                                Web_Parsing_ITEM_COMPOSE_FORMULA_BUY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_RESET:
                            {
                                Web_Parsing_ITEM_COMPOSE_FORMULA_RESET(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_INFO:
                            {
                                Web_Parsing_ITEM_COMPOSE_FORMULA_INFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_FAILCOUNTLEVELUP:
                            {
                                Web_Parsing_GAME_FAILCOUNTLEVELUP(jData);
                            }
                            break;
                        // Error code 115 for this type shows PriceBuyPopup_text7, but only when no
                        // earlier branch of the error chain matched.
                        case EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSERESELECT:
                            {
                                Web_Parsing_GAME_SINGLE_MIDDLEPURPOSERESELECT(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSESAVE:
                            {
                                Web_Parsing_GAME_SINGLE_MIDDLEPURPOSESAVE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.GAME_PVPREQUESTPUSH:
                            {
                                Web_Parsing_GAME_PVPREQUESTPUSH(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_CREATE:
                            {
                                Web_Parsing_CLUB_CREATE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_INFO:
                            {
                                Web_Parsing_CLUB_INFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_CHANGEINFO:
                            {
                                Web_Parsing_CLUB_CHANGEINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_LIST:
                            {
                                Web_Parsing_CLUB_LIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_OTHERINFO:
                            {
                                Web_Parsing_CLUB_OTHERINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_SIGNUP:
                            {
                                Web_Parsing_CLUB_SIGNUP(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_MASTERSIGNUPLIST:
                            {
                                // This type is parsed by Web_Parsing_CLUB_CLUBMASTER_SIGNUPLIST.
                                Web_Parsing_CLUB_CLUBMASTER_SIGNUPLIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_SIGNUPRESULT:
                            {
                                Web_Parsing_CLUB_SIGNUPRESULT(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_SIGNUPCANCEL:
                            {
                                Web_Parsing_CLUB_SIGNUPCANCEL(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_SIGNUPINFO:
                            {
                                Web_Parsing_CLUB_SIGNUPINFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_SIGNUPINFODELETE:
                            {
                                Web_Parsing_CLUB_SIGNUPINFODELETE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_MEMBERLIST:
                            {
                                Web_Parsing_CLUB_MEMBERLIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_DONATE:
                            {
                                Web_Parsing_CLUB_DONATE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_SIGNOUT:
                            {
                                Web_Parsing_CLUB_SIGNOUT(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_FACILITYLEVELUP:
                            {
                                Web_Parsing_CLUB_FACILITYLEVELUP(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_COMMENTCHANGE:
                            {
                                Web_Parsing_CLUB_COMMENTCHANGE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CLUB_HISTORYLIST:
                            {
                                // This type is parsed by Web_Parsing_CLUE_HISTORYLIST, spelled
                                // CLUE.
                                Web_Parsing_CLUE_HISTORYLIST(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.CHALLENGE_STAR_REWARD:
                            {
                                Web_Parsing_CHALLENGE_STAR_REWARD(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.FACEBOOK_GETPOINT:
                            {
                                Web_Parsing_FACEBOOK_GETPOINT(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.FACEBOOK_INVITE:
                            {
                                Web_Parsing_FACEBOOK_INVITE(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.FACEBOOK_INFO:
                            {
                                Web_Parsing_FACEBOOK_INFO(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.FACEBOOK_ITEMBUY:
                            {
                                Web_Parsing_FACEBOOK_ITEMBUY(jData);
                            }
                            break;
                        case EnumList.eWEBCOMM.FACEBOOK_ACCOUNT_CHANGE:
                            {
                                Web_Parsing_FACEBOOK_ACCOUNT_CHANGE(jData);
                            }
                            break;
                    }

                    // Set only after the parser has run, so anything waiting on endWebResponse
                    // sees the parsed data.
                    Net_Data.GetInstance().endWebResponse = true;
                }
                else
                {


                    // Unlike the success path, only the first matching slot is cleared here (else
                    // if). If both slots hold this type, the second stays set.
                    if (m_eErrorRecvType == eType)
                    {
                        m_eErrorRecvType = EnumList.eWEBCOMM.WEBCOMM_NONE;
                    }
                    else if (m_eErrorRecvType2 == eType)
                    {
                        m_eErrorRecvType2 = EnumList.eWEBCOMM.WEBCOMM_NONE;
                    }

                    // Hidden here and again below; both calls run before any popup is opened.
                    Indicator.GetInstance().setMainVisible(false);

                    // The ranking page's start flag is cleared for every error code, but only when
                    // the page instance exists.
                    if (RankingPage.GetInstance() != null)
                        RankingPage.GetInstance().m_bGameStart = false;

                    // Request-specific flags are reset before the popup, so the UI can be used
                    // again after the failure.
                    switch (eType)
                    {
                        // 라인업이 실패되면 라인업 저장 중 설정을 다시 false로 만들어 주어야 함
                        case EnumList.eWEBCOMM.GAME_LINEUPCHANGE:
                        case EnumList.eWEBCOMM.GAME_RECOMMENDLINEUPCHANGE:
                            Net_Data.GetInstance().m_bCard_Change_Flag = false;
                            break;
                        case EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD: //임시 스카우트에 실패하면 못하게 막던 것을 해제
                            SevenDays.GetInstance().m_bSevenDaysScout = false;
                            break;
                        case EnumList.eWEBCOMM.GAME_LOCKCARD:
                            // The lock flag is reset only while the team view is shown.
                            if (ViewManager.GetInstance().m_eViewMode == eMANU.TEAM)
                            {
                                TeamManagerment.GetInstance().m_bLockFlag = false;
                            }
                            break;
                        case EnumList.eWEBCOMM.LOGIN_EVENTATDREWARD_PLATINUM:
                            // A platinum reward failure calls disableBuyBtnImage(true) on the
                            // seven-days page.
                            SevenDays.GetInstance().disableBuyBtnImage(true);
                            break;
                        default:
                            break;
                    }

                    // m_bPostStart and m_bMenu_Btn_Flag are reset for every error code.
                    GameManager.MatchManager.GetInstance().m_bPostStart = false;

                    Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
                    Indicator.GetInstance().setMainVisible(false);

                    // Set by each branch below that builds its text from resources or from the
                    // server's reply.
                    string _sMessage = "";

                    // On a RAVEN_VERIFYRM failure outside the login flow, an error popup is shown.
                    // When the previous view was LOGIN, the parser is called with null instead, so
                    // it must accept a null argument.
                    if (eType == EnumList.eWEBCOMM.RAVEN_VERIFYRM)
                    {
                        if (ViewManager.GetInstance().m_nMainPrevView != eMANU.LOGIN)
                        {
                            _sMessage = BpTextResourceManager.GetInstance().GetStringWithKey("rewarderrorPopup_text1");
                            // Variant 5 of ErrorMessage_popup is used only here.
                            ErrorMessage_popup(5, _sMessage);
                        }
                        else
                        {
                            Web_Parsing_RAVEN_VERIFYRM(null);
                        }
                    }
                    else if (nRet == 26)
                    {
                        // The first argument of ErrorMessage_popup selects the popup variant; the
                        // text comes from the server's result message.
                        _sMessage = Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData));
                        ErrorMessage_popup(3, _sMessage);
                    }
                    else if (nRet == 27)
                    {
                        // GAME_LEAVECANCEL uses variant 3 for this code; every other type uses
                        // variant 0.
                        if (eType == EnumList.eWEBCOMM.GAME_LEAVECANCEL)
                        {
                            _sMessage = Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData));
                            ErrorMessage_popup(3, _sMessage);
                        }
                        else
                        {
                            _sMessage = Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData));
                            ErrorMessage_popup(0, _sMessage);
                        }
                    }
                    else if (nRet == -105 && eType == EnumList.eWEBCOMM.LOGIN)
                    {
                        // 앱 변조 에러
                        SeldeTraSecurity.SeldeTraSecurityManager.GetInstance().SendLogApkError();

                        // The preset modulationPopup_text1 text is shown instead of the server
                        // message, after the log is sent.
                        _sMessage = BpTextResourceManager.GetInstance().GetStringWithKey("modulationPopup_text1");
                        ErrorMessage_popup(3, _sMessage);
                    }
                    else if (nRet == -113)
                    {
                        // Shows the preset guest_01 text with no callback; the server message is
                        // not used.
                        Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("guest_01"), null);
                    }
                    else if (nRet == 24)
                    {
                        // On the Menu_Login scene, only the nickname check uses variant 0.
                        // Everything else, on any scene, uses variant 1.
                        if (Application.loadedLevelName == "Menu_Login")
                        {
                            if (eType == EnumList.eWEBCOMM.LOGIN_NICKNAMECHECK)
                            {
                                _sMessage = Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData));
                                ErrorMessage_popup(0, _sMessage);
                            }
                            else
                            {
                                _sMessage = Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData));
                                ErrorMessage_popup(1, _sMessage);
                            }
                        }
                        else
                        {
                            _sMessage = Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData));
                            ErrorMessage_popup(1, _sMessage);
                        }
                    }
                    else if (nRet == 202)
                    {
                        // Code 202 splits like 24 but on every scene: the nickname check gets
                        // variant 0 and every other type gets variant 1.
                        if (eType == EnumList.eWEBCOMM.LOGIN_NICKNAMECHECK)
                        {
                            _sMessage = Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData));
                            ErrorMessage_popup(0, _sMessage);
                        }
                        else
                        {
                            _sMessage = Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData));
                            ErrorMessage_popup(1, _sMessage);
                        }
                    }
                    else if (nRet == 212)
                    {
                        _sMessage = Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData));
                        // Every type with this code gets the server text with variant 0.
                        ErrorMessage_popup(0, _sMessage);
                    }
                    else if (nRet == 18)
                    {
                        // Only the gear gamble buy checks the equipment slot count. Every other
                        // type gets the preset shop text with variant 0.
                        if (eType == EnumList.eWEBCOMM.ITEM_GEARGAMBLEBUY)
                        {
                            // At 150 equipment slots or fewer, the popup offers the slot-expansion
                            // action. Above that, only a message is shown.
                            if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot <= 150)
                            {
                                string strTitle = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");
                                string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text44");
                                // The popup's action is OutsidItemBuy_Util.Fail_eSlot, the same
                                // call that error code 285 uses.
                                Util.PopupBox.GetInstance().SetPopupBox_TypeA(strTitle, strMessage, "common2_icon_nono", "", OutsidItemBuy_Util.GetInstance().Fail_eSlot, -1000, 0);
                            }
                            else
                            {
                                string strMessage = string.Empty;
                                strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_11");
                                Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), Util.Utility.GetInstance().ChangeStringColorFormat(strMessage), null);
                            }
                        }
                        else
                        {
                            _sMessage = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text24");
                            ErrorMessage_popup(0, _sMessage);
                        }
                    }
                    else if (nRet == -100)
                    {
                        // In-app list and cash save use a different text and variant than other
                        // types for this code.
                        if (eType == EnumList.eWEBCOMM.ITEM_INAPPLIST || eType == EnumList.eWEBCOMM.ITEM_TEMP_CASHSAVE)
                        {
                            _sMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text2");
                            ErrorMessage_popup(0, _sMessage);
                        }
                        else
                        {
                            _sMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text3");
                            ErrorMessage_popup(2, _sMessage);
                        }
                    }
                    else if (nRet == 114 || nRet == 207)
                    {
                        // For this code pair, skip check and auto play get their in-match
                        // descriptions. Roulette use and reset also clear the roulette busy flags
                        // so the buttons work again.
                        if (nRet == 114 && eType == EnumList.eWEBCOMM.GAME_SKIPCHECK)
                        {
                            // Only the in-match description call runs; no PopupBox call is made
                            // for this case.
                            GameManager.MatchManager.GetInstance().ui_InMenuinfo.DirectEnd_desc_Active(1);
                        }
                        else if (((nRet == 114 || nRet == 207) && eType == EnumList.eWEBCOMM.SINGLE_INGAMEAUTO))
                        {
                            GameManager.MatchManager.GetInstance().ui_InMenuinfo.DirectAutoPlay_desc_Active(1);
                        }
                        else if ((eType == EnumList.eWEBCOMM.GAME_LUCKYROULETTEUSE || eType == EnumList.eWEBCOMM.GAME_LUCKYROULETTERESET))
                        {
                            // PriceChecking(1) runs before the two roulette busy flags are
                            // cleared.
                            Util.Utility.GetInstance().PriceChecking(1);

                            LuckyRoulettePopup.GetInstance().m_RouletteIng = false;
                            LuckyRoulettePopup.GetInstance().m_ResetIng = false;
                        }
                        else
                        {
                            // Any other type with 114 or 207 only calls PriceChecking(1).
                            Util.Utility.GetInstance().PriceChecking(1);
                        }
                    }
                    else if (nRet == 113 || nRet == 206)
                    {
                        if ((nRet == 113 || nRet == 206)
                            && eType == EnumList.eWEBCOMM.SINGLE_INGAMEAUTO)
                        {
                            // Auto play gets the same description call for 113 and 206 as for 114
                            // and 207.
                            GameManager.MatchManager.GetInstance().ui_InMenuinfo.DirectAutoPlay_desc_Active(1);
                        }
                        else
                        {
                            // bNetCheck is cleared only while the EQUIT view is shown.
                            if (ViewManager.GetInstance().m_eViewMode == eMANU.EQUIT)
                            {
                                Net_Data.GetInstance().bNetCheck = false;
                            }
                            // This branch passes 0 to PriceChecking, where the 114 and 207 branch
                            // passes 1.
                            Util.Utility.GetInstance().PriceChecking(0);
                        }
                    }
                    else if (nRet == 407)
                    {

                    }
                    else if (nRet == 703 && eType == EnumList.eWEBCOMM.GAME_DAILYINFO)
                    {
                        // No popup for this code on daily info; only the indicator is hidden.
                        Indicator.GetInstance().setMainVisible(false);
                    }
                    else if (nRet == 254)
                    {

                        // Allowed slot count is 3 plus one for each VIP entry, among the first
                        // nMyGrade entries, whose nRType is 15 and nType is 4. For example, grade
                        // 2 with one such entry gives 4. A grade of -1 skips the loop. nRType and
                        // nType need at least nMyGrade elements or indexing throws.
                        int _vipItemSlotCount = 3;
                        int _vipItemSlotChargeCount = Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nMyGrade;
                        if (_vipItemSlotChargeCount != -1)
                        {
                            for (int i = 0; i < _vipItemSlotChargeCount; i++)
                            {
                                if (Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nRType[i] == 15 &&
                                    Data_Base.UserInfo.GetInstance().m_stUserInfo.stUseVip.nType[i] == 4)
                                    _vipItemSlotCount++;
                            }
                        }

                        // The computed slot count is the argument put into the
                        // NewFriendManagePage_text28 text.
                        Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("NewFriendManagePage_text28", new object[] { _vipItemSlotCount }), null);
                    }
                    else if (nRet == 2 && eType == EnumList.eWEBCOMM.FRIEND_REQUEST)
                    {
                        // No popup is opened here for this code.
                        FriendRequestListSave(false);
                    }
                    else if (nRet == 408 && eType == EnumList.eWEBCOMM.FRIEND_REQUESTRESULT)
                    {
                        // m_nSelectNum indexes the received-request list. An index outside the
                        // list makes RemoveAt throw.
                        int _reqIndex = FriendManagementDriven.GetInstance().m_nSelectNum;
                        string strMessage = string.Empty;

                        Net_FriendManagement.GetInstance().m_stRequestFriendRecommands.m_listRecvReqFriend.RemoveAt(_reqIndex);

                        // Rebuilt after removal so the shown list matches the data.
                        FriendManagementDriven.GetInstance().InitReqFriendInfo();

                        strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_01");
                        Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), Util.Utility.GetInstance().ChangeStringColorFormat(strMessage), null);
                    }
                    else if (nRet == 913)
                    {
                        // All open popups are removed first, so this error popup is the only one
                        // left.
                        Util.PopupBox.GetInstance().DeletePopupAll();
                        Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                                      BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8")
                                                                      , BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text4")
                                                                      , ErrorEvent3);
                    }
                    else if (nRet == 286 && eType == EnumList.eWEBCOMM.GAME_TUTORIALSAVE)
                    {
                        // Runs only when MENU_TEAM_10 is not active.
                        if (!Util.TutorialMgr.GetInstance().IsTutorial(EnumList.eTUTORIAL.MENU_TEAM_10))
                        {
                            // Marks 17 tutorial entries, indexes 87 to 103, as done. The save is
                            // then sent again with the updated flags.
                            for (int i = 0; i < 17; i++)
                            {
                                Data_Base.Database.GetInstance().m_stTutorial.bTutorialData[87 + i] = true;
                            }
                            // The resend goes out before the popup opens, and its reply comes back
                            // through this same method.
                            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_TUTORIALSAVE);

                            Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                                          BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8")
                                                                          , BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text47")
                                                                          , ErrorEvent4);
                        }
                    }
                    else if (nRet == 263 && (eType == EnumList.eWEBCOMM.GAME_HOMERUN_END || eType == EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEEND || eType == EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEWORLDMODEEND))
                    {
                        string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_06");
                        // The three end-of-mode types get this preset text with ErrorEvent7, the
                        // callback the 710 branch also uses for them.
                        Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                                      BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                      Util.Utility.GetInstance().ChangeStringColorFormat(strMessage),
                                                                      ErrorEvent7);
                    }
                    else if (nRet == 710)
                    {
                        // The three end-of-mode types share one message and callback; any other
                        // type shows the server text.
                        if (eType == EnumList.eWEBCOMM.GAME_HOMERUN_END || eType == EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEMODEEND || eType == EnumList.eWEBCOMM.GAME_CHALLENGE_CHALLENGEWORLDMODEEND)
                        {
                            string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_05");

                            Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                                          BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                          Util.Utility.GetInstance().ChangeStringColorFormat(strMessage),
                                                                          ErrorEvent7);
                        }
                        else
                        {
                            _sMessage = Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData));

                            ErrorMessage_popup(1, _sMessage);
                        }
                    }
                    else if (nRet == 802)
                    {
                        // All three branches show the same text.
                        if (eType == EnumList.eWEBCOMM.GAME_SINGLE_PENNANTRACERESULTSAVE)
                        {
                            string _popup = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_02");

                            Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                                          BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                          Util.Utility.GetInstance().ChangeStringColorFormat(_popup),
                                                                          null);
                        }
                        else if (eType == EnumList.eWEBCOMM.GAME_SINGLE_POSTSEASONRESULTSAVE)
                        {
                            string _popup = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_02");

                            Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                                          BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                          Util.Utility.GetInstance().ChangeStringColorFormat(_popup),
                                                                          null);

                        }
                        else
                        {
                            string _popup = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_02");

                            Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                                          BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                          Util.Utility.GetInstance().ChangeStringColorFormat(_popup),
                                                                          null);
                        }
                    }
                    else
                    {
                        // Inside this last else, each branch tests a request type, a code, or a
                        // code and type pair, and the first match wins. A code handled here for
                        // one type reaches the later general branches for any other type.
                        if (eType == EnumList.eWEBCOMM.ITEM_USEITEMCARD ||
                            eType == EnumList.eWEBCOMM.ITEM_CARDBUY ||
                            eType == EnumList.eWEBCOMM.ITEM_ENERGYITEMCHARGE)
                        {
                            // For these purchase types: at 250 player slots or fewer, the
                            // expansion action is offered; above that, a capped message is shown.
                            // The listed codes are handled before the slot check.
                            if (nRet == 115)
                            {
                                // Guests get a popup without the follow-up callback.
                                if (MenuDirector.GetInstance().m_bGuest)
                                {
                                    Util.PopupBox.GetInstance().SetPopupBox_TypeA(
                                                                                  BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                                  BpTextResourceManager.GetInstance().GetStringWithKey("PriceBuyPopup_text7"),
                                                                                  "common2_icon_nono",
                                                                                  string.Empty,
                                                                                  null);
                                }
                                else
                                {
                                    // Non-guests get the LACK_MONEY_4 text with
                                    // PopupCtrl.CallBackFriend as its action.
                                    Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_4"), "common2_icon_nono", "", PopupCtrl.GetInstance().CallBackFriend, -1000);
                                }
                            }
                            else if (nRet == 713 ||
                                nRet == 205 ||
                                nRet == -101)
                            {

                            }
                            else if (nRet == 905)
                            {
                                string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_04");

                                Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), Util.Utility.GetInstance().ChangeStringColorFormat(strMessage), null);
                            }
                            else if (nRet == 227)
                            {
                                string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_03");

                                Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), Util.Utility.GetInstance().ChangeStringColorFormat(strMessage), null);
                            }
                            else if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot <= 250)
                            {
                                string strTitle = BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8");
                                string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text43");
                                // The popup's action is OutsidItemBuy_Util.Fail_pSlot, which the
                                // 221 branch also uses.
                                Util.PopupBox.GetInstance().SetPopupBox_TypeA(strTitle, strMessage, "common2_icon_nono", "", OutsidItemBuy_Util.GetInstance().Fail_pSlot, -1000, 0);
                            }
                            else
                            {
                                string popup = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text24");

                                // Above 250 slots no action is attached; only the preset shop text
                                // is shown.
                                Util.PopupBox.GetInstance().SetPopupBox_TypeA(
                                                                              BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                              Util.Utility.GetInstance().ChangeStringColorFormat(popup),
                                                                              "common2_icon_nono",
                                                                              string.Empty,
                                                                              null);
                            }
                        }
                        else if (eType == EnumList.eWEBCOMM.GAME_SINGLE_START)
                        {
                            // Code 287 shows the preset Net_Recv_text2 text with ErrorChallenge as
                            // callback and does not touch the start flags.
                            if (nRet == 287)
                            {
                                string popup = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text2");

                                Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                                              BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                              popup,
                                                                              ErrorChallenge);
                            }
                            else
                            {
                                // The challenge-mode flag decides which page's start flag is
                                // cleared. The single page is touched only if it exists.
                                if (Director.MenuDirector.GetInstance().m_bChallengeMode)
                                    Challenge_Single.GetInstance().m_SingleStart = false;
                                else if (SingleModePage.GetInstance() != null)
                                    SingleModePage.GetInstance().m_SingleStart = false;

                                // Any other start failure shows the server's result message with
                                // no callback.
                                Util.PopupBox.GetInstance().SetPopupBox_TypeA(
                                                                              BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                              Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData)),
                                                                              "common2_icon_nono",
                                                                              string.Empty,
                                                                              null);
                            }
                        }
                        else if (eType == EnumList.eWEBCOMM.GAME_HOMERUN_START)
                        {
                            // Unity object truthiness: false when the page is missing or
                            // destroyed.
                            if (HomerunPage.GetInstance())
                                HomerunPage.GetInstance().m_bStart = false;
                            // The flag is cleared first, then the server's result message is
                            // shown.
                            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData)), "common2_icon_nono", "", null);
                        }
                        else if (eType == EnumList.eWEBCOMM.GAME_BATTLE_START)
                        {
                            // The start flag is reset first. A zero or negative count offers the
                            // purchase tab.
                            Menu_Battle.GetInstance().m_vs_panel.m_bStart = false;
                            if (MaguBallData.GetInstance().m_stMaguBat.nCount <= 0)
                            {
                                Net_Data.GetInstance().m_nPricebuyTab = 2;
                                Util.PopupBox.GetInstance().SetPopupBox_TypeA(
                                                                              BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                              BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_5"),
                                                                              "common2_icon_nono",
                                                                              string.Empty,
                                                                              PopupCtrl.GetInstance().PriceBuyEvent,
                                                                              -1000);
                            }
                            else
                                Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData)), "common2_icon_nono", "", null);

                        }
                        else if (eType == EnumList.eWEBCOMM.GAME_TEAMCREATE)
                        {
                            // Lets team creation be attempted again after a server failure.
                            Net_Data.GetInstance().m_bCreateTeamCheck = false; //팀에 대한 정보를 처리 중이었을 때에 서버에서 계산 실패하면 false로 플래그 변경
                            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData)), "common2_icon_nono", string.Empty, null);
                        }
                        else if (eType == EnumList.eWEBCOMM.GAME_REWARDAGAIN)
                        {
                            // m_bResultRewardCheck is cleared before the server text is shown.
                            Net_Data.GetInstance().m_bResultRewardCheck = false;
                            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData)), "common2_icon_nono", string.Empty, null);
                        }
                        else if (nRet == 276 && eType == EnumList.eWEBCOMM.GAME_CARDENCHANT)
                        {
                            // This clears the same reward flag as the GAME_REWARDAGAIN branch,
                            // then shows an empty message.
                            Net_Data.GetInstance().m_bResultRewardCheck = false;
                            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                string.Empty, "common2_icon_nono", "", ErrorEvent_BattleLeagueMatching);
                        }
                        else if (eType == EnumList.eWEBCOMM.RANK_BATTLELEAGUEMATCHING ||
                            eType == EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO)
                        {
                            // If the ranking page is open, it is destroyed and the ranking check
                            // restarts in battle mode. Otherwise an error is shown.
                            if (nRet == 901)
                            {
                                // GameObject.Find locates only active objects, by the clone name
                                // Unity gives instantiated prefabs.
                                GameObject FirstPosCheck = GameObject.Find("RankingPage(Clone)");
                                if (FirstPosCheck != null)
                                {

                                    Indicator.GetInstance().setMainVisible(true);

                                    GameObject.DestroyImmediate(FirstPosCheck);

                                    // m_bMenu_Btn_Flag is set back to true here, after the error
                                    // path cleared it above, before the ranking check restarts.
                                    Net_Data.GetInstance().m_bMenu_Btn_Flag = true;


                                    Indicator.GetInstance().setMainVisible(true);

                                    // Restarts the ranking check in battle mode.
                                    Menu_RankingCheck.GetInstance().Init_RankingCheck(EnumList.GAMEMODE_TYPE.BATTLE_MODE);
                                }
                                else
                                {
                                    string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_08");
                                    // With no ranking page open, the reward flag is cleared and
                                    // the preset Net_Recv_ErrorText_08 text is shown.
                                    Net_Data.GetInstance().m_bResultRewardCheck = false;
                                    Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                                                  BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                                  Util.Utility.GetInstance().ChangeStringColorFormat(strMessage),
                                                                                  null);
                                }
                            }
                            else if (nRet == 906)
                            {
                                // The matching index is reset to -1 before matching is requested
                                // again.
                                Net_Data.GetInstance().m_nBattleMatchingIndex = -1;
                                Net_Mgr.GetInstance().Web_LeagueMatching();
                            }
                            else
                            {
                                // Closes the ranking page if present and returns to the previous
                                // screen before showing the server text.
                                Indicator.GetInstance().setMainVisible(true);
                                GameObject FirstPosCheck = GameObject.Find("RankingPage(Clone)");
                                if (FirstPosCheck != null)
                                    GameObject.DestroyImmediate(FirstPosCheck);
                                // returnButton runs before the error popup opens.
                                Frame_Top.GetInstance().returnButton();

                                Util.PopupBox.GetInstance().SetPopupBox_Error(
                                    BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                    Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData)),
                                    null);
                            }
                        }
                        else if (nRet == 403 && eType == EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND)
                        {
                            // In send-to-all mode, a failure counts toward m_nInvitationFail and
                            // moves on to the next friend. For example, with 3 friends, a failure
                            // at index 0 sends to index 1. Once the index reaches the list count,
                            // the loop counters are reset and the friend tab is rebuilt.
                            if (Net_Data.GetInstance().m_bFriendAllSend)
                            {
                                Net_Data.GetInstance().m_nSocialAllSend++;
                                // Guard so m_nSocialSelect is not read past the end of the list.
                                if (Net_FriendManagement.GetInstance().m_sendGameFriend.Count > Net_Data.GetInstance().m_nSocialAllSend)
                                    Net_Data.GetInstance().m_nSocialSelect = Net_FriendManagement.GetInstance().m_sendGameFriend[Net_Data.GetInstance().m_nSocialAllSend];
                                Net_Data.GetInstance().m_nInvitationFail++;

                                // SetAllPointData is called after each counted failure, before
                                // deciding whether to continue.
                                InvitationRewadPopup.GetInstance().SetAllPointData();
                                if (Net_Data.GetInstance().m_nSocialAllSend < Net_FriendManagement.GetInstance().m_sendGameFriend.Count)
                                {
                                    // m_nSocialSelect was just set to the next friend, and this
                                    // resend's reply comes back here if it also fails.
                                    Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND);
                                }
                                else
                                {
                                    // Both loop counters return to 0 and the indicator is released
                                    // again before the friend tab is rebuilt.
                                    Net_Data.GetInstance().m_nKakaoSendLoop = 0;
                                    Net_Data.GetInstance().m_nSocialSendMax = 0;

                                    Indicator.GetInstance().Disabled();

                                    FriendManagementDriven.GetInstance().InitFriendTab();

                                }
                            }
                            else
                            {
                                // Outside send-to-all mode, the text depends on Fail_SocialSend's
                                // result.
                                bool bResult = Fail_SocialSend();
                                if (bResult == false)
                                {
                                    string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_09");
                                    Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strMessage, null, -1, 3350, -500);
                                }
                            }
                        }
                        else if (nRet == 33 && eType == EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND)
                        {
                            // Same send-to-all handling as the 403 branch; only the single-send
                            // texts differ.
                            if (Net_Data.GetInstance().m_bFriendAllSend)
                            {
                                Net_Data.GetInstance().m_nSocialAllSend++;
                                if (Net_FriendManagement.GetInstance().m_sendGameFriend.Count > Net_Data.GetInstance().m_nSocialAllSend)
                                    Net_Data.GetInstance().m_nSocialSelect = Net_FriendManagement.GetInstance().m_sendGameFriend[Net_Data.GetInstance().m_nSocialAllSend];
                                Net_Data.GetInstance().m_nInvitationFail++;

                                InvitationRewadPopup.GetInstance().SetAllPointData();
                                if (Net_Data.GetInstance().m_nSocialAllSend < Net_FriendManagement.GetInstance().m_sendGameFriend.Count)
                                {
                                    Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.FRIEND_BUDDYSOCIALPOINTSEND);
                                }
                                else
                                {
                                    Net_Data.GetInstance().m_nKakaoSendLoop = 0;
                                    Net_Data.GetInstance().m_nSocialSendMax = 0;

                                    Indicator.GetInstance().Disabled();

                                    FriendManagementDriven.GetInstance().InitFriendTab();

                                }
                            }
                            else
                            {
                                // Here the text differs for a true or false result, unlike the 403
                                // branch.
                                bool bResult = Fail_SocialSend();
                                if (bResult)
                                {
                                    string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("friendSocialSend_text5");

                                    Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strMessage, null, -1, 3350, -500);
                                }
                                else
                                {
                                    string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_10");
                                    Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.NONO, string.Empty, strMessage, null, -1, 3350, -500);
                                }
                            }
                        }
                        else if (nRet == 201 && eType == EnumList.eWEBCOMM.FRIEND_GAMESEARCH)
                        {
                            // The searched ID is inserted into the Jp_text85 text.
                            string _popup = BpTextResourceManager.GetInstance().GetStringWithKey("Jp_text85", new object[] { Net_Data.GetInstance().m_strSearchFriend_ID });
                            Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), _popup, null);
                        }
                        else if (nRet == 226)
                        {
                            // A popup appears only when the count is 0 or less.
                            if (MaguBallData.GetInstance().m_stMaguBat.nCount <= 0)
                            {
                                Net_Data.GetInstance().m_nPricebuyTab = 2;
                                Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("LACK_MONEY_5"), "common2_icon_nono", "", PopupCtrl.GetInstance().PriceBuyEvent, -1000);
                            }
                        }
                        else if (nRet == 221)
                        {
                            // Same slot split as the purchase branch: expansion at 250 or fewer.
                            if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nSlot <= 250)
                            {
                                Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text43"), "common2_icon_nono", "", OutsidItemBuy_Util.GetInstance().Fail_pSlot, -1000, 0);
                            }
                            else
                            {
                                string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("NewShopPage_text24");
                                Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), Util.Utility.GetInstance().ChangeStringColorFormat(strMessage), null);
                            }
                        }
                        else if (nRet == 285)
                        {
                            // Code 285 uses the same equipment slot split as the gear gamble
                            // branch: the expansion action is offered at 150 slots or fewer.
                            if (Data_Base.UserInfo.GetInstance().m_stUserInfo.nEquipSlot <= 150)
                            {
                                Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text44"), "common2_icon_nono", "", OutsidItemBuy_Util.GetInstance().Fail_eSlot, -1000, 0);
                            }
                            else
                            {
                                string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_11");
                                Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), Util.Utility.GetInstance().ChangeStringColorFormat(strMessage), null);
                            }
                        }
                        else if (nRet == 108)
                        {
                            string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_12");
                            // Codes 108 and 107 both use ErrorEvent as the popup callback.
                            Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), Util.Utility.GetInstance().ChangeStringColorFormat(strMessage), ErrorEvent);
                        }
                        else if (nRet == 107)
                        {
                            string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_13");
                            // The popup shows the server's result message.
                            Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData)), ErrorEvent);
                        }
                        else if (nRet == 1001)
                        {
                            // Message receive gets its own text. Any other type gets the generic
                            // text with the code appended, as in the 259 branch.
                            if (eType == EnumList.eWEBCOMM.MESSAGE_RECEIVE)
                            {
                                string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_16");
                                Util.PopupBox.GetInstance().SetPopupBox_Error(
                                        BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                        Util.Utility.GetInstance().ChangeStringColorFormat(strMessage), null);
                            }
                            else
                            {
                                // The code is appended on a new line. For example, "text" becomes
                                // "text\n(1001)".
                                string strMessage = string.Format("{0}\n({1})", BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_15"), nRet);

                                Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                                              BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                              Util.Utility.GetInstance().ChangeStringColorFormat(strMessage),
                                                                              null);
                            }
                        }
                        else if (nRet == 259)
                        {
                            if (eType == EnumList.eWEBCOMM.MESSAGE_LIST)
                            {
                                string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_14");
                                Util.PopupBox.GetInstance().SetPopupBox_Error(
                                        BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                        Util.Utility.GetInstance().ChangeStringColorFormat(strMessage), null);
                            }
                            else
                            {
                                string strMessage = string.Format("{0}\n({1})", BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_15"), nRet);

                                Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                                              BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                              Util.Utility.GetInstance().ChangeStringColorFormat(strMessage),
                                                                              null);
                            }
                        }
                        else if (nRet == 999)
                        {
                            string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_15");
                            // Code 999 shows the generic text without the code appended and uses
                            // ErrorEvent.
                            Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                                          BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                          Util.Utility.GetInstance().ChangeStringColorFormat(strMessage),
                                                                          ErrorEvent);
                        }
                        else if (nRet == 130 && eType == EnumList.eWEBCOMM.GAME_PLAYERCOUNTCHECK)
                        {
                            // 카운트 리셋 후 dberror
                            m_pArray = null;
                            // The count arrays and have-count are cleared before the error log
                            // request, so a later check starts from zero.
                            m_pArray2 = null;
                            m_pArray3 = null;
                            m_pArray4 = null;
                            m_pArray5 = null;
                            m_pArray6 = null;
                            Net_Data.GetInstance().m_Checking_HaveCount = 0;

                            string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_ErrorText_17");

                            // The error log request goes out before the popup opens, and its reply
                            // passes through this method as GAME_PLAYERCOUNTERRORLOG.
                            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.GAME_PLAYERCOUNTERRORLOG);

                            Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                                          BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                          Util.Utility.GetInstance().ChangeStringColorFormat(strMessage),
                                                                          ErrorEvent);
                        }
                        else if (nRet == -102)
                        {
                            // Up to two distinct failed request types are kept for resend. A third
                            // type that matches neither slot is not stored. Each filled slot opens
                            // its own resend popup, so two popups can stack.
                            if (m_eErrorRecvType == EnumList.eWEBCOMM.WEBCOMM_NONE)
                            {
                                m_eErrorRecvType = eType;
                            }
                            else if (m_eErrorRecvType != eType && m_eErrorRecvType2 == EnumList.eWEBCOMM.WEBCOMM_NONE)
                            {
                                m_eErrorRecvType2 = eType;
                            }

                            if (m_eErrorRecvType != EnumList.eWEBCOMM.WEBCOMM_NONE)
                            {
                                string _popup = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text5");
                                Util.PopupBox.GetInstance().SetPopupBox_Error(
                                        BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), _popup,
                                        ErrorEventReSend);
                            }

                            if (m_eErrorRecvType2 != EnumList.eWEBCOMM.WEBCOMM_NONE)
                            {
                                string _popup = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text5");

                                Util.PopupBox.GetInstance().SetPopupBox_Error(
                                        BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), _popup,
                                        ErrorEventReSend2);
                            }
                        }
                        else if (nRet == 709 && eType == EnumList.eWEBCOMM.GAME_MISSIONANDACHIEVEREWARD)
                        {
                            // 보상요청후 미션이 갱신됨
                            Net_Send.GetInstance().Web_MakePost_GAME_MISSIONANDACHIEVESAVE_FORCE();
                            // The forced save request goes out first, then the preset
                            // mission_new_error popup opens with no callback.
                            string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("mission_new_error");
                            Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), strMessage, null);
                        }
                        else if (nRet == 709 && eType == EnumList.eWEBCOMM.LOGIN_NEWCOMEBACKMISSIONREWARD)
                        {
                            // 보상요청후 미션이 갱신됨
                            Net_Send.GetInstance().Web_MakePost_LOGIN_NEWCOMBACKMISSIONSAVE(false);
                            // Here the save call passes false, and the same preset popup follows.
                            string strMessage = BpTextResourceManager.GetInstance().GetStringWithKey("mission_new_error");
                            Util.PopupBox.GetInstance().SetPopupBox_Error(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), strMessage, null);
                        }
                        else if (nRet == 297 && eType == EnumList.eWEBCOMM.ITEM_COMPOSE_FORMULA_BUY)
                        {
                            // Shows the server text with ScoutMixEffect.CallbackBuyResetTime as
                            // the popup callback.
                            Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData)),
                                                ScoutMixEffect.GetInstance().CallbackBuyResetTime);
                        }
                        else if (nRet == 723)
                        {
                            // Requires the user to have a club; the list is requested with
                            // afterListShowpopup set to 0.
                            Net_Data.GetInstance().nReqClubIndex = Data_Base.PlayerData.GetInstance().getClubManager().getMyClub().index;
                            Net_Data.GetInstance().afterListShowpopup = 0;
                            // No popup is opened for 723; the reply to the follow-up request is
                            // handled here when it arrives.
                            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_MASTERSIGNUPLIST);
                        }
                        // The last links of the else-if chain above. One of their two popups is
                        // shown only for codes the chain did not already handle.
                        else if (eType == EnumList.eWEBCOMM.GAME_SINGLE_MIDDLEPURPOSERESELECT && nRet == 115)
                        {
                            // Shows the preset PriceBuyPopup_text7 text with no callback.
                            Util.PopupBox.GetInstance().SetPopupBox_TypeA(BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), BpTextResourceManager.GetInstance().GetStringWithKey("PriceBuyPopup_text7"), "common2_icon_nono", string.Empty, null);
                        }
                        else
                        {
                            // Fallback for every remaining code and type: the server's result
                            // message with no callback.
                            Util.PopupBox.GetInstance().SetPopupBox_Error(
                                                                          BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"),
                                                                          Util.Utility.GetInstance().ChangeStringColorFormat(GetResultMessage(jData)),
                                                                          null);
                        }
                    }
                }
            }
            else
            {
                // A transport failure releases UI locks first: the indicator is hidden, the menu
                // button and post start flags are cleared, and SetButtonUnlock is called.
                Indicator.GetInstance().setMainVisible(false);

                Net_Data.GetInstance().m_bMenu_Btn_Flag = false;
                Net_Data.GetInstance().SetButtonUnlock();
                GameManager.MatchManager.GetInstance().m_bPostStart = false;
                string _Message = sErrorMessage;

                // A failed PvP request while PvP is active ends without a retry or popup.
                if (eType == EnumList.eWEBCOMM.PVP_BATTLE_REQUEST)
                {
                    if (Network.CPacketProcessFunction.GetInstance().GetPvPActive())
                    {
                        // endWebResponse is set so that anything waiting on it finishes, even
                        // though nothing was parsed.
                        Net_Data.GetInstance().endWebResponse = true;
                        return;
                    }
                }

                // The first two transport failures resend silently. The third shows the resend
                // popup. m_nRetry is reset only on a successful reply, so the count carries across
                // request types. For example, one failure of type A followed by two of type B
                // gives a popup on B's second failure.
                if (m_nRetry < 2)
                {
                    m_nRetry++;
                    // The same request type is sent again at once, and its reply re-enters this
                    // method.
                    Net_Mgr.GetInstance().Web_Request(eType);
                }
                else
                {
                    // Same two-slot bookkeeping as the -102 branch. A slot is cleared when a later
                    // reply of that type arrives.
                    if (m_eErrorRecvType == EnumList.eWEBCOMM.WEBCOMM_NONE)
                    {
                        m_eErrorRecvType = eType;
                    }
                    else if (m_eErrorRecvType != eType && m_eErrorRecvType2 == EnumList.eWEBCOMM.WEBCOMM_NONE)
                    {
                        m_eErrorRecvType2 = eType;
                    }

                    if (m_eErrorRecvType != EnumList.eWEBCOMM.WEBCOMM_NONE)
                    {
                        _Message = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text5");
                        Util.PopupBox.GetInstance().SetPopupBox_Error(
                                BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), _Message,
                                ErrorEventReSend);
                    }

                    if (m_eErrorRecvType2 != EnumList.eWEBCOMM.WEBCOMM_NONE)
                    {
                        _Message = BpTextResourceManager.GetInstance().GetStringWithKey("Net_Recv_text5");


                        Util.PopupBox.GetInstance().SetPopupBox_Error(
                                BpTextResourceManager.GetInstance().GetStringWithKey("ui_itemTab_text8"), _Message,
                                ErrorEventReSend2);
                    }
                }
            }

            // Runs for success, error and transport-failure paths alike, except the version early
            // return.
            if (eType == EnumList.eWEBCOMM.GAME_OTHERACCOUNTEQUIPMENTLIST)
            {
                if (RankingPage.GetInstance() != null)
                    RankingPage.GetInstance().m_bGameStart = false;
            }
        }
    }
}
