/*
 * Builds a grid of event buff icons as children of this object. OnEnable calls InitBuffAnchor only
 * in the MAIN view, and only when a Frame_Top exists whose main type is not 21, 23 or 24.
 * InitBuffAnchor creates one icon from the same prefab for each buff and places it in the slot
 * given by the running count m_nCount through getPosition. Icons that initialise are kept in
 * m_BuffIconList. Each icon is handed this anchor, and SetLastTextBox and Timeover are its public
 * entry points. OnDisable destroys every child and resets the list and the count, so the next
 * enable starts from slot 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Data_Base;
using Network_Web;

public class BuffAnchor : MonoBehaviour
{
    //
    //? 버프 anchor 관리
    //
    // UI에서만 활성화 될 수 있음, 현재 MainMenu UI에서만 사용중

    UnityEngine.GameObject m_LastTextBox = null;
    /// <summary>
    /// Next free grid slot. It advances for each monthly icon created, but only for general buffs
    /// whose InitData returns true.
    /// </summary>
    int m_nCount = 0;
    /// <summary>
    /// Live icons in layout order. Timeover re-lays them out by their index in this list.
    /// </summary>
    List<EventBuff> m_BuffIconList = new List<EventBuff>();

    /// <summary>
    /// The &amp;&amp; chain short-circuits, so Frame_Top.GetInstance is only read after
    /// FindObjectOfType has found a Frame_Top in the scene.
    /// </summary>
    void OnEnable()
    {
        //? Frame_mainbtn 활성화 되지 않았을 경우 InitBuffAnchor 등록하지 않음
        if( ( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.MAIN ) && 
            ( FindObjectOfType<Frame_Top>() != null ) && 
            ( Frame_Top.GetInstance().m_nMainType != 23 ) && 
            ( Frame_Top.GetInstance().m_nMainType != 24 ) &&
            ( Frame_Top.GetInstance().m_nMainType != 21 ) )
        {
            InitBuffAnchor();
        }
    }

    void OnDisable()
    {
        foreach( Transform item_temp in transform )
        {
            // Destroy is deferred to the end of the frame, so removing children while enumerating
            // transform does not disturb the loop.
            Destroy( item_temp.gameObject );
        }

        // m_BuffIconList is cleared here, so it holds no destroyed icons when the anchor is
        // enabled again.
        m_BuffIconList.Clear();
        // Resetting the count puts the first icon of the next InitBuffAnchor back at slot 0.
        m_nCount = 0;
    }

    public void InitBuffAnchor( bool bGameResult = false )
    {
        // bMain is true only in the LOBBY view. Monthly icons need it, and it is passed on to
        // every general buff's InitData.
        bool bMain = ( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.LOBBY );

        // Event buff text data is filled only when the list is empty, so repeated calls don't
        // reload it.
        if( Network_Web.Net_Data.GetInstance().m_stEventBuffTextDataList.Count <= 0 )
        {
            Data_Base.PlayerData.GetInstance().SetEventBuffTextData();
        }

        #region 월간 이벤트
        //? 월간 이벤트 보유 시 버프 아이콘 생성
        if( Data_Base.UserInfo.GetInstance().IsMonthEvent() && bMain )
        {
            GameObject BuffSlot = null;
            GameObject BuffIcon = AssetBundleManager.GetInstance().LoadAsset_GameObject( "m_popup/BuffIcon" );
            BuffSlot = Instantiate( BuffIcon );
            BuffSlot.transform.parent = transform;
            // The post-increment gives this icon the current slot and moves the count on, even if
            // the prefab lacks an EventBuff.
            BuffSlot.transform.localPosition = getPosition(m_nCount++);
            BuffSlot.transform.localScale = Vector3.one;
            
            EventBuff eB = BuffSlot.GetComponent<EventBuff>();

            if ( eB != null )
            {
                eB.InitMonthly( Data_Base.UserInfo.GetInstance().GetMonthEventMaguball(), Data_Base.UserInfo.GetInstance().GetMonthEventTime(), this );
                m_BuffIconList.Add( eB );
            }
        }
        #endregion
        else if (Data_Base.UserInfo.GetInstance().IsMonthEventNotPurchased() && bMain)
        {
            GameObject BuffSlot = null;
            GameObject BuffIcon = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/BuffIcon");
            BuffSlot = Instantiate(BuffIcon);
            BuffSlot.transform.parent = transform;
            BuffSlot.transform.localPosition = getPosition(m_nCount++);
            BuffSlot.transform.localScale = Vector3.one;

            EventBuff eB = BuffSlot.GetComponent<EventBuff>();

            if (eB != null)
            {
                eB.InitMonthlyAD(this);
                m_BuffIconList.Add(eB);
            }

        }

        #region 일반 이벤트
        // One icon is attempted per entry in the general event buff list.
        for( int i = 0; i < Net_Data.GetInstance().m_stEventBuffList.Count; i++ )
        {
            GameObject BuffSlot = null;
            GameObject BuffIcon = AssetBundleManager.GetInstance().LoadAsset_GameObject( "m_popup/BuffIcon" );
            BuffSlot = Instantiate( BuffIcon );
            BuffSlot.transform.parent = transform;
            // The count is not advanced here. A slot is consumed only when InitData accepts the
            // buff, so rejected buffs leave no gap. For example, with count 1, if the first buff
            // is rejected, the next one still lands in slot 1.
            BuffSlot.transform.localPosition = getPosition(m_nCount);
            BuffSlot.transform.localScale = Vector3.one;
            
            EventBuff eB = BuffSlot.GetComponent<EventBuff>();

            if ( eB != null )
            {
                if( eB.InitData( Net_Data.GetInstance().m_stEventBuffList[i].nType, 
                                 Net_Data.GetInstance().m_stEventBuffList[i].nRemainedTime, 
                                 Net_Data.GetInstance().m_stEventBuffList[i].fTime,
                                 Net_Data.GetInstance().m_stEventBuffList[i].nValue1,
                                 Net_Data.GetInstance().m_stEventBuffList[i].nValue2,
                                 this,
                                 bMain,
                                 bGameResult ) == true )
                {
                    m_BuffIconList.Add( eB );
                    m_nCount++;
                }
                else
                {
                    // The icon is hidden first because Destroy only takes effect at the end of the
                    // frame.
                    BuffSlot.SetActive( false );
                    Destroy( BuffSlot );
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// At most one text box shown through this method stays visible: the previous one is hidden
    /// before the new one is shown. Passing the same box again leaves it visible.
    /// </summary>
    public void SetLastTextBox( GameObject text_box )
    {
        if( m_LastTextBox != null )
        {
            m_LastTextBox.SetActive( false );
        }

        Sound_Control.GetInstance().Play_MultySound( CM_SOUND.EFF23 );
        m_LastTextBox = text_box;
        m_LastTextBox.SetActive( true );
    }

    public void Timeover( EventBuff data )
    {
        // Deactivated first because Destroy is deferred until the end of the frame.
        data.gameObject.SetActive(false);
        Destroy( data.gameObject );
        // The icon is removed from the list so the re-layout below closes its gap.
        m_BuffIconList.Remove( data );

        // Repositioning happens only in the MAIN view. In any other view the remaining icons keep
        // their old slots.
        if( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.MAIN )
        {
            for( int i = 0; i < m_BuffIconList.Count; i++ )
            {
                m_BuffIconList[i].transform.localPosition = this.getPosition(i);
            }
        }
    }

    private Vector3 getPosition(int index)
    {
        // The integer division runs before the float multiply, giving columns of five going down.
        // For example, index 7 gives 7/5 = 1 and 7%5 = 2, so the position is (40, -80, 0).
        return new Vector3(index / 5* 40f, -(float)(index % 5) * 40f, 0f);
    }
}
