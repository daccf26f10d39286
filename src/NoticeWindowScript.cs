/*
 * Keeps a fixed number of notice labels as a scrolling stack: each new message goes into the last
 * label and pushes the older ones up by one. It also builds in-match notification strings for that
 * stack. Start clears every label and stores the label count in m_MaxCountNotice, which AddNotice
 * and HideNotice then use as the number of slots. setNotifycation fills a parameter array from the
 * current pitcher, the batter or a nickname, depending on the notification type. It then looks up
 * a localized template and either shows the text through AddNotice or hands it to the network
 * packet layer.
 */
using UnityEngine;
using GameManager;

public class NoticeWindowScript : MonoBehaviour
{
    public UILabel[] m_NoticeLabels;

    void Start()
    {
        int l_NoticeNumber = m_NoticeLabels.Length;
        for (int i = 0; i < l_NoticeNumber; i++)
        {
            m_NoticeLabels[i].text = string.Empty;
        }
        // The slot count is stored only here, and AddNotice writes to index m_MaxCountNotice - 1,
        // so notices depend on Start having run with at least one label assigned.
        m_MaxCountNotice = l_NoticeNumber;
    }

    public void AddNotice(string _data)
    {
        if (string.IsNullOrEmpty(_data))
            return;

        if (gameObject.activeSelf)     //일단 화면이 보일때만
        {
            // Copies each label's text into the slot before it and drops slot 0; with labels
            // holding A, B, C and new text D, the result is B, C, D.
            for (int i = 1; i < m_MaxCountNotice; i++)
            {
                m_NoticeLabels[i - 1].text = m_NoticeLabels[i].text;
            }

            m_NoticeLabels[(m_MaxCountNotice - 1)].text = _data;
            // AddNotice sets 0 each time a notice is accepted, and HideNotice sets -1 when it
            // clears the labels.
            m_TimeToAddNotice = 0;
        }
    }

    void Update()
    {
    }

    private void HideNotice()
    {
        m_TimeToAddNotice = -1;

        for (int i = 0; i < m_MaxCountNotice; i++)
        {
            m_NoticeLabels[i].text = string.Empty;
        }
    }

    private int m_MaxCountNotice;
    private float m_TimeToAddNotice;

    public void setNotifycation(EnumList.PVPNOTIFYCATION_TYPE _type, bool _bMy = true)
    {
        Data_Base.PitcherInfo pitcher = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher();
        Data_Base.BatterInfo batter = GameManager.MatchManager.GetInstance().Match_Get_NowBatter();

        // Five template arguments; each case fills only the slots its text uses, and the rest stay
        // null when passed to the lookup.
        string[] param = new string[5];
        bool monsterCard = false;
        // The template key index defaults to the enum value plus one, so a type whose value is 3
        // reads key realtime_text4; NOTI_CUT and NOTI_FOUL replace it below.
        int format = ((int)_type) + 1;
        switch (_type)
        {
            default:
                {
                    string tmp_Data = BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("realtime_text{0}", format), param);
                    // Only FOMATION_CHANGE sets monsterCard, so it is the one type added to this
                    // window directly; every other type sends its int value and the built text
                    // through the packet layer instead.
                    if (monsterCard)
                        AddNotice(tmp_Data);
                    else
                        Network.CPacketProcessFunction.GetInstance().SendNotifycation((int)_type, tmp_Data);
                }
                break;
            case EnumList.PVPNOTIFYCATION_TYPE.HITFAIL_STRIKE:
            case EnumList.PVPNOTIFYCATION_TYPE.HITFAIL_BALL:
            case EnumList.PVPNOTIFYCATION_TYPE.HITFAIL_HIT_BY_PITCH_BALL:
            case EnumList.PVPNOTIFYCATION_TYPE.HITFAIL_STRIKEOUT:
                {
                    string pitcherName = pitcher.getPlayerName();
                    Color pitcherColor = Util.Utility.GetInstance().GetCardColor(pitcher.grade);
                    // Wraps the pitcher name in an NGUI colour tag taken from the card grade,
                    // closed again by [-].
                    param[0] = string.Format("[{0}]{1}[-]", NGUIText.EncodeColor(pitcherColor), pitcherName);
                    param[1] = string.Format("{0}", pitcher.Get_Record(EnumList.PIT_RECORD.P, 1));
                    // Name of the ball being pitched right now, read from the current pitcher's
                    // ball list at the pitching ball's index.
                    param[2] = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher().ball[baseBallManager.CPITCHER().m_pitchingBall.index].kor_name;
                }
                goto default;
            case EnumList.PVPNOTIFYCATION_TYPE.HIT_HIT:
            case EnumList.PVPNOTIFYCATION_TYPE.HIT_BUNT:
                {
                    string batterName = batter.getPlayerName();
                    Color batterColor = Util.Utility.GetInstance().GetCardColor(batter.grade);
                    param[0] = string.Format("[{0}]{1}[-]", NGUIText.EncodeColor(batterColor), batterName);
                    param[1] = GameManager.MatchManager.GetInstance().Match_Get_NowPitcher().ball[baseBallManager.CPITCHER().m_pitchingBall.index].kor_name;
                }
                goto default;
            case EnumList.PVPNOTIFYCATION_TYPE.FOMATION_CHANGE:
                {
                    if (_bMy)
                        param[0] = Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName;
                    else
                        param[0] = CNetworkManager.GetInstance().m_BattleJoin.strNickName;

                    // The formation name is resolved first through its own template key, at offset
                    // 27 from the match's formation value, and then becomes an argument of the
                    // outer template.
                    param[1] = BpTextResourceManager.GetInstance().GetStringWithKey(string.Format("realtime_text{0}", 27 + MatchManager.GetInstance().matchInfo.m_formation));
                    monsterCard = true;
                }
                goto default;
            case EnumList.PVPNOTIFYCATION_TYPE.NOTI_PRE_COLODGAME:
                {
                    param[0] = "10";
                }
                goto default;
            case EnumList.PVPNOTIFYCATION_TYPE.NOTI_DISCONNECTION:
            case EnumList.PVPNOTIFYCATION_TYPE.NOTI_RECONNECTION:
                {
                    if (_bMy)
                    {
                        param[0] = Data_Base.UserInfo.GetInstance().m_stUserInfo.strNickName;
                    }
                    else
                    {
                        param[0] = CNetworkManager.GetInstance().m_BattleJoin.strNickName;
                    }
                }
                goto default;
            case EnumList.PVPNOTIFYCATION_TYPE.NOTI_CUT:
                {
                    // Replaces the enum-derived key index, so this type reads realtime_text39
                    // instead of its value plus one.
                    format = 39;
                }
                goto default;
            case EnumList.PVPNOTIFYCATION_TYPE.NOTI_FOUL:
                {
                    format = 40;
                }
                goto default;
        }
    }
}
