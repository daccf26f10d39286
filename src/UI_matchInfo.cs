/*
 * Fills a lineup panel for one side of a match with its team logo, name, set-deck cards, starting
 * pitcher and nine batters. Init_TeamSetting(i) picks the team by XOR of the away index with i.
 * Only for i == 0 does it show the panel and slide it in, so later calls just swap the contents in
 * place. The tweens it drives are cached in Start, so Start must run before the first call. In
 * some match types it also places a single-buff marker and writes a buff multiplier onto one
 * batter.
 */
using UnityEngine;
using GameManager;
using Data_Base;
using Network_Web;
using Util;

public class UI_matchInfo : MonoBehaviour
{

    public UIAnchor lineupInfo;
    public UISprite lineUpTitle;

    public UITexture teamMark;
    public UILabel teamName;
    public UISprite[] setdeck;
    public UILabel[] setdeck_txt;
    public UILabel[] lineupPosition;
    public UILabel[] lineupPlayName;
    public UISprite[] lineupweather;
    public GameObject m_sigleBuff;

    public GameObject m_SetdeckBuff;
    public UILabel[] m_SetdeckBuff_label;

    /// <summary>
    /// Cached in Start and reconfigured in Init_TeamSetting before each slide-in.
    /// </summary>
    TweenRelativeOffset lineup_Tween;
    TweenRelativeOffset title_Tween;

