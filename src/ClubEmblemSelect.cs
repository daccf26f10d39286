/*
 * Runs the emblem selection window: it fills a reusable grid with one entry per database emblem,
 * keeps the chosen 1-based emblem index in selecteItem, and refreshes all cells when that changes.
 * The window type decides what OK does: CREATE hands the index to the delegate from
 * InitSetCreateDelegate and closes the window, HOUSE sends a club info change request.
 * InitSetType, and in CREATE the delegate, must be set before OK is pressed; with NON, OK does
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using NGUIUsage;
using Data_Base;

public class ClubEmblemSelect : MonoBehaviour
{
    private int selecteItem = -1;

    public UILabel[] textLabels;
    public UIReuseGrid reuseGridFree;
    
    public UIReuseScrollView scrollFree;
    
    public GameObject popup;
    public UILabel lbPopupTitle;
    public UILabel lbPopupDesc;
    public UILabel lbPopupDesc2;
    public UITexture texPopupEmblem;

    string[] translateStr = 
    { 
        "알림",
        "클럽 엠블럼을 변경하였습니다"
    };

    /// <summary>
    /// 현재 엠블럼설정창이 뜬 이유
    /// </summary>
    public enum  CLUB_TYPE
    {
        NON = -1,
        CREATE,
        HOUSE
    }

    /// <summary>
    /// 엠블럼 선택 델리게이트
    /// </summary>
    /// <param name="nIndex"></param>
    public delegate void	CreateSelect( int nIndex);

    CLUB_TYPE                 type = CLUB_TYPE.NON;
    ClubEmblemSelect.CreateSelect m_CreateSelect;

    void Start()
    {
        this.popup.SetActive(false);
        this.reuseGridFree.ClearItem(false);
        
        int depth = this.GetComponent<UIPanel>().depth;
        // Panels are stacked on this window's depth, list at +1 and confirm popup at +2, so the
        // popup draws over the list; depth 10 gives 11 and 12.
        this.scrollFree.GetComponent<UIPanel>().depth = depth + 1;
        this.popup.GetComponent<UIPanel>().depth = depth + 2;

        Network_Web.Net_Data.GetInstance().popupInstance = this.gameObject;
        
        InitEmblemData();    
    }

    void InitEmblemData()
    {
        List<Data_Base.Database.EmblemData> listEmblem = Database.GetInstance().emblemData;
        for (int i = 0; i < listEmblem.Count; i++)
        {
            ClubEmblemListData addData = new ClubEmblemListData();
            // Emblem indices are 1-based: the first database entry is emblem 1, the same scale the
            // club's emblemIndex is compared on below.
            addData.emblemindex = i + 1;
            addData.spriteName = listEmblem[i].spriteName;
            addData.isUse = listEmblem[i].isAvaible == 1 ? true : false;
            addData.price = listEmblem[i].price;
            this.reuseGridFree.AddItem(addData, false);
        }

        ClubInfo clubinfo = PlayerData.GetInstance().getClubManager().getMyClub();
		// A club without an emblem (index 0 or less) starts with emblem 1 selected; emblemIndex 4
		// preselects the fourth cell.
		if(clubinfo.emblemIndex > 0)
        {
			this.selecteItem = clubinfo.emblemIndex;
        }
        else
        {
            this.selecteItem = 1;
        }

        this.UpdateSelectItem(this.selecteItem);
    }

    public int GetSelectItemIndex()
    {
        return this.selecteItem;
    }

    public void UpdateSelectItem(int selectedIndex)
    {
        this.selecteItem = selectedIndex;

        // Cells compare their own index with GetSelectItemIndex when the grid refreshes them,
        // which is how the highlight moves to the new choice.
        this.reuseGridFree.UpdateAllItemData();
    }

    /// <summary>
    /// 리스트 선택후 OK버튼클릭시
    /// </summary>
    public void ClickSelectEmblemOK()
    {
        switch(this.type)
        {
        case CLUB_TYPE.CREATE:
            this.m_CreateSelect(this.selecteItem);
            ClickClosePopup();
            break;
        case CLUB_TYPE.HOUSE:
            Indicator.GetInstance().setMainVisible(true);
            Network_Web.Net_Data net_Data = Network_Web.Net_Data.GetInstance();
            net_Data.changeClubInfoType = 2;
            // The request reads its parameters from Net_Data, so the change type and emblem index
            // must be stored before Web_Request is called.
            net_Data.changeEmblemIndex = this.selecteItem;

            Network_Web.Net_Mgr.GetInstance().Web_Request(EnumList.eWEBCOMM.CLUB_CHANGEINFO);

            ClickCloseEmblemPopup();
            break;
        }
    }

    /// <summary>
    /// 엠블럼 변경 요청완료후 OK버튼 클릭시
    /// </summary>
    public void ClickCloseEmblemPopup()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        this.popup.SetActive(false);
    }

    public void ClickClosePopup()
    {
        Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
        // Closing needs the window's GameObject name to parse as an integer, which is passed to
        // PopupBox.DeletePopup.
        Util.PopupBox.GetInstance().DeletePopup(int.Parse(this.gameObject.name));
    }

    /// <summary>
    /// 선택후 변경버튼을 클릭한 시점
    /// </summary>
    public void ClickChangeOK()
    {
        // Shows the selected emblem in the confirm popup's texture before the popup is activated.
        Database.GetInstance().SetEmblemTexture(this.texPopupEmblem, this.selecteItem);
        this.popup.SetActive(true);
    }

    public void EndChangeEmblem()
    {
        Util.PopupBox.GetInstance().SetPopupBox_TypeA(this.translateStr[0], this.translateStr[1], "common2_ok_icon", string.Empty, DelegateEndPopup);
    }

    public void DelegateEndPopup(int value)
    {
        // Only a value of 1 from the box applies the new emblem to the club info screen and closes
        // this window; other values leave both unchanged.
        if (value == 1)
        {
            ClubHouseClubInfo.GetInstance().changeEmblem(this.selecteItem);

            ClickClosePopup();
        }
    }

    /// <summary>
    /// 엠블럼 설정창 타입 설정
    /// </summary>
    /// <param name="eType"></param>
    public void				InitSetType(CLUB_TYPE eType)
    {
        this.type = eType;
    }

    /// <summary>
    /// 클럽생성창에서 델리게이트 설정
    /// </summary>
    /// <param name="Select"></param>
    public void				InitSetCreateDelegate(ClubEmblemSelect.CreateSelect	Select)
    {
        this.m_CreateSelect = Select;
    }
}
