/*
 * Shows the club's history in a reusable grid. Each enable clears the grid and requests the
 * history list, and initRecordData rebuilds the rows from the club manager's record list.
 */
using UnityEngine;
using System.Collections.Generic;
using NGUIUsage;
using Network_Web;
using Data_Base;
using Util;

public class ClubHouserRecord : MonoBehaviour 
{
    // Instance
    public static ClubHouserRecord pInstance = null;
    public static ClubHouserRecord GetInstance()
    {
        if (pInstance == null)
        {
            pInstance = (ClubHouserRecord)FindObjectOfType(typeof(ClubHouserRecord));
        }

        return pInstance;
    }

    public UIReuseScrollView reuseScroll;
    public UIReuseGrid reuseGrid;

    /// <summary>
    /// Runs on every show of the record page, so the list is fetched fresh each time and old rows
    /// are dropped before the reply arrives.
    /// </summary>
    void OnEnable()
    {
        this.reuseGrid.ClearItem(false);

        Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_HISTORYLIST);
    }

    public void initRecordData()
    {
        this.reuseGrid.ClearItem(false);

        List<ClubManager.CLUB_RECORD_INFO> recordList = PlayerData.GetInstance().getClubManager().getRecordList();
        for(int i = 0; i < recordList.Count; i++)
        {
            ClubRecordListData record = new ClubRecordListData();

            // Each row gets a new CLUB_RECORD_INFO filled from the listed fields only; any other
            // fields of the source entry keep their defaults in the row.
            ClubManager.CLUB_RECORD_INFO myInfo = new ClubManager.CLUB_RECORD_INFO();
            
            myInfo.recordUserIndex = recordList[i].recordUserIndex;
            myInfo.userNickName = recordList[i].userNickName;
            myInfo.picUrl = recordList[i].picUrl;
            myInfo.inClubGrade = recordList[i].inClubGrade;
            myInfo.recordType = recordList[i].recordType;
            myInfo.recordData1 = recordList[i].recordData1;
            myInfo.recordData2 = recordList[i].recordData2;
            
            record.recordInfo = myInfo;

            this.reuseGrid.AddItem(record, false);
        }

        this.reuseGrid.UpdateAllItemData();
    }
}
