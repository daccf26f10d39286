/*
 * One club member list row: user ID and grade text, with the Index and Priority required by the
 * reuse grid.
 */
using UnityEngine;
using NGUIUsage;
using Data_Base;
using Network_Web;
using Util;

public class ClubHouseUserListData : IReuseItemData
{
    public string userID;
    public string UserGrade;

    private int m_nIndex = 0;
    private int m_nPriority = 0;

    public int Index { get { return m_nIndex; } set { m_nIndex = value; } }

    public int Priority { get { return m_nPriority; } set { m_nPriority = value; } }
}
