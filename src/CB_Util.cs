/*
 * Maps at-bat results, reward items, price types, team logos and sound codes to localized text,
 * sprite names, textures and sound calls, and checks lineup and ownership state for set effects.
 * CB_Util holds no data of its own. Each method reads other singletons (BpTextResourceManager,
 * CB_DataBase, Data_Base.PlayerData, Data_Base.Database and others) at call time, so its result
 * follows whatever those hold at that moment. Several methods branch on Game_Setting.Get_Local():
 * they use fixed ranges for "kr" and a team-data lookup for other locales. The card methods sort a
 * card index into a type by numeric range before choosing the matching lookup, and
 * Change_RewardItem takes its label text from Get_RewardItemName.
 */
using System;
using UnityEngine;
using UIManager;
using Network_Web;
using Util;

public class CB_Util
{
	// 싱글톤 알고리즘
	private static CB_Util pInstance	= null;
    /// <summary>
    /// Creates the single instance on the first call and returns that same object on every later
    /// call. The class has no instance fields, so the instance only serves as a handle for reaching
    /// the methods.
    /// </summary>
    public static CB_Util GetInstance()
    {
        if ( pInstance == null )
        {
            pInstance = new CB_Util();
        }
        return pInstance;
    }

    /// <summary>
    /// Returns the localized display text for an at-bat result by looking up one fixed key per
    /// result. Error hits share the key of the matching clean hit (ERR_2B and BASE2 both use
    /// CB_Utill_text17). The three steal successes share one key and the three caught-stealing
    /// results share another. Any result without a case, such as SCORE_1 or CHANGE_3OUT, leaves the
    /// string empty.
    /// </summary>
    public string Get_ResultTextName(EnumList.AB_RESULT _result)
    {
        // Stays empty when no case matches, so callers get string.Empty rather than null for
        // unlisted results.
        string strResult = string.Empty;
        switch ( _result )
        {
            case EnumList.AB_RESULT.K_OUT:  // 삼진
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text0"); ;
                break;

            case EnumList.AB_RESULT.BOUND_OUT: // 땅볼
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text1");; 
                break;

            case EnumList.AB_RESULT.FLY_OUT:    // 플라이
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text2"); ;
                break;

            case EnumList.AB_RESULT.OUT:        // 아웃
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text3"); ;

                break;

            case EnumList.AB_RESULT.SHF:        // 희생 플라이
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text4"); ;

                break;

            case EnumList.AB_RESULT.DOUBLE_OUT: // 병살
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text5"); ;

                break;

            case EnumList.AB_RESULT.SACRIFICE_BUNT: // 희생번트
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text6"); ;

                break;

            case EnumList.AB_RESULT.ERR:    // 실책
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text7"); ;

                break;

            case EnumList.AB_RESULT.HR_RUN: // 도루 실패 (결과가 홈런인 도루)
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text8"); ;

                break;

            case EnumList.AB_RESULT.BASE1_BUNT:    // 번트
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text9");

                break;
            case EnumList.AB_RESULT.BASE2_BUNT:    // 번트
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text10");

                break;
            case EnumList.AB_RESULT.BASE3_BUNT:    // 번트
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text11");

                break;

            case EnumList.AB_RESULT.HR_BUNT:    // 번트 (결과가 홈런인 번트)
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text12"); ;

                break;

            case EnumList.AB_RESULT.HR_RUN_BUNT:    // 도루 (결과가 홈런인 도루번트)
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text13");;

                break;

            case EnumList.AB_RESULT.HBP:    // 몸에 맞은 볼
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text14"); ;

                break;

            case EnumList.AB_RESULT.BB:    // 포볼
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text15"); ;

                break;

            // Error hits fall through to the clean-hit key here, so this text does not tell them
            // apart; Get_BatterResultColorText gives the two separate keys.
            case EnumList.AB_RESULT.ERR_1B:  // 실책 1루타
            case EnumList.AB_RESULT.BASE1:  // 1루타
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text16"); ;

                break;

            case EnumList.AB_RESULT.ERR_2B:  // 실책 2루타
            case EnumList.AB_RESULT.BASE2:  // 2루타
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text17");; 

                break;

            case EnumList.AB_RESULT.ERR_3B:  // 실책 3루타
            case EnumList.AB_RESULT.BASE3:  // 3루타
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text18"); ;

                break;

            case EnumList.AB_RESULT.HR:    // 홈런
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text19"); ;

                break;

            case EnumList.AB_RESULT.SHB: // 번트 희생타
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text20"); ;

                break;
			
			// All three steal outcomes, whichever base they reach, show the same text.
			case EnumList.AB_RESULT.STEAL_SUCCESS: // 2루 도루 성공
            case EnumList.AB_RESULT.STEAL_SUCCESS_3B: // 3루 도루 성공
            case EnumList.AB_RESULT.STEAL_SUCCESS_HOME: // 한 바퀴 도루 성공
				strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text21");; 			

                break;

			case EnumList.AB_RESULT.CAUGHT_STEALING: // 2루 도루 실패
			case EnumList.AB_RESULT.CAUGHT_STEALING_3B: // 3루 도루 실패
			case EnumList.AB_RESULT.CAUGHT_STEALING_HOME: // 한 바퀴 도루 실패
				strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text22"); ;

                break;
        }

        return strResult;
    }

