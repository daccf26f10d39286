/*
 * Contribution reward popup. Start clears the reuse grid and puts its scroll panel one depth above
 * this popup's panel. It then adds one ClubRewardListItemData for each entry of Database's
 * clubLevelUpData and sets the labels from the club's name, level and exp.
 */
using System.Collections.Generic;
using UnityEngine;
using NGUIUsage;
using Data_Base;

public class ClubContributeInfo : MonoBehaviour
{
    public UILabel  lb_Title;
    public UILabel lb_LvText;
    public UILabel lb_NextGrade;
    public UILabel lb_NextExpNum;
    public UILabel lb_Desc;
    public UILabel lb_BottomDesc;
    public UIReuseGrid reuseGrid;
    public UIReuseScrollView reuseScroll;

    private string[] translateText = { "공헌보상 획득",
                                    "[deff00]{0}[-]은 현재 [fff600]Lv.{1}[-]입니다.",
                                    "클럽공헌",
                                    "{0} %",
                                    "[fff600]게임하기, 실시간 대전 [-]참여 및 [fff600]클럽 기부를 [-]통해 클럽 회원은 [fff600]공헌도[-]를 획득할 수 있습니다.",
                                    "회원 등급 달성 후 [c0ff00]보상획득[-]을 하지 않고\n[fff600]게임하기, 실시간대전 [-]참여 및 [fff600]클럽 기부[-]시 [ff8400]공헌도를 획득할 수 없습니다.[-]" };


    void Start()
    {
        reuseGrid.ClearItem(false);
        int depth = GetComponent<UIPanel>().depth;
        reuseScroll.GetComponent<UIPanel>().depth = depth + 1;

        InitClubUserLevelUpData();
    }

    private void InitClubUserLevelUpData()
    {
        ClubRewardListItemData data;
        List<Database.ClubLevelUpData> listLevelUpData = Database.GetInstance().clubLevelUpData;

        for (int i = 0; i < listLevelUpData.Count; i++)
        {
            data = new ClubRewardListItemData();
            // int
            data.level = i + 2;
            // string
            data.lbTitle = listLevelUpData[i].grade + "레벨 달성 보상";
            data.lbDesc = listLevelUpData[i].desc;
            // Only the last row hides its right arrow.
            if (i == listLevelUpData.Count - 1)
                data.enableRightArrow = false;
            else
                data.enableRightArrow = true;

            reuseGrid.AddItem(data, false);
        }

        // The grid is redrawn once, after all rows have been added.
        reuseGrid.UpdateAllItemData();

        ClubInfo myClubInfo = PlayerData.GetInstance().getClubManager().getMyClub();

        lb_Title.text = translateText[0];
        lb_LvText.text = string.Format(translateText[1], myClubInfo.name, myClubInfo.ClubLevel);
        lb_NextGrade.text = translateText[2];
        lb_NextExpNum.text = string.Format(translateText[3], myClubInfo.exp, myClubInfo.exp);
        lb_Desc.text = translateText[4];
        lb_BottomDesc.text = translateText[5];
    }

    public void ClickClosePopup()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        // The popup index comes from this GameObject's name, which must parse as an integer.
        Util.PopupBox.GetInstance().DeletePopup(int.Parse(gameObject.name));
    }
}
