/*
 * Draws one emblem cell in the recycled selection grid and forwards clicks to the enclosing
 * ClubEmblemSelect. UpdateData sets the background, lock and cover from the entry's flags, loads
 * the emblem texture, and turns on the highlight when the entry's index equals the selector's
 * current choice.
 */
using UnityEngine;
using Network_Web;

public class ClubEmblemListItem : NGUIUsage.UIReuseScrollViewItem
{
    int emblemIndex = 0;

    public UISprite sprBackCover;
    public UISprite sprLock;
    public UISprite sprCover;
    public GameObject sprSelectPanel;
    public UITexture texEmblem;

    public ClubEmblemSelect pSelect;

    void OnEnable()
    {
        // Looked up on every enable rather than once, so the reference follows whichever
        // ClubEmblemSelect the cell sits under when shown.
        this.pSelect = this.transform.GetComponentInParent<ClubEmblemSelect>();
    }

    public override void UpdateData(NGUIUsage.IReuseItemData itemData)
    {
        ClubEmblemListData listData = itemData as ClubEmblemListData;

        this.emblemIndex = listData.emblemindex;

        this.sprBackCover.spriteName = listData.nonfree ? "commmon_club_E_charge_bg" : "common_club_E_free_bg";
        this.sprLock.gameObject.SetActive(listData.isHave);
        this.sprCover.gameObject.SetActive(listData.nonfree);
        
        if(this.texEmblem.mainTexture != null)
        {
            // A recycled cell may already show this emblem, so the texture is loaded from the
            // asset bundle only when its name differs from spriteName, not on every refresh.
            if(!this.texEmblem.mainTexture.name.Equals(listData.spriteName))
            {
                this.texEmblem.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/{0}", listData.spriteName));
            }
        }
        else
        {
            this.texEmblem.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_teamlogo/{0}", listData.spriteName));
        }

        if(this.pSelect != null)
        {
            if (this.pSelect.GetSelectItemIndex() == this.emblemIndex)
            {
                this.sprSelectPanel.SetActive(true);
            }
            else
            {
                this.sprSelectPanel.SetActive(false);
            }
        }
    }

    public void ClickSelectItem()
    {
        this.pSelect.UpdateSelectItem(this.emblemIndex);
    }
}
