/*
 * Draws one row of the club join-request list and handles its buttons. UpdateData copies a
 * ClubAcceptJoinListData into the labels, turns the remaining seconds into a day/hour label and
 * sets the picture. When the picture pool has no texture yet, the row shows an empty texture and
 * sets ReqPic, so Update tries again on a later frame while the row is active. Accept and refuse
 * each open a yes/no popup, and the popup's callback stores the response type and the applicant
 * index in Net_Data before sending CLUB_SIGNUPRESULT.
 */
using UnityEngine;
using NGUIUsage;
using System.Collections;
using Network_Web;

public class ClubAcceptJoinListItem : UIReuseScrollViewItem
{
    public UILabel[] translateLabels;
    public UITexture texUserPic;

    public UILabel lbUserID;
    public UILabel lbUserGrade;
    public UILabel lbRemainTime;
    public string picURL = string.Empty;
    private int userIndex;

    public bool ReqPic;

    /// <summary>
    /// Start copies entries into translateLabels by position, and SetLastConnectTime uses entries 4
    /// to 7 as remaining-time formats.
    /// </summary>
    private string[] translateText = { "라인업",
                                   "승인",
                                   "거절",
                                   "남은시간[d2ff00]\n{0}일 {1}시간[-]",
                                   "남은시간\n{0}일 {1}시간 전",
                                   "남은시간\n{0}일 1시간 전",
                                   "남은시간\n{0}시간 전",
                                   "남은시간\n1시간 전" };

    void Start()
    {
        for (int i = 0; i < translateLabels.Length; i++)
            translateLabels[i].text = translateText[i];
    }

    void Update()
    {
        // Tries once more on an active frame; the flag is cleared after the call even if
        // SetUserPic set it again.
        if (ReqPic && gameObject.activeSelf)
        {
            SetUserPic(picURL);
            ReqPic = false;
        }
    }

    public override void UpdateData(IReuseItemData itemData)
    {
        ClubAcceptJoinListData data = itemData as ClubAcceptJoinListData;

        userIndex = data.userIndex;
        lbUserID.text = data.lbUserID;
        lbUserGrade.text = data.lbUserGrade;
        lbRemainTime.text = data.lbRemainTime;

        // This replaces the label text set from data.lbRemainTime just above.
        SetLastConnectTime(data.remainTime);
        SetUserPic(data.userPicURL);
    }

    private void SetUserPic(string url)
    {
        // Guests always get the empty texture, and no picture is requested for them.
        if (Director.MenuDirector.GetInstance().m_bGuest)
            texUserPic.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
        else if (texUserPic != null)
        {
            texUserPic.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadTexture(url);
            if (texUserPic.mainTexture == null)
            {
                texUserPic.mainTexture = Data_Base.PicturePool.GetInstance().GetEmptyTexture();
                picURL = url;
                ReqPic = true;
            }
        }
    }

    private IEnumerator DownloadKakaoImage(string _url, UITexture _target)
    {
        yield return StartCoroutine(Data_Base.PicturePool.GetInstance().load(_url));
        _target.mainTexture = Data_Base.PicturePool.GetInstance().GetRoadNEmptyTexture(_url);
    }

    private void SetLastConnectTime(int timeValue)
    {
        // Example: 97200 seconds gives day 1 and hour (97200 − 86400) / 3600 = 3, so entry 4 is
        // used; 1 day and 30 minutes rounds to hour 0 and uses entry 5.
        int day = timeValue / (24 * 60 * 60);
        int hour = (timeValue % (24 * 60 * 60)) / (60 * 60);

        if (day > 0)
        {
            lbRemainTime.text = (hour > 0) ? string.Format(translateText[4], day, hour) : string.Format(translateText[5], day);
        }
        else
        {
            // Under one day with zero whole hours, the fixed entry 7 text is shown.
            lbRemainTime.text = (hour > 0) ? string.Format(translateText[6], hour) : translateText[7];
        }
    }

    public void ShowUserLineUp()
    {
        Indicator.GetInstance().setMainVisible(true);
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF11);

        ClubManager clubManager = Data_Base.PlayerData.GetInstance().getClubManager();

        Net_Data netData = Net_Data.GetInstance();
        Net_Recv netRecv = Net_Recv.GetInstance();
        Net_Mgr netMgr = Net_Mgr.GetInstance();

        netData.m_strSend_OtherSnsIdx = null;
        netData.m_strSend_OtherNick = null;

        // The nickname is read from the shown label, and page 8 is set on Net_Recv before the
        // request is sent.
        netData.m_strSend_OtherNick = lbUserID.text;
        netRecv.m_nOtherPage = 8;
        netMgr.Web_Request(EnumList.eWEBCOMM.LOGIN_OTHERACCOUNTINFO);
    }

    public void ClickAcceptJoin()
    {
        Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.CAUTION,
           string.Empty, "가입을 승인하시겠습니까?", AcceptJoinClub);
    }

    public void AcceptJoinClub(int value)
    {
        // Runs only when the popup returns 1; any other button sends nothing.
        if (value == 1)
        {
            Net_Data netData = Net_Data.GetInstance();
            netData.signUptype = 1; // 1:유저응답(수락), 2:(유저응답)거부
            netData.signUpAccountIdx = userIndex;
            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_SIGNUPRESULT);
        }
    }

    public void ClickRefuseJoin()
    {
        Util.PopupBox.GetInstance().SetPopupBox_TypeFree(EnumList.eP_F.YES_NO_CLOSE, EnumList.eP_F_SUB.NONE, EnumList.eP_F_ICON.CAUTION,
           string.Empty, "가입을 거절하시겠습니까?", RefuseJoinClub);
    }

    public void RefuseJoinClub(int value)
    {
        // Same rule as AcceptJoinClub: only a popup value of 1 sends the request.
        if (value == 1)
        {
            Net_Data netData = Net_Data.GetInstance();
            netData.signUptype = 2; // 1:유저응답(수락), 2:(유저응답)거부
            netData.signUpAccountIdx = userIndex;
            Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_SIGNUPRESULT);
        }
    }
}
