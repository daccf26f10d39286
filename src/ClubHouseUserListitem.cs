/*
 * Row view for the club member list in a reusable scroll view, holding labels for ID, grade, last
 * connection and PvP and single grades, plus profile and attendance textures and button objects.
 */
using UnityEngine;
using NGUIUsage;
using Data_Base;
using Network_Web;
using Util;

public class ClubHouseUserListitem : UIReuseScrollViewItem
{
    public UILabel lb_UserID;
    public UILabel lb_UserGrade;
    public UILabel lb_LastConnectTime;
    public UILabel lb_PVPGrade;
    public UILabel lb_SingleGrade;
    public GameObject[] btnTypes;
    public GameObject gradeTapes;

    public GameObject myTeam;

    public UITexture kakaoImage;
    public UITexture attendanceIcon;

    private int userGrade;
    private int attendance;

    /// <summary>
    /// 리스트 업데이트
    /// </summary>
    /// <param name="itemData"></param>
    public override void UpdateData(NGUIUsage.IReuseItemData itemData)
    {

    }
}