    /// <summary>
    /// Does the same result-to-key lookup as Get_ResultTextName, but with its own key set starting
    /// at CB_Utill_text23. Here each error hit has its own key instead of sharing the clean hit's,
    /// while steal successes and caught-stealing results are still grouped. Unlisted results return
    /// an empty string.
    /// </summary>
    public string Get_BatterResultColorText(EnumList.AB_RESULT _result)
    {
        string strResult = string.Empty;
        switch ( _result )
        {
            case EnumList.AB_RESULT.K_OUT:  // 삼진
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text23"); 
				break;

            case EnumList.AB_RESULT.BOUND_OUT: // 땅볼
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text24");; 
				break;

            case EnumList.AB_RESULT.FLY_OUT:    // 플라이
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text25"); 
                break;

            case EnumList.AB_RESULT.DOUBLE_OUT: // 병살
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text26"); 
                break;

            case EnumList.AB_RESULT.OUT:        // 아웃
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text27"); 
                break;

            case EnumList.AB_RESULT.SACRIFICE_BUNT: // 희생번트
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text28"); 
                break;

            case EnumList.AB_RESULT.ERR:    // 실책
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text29"); 
                break;

            case EnumList.AB_RESULT.HR_RUN: // 도루 실패 (결과가 홈런인 도루)
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text30"); 
                break;

            case EnumList.AB_RESULT.BASE1_BUNT:   // 번트
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text31");
                break;
            case EnumList.AB_RESULT.BASE2_BUNT:   // 번트
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text32");
                break;
            case EnumList.AB_RESULT.BASE3_BUNT:   // 번트
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text33");
                break;

            case EnumList.AB_RESULT.HR_BUNT:    // 번트 (결과가 홈런인 번트)
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text34"); 
                break;

            case EnumList.AB_RESULT.HR_RUN_BUNT:    // 도루 (결과가 홈런인 도루번트)
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text34"); 
                break;

            case EnumList.AB_RESULT.HBP:    // 몸에 맞은 볼
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text36"); 
                break;

            case EnumList.AB_RESULT.BB:    // 포볼
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text37"); 
                break;

            case EnumList.AB_RESULT.ERR_1B:  // 실책 1루타
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text38"); 
                break;

            case EnumList.AB_RESULT.BASE1:  // 1루타
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text39"); 
                break;

            case EnumList.AB_RESULT.ERR_2B:  // 실책 2루타
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text40"); 
                break;

            case EnumList.AB_RESULT.BASE2:  // 2루타
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text41"); 
                break;

            case EnumList.AB_RESULT.ERR_3B:  // 실책 3루타
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text42"); 
                break;

            case EnumList.AB_RESULT.BASE3:  // 3루타
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text43"); 
                break;

            case EnumList.AB_RESULT.HR:    // 홈런
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text44");; 
                break;

            case EnumList.AB_RESULT.SHB: // 번트 희생타
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text45"); 
                break;

            case EnumList.AB_RESULT.SHF: // 희생 플라이
                strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text46"); 
                break;

			case EnumList.AB_RESULT.STEAL_SUCCESS: // 2루 도루 성공
			case EnumList.AB_RESULT.STEAL_SUCCESS_3B: // 3루 도루 성공
			case EnumList.AB_RESULT.STEAL_SUCCESS_HOME: // 한 바퀴 도루 성공
				strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text47");; 			
				break;

			case EnumList.AB_RESULT.CAUGHT_STEALING: // 2루 도루 실패
			case EnumList.AB_RESULT.CAUGHT_STEALING_3B: // 3루 도루 실패
			case EnumList.AB_RESULT.CAUGHT_STEALING_HOME: // 한 바퀴 도루 실패
				strResult = BpTextResourceManager.GetInstance().GetStringWithKey("CB_Utill_text48"); ;
				break;
        }

        return strResult;
    }

