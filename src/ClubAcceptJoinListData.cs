/*
 * Row data for the club join-request list: applicant index, remaining seconds and display strings,
 * plus the Index and Priority that the reuse grid requires.
 */
using System;
using NGUIUsage;
using UnityEngine;

public class ClubAcceptJoinListData : IReuseItemData
{
    public int userIndex;
    public int remainTime;

    public string lbUserID;
    public string lbUserGrade;
    public string lbRemainTime;
    public string userPicURL;

    private int m_nIndex;
    public int Index { get { return m_nIndex; } set { m_nIndex = value; } }

    private int m_nPriority;
    public int Priority { get { return m_nPriority; } set { m_nPriority = value; } }
}
