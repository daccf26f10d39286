/*
 * Shows the player's club summary: InitClubInfo reads the club and the player's grade and exp from
 * the club manager, fills lb_TeamInfo by position, and sets the emblem and both exp bars from the
 * database. The change methods update the cached club data and one label in place, and the click
 * handlers only open PopupBox windows, the emblem one in HOUSE mode.
 */
using UnityEngine;
using Data_Base;
using Util;

public class ClubHouseClubInfo : MonoBehaviour 
{
    public UILabel[] translateLabelsClubInfo;

    public UILabel[] lb_TeamInfo;

    public UIScrollBar clubLevelExpBar;

    public UIScrollBar clubUserLevelExpBar;

    public UITexture tex_ClubEmblem;

    /// <summary>
    /// Each value is a position in lb_TeamInfo, so the order of that array must follow this enum.
    /// </summary>
    private enum LB_CLUBINFO
    {
        LB_CLUB_NAME,
        LB_CLUB_MASTER_NAME,
        LB_CLUB_MONEY,
        LB_CLUB_CLUBEXP,
        LB_CLUB_CONTRIBUTE_EXP,
        LB_CLUB_MEMBERS,
        LB_CLUB_NOTICE,
        LB_CLUB_CONTRIBUTE_POINT,
        LB_CLUB_USER_GRADE,
        LB_CLUB_LEVEL
    }

    string[] tranlateClubInfo = 
    {
        "변경",     //0
        "변경",     //1
        "레벨업",   //2
        "편집",     //3
		"클럽활동", //4
        "내역보기", //5
        "보상목록",
        "보상획득",
        "클럽기부",
        "출석체크"
    };

    string[] setTextClubInfo =
    {
        string.Empty,               //0
		"클럽포인트 : {0}",         //1
        "클럽통산전적 : {0}승 {1}패", //2
        "클럽랭킹 : {0}위",         //3
        "클럽회원 : {0} / {1} 명",  //4
        "클럽회원 ({0} / {1})",     //5
        string.Empty,               //6
        "내 클럽공헌 : {0} / {1}"     //7
    };

    /// <summary>
    /// Grades 1 to 6 map onto these letters through MyGrade - 1, so grade 1 is "E" and grade 6 is
    /// "S".
    /// </summary>
    readonly string[] userGradeText = { "E", "D", "C", "B", "A", "S" };

    // Instance
    public static ClubHouseClubInfo pInstance = null;
    public static ClubHouseClubInfo GetInstance()
    {
        if (pInstance == null)
        {
            pInstance = (ClubHouseClubInfo)FindObjectOfType(typeof(ClubHouseClubInfo));
        }

        return pInstance;
    }

    void Start() 
    {
        this.InitClubInfo();
    }

    void Update() { }