    /// <summary>
    /// Finds the first set effect whose three cards all sit in their required lineup slots of the
    /// player's league team. Returns that set's position in array_seteffect, or -1 when none
    /// matches or the array is empty. The lineup values are 1-based slot numbers, since each is
    /// reduced by one to index m_tblBI. For example, a set with lineup {1,4,7} compares m_tblBI[0],
    /// [3] and [6] against card_sidx[0], [1] and [2].
    /// </summary>
    public int Check_MySetEffect()
    {
        // -1 is the not-found result, kept when the loop finishes without a full match.
        int _nindex = -1;
        int _nsetcount = 0;
        for (int i = 0; i < CB_DataBase.GetInstance().array_seteffect.Length; i++)
        {
            // Reset for each set so that matches from an earlier set don't carry over.
            _nsetcount = 0;
            ST_SETEFFECT m_setinfo = CB_DataBase.GetInstance().array_seteffect[i];
            // Each set is checked as exactly three lineup/card pairs.
            for (int j = 0; j < 3; j++)
            {
                if (Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[m_setinfo.lineup[j] - 1].Index == m_setinfo.card_sidx[j])
                {
                    _nsetcount += 1;
                }
            }
            // All three pairs must match; two out of three counts as no match, and the search
            // moves on to the next set.
            if (_nsetcount == 3)
            {
                _nindex = i;
                break;
            }
        }
        return _nindex;
    }
    /// <summary>
    /// Reports whether the player owns all three cards of any set, wherever those cards are, by
    /// calling Check_HaveCard for each one. Unlike Check_MySetEffect, it ignores lineup slots and
    /// returns only true or false. It stops at the first complete set and returns false for an
    /// empty set array.
    /// </summary>
    public bool Check_SetEffect()
    {
        bool _bval = false;
        int _nsetcount = 0;
        for (int i = 0; i < CB_DataBase.GetInstance().array_seteffect.Length; i++)
        {
            _nsetcount = 0;
            ST_SETEFFECT m_setinfo = CB_DataBase.GetInstance().array_seteffect[i];
            for (int j = 0; j < 3; j++)
            {
                if (Check_HaveCard(m_setinfo.card_sidx[j]))
                {
                    _nsetcount += 1;
                }
            }
            if (_nsetcount == 3)
            {
                _bval = true;
                break;
            }
        }
        return _bval;
    }
    /// <summary>
    /// Looks for the card index first among held players, then in the league team's m_tblBI table,
    /// and returns true at the first hit. It returns false only when neither contains the index.
    /// </summary>
    public bool Check_HaveCard(int _carindex)
    {
        // Bounded by count rather than by the length of m_HPInfo, so only the first count entries
        // are searched.
        for (int i = 0; i < Data_Base.PlayerData.GetInstance().m_stHavePlayer.count; i++)
        {
            if (Data_Base.PlayerData.GetInstance().m_stHavePlayer.m_HPInfo[i].idx == _carindex)
            {
                return true;
            }
        }
        // Cards placed on the league team count too, so a card in the lineup is treated as owned
        // even if it isn't among the held players.
        for (int i = 0; i < Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI.Length; i++)
        {
            if (Data_Base.PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[i].Index == _carindex)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Fills one reward slot. It finds the child labels "Label", "Count" and "Number", hides Count
    /// and Number, then sets the slot's UITexture icon and name label by type (0 player, 1
    /// equipment, 2 consumable). "Label" is used without a null check, so the slot must contain it;
    /// Count and Number are optional. For any other type, the name label is shown but the icon and
    /// text keep their previous values.
    /// </summary>
    public void Change_RewardItem(GameObject _SlotPrefabs, int _type, int _index)
    {
        string strIconName;
        UILabel m_Name = ObjectTools.findChild<UILabel>(_SlotPrefabs, "Label", true);
        UILabel m_Count = ObjectTools.findChild<UILabel>(_SlotPrefabs, "Count", true);
        UILabel m_Number = ObjectTools.findChild<UILabel>(_SlotPrefabs, "Number", true);
        // Count and Number are hidden first so that a reused slot doesn't keep a number from an
        // earlier item; only the consumable branch may show Number again.
        m_Name.gameObject.SetActive(true);
        if (m_Count != null)
        {
            m_Count.gameObject.SetActive(false);
        }
        if (m_Number != null)
        {
            m_Number.gameObject.SetActive(false);
        }
        switch (_type)
        {
            case 0: // 선수 
                // Player rewards always use the same fixed card icon, whatever the index.
                _SlotPrefabs.GetComponent<UITexture>().mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_cardpack/{0}", "card_icon_79"));
                m_Name.text = Get_RewardItemName(_type, _index);
                m_Name.transform.localPosition = new Vector3(0, -46, 0);
                break;

            case 1: // 장비
                // The icon number is zero-padded to two digits: nIcon 7 gives "card_icon_07",
                // loaded from "c_cardpack/card_icon_07".
                strIconName = "card_icon_" + string.Format("{0:D2}", Data_Base.Database.GetInstance().m_stEquipItemInfo[_index].nIcon);
                _SlotPrefabs.GetComponent<UITexture>().mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_cardpack/{0}", strIconName));
                m_Name.text = Get_RewardItemName(_type, _index);
                m_Name.transform.localPosition = new Vector3(0, -46, 0);
                break;

            case 2: // 소모품
                strIconName = "card_icon_" + string.Format("{0:D2}", Data_Base.Database.GetInstance().m_stUseItemInfo[_index].nIcon);
                _SlotPrefabs.GetComponent<UITexture>().mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_cardpack/{0}", strIconName));
                m_Name.text = Get_RewardItemName(_type, _index);
                // A consumable that passes either item check shows its nCount in the Number label,
                // and its name moves down to y -70 to leave room. Others keep the name at y -46,
                // as types 0 and 1 do. The two checks are tried in order, and both branches act
                // the same way.
                if (Util.Utility.GetInstance().DB_Use_CardItemCheck(_index, false))
                {
                    if (m_Number != null)
                    {
                        m_Number.gameObject.SetActive(true);
                        m_Number.text = string.Format("{0}", Data_Base.Database.GetInstance().m_stUseItemInfo[_index].nCount);
                    }
                    m_Name.transform.localPosition = new Vector3(0, -70, 0);
                }
                else if (Util.Utility.GetInstance().DB_Use_EquipItemCheck(_index, false))
                {
                    if (m_Number != null)
                    {
                        m_Number.gameObject.SetActive(true);
                        m_Number.text = string.Format("{0}", Data_Base.Database.GetInstance().m_stUseItemInfo[_index].nCount);
                    }
                    m_Name.transform.localPosition = new Vector3(0, -70, 0);
                }
                else
                {
                    m_Name.transform.localPosition = new Vector3(0, -46, 0);
                }
                break;
        }
    }
    /// <summary>
    /// Returns the reward name by type. Players go through Utility.GetItemBasicName; equipment and
    /// consumables read strName from their database tables at _index. Any other type gives an empty
    /// string.
    /// </summary>
    public string Get_RewardItemName(int _type, int _index)
    {
        switch (_type)
        {
            case 0: // 선수
                return Utility.GetItemBasicName(_type, _index);

            case 1: // 장비
                return Data_Base.Database.GetInstance().m_stEquipItemInfo[_index].strName;

            case 2: // 소모품
                return Data_Base.Database.GetInstance().m_stUseItemInfo[_index].strName;

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Maps a result to a fixed sprite name rather than a text key. Unlike the text methods, it
    /// also covers SCORE_1 to SCORE_4 and CHANGE_3OUT. Several results share one sprite: the four
    /// out kinds use battle_txt_1, the three bunt hits use battle_txt_10, SACRIFICE_BUNT and SHB
    /// use battle_txt_11, and every home-run variant uses battle_txt_8. Unlisted results return an
    /// empty string.
    /// </summary>
    public string Get_ResultSpriteName( EnumList.AB_RESULT _result )
    {
        string strResult = string.Empty;
        switch ( _result )
        {
            // SCORE_1 through SCORE_4 map in order to battle_txt_12 through battle_txt_15.
            case EnumList.AB_RESULT.SCORE_1:
                strResult = "battle_txt_12";
                break;
            case EnumList.AB_RESULT.SCORE_2:
                strResult = "battle_txt_13";
                break;
            case EnumList.AB_RESULT.SCORE_3:
                strResult = "battle_txt_14";
                break;
            case EnumList.AB_RESULT.SCORE_4:
                strResult = "battle_txt_15";
                break;
            case EnumList.AB_RESULT.CHANGE_3OUT:
                strResult = "battle_txt_20";
                break;
            case EnumList.AB_RESULT.K_OUT:  // 삼진
                strResult = "battle_txt_19";
                break;

            case EnumList.AB_RESULT.BOUND_OUT: // 땅볼
            case EnumList.AB_RESULT.FLY_OUT:    // 플라이
            case EnumList.AB_RESULT.OUT:        // 아웃
            case EnumList.AB_RESULT.SHF:        // 희생 플라이
                strResult = "battle_txt_1";
                break;

            case EnumList.AB_RESULT.DOUBLE_OUT: // 병살
                strResult = "battle_txt_2";
                break;

            case EnumList.AB_RESULT.SACRIFICE_BUNT: // 희생번트
                strResult = "battle_txt_11";
                break;

            case EnumList.AB_RESULT.ERR:    // 실책
                strResult = "battle_txt_9";
                break;

            case EnumList.AB_RESULT.BASE1_BUNT:    // 번트
            case EnumList.AB_RESULT.BASE2_BUNT:    // 번트
            case EnumList.AB_RESULT.BASE3_BUNT:    // 번트
                strResult = "battle_txt_10";
                break;

            case EnumList.AB_RESULT.HBP:    // 몸에 맞은 볼
                strResult = "battle_txt_4";
                break;

            case EnumList.AB_RESULT.BB:    // 포볼
                strResult = "battle_txt_3";
                break;

            case EnumList.AB_RESULT.ERR_1B:  // 실책 1루타
            case EnumList.AB_RESULT.BASE1:  // 1루타
                strResult = "battle_txt_5";
                break;

            case EnumList.AB_RESULT.ERR_2B:  // 실책 2루타
            case EnumList.AB_RESULT.BASE2:  // 2루타
                strResult = "battle_txt_6";
                break;

            case EnumList.AB_RESULT.ERR_3B:  // 실책 3루타
            case EnumList.AB_RESULT.BASE3:  // 3루타
                strResult = "battle_txt_7";
                break;

            // Every result ending in a home run, including the bunt and steal variants, uses the
            // home-run sprite.
            case EnumList.AB_RESULT.HR_RUN:    // 도루 실패 (결과가 홈런인 도루)
            case EnumList.AB_RESULT.HR_BUNT:    // 번트 (결과가 홈런인 번트)
            case EnumList.AB_RESULT.HR_RUN_BUNT:    // 도루 (결과가 홈런인 도루번트)
            case EnumList.AB_RESULT.HR:    // 홈런
                strResult = "battle_txt_8";
                break;

            case EnumList.AB_RESULT.SHB: // 번트 희생타
                strResult = "battle_txt_11";
                break;

			case EnumList.AB_RESULT.STEAL_SUCCESS: // 2루 도루 성공
            case EnumList.AB_RESULT.STEAL_SUCCESS_3B: // 3루 도루 성공
            case EnumList.AB_RESULT.STEAL_SUCCESS_HOME: // 한 바퀴 도루 성공
                strResult = "battle_txt_16";
				break;

			case EnumList.AB_RESULT.CAUGHT_STEALING: // 2루 도루 실패
			case EnumList.AB_RESULT.CAUGHT_STEALING_3B: // 3루 도루 실패
			case EnumList.AB_RESULT.CAUGHT_STEALING_HOME: // 한 바퀴 도루 실패
                strResult = "battle_txt_17";
                break;
        }

        return strResult;
    }

    /// <summary>
    /// Returns the currency sprite name for a price type: 0 gives common_gold_2, 1 and 2 both give
    /// common_gold_3, and 4 gives common_gold_4. Any other value, including 3, takes the default
    /// branch.
    /// </summary>
    public string Get_PriceType(int nType)
    {
        // This starting value is overwritten on every path through the switch.
        string sType = "common_gold_5";

        switch (nType)
        {
            case 0: // 스킬
                sType = string.Format("common_gold_2");
                break;
            case 1: // 포스
                sType = string.Format("common_gold_3");
                break;
            case 4: // 치어포스
                sType = string.Format("common_gold_4");
                break;
            case 2: // 선수강화
                sType = string.Format("common_gold_3");
                break;

            default:
                // In the default branch, the "tw" locale picks common_gold_8 when the in-app
                // market is Android_Google and common_gold_7 otherwise. Every other locale gets
                // common_gold_5.
                if (Game_Setting.Get_Local() == "tw")
                {
                    if (Net_Data.GetInstance().m_eInappMarketID == EnumList.BpSystem_CarrierID.Android_Google)
                    {
                        sType = "common_gold_8";
                    }
                    else
                    {
                        sType = "common_gold_7";
                    }
                }
                else
                {
                    sType = "common_gold_5";
                }
                break;
        }

        return sType;
    }

    /// <summary>
    /// Builds the small in-game logo sprite name for a team. For "kr", logo values 0–17 and 36–38
    /// get a two-digit name: 5 gives "in_game_logo_s_05" and 37 gives "in_game_logo_s_37". Every
    /// other value, including negatives and anything above 38, gets "in_game_logo_s_KBO". Other
    /// locales take the name from the single-team data's InGameLogo.
    /// </summary>
    public string Get_TeamsLogo(int _AttackType, Data_Base.TeamInfo _teaminfo)
    {
        string strTeamLogo = string.Empty;
        if (Game_Setting.Get_Local().Equals("kr"))
        {
            if ((_teaminfo.teamLogo >= 0 && _teaminfo.teamLogo <= 17) || (_teaminfo.teamLogo >= 36 && _teaminfo.teamLogo <= 38))
            {
                strTeamLogo = string.Format("in_game_logo_s_{0:00}", _teaminfo.teamLogo);
            }
            else
            {
                strTeamLogo = string.Format("in_game_logo_s_{0}", "KBO");
            }
        }
        else
        {
            strTeamLogo = Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.InGameLogo(_teaminfo.teamLogo);
        }

        return strTeamLogo;
    }

    /// <summary>
    /// Loads the UI team logo texture from the "c_teamlogo" path. For "kr", indexes 18–35 map to
    /// "ui_team_logo_KBO" and every other index keeps its own two-digit name: 36 gives
    /// "ui_team_logo_36" and 40 gives "ui_team_logo_40". Above 38 this range differs from
    /// Get_TeamsLogo, which falls back to the KBO name there. Other locales take the name from the
    /// single-team data's UiTeamLogo.
    /// </summary>
    public Texture Get_UITeamLogoTexture(int _logoindex)
    {
        string strName = string.Empty;
        if (Game_Setting.Get_Local().Equals("kr"))
        {
            if (_logoindex > 17 && _logoindex < 38 && _logoindex != 36 && _logoindex != 37)
            {
                strName = string.Format("ui_team_logo_{0}", "KBO");
            }
            else
            {
                strName = string.Format("ui_team_logo_{0:D2}", _logoindex);
            }
        }
        else
        {
            strName = Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.UiTeamLogo(_logoindex);
        }

        return AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/{0}", strName));
    }

    /// <summary>
    /// 경기 효과음
    /// </summary>
    /// <param name="_result"></param>
    public void Set_GameSound( int _result )
    {
        // Maps a numeric sound code from 0 to 29 onto a sound played through
        // Sound_Control.Play_MultySound. Runs of codes share a sound (1–5, 6–12, 13–14, 17–20).
        // Codes 15, 16, 22 and 23 all play EFF03. The even codes 24, 26 and 28 play EFF10, and the
        // odd codes 25, 27 and 29 play EFF20. Codes outside 0–29 play nothing.
        switch (_result)
        {
            case 0:
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.REF404);
                break;
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.REF101);
                break;
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF15);
                break;
            case 13:
            case 14:
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF17);
                break;
            case 15:
            case 16:
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF03);
                break;
            case 17:
            case 18:
            case 19:
            case 20:
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF02);
                break;
            case 21:
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF01A);
                break;
            case 22:
            case 23:
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF03);
                break;
            case 24:
            case 26:
            case 28:
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF10);
                break;
            case 25:
            case 27:
            case 29:
                Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF20);
                break;
        }
    }


    /// <summary>
    /// Returns the name of a team logo effect. For "kr", types 0–8 have individual names, 9–17 and
    /// 38 use "Uifx_team_" plus the type, and any other type keeps the default "Uifx_Kbo_logo".
    /// Other locales convert the client type with GetTeamIndexClientToDB and build "Uifx_team_"
    /// plus the converted index. The values -1, 75 and 76 all give "Uifx_team_95" instead.
    /// </summary>
    public string Get_TeamLogoName( int _type )
    {
        string strName = "Uifx_Kbo_logo";
        if (Game_Setting.Get_Local().Equals("kr"))
        {
            switch (_type)
            {
                case 0: strName = "Uifx_Samsung_logo"; break;
                case 1: strName = "Uifx_Bears_logo"; break;
                case 2: strName = "Uifx_Tigers_logo"; break;
                case 3: strName = "Uifx_SK_logo"; break;
                case 4: strName = "Uifx_LG_logo"; break;
                case 5: strName = "Uifx_Hanwha_logo"; break;
                case 6: strName = "Uifx_Lotte_logo"; break;
                case 7: strName = "Uifx_Nexen_logo"; break;
                case 8: strName = "Uifx_NC_logo"; break;
                case 9: strName = "Uifx_team_9"; break;
                case 10: strName = "Uifx_team_10"; break;
                case 11: strName = "Uifx_team_11"; break;
                case 12: strName = "Uifx_team_12"; break;
                case 13: strName = "Uifx_team_13"; break;
                case 14: strName = "Uifx_team_14"; break;
                case 15: strName = "Uifx_team_15"; break;
                case 16: strName = "Uifx_team_16"; break;
                case 17: strName = "Uifx_team_17"; break;
                case 38: strName = "Uifx_team_38"; break;
                default: strName = "Uifx_Kbo_logo"; break;
            }
        }
        else
        {
            int Index = Data_Base.Database.GetInstance().GetTeamIndexClientToDB(_type);
            if (Index != -1 && Index != 75 && Index != 76)
            {
                strName = string.Format("Uifx_team_{0}", Data_Base.Database.GetInstance().GetTeamIndexClientToDB(_type));
            }
            else
            {
                strName = "Uifx_team_95";
            }
        }

        return strName;
    }

    /// <summary>
    /// Delegates entirely to the single-team data's TeamLogo and passes true as its second
    /// argument.
    /// </summary>
    public string Get_TeamLogoSpriteName(int _teamlogo)
    {
        return Data_Base.SingleTeamData.GetInstance().m_stTeamInfo.TeamLogo(_teamlogo, true);
    }

    /// <summary>
    /// Stretches each sprite into a line between consecutive positions: sprite i joins _pos[i] and
    /// _pos[i+1]. So _count points draw _count-1 segments, and _sprite needs at least that many
    /// entries. The first pass measures each pair and hides the sprite when either end is missing.
    /// The second pass places only the segments with a positive length.
    /// </summary>
    public void View_PointLine(GameObject[] _pos, UISprite[] _sprite, int _count)
    {
        float[] _baselength = new float[_count];
        float[] _baseangle = new float[_count];
        Vector3[] _middlepos = new Vector3[_count];
        for (int i = 0; i < _count - 1; i++)
        {
            // Example: local positions (0,0,0) and (100,0,0) give length 100 and midpoint
            // (50,0,0); the angle comes from Utility.Angle.
            if (_pos[i] != null && _pos[i + 1] != null)
            {
                _baselength[i] = Vector3.Distance(_pos[i].transform.localPosition, _pos[i + 1].transform.localPosition);
                _middlepos[i] = Vector3.Lerp(_pos[i].transform.localPosition, _pos[i + 1].transform.localPosition, 0.5f);
                _baseangle[i] = Utility.GetInstance().Angle(_pos[i].transform.localPosition, _pos[i + 1].transform.localPosition);
                _sprite[i].alpha = 1;
            }
            else
            {
                // A zero length marks the segment as skipped in the second pass. Two points at the
                // same position also yield zero, so that segment is not placed, though its sprite
                // stays visible.
                _baselength[i] = 0;
                if (_sprite[i] != null)
                {
                    _sprite[i].alpha = 0;
                }
            }
        }

        // The width is the distance truncated to an int. The sprite is centered on the midpoint
        // and turned around z by the computed angle, which Quaternion.Euler reads as degrees.
        for (int i = 0; i < _count - 1; i++)
        {
            if (_baselength[i] > 0)
            {
                _sprite[i].width = (int)_baselength[i];
                _sprite[i].transform.localPosition = _middlepos[i];
                _sprite[i].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, _baseangle[i]));
            }
        }
    }

    /// <summary>
    /// Fills labels under _obj's parent with localized text. GetKeyArray returns keys built from
    /// _key and _count. For each key, the first label, active or inactive, whose GameObject name
    /// equals the key receives that key's string. Keys with no matching label are skipped. If two
    /// labels share a name, only the first one found is filled.
    /// </summary>
    public void LabelManegement(GameObject _obj, string _key, int _count)
    {
        // Searching from the parent covers _obj itself, its siblings and all their children, so
        // _obj must have a parent.
        UILabel[] _alllabel = _obj.transform.parent.GetComponentsInChildren<UILabel>(true);
        string[] _keyarray = BpTextResourceManager.GetInstance().GetKeyArray(_key, _count);
        for (int i = 0; i < _keyarray.Length; i++)
        {
            for (int j = 0; j < _alllabel.Length; j++)
            {
                if (_alllabel[j].name.Equals(_keyarray[i]))
                {
                    _alllabel[j].text = BpTextResourceManager.GetInstance().GetStringWithKey(_keyarray[i]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Fills labels the same way, but builds the keys as _key followed by each number from _start
    /// to _end inclusive. For example, _key "abc" with 0 and 2 fills labels named "abc0", "abc1"
    /// and "abc2". When _start is greater than _end, nothing is filled.
    /// </summary>
    public void LabelManegementByKey(GameObject _obj, string _key, int _start, int _end)
    {
        UILabel[] _alllabel = _obj.transform.parent.GetComponentsInChildren<UILabel>(true);
        for (int i = _start; i <= _end; i++)
        {
            string _labelkey = string.Format("{0}{1}", _key, i);
            for (int j = 0; j < _alllabel.Length; j++)
            {
                if (_alllabel[j].name.Equals(_labelkey))
                {
                    _alllabel[j].text = BpTextResourceManager.GetInstance().GetStringWithKey(_labelkey);
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Sorts the card index into a type by range and draws it with the matching DrawPlayerCard
    /// method. Above 800000 is a cheer card, 700001–800000 is staff, 200001–700000 is a batter, and
    /// 200000 or less is a pitcher. For example, 750000 draws a staff card, and exactly 800000 also
    /// counts as staff. Returns whatever the drawing call returns; _root and _obj are passed
    /// through unchanged.
    /// </summary>
    public GameObject Draw_PlayerCardWithIndex(int _cardindex, Transform _root = null, GameObject _obj = null)
    {
        int _cardtype = 0;
        GameObject card = null;
        // The checks run from the highest bound down, so each branch only sees indexes at or below
        // the bounds above it. Reordering them would put cards in the wrong type.
        if (_cardindex > 800000)
        {
            _cardtype = 3;// 치어
        }
        else if (_cardindex > 700000)
        {
            _cardtype = 2;//스태프
        }
        else if (_cardindex > 200000)
        {
            _cardtype = 0;//타자
        }
        else
        {
            _cardtype = 1;//투수
        }
        if (_cardtype == 0)
        {
            Data_Base.BatterInfo _batterinfo = Data_Base.PlayerData.GetInstance().GetBatterByIndex(_cardindex);
            card = Data_Base.DrawPlayerCard.GetInstance().DrawBatterCard(_batterinfo, _root, _obj, 0, true);
        }
        else if (_cardtype == 1)
        {
            Data_Base.PitcherInfo _batterinfo = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(_cardindex);
            card = Data_Base.DrawPlayerCard.GetInstance().DrawPitcherCard(_batterinfo, _root, _obj, 0, true);
        }

        else if (_cardtype == 2)
        {
            Data_Base.StaffInfo _batterinfo = Data_Base.PlayerData.GetInstance().GetStaffByIndex(_cardindex);
            card = Data_Base.DrawPlayerCard.GetInstance().DrawCoachCard(_batterinfo, _root, _obj, 0, true);
        }
        else if (_cardtype == 3)
        {
            Data_Base.CheerInfo _batterinfo = Data_Base.PlayerData.GetInstance().GetCheerByIndex(_cardindex);
            card = Data_Base.DrawPlayerCard.GetInstance().DrawCheerCard(_batterinfo, _root, _obj, 0, true);
        }

        return card;

    }

    /// <summary>
    /// Uses the same index ranges as Draw_PlayerCardWithIndex to pick the batter, pitcher, staff or
    /// cheer lookup, and returns that record's grade. The starting 0 is always replaced, because
    /// every index falls into one of the four branches.
    /// </summary>
    public int Get_PlayerGread(int _cardindex)
    {
        int _cardtype = 0;
        int _gread = 0;
        if (_cardindex > 800000)
        {
            _cardtype = 3;// 치어
        }
        else if (_cardindex > 700000)
        {
            _cardtype = 2;//스태프
        }
        else if (_cardindex > 200000)
        {
            _cardtype = 0;//타자
        }
        else
        {
            _cardtype = 1;//투수
        }
        if (_cardtype == 0)
        {
            Data_Base.BatterInfo _batterinfo = Data_Base.PlayerData.GetInstance().GetBatterByIndex(_cardindex);
            _gread = _batterinfo.grade;
        }
        else if (_cardtype == 1)
        {
            Data_Base.PitcherInfo _batterinfo = Data_Base.PlayerData.GetInstance().GetPitcherByIndex(_cardindex);
            _gread = _batterinfo.grade;
        }

        else if (_cardtype == 2)
        {
            Data_Base.StaffInfo _batterinfo = Data_Base.PlayerData.GetInstance().GetStaffByIndex(_cardindex);
            _gread = _batterinfo.grade;
        }
        else if (_cardtype == 3)
        {
            Data_Base.CheerInfo _batterinfo = Data_Base.PlayerData.GetInstance().GetCheerByIndex(_cardindex);
            _gread = _batterinfo.grade;
        }

        return _gread;
    }

	/// <summary>
	/// Enters the battle view. It shows the indicator, stores battleVS in Net_Data and switches the
	/// view to eMANU.BATTLE. Unless the menu director is in tutorial mode, it then plays a random
	/// cheer sound.
	/// </summary>
	public void Set_BattleMenu ( bool battleVS = false ) 
	{
		Indicator.GetInstance().Active ();
		// The flag is written before ChangeView, so any code run during the view change reads the
		// new value.
		Net_Data.GetInstance().m_bBattleVS = battleVS;
		ViewManager.GetInstance().ChangeView( eMANU.BATTLE );

        if (!Director.MenuDirector.GetInstance().m_bTutorial)
        {
            // 응원사 소리 중 하나를 무작위로 출력 (응원사 ID=3108~3110)  
            int actingStaffID = UnityEngine.Random.Range(0, 4);
            // Random.Range with int bounds excludes the maximum, so the draw is 0 to 3. Values 0,
            // 1 and 2 play cheers 3108, 3109 and 3110. Value 3 matches no case, so about one call
            // in four plays no cheer sound.
            switch (actingStaffID)
            {
                case 0:
                    Sound_Control.GetInstance().Play_Cheer(3108);
                    break;
                case 1:
                    Sound_Control.GetInstance().Play_Cheer(3109);
                    break;
                case 2:
                    Sound_Control.GetInstance().Play_Cheer(3110);
                    break;
            }
        }
	}
}