    // Use this for initialization
    void Start()
    {
		CB_Util.GetInstance().LabelManegement(gameObject, "ui_matchInfo_label0", 2);
        // The title starts at the same offset the title tween ends on, (-0.14, -0.06).
        lineUpTitle.gameObject.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.14f, -0.06f);
        lineup_Tween = lineupInfo.gameObject.GetComponent<TweenRelativeOffset>();
        title_Tween = lineUpTitle.gameObject.GetComponent<TweenRelativeOffset>();
    }

    public void setVisible(bool _visible)
    {
        gameObject.SetActive(_visible);
    }

    public void Init_TeamSetting(int i)
    {
        // Only the first side slides in; other values of i refill the already shown panel.
        if (i == 0)
        {
            setVisible(true);

            lineup_Tween.from = new Vector2(0.3f, 0.0f);
            lineup_Tween.to = new Vector2(-0.18f, 0.0f);
            title_Tween.from = new Vector2(-0.14f, 0.25f);
            title_Tween.to = new Vector2(-0.14f, -0.06f);

            lineup_Tween.PlayForward();
            title_Tween.PlayForward();
        }

        lineUpTitle.spriteName = string.Format("in_game_lineup_{0}", i);
        // Uses the same XOR mapping as the scoreboard, so i = 0 gives the away team.
        int index = GameManager.MatchManager.GetInstance().matchInfo.m_Awayindex ^ i;
        TeamInfo stTeamInfo = GameManager.MatchManager.GetInstance().Match_Get_Team(index);
        teamMark.mainTexture = CB_Util.GetInstance().Get_UITeamLogoTexture(stTeamInfo.teamLogo); ;
        teamMark.MakePixelPerfect();
        teamMark.transform.localScale = new Vector3(0.4f, 0.4f, 0.0f);

        // A value above -1 names a batting-order slot that receives the buff.
        if (GameManager.MatchManager.GetInstance().matchInfo.m_singleBuff_index > -1)
        {
            if ((GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE) ||
                (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.TEAMLEAGUE_POSTSEASON) ||
                (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.EXERCISE_GAME))
            {
                // Only the side with AWAYHOME 0 gets the marker; the other side hides it. The
                // marker is reached through MatchManager's ui_matchinfo reference.
                if (GameManager.MatchManager.GetInstance().Match_Get_AWAYHOME(i) == 0)
                {
                    OrderInfo stOrderInfo = GameManager.MatchManager.GetInstance().Match_Get_Order(index);
                    // The buff index is an order slot, mapped through BatterStartingSlot to a
                    // batter, and the marker goes to that batter's current position on the lineup
                    // cards.
                    BatterInfo date = GameManager.MatchManager.GetInstance().Match_Get_Batter(index, stOrderInfo.BatterStartingSlot[GameManager.MatchManager.GetInstance().matchInfo.m_singleBuff_index]);
                    GameManager.MatchManager.GetInstance().ui_matchinfo.m_sigleBuff.SetActive(true);
                    GameManager.MatchManager.GetInstance().ui_matchinfo.m_sigleBuff.transform.localPosition = GameManager.MatchManager.GetInstance().ui_Cards.posLineup[date.currentPosition];

                    // Assigned, not multiplied, so calling again for the same side does not
                    // compound the 1.10.
                    date.m_addBuffPer = 1.10f;
                    Sound_Control.GetInstance().Play_MultySound(CM_SOUND.EFF112);
                }
                else
                {
                    GameManager.MatchManager.GetInstance().ui_matchinfo.m_sigleBuff.SetActive(false);
                }
            }
        }

        // Card battles show player nicknames: the local user's for AWAYHOME 0 and the stored
        // opponent nickname otherwise.
        if (GameManager.MatchManager.GetInstance().matchInfo.type == EnumList.MATCH_TYPE.CARDBATTLE)
        {
            if (GameManager.MatchManager.GetInstance().Match_Get_AWAYHOME(i) == 0)
            {
                teamName.text = UserInfo.GetInstance().m_stUserInfo.strNickName;
            }
            else
            {
                teamName.text = Net_Data.GetInstance().m_strSend_OtherNick;
            }
        }
        else
        {
            teamName.text = stTeamInfo.teamName;
        }

        for (int j = 0; j < stTeamInfo.m_setDeck.Length; j++)
        {
            // A positive idx means the deck slot is filled. For slot 0, year 0 gives the all-star
            // background; otherwise team[0] picks the team or league background. Other filled
            // slots use the staff background.
            if (stTeamInfo.m_setDeck[j].idx > 0)
            {
                setdeck[j].alpha = 1;

                if (j == 0)
                {
                    if (stTeamInfo.m_setDeck[j].year != 0)
                    {
                        if (stTeamInfo.m_setDeck[j].team[0] != 0)
                        {
                            setdeck[j].spriteName = "common_SD_team_bg";
                        }
                        else
                        {
                            setdeck[j].spriteName = "common_SD_kbo_bg";
                        }

                        setdeck_txt[j].text = stTeamInfo.m_setDeck[j].name;
                    }
                    else
                    {
                        setdeck[j].spriteName = "common_SD_allstar_bg";
                        setdeck_txt[j].text = stTeamInfo.m_setDeck[j].name;
                    }
                }
                else
                {
                    setdeck[j].spriteName = "common_SD_staff_bg";
                    setdeck_txt[j].text = stTeamInfo.m_setDeck[j].name;
                }
            }
            else
            {
                setdeck[j].spriteName = "common_SD_null_bg";
                // An empty slot's text index is 1 - j, so slot 0 reads entry 1 and slot 1 reads
                // entry 0.
                setdeck_txt[j].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("PlayerData_text0", 1 - j);
            }
        }

        int pitchingIndex = stTeamInfo.PitcherStartingSlot;
        PitcherInfo pitcherData = stTeamInfo.Get_Pitcher(pitchingIndex);

        lineupPlayName[0].text = pitcherData.getPlayerName();
        lineupPlayName[0].color = Utility.GetInstance().GetCardColor(pitcherData.grade);
        // The weather value is shifted down by one, so weather 3 uses "in_game_weather_2".
        lineupweather[0].spriteName = string.Format("in_game_weather_{0}", pitcherData.weather - 1);
        lineupweather[0].MakePixelPerfect();
        // Row 0 of the lineup arrays is the pitcher and rows 1 to 9 are the batters in batting
        // order.
        for (int j = 0; j < 9; j++)
        {
            OrderInfo stOrderInfo = GameManager.MatchManager.GetInstance().Match_Get_Order(index);
            BatterInfo date = GameManager.MatchManager.GetInstance().Match_Get_Batter(index, stOrderInfo.BatterStartingSlot[j]);
            lineupPosition[j + 1].text = date.getCurrentPositionS();
            lineupPlayName[j + 1].text = date.getPlayerName();
            lineupPlayName[j + 1].color = Utility.GetInstance().GetCardColor(date.grade);
            lineupweather[j + 1].spriteName = string.Format("in_game_weather_{0}", date.weather - 1);
            lineupweather[j + 1].MakePixelPerfect();
        }
    }
}
