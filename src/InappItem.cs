/*
 * Fills one discounted item tile from a bargain entry and handles clicks on it. SetItemInfo loads
 * the background and icon textures, sets which decorations and quantity show, and covers the tile
 * when the entry is disabled. A click parses the tile's object name as its index. It then moves
 * the single highlight to this tile, on the shop page or the price popup depending on the current
 * view.
 */
using UnityEngine;

public class InappItem : MonoBehaviour 
{
	public UITexture	m_ItemBG;
	public UILabel		m_ItemLabel;
	public UITexture	m_ItemIcon;
	public GameObject	m_SelectLight;
	
	public GameObject	m_Deco_L_Obj;
	public GameObject	m_Deco_R_Obj;
	public UILabel		m_Deco_L_Label;
	public UILabel		m_Deco_R_Label;
	public UITexture	m_Deco_R_50percent;
	
	public UILabel		m_Quantity;
	
	public GameObject	m_ClosedObj;
	
	public void SetItemInfo( Data_Base.ST_BARGAIN_INAPP info )
	{
		// Indices are zero-based and asset paths are one-based with two digits, so nIconBG 0 loads
		// "c_cardpack/T_maguballBG01".
		m_ItemBG.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format( "c_cardpack/T_maguballBG{0:00}", info.nIconBG + 1 ) );
		m_ItemBG.MakePixelPerfect();
		
		m_ItemIcon.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture( string.Format( "c_cardpack/T_maguball{0:00}", info.nIcon + 1)  );
		m_ItemIcon.MakePixelPerfect();
		
		m_ItemLabel.text = info.strGoodsName_Short;
		
		m_SelectLight.SetActive( false );
		
		m_Deco_L_Label.text = info.strGoodsDeco1;
		m_Deco_R_Label.text = info.strGoodsDeco2;
		
		if( info.strGoodsDeco1 == "0" )
			m_Deco_L_Obj.gameObject.SetActive( false );
		else 
			m_Deco_L_Obj.gameObject.SetActive( true );
		
		// For the right decoration, "0" hides both objects, "1" shows only the 50 percent texture
		// instead of the label, and any other text shows the label.
		if( info.strGoodsDeco2 == "0" )
		{
			m_Deco_R_Obj.gameObject.SetActive( false );
			m_Deco_R_50percent.gameObject.SetActive( false );
		}
		else if( info.strGoodsDeco2 == "1" )
		{
			m_Deco_R_Obj.gameObject.SetActive( false );
			m_Deco_R_50percent.gameObject.SetActive( true );
		}
		else 
		{
			m_Deco_R_Obj.gameObject.SetActive( true );
			m_Deco_R_50percent.gameObject.SetActive( false );
		}
		
		SetQuantity( info.nQuantity );
		// Cleared first, so only a disabled entry ends up covered.
		m_ClosedObj.SetActive( false );
		
		if( !info.bEnable )
		{
			CloseItem();
		}
	}
	
	public GameObject GetSelectLight()
	{
		return m_SelectLight;
	}
	
	public void OnClickInAppItem()
	{
		int nSelectIndex = int.Parse( gameObject .name );
		if( UIManager.ViewManager.GetInstance().m_eViewMode == UIManager.eMANU.SHOP )
		{
			// The previous highlight is switched off before this tile's light becomes the shared
			// highlight. The selection info is refreshed even when the same tile is clicked again.
			if( nSelectIndex != NewShopPage.GetInstance().m_nDiscountItem_Select )
			{
				if( MaguballShop.GetInstance().m_nDiscountItem_HighlightObj != null ) 
					MaguballShop.GetInstance().m_nDiscountItem_HighlightObj.SetActive( false );
				
				MaguballShop.GetInstance().m_nDiscountItem_HighlightObj = m_SelectLight;
				MaguballShop.GetInstance().m_nDiscountItem_HighlightObj.SetActive( true );
			}
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);	
			MaguballShop.GetInstance().SetDiscountItemSlotInfo( nSelectIndex );
		}
		else 
		{
			if( nSelectIndex != PriceBuyPopup.GetInstance().m_nSpecialSelect )
			{
				if( PriceBuyPopup.GetInstance().m_nDiscountItem_HighlightObj != null ) 
					PriceBuyPopup.GetInstance().m_nDiscountItem_HighlightObj.SetActive( false );
				
				PriceBuyPopup.GetInstance().m_nDiscountItem_HighlightObj = m_SelectLight;
				PriceBuyPopup.GetInstance().m_nDiscountItem_HighlightObj.SetActive( true );
			}
			Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_23);	
			PriceBuyPopup.GetInstance().SpecialInfo( nSelectIndex );
		}
	}

	public void SetQuantity( int number )
	{
		// 10000 이상 수량이 연결되있으면 숨긴다.
		if( number > 0 && number < 10000 )
		{
			m_Quantity.text = string.Format( "{0}", number );
			m_Quantity.gameObject.SetActive( true );
		}
		else 
		{
			m_Quantity.gameObject.SetActive( false );
		}
	}
	
	public void CloseItem()
	{
		// Decorations are hidden so only the closed label shows, overriding the visibility choices
		// made in SetItemInfo.
		m_Deco_L_Obj.SetActive( false );
		m_Deco_R_Obj.SetActive( false );
		m_Deco_R_50percent.gameObject.SetActive( false );

		m_ClosedObj.SetActive( true );
		ObjectTools.findChild<UILabel>( m_ClosedObj, "Label", true ).text = BpTextResourceManager.GetInstance().GetStringWithKey( "special_maguball_text2" );
	}
}
