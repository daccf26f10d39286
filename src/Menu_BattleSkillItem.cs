/*
 * One skill slot in a battle skill list. Set_ItemListData stores the skill record and picks a use
 * state from its bought and in-use flags. Set_UseState then restyles the slot's box sprite, price,
 * currency icon, lock and check mark for that state. The getters return the stored record, type
 * and state, plus the price text and icon that Set_UseState last wrote. m_skillbox_btn is only
 * looked up inside Set_ItemListData, so Set_ItemListData must run before any direct Set_UseState
 * call. A click sends this slot to the "battle_vsitem" object.
 */
using UnityEngine;
using Data_Base;

public class Menu_BattleSkillItem : MonoBehaviour 
{
	public UISprite							m_slect_check;					//선택여부
	public UISprite							m_skill_icon;					//아이콘
	public UISprite							m_skill_lock;					//레벨락
	public UILabel							m_skill_name;					//스킬명
	public UILabel							m_skill_level;					//스킬 레벨
	public UILabel							m_skillprice_label;				//가격
	
	/// <summary>
	/// Private and not set in the inspector; Set_UseState looks it up once as the "00_price_guny"
	/// child of the price label.
	/// </summary>
	private UISprite						m_skill_buyunit;				//가격 아이콘
	/// <summary>
	/// Looked up in Set_ItemListData as the "04_item_box" child; Set_UseState dereferences it
	/// without a null check.
	/// </summary>
	private UIButton						m_skillbox_btn;					//배경버튼
	
	private int								m_skilltype;					//타입
	private SKILLUSE_STATE					m_skilluseState;				//사용상태
	private ST_SKILLEFFECT					m_skilleffect;					//스킬데이터
	
#region Data Getter
	/// <summary>
	/// Shows or hides the whole slot object.
	/// </summary>
	public void Set_SkillEffectActive( bool _isActive )
	{
		this.gameObject.SetActive( _isActive );
	}
	
	public SKILLUSE_STATE Get_SkillState()
	{
		return m_skilluseState;
	}
	
	public ST_SKILLEFFECT Get_SkillEffect()
	{
		return m_skilleffect;
	}
	
	public int Get_SkillType()
	{
		return m_skilltype;
	}
	
	/// <summary>
	/// Returns the text Set_UseState last wrote. In BUY, LEVELUP and USE this is the level-up
	/// price, even though the label is hidden at alpha 0.
	/// </summary>
	public string Get_BuyPrice()
	{
		return m_skillprice_label.text;
	}
	
