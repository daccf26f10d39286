/*
 * Shows pending join requests for the club: Start clears the grid and requests the sign-up list
 * for the player's club, and InitList rebuilds the grid from the club manager once that data is
 * available. It also mirrors and toggles the club's auto-join setting.
 */
using System.Collections.Generic;
using UnityEngine;
using NGUIUsage;
using Network_Web;
using Data_Base;

public class ClubHouseAcceptJoin : MonoBehaviour
{
    public UIReuseGrid reuseGrid;
    public UIReuseScrollView reuseScroll;

    public UISprite sprCheck;

    public UILabel[] translateLabels;
    public UILabel lbAcceptList;
    public UILabel lbNoList;
    
    string[] translateText = 
    { 
        "가입 승인은 [fff600]7일[-]안에 완료해야 합니다.", //0
		"가입요청", //1
        "클럽자동가입", //2
        "{0} / {1} 명" //3
    };

    // Instance
    public static ClubHouseAcceptJoin pInstance = null;
    public static ClubHouseAcceptJoin GetInstance()
    {
        if(pInstance == null)
        {
            pInstance = (ClubHouseAcceptJoin)FindObjectOfType(typeof(ClubHouseAcceptJoin));
        }

        return pInstance;
    }

    void Start()
    {
        this.reuseGrid.ClearItem(true);

        // 리스트 서버에서 받아온 후 초기화 함수 실행시킴
        Indicator.GetInstance().setMainVisible(true);

        // These Net_Data fields are the parameters of the sign-up list request, so they must be
        // set before Web_Request.
        Network_Web.Net_Data.GetInstance().nReqClubIndex = Data_Base.PlayerData.GetInstance().getClubManager().getMyClub().index;
        Network_Web.Net_Data.GetInstance().afterListShowpopup = 0;
		Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_MASTERSIGNUPLIST);
    }

    public void InitList()
    {
        this.reuseGrid.ClearItem(true);

        ClubManager pClubManager = Data_Base.PlayerData.GetInstance().getClubManager();
        List<ClubManager.SIGNUP_INFO> signUpList = pClubManager.getSignUpList();
        int signUpCount = signUpList.Count;

        // With no requests the empty-list label shows instead of rows; otherwise it is hidden and
        // one row is added per request.
        if (signUpCount > 0)
        {
            this.lbNoList.gameObject.SetActive(false);

            for (int i = 0; i < signUpList.Count; i++)
            {
                ClubAcceptJoinListData data = new ClubAcceptJoinListData();

                data.lbUserID = signUpList[i].nickName;
                data.userPicURL = signUpList[i].picUrl;
                data.lbUserGrade = string.Empty;
                data.userIndex = signUpList[i].userIndex;
                data.remainTime = signUpList[i].remainTime;

                this.reuseGrid.AddItem(data, false);
            }
        }
        else
        {
            this.lbNoList.gameObject.SetActive(true);
        }

        // The capacity is fixed at 30 here, so five requests display as "5 / 30" with the unit
        // suffix.
        this.lbAcceptList.text = string.Format(this.translateText[3], signUpCount, "30");

        this.setAutoJoinCheck();

        this.reuseGrid.UpdateAllItemData();
    }

    /// <summary>
    /// 자동가입버튼 체크
    /// </summary>
    public void setAutoJoinCheck()
    {
        ClubManager pClubManager = Data_Base.PlayerData.GetInstance().getClubManager();
        // The check mark is hidden through alpha 0 rather than by deactivating its object.
        this.sprCheck.alpha = pClubManager.getMyClub().bAutoJoin ? 1 : 0;
    }

    public void ClickClubAutoJoin()
    {
        Net_Data net_Data = Net_Data.GetInstance();
        // Only the change type is stored before the request; bAutoJoin is not changed here, so the
        // check mark keeps its state until setAutoJoinCheck runs again.
        net_Data.changeClubInfoType = 4;

        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_CHANGEINFO);
    }
}
