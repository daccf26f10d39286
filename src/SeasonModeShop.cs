/*
 * Wraps a SeasonShop_Item so screen code can set its purchase callback, reset, save and read item
 * selections, and show per-item sprites. Start shows the VIP icon only for a VIP user with the
 * item-sale buff, fills the two labels on the lock cover and leaves the cover hidden.
 */
using Util;
using Data_Base;
using UnityEngine;

public class SeasonModeShop : MonoBehaviour
{
	/// <summary> 
	/// 아이템 스크립트.
	/// </summary>
    public SeasonShop_Item m_ShopItem;

    public GameObject m_VipIcon;

    public GameObject m_LockCover;

    void Start()
    {
        m_VipIcon.SetActive(false);
        // An nVersion of -1 skips the VIP check, which leaves the icon off.
        if (UserInfo.GetInstance().m_stUserInfo.stUseVip.nVersion != -1 && UserInfo.GetInstance().m_stUserInfo.stUseVip.bVip)
        {
            if (UserInfo.GetInstance().m_stUserInfo.stUseVip.bBuff_ItemSail)
                m_VipIcon.SetActive(true);
            else
                m_VipIcon.SetActive(false);
        }

        // The cover is switched on before its labels are set and is turned off at the end, so it
        // starts hidden either way.
        if (m_LockCover.activeSelf == false)
            m_LockCover.SetActive(true);

        Util.Utility.GetInstance().SetLabel(m_LockCover, "Label01", "realtime_text57", null);
        Util.Utility.GetInstance().SetLabel(m_LockCover, "Label02", "realtime_text58", null);

        m_LockCover.SetActive(false);
    }

    void Update()
    {

    }

	/// <summary>아이템 구매 isOn 델레게이트. </summary>
	public void SetItemBoolen_Delegate(SeasonShop_Item.SetItemBoolen _delegate)
	{
		m_ShopItem.SetItemBoolen_Delegate(_delegate);
	}

	/// <summary>아이템 재시작.</summary>
    public void Init_Reflash()
    {
        m_ShopItem.Init_Reflash();
    }

	/// <summary>이전 구매 아이템 리셋. </summary>
    public void ResetSaveAndInit()
    {
        m_ShopItem.ResetSaveAndInit();
    }

	/// <summary>현재 켜진 아이템 임시저장 </summary>
    public void ItemSave()
    {
        m_ShopItem.ItemSave();
    }

	/// <summary> 상점  활성화 </summary>
    public void SetShopItemSpite(bool[] bItems)
    {
        // Sets one sprite per entry of bItems, in index order.
        for (var i = 0; i < bItems.Length; i++)
            m_ShopItem.SetItemSprite(i, bItems[i]);
    }

	/// <summary>  현재 상점아이템 확인, </summary>
    public bool[] GetIsItemList()
    {
        return m_ShopItem.Get_UseItemCheck();
    }

	public int[] GetIsItemListInt()
	{
		return m_ShopItem.Get_UseItemCheckInt();
	}
}