	public string Get_BuyUnit()
	{
		return m_skill_buyunit.spriteName;
	}
#endregion
	
#region Data Setter
	public void Set_UseState( SKILLUSE_STATE _state )
	{
		m_skilluseState = _state;
		if( m_skill_buyunit == null )
			m_skill_buyunit = ObjectTools.findChild<UISprite>( m_skillprice_label.gameObject, "00_price_guny" );
		
		switch( _state )
		{
		case SKILLUSE_STATE.PRICE:
			m_skillprice_label.alpha = 1.0f;
			m_skillbox_btn.normalSprite = "common2_item_box";
			m_skillbox_btn.hoverSprite  = "common2_item_box";
			
			// A positive buy_magu wins. For example, buy_magu 30 shows "30" with common_gold_3
			// whatever buy_gold is, while buy_magu 0 and buy_gold 500 shows "500" with
			// common_gold_2.
			if( m_skilleffect.buy_magu > 0 )
			{
				m_skillprice_label.text = string.Format("{0}", m_skilleffect.buy_magu);
				m_skill_buyunit.spriteName = "common_gold_3";
			}
			else
			{
				m_skillprice_label.text = string.Format("{0}", m_skilleffect.buy_gold);
				m_skill_buyunit.spriteName = "common_gold_2";
			}
			
			// The lock shows only while the user's level is below buy_level; an equal level
			// unlocks it.
			if( UserInfo.GetInstance().m_stUserInfo.nLevel < m_skilleffect.buy_level )
				m_skill_lock.alpha = 1.0f;
			else
				m_skill_lock.alpha = 0.0f;
			
			m_slect_check.alpha = 0.0f; 
			break;
		
		// Owned skills hide price and lock. The box is highlighted and checked only if the skill
		// is in use, and the hidden label still receives the level-up price for Get_BuyPrice.
		case SKILLUSE_STATE.BUY:
		case SKILLUSE_STATE.LEVELUP:
			m_skillprice_label.alpha = 0.0f;
			m_skill_lock.alpha = 0.0f;
			
			if( m_skilleffect.isSkilluse == true )
			{
				m_skillbox_btn.normalSprite = "common2_item_box_active";
				m_skillbox_btn.hoverSprite  = "common2_item_box_active";
				m_slect_check.alpha = 1.0f;
			}
			else
			{
				m_skillbox_btn.normalSprite = "common2_item_box";
				m_skillbox_btn.hoverSprite  = "common2_item_box";
				m_slect_check.alpha = 0.0f;
			}
			
			m_skill_buyunit.spriteName = "common_gold_2";
			m_skillprice_label.text = string.Format("{0}", m_skilleffect.levelup_price);
			break;
		
		// USE always highlights and checks the slot, without consulting isSkilluse.
		case SKILLUSE_STATE.USE:
			m_skillprice_label.alpha = 0.0f;
			m_skillbox_btn.normalSprite = "common2_item_box_active";
			m_skillbox_btn.hoverSprite  = "common2_item_box_active";
			m_skill_lock.alpha = 0.0f;

			m_slect_check.alpha = 1.0f;
			m_skill_buyunit.spriteName = "common_gold_2";
			m_skillprice_label.text = string.Format("{0}", m_skilleffect.levelup_price);
			break;
		}
	}
	
	//아이템 데이터 셋팅
	public void Set_ItemListData( ST_SKILLEFFECT _setskill )
	{
		// Set_ItemListData never picks LEVELUP; that state only arrives through a direct
		// Set_UseState call.
		SKILLUSE_STATE lastState = SKILLUSE_STATE.PRICE;
		
		// Must be stored before Set_UseState runs below, because that method reads m_skilleffect
		// for prices and levels.
		m_skilleffect = _setskill;
		m_skilltype	  = _setskill.skilltype;
		
		if( m_skillbox_btn == null )
			m_skillbox_btn = ObjectTools.findChild<UIButton>( gameObject, "04_item_box" );
		
		if( _setskill.isSkillbuy == true )
		{
			if( _setskill.isSkilluse == true ){ 	lastState = SKILLUSE_STATE.USE; }
			else{ 									lastState = SKILLUSE_STATE.BUY; }
			
			// A levelup value of 0 shows "Lv.Max" instead of the level number.
			if( _setskill.levelup == 0 )
				m_skill_level.text = string.Format("Lv.Max");
			else
				m_skill_level.text = string.Format("Lv.{0}", _setskill.level);
			
			m_skill_name.color = Color.yellow;
		}
		else
		{
			lastState = SKILLUSE_STATE.PRICE;
			// A single space blanks the level text for unbought skills.
			m_skill_level.text = string.Format(" ");
			m_skill_name.color = Color.white;
		}
		
		Set_UseState( lastState );
		
		m_skill_name.text = _setskill.name;
		// The icon number is padded to two digits: icon 7 gives "battle_skill_icon_07" and icon
		// 123 gives "battle_skill_icon_123".
		m_skill_icon.spriteName = string.Format("battle_skill_icon_{0:00}", _setskill.icon );
	}
#endregion

	public void Click_SkillSelect_Btn()
	{
		// Looks the receiver up by name on each click and calls its Click_SelectSkillItem with
		// this slot as argument.
		GameObject.Find ( "battle_vsitem" ).SendMessage( "Click_SelectSkillItem", this );
	}
}