    public void InitClubInfo()
	{
		ClubManager pClubManager = PlayerData.GetInstance().getClubManager();
        ClubInfo myClub = pClubManager.getMyClub();

        Database clubDB = Database.GetInstance();        

        // Localized format strings; the two facility keys are filled below with the grade letter
        // and with the exp pair.
        string boss = BpTextResourceManager.GetInstance().GetStringWithKey("club_text23");
        string clubFacilityInfo1 = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text14");
        string clubFacilityInfo2 = BpTextResourceManager.GetInstance().GetStringWithKey("ClubFacility_text15");

        this.lb_TeamInfo[(int)LB_CLUBINFO.LB_CLUB_NAME].text = myClub.name;
        this.lb_TeamInfo[(int)LB_CLUBINFO.LB_CLUB_MASTER_NAME].text = string.Format("{0} : {1}", boss, myClub.bossName);
        this.lb_TeamInfo[(int)LB_CLUBINFO.LB_CLUB_MONEY].text = string.Format(this.setTextClubInfo[1], myClub.money);
        this.lb_TeamInfo[(int)LB_CLUBINFO.LB_CLUB_MEMBERS].text = string.Format(this.setTextClubInfo[4], myClub.joinCount, myClub.maxJoinCount);
        this.lb_TeamInfo[(int)LB_CLUBINFO.LB_CLUB_NOTICE].text= myClub.notice;
        this.lb_TeamInfo[(int)LB_CLUBINFO.LB_CLUB_USER_GRADE].text = string.Format(clubFacilityInfo1, this.userGradeText[pClubManager.MyGrade - 1]);
        this.lb_TeamInfo[(int)LB_CLUBINFO.LB_CLUB_LEVEL].text = "Level." + myClub.ClubLevel;
        // The contribution line pairs the player's exp with the accumulateExp of the final row of
        // clubUserLevelUpTable.
        this.lb_TeamInfo[(int)LB_CLUBINFO.LB_CLUB_CONTRIBUTE_POINT].text = string.Format(clubFacilityInfo2, pClubManager.MyExp, clubDB.clubUserLevelUpTable[clubDB.clubUserLevelUpTable.Count - 1].accumulateExp);

        clubDB.SetEmblemTexture(this.tex_ClubEmblem, myClub.emblemIndex);

        // Each Set...Text call writes its label and returns the value used as the bar size, so
        // label and bar come from one computation.
        this.clubLevelExpBar.barSize = clubDB.SetClubLevelText(this.lb_TeamInfo[(int)LB_CLUBINFO.LB_CLUB_CLUBEXP], myClub.ClubLevel, myClub.exp);
        this.clubUserLevelExpBar.barSize = clubDB.SetClubUserLevelText(this.lb_TeamInfo[(int)LB_CLUBINFO.LB_CLUB_CONTRIBUTE_EXP], "{0} / {1}", pClubManager.MyGrade, pClubManager.MyExp);
	}

    public void changeEmblem(int index)
    {
        // Only the displayed texture changes; the club's stored emblemIndex is left as is.
        Database.GetInstance().SetEmblemTexture(this.tex_ClubEmblem, index);
    }

    public void changeNotice(string notice)
    {
        // The cached club notice is updated along with its label, so later readers such as
        // clickChangeClubNotice see the new text; no request is sent here.
        PlayerData.GetInstance().getClubManager().getMyClub().notice= notice;

        this.lb_TeamInfo[(int)LB_CLUBINFO.LB_CLUB_NOTICE].text= notice;
    }
    
    public void changeClubName(string name)
    {
		// Same pattern for the name: cached club data first, then the label.
		PlayerData.GetInstance().getClubManager().getMyClub().name = name;

        this.lb_TeamInfo[(int)LB_CLUBINFO.LB_CLUB_NAME].text = name;
    }

    public void clickChangeEmblem()
    {
        // In HOUSE mode the selector sends the change request itself, so no creation delegate is
        // passed.
        PopupBox.GetInstance().SetClubSelectEmblemPopup(ClubEmblemSelect.CLUB_TYPE.HOUSE, null);
    }

    public void clickChangeClubName()
    {
        PopupBox.GetInstance().OpenEditClubName(0, 10000);      
    }


    public void clickChangeClubNotice()
    {
        ClubManager pClubManager = PlayerData.GetInstance().getClubManager();

        PopupBox.GetInstance().OpenEditClubNotice(pClubManager.getMyClub().notice);
    }

	/// <summary>
	/// 클럽 출석 체크  
	/// </summary>
	public void clickAttendanceBtn()
	{
        PopupBox.GetInstance().SetClubAttendancePopup();
	}

	public void clickEditNoticeBtn()
	{
		PopupBox.GetInstance().SetClubEditNoticeWindow();
	}


    public void clickShowClubLevelUpBtn()
    {
        PopupBox.GetInstance().OpenClubLevelUpInfo(1);
    }

    public void clickShowClubContributeInfo()
    {
        PopupBox.GetInstance().OpenClubContributeInfo();
    }

    public void clickShowDonationStatusInfo()
    {
        PopupBox.GetInstance().OpenDonationInfoWindow();
    }

    /// <summary>
    /// 클럽 기부 버튼 콜백
    /// </summary>
    public void CallBack_ClubDonatePopup()
    {
        PopupBox.GetInstance().SetPopupClubDonate();
    }
}
