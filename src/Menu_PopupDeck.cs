/*
 * Drives the set-effect deck popup. Show_PopupDeck finds its child labels once and takes every
 * active set effect from CB_DataBase. It scores each one by how many of its three cards are in
 * their lineup slot or owned, sorts them from high to low, and fills a draggable list whose items
 * are named by their index. A selection made at show time, or through Click_DeckItemName sent from
 * a list item, runs Set_ActiveDeckItem, which draws the cards, the per-card ownership and the
 * enabled state. view_seteffect, m_selectItem and m_DeckItemSelect are shared by these paths, so
 * Show_PopupDeck has to run before any selection.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Data_Base;
using Network_Web;
using Util;

public class Menu_PopupDeck : MonoBehaviour
{
	public UILabel m_deck_title;
	public UILabel m_deck_name;
	public UISprite m_enabled_sprite;
	public GameObject[] m_subtext_obj;
	public GameObject[] m_card_bg;
	public UIDraggablePanel2 m_ItemDraggablePanel2;
	public UISprite[] m_have_img;
	public UILabel[] m_have_Label;
	public UILabel m_enabled_label;
	
	private UILabel[] m_playername;		// 선수 이름 라벨
	private PlayerCard_Piece[] m_card;		// 선수 3명 카드
	private UILabel[] m_effectMultext;	// 라인업 효과 라벨
	private UILabel m_effectOnetext;		// 다른 효과 라벨
	/// <summary>
	/// Index into view_seteffect of the entry on show; the list callback reads it to decide which
	/// item gets the highlight.
	/// </summary>
	private int m_selectItem;			// 선택된 리스트 Index
	private Menu_PopupDeckItem m_DeckItem;
	/// <summary>
	/// Item that carries the highlight; Set_ActiveDeckItem clears it, and it is replaced by the
	/// clicked item or by the item the list callback draws at m_selectItem.
	/// </summary>
	private Menu_PopupDeckItem m_DeckItemSelect;
	/// <summary>
	/// Active set effects sorted by sort_point, rebuilt on each Show_PopupDeck; list indexes and
	/// item names are positions in this array.
	/// </summary>
	private ST_SETEFFECT[] view_seteffect;
	
	// Instance
	private static Menu_PopupDeck pInstance = null;
	/// <summary>
	/// Finds the scene instance on the first call and caches it; OnDestroy clears the cache so a
	/// later call searches again.
	/// </summary>
	public static Menu_PopupDeck GetInstance() {
		if(pInstance == null) {
			pInstance = (Menu_PopupDeck) FindObjectOfType(typeof (Menu_PopupDeck));
		}
	
		return pInstance;
	}
	
	void OnDestroy() {
		if(pInstance != null) {
			pInstance = null;
		}
	}
	
	/// <summary>
	/// 메뉴 덱사항을 숨김
	/// </summary>
	public void Hide_PopupDeck()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_21);
		// Refreshes the set-effect label on the battle VS panel as the popup closes.
		Menu_Battle.GetInstance().m_vs_panel.Set_SetEffectLabel();
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 덱보기 실행
	/// </summary>
	public void Show_PopupDeck()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		this.gameObject.SetActive(true);
		
		// The labels are looked up once: m_subtext_obj[0] holds the single-effect label and
		// m_subtext_obj[1] holds the three per-effect labels that Set_ActiveDeckItem fills.
		if(m_effectMultext == null)
		{
			m_effectOnetext = ObjectTools.findChild(m_subtext_obj[0].gameObject, "00_skill_sub", true).GetComponent<UILabel>();
			m_effectMultext = new UILabel[3];
			m_effectMultext[0] = ObjectTools.findChild(m_subtext_obj[1].gameObject, "00_skill_sub", true).GetComponent<UILabel>();
			m_effectMultext[1] = ObjectTools.findChild(m_subtext_obj[1].gameObject, "01_skill_sub", true).GetComponent<UILabel>();
			m_effectMultext[2] = ObjectTools.findChild(m_subtext_obj[1].gameObject, "02_skill_sub", true).GetComponent<UILabel>();
		}
		if(m_card == null)
		{
			// One card slot and one name label per card background; the cards start as null and
			// are created on the first selection.
			m_card = new PlayerCard_Piece[m_card_bg.Length];
			m_playername = new UILabel[m_card_bg.Length];
			for(int i=0 ; i<m_card_bg.Length ; i++)
			{
				m_card[i] = null;
				m_playername[i] = ObjectTools.findChild(m_card_bg[i].gameObject, "00_player_txt", true).GetComponent<UILabel>();
			}
		}
		
		// Rescored and resorted on every show, so ownership changes since the last show can change
		// the order.
		view_seteffect = Sort_HaveList();
		
		if(view_seteffect.Length > 0)
		{
			// Resets the selection to the first entry, which has the top score, and sets
			// m_selectItem before the list callback below reads it.
			Set_ActiveDeckItem(0);
		}
		
		if(m_ItemDraggablePanel2.TemplatePrefab == null)
		{
			// The item prefab is loaded from the asset bundle once and then kept on the panel.
			m_ItemDraggablePanel2.TemplatePrefab = AssetBundleManager.GetInstance().LoadAsset_GameObject("m_popup/a0_deck_item");
		}
		int cnt = view_seteffect.Length;
		if(cnt > 0)
		{
			// Runs for each item with its data index. Each item is renamed to its index, which
			// Click_DeckItemName parses back, and redrawn. Set_ItemListData clears the highlight,
			// so only the item at m_selectItem is highlighted again.
			m_ItemDraggablePanel2.Init(cnt, 
				delegate(UIListItem item, int index) {

				m_DeckItem = item.Target.GetComponent<Menu_PopupDeckItem>();
				Transform itemtransform = m_DeckItem.transform;
				itemtransform.name = index.ToString();
				itemtransform.localScale = Vector3.one;
				itemtransform.localPosition = new Vector3(0, 0, 0);
				
				m_DeckItem.Set_ItemListData(view_seteffect[index], Check_HaveCard(view_seteffect[index]));
				
				if(index == m_selectItem)
				{
					if(m_DeckItemSelect != m_DeckItem)
					{
						m_DeckItemSelect = m_DeckItem;
					}
					m_DeckItemSelect.Set_SelectBack(true);
				}
				
				}, 1f);
		}
		// Scrolls the list back to the top on each show.
		m_ItemDraggablePanel2.verticalScrollBar.value = 0;
	}
	
	/// <summary>
	/// 덱셋팅 목록
	/// </summary>
	private ST_SETEFFECT[] Sort_HaveList()
	{
		// A card in its lineup slot scores 11 and an owned card scores 10, so a set ranges from 0
		// to 33. For example, in slot, owned and missing gives 21. Only a score of 30 to 33 means
		// all three cards are at least owned.
		int length = CB_DataBase.GetInstance().array_seteffect.Length;
		List<ST_SETEFFECT> rst2 = new List<ST_SETEFFECT>();
		CARDHAVE_STATE[] rst;
		int value = 0;
		
		for(int i=0 ; i<length ; i++)
		{
			if(CB_DataBase.GetInstance().array_seteffect[i].active)
			{
				value = 0;
				rst = Check_HaveCard(CB_DataBase.GetInstance().array_seteffect[i]);
				for(int j=0 ; j<rst.Length ; j++)
				{
					if(rst[j] == CARDHAVE_STATE.USE)
					{
						value += 11;
					}
					else if(rst[j] == CARDHAVE_STATE.HAVE)
					{
						value += 10;
					}
				}
				ST_SETEFFECT data = CB_DataBase.GetInstance().array_seteffect[i];
				data.sort_point = value;
				rst2.Add(data);
			}
		}
		
		// Sorted highest score first; List.Sort is not stable, so entries with equal scores may
		// come out in any order.
		rst2.Sort(new Comparison<ST_SETEFFECT>(sortCheckPoint));
		ST_SETEFFECT[] sortedEffects = rst2.ToArray();
		ST_SETEFFECT[] copiedEffects = new ST_SETEFFECT[sortedEffects.Length];
		Array.Copy(sortedEffects, 0, copiedEffects, 0, sortedEffects.Length);
		return copiedEffects;		
	}
	
	/// <summary>
	/// Comparison for a descending sort on sort_point: it returns -1 when st1 scores higher, so st1
	/// sorts first.
	/// </summary>
	public static int sortCheckPoint(ST_SETEFFECT st1, ST_SETEFFECT st2)
    {
        if (st1.sort_point > st2.sort_point)
            return -1;
        else if (st1.sort_point < st2.sort_point)
            return 1;
        return 0;
    }
	
	/// <summary>
	/// 선택된 리스트 내용을 반영한다.
	/// </summary>
	private void Set_ActiveDeckItem(int _index)
	{
		// Removes the old highlight; each caller sets the new one afterwards.
		if(m_DeckItemSelect != null)
		{
			m_DeckItemSelect.Set_SelectBack(false);
		}
		m_selectItem = _index;
		
		ST_SETEFFECT seteffect = view_seteffect[_index];
		
		for(int i=0 ; i<m_playername.Length ; i++)
		{
			// lineup holds a 1-based batting slot for each card, and that slot is formatted into
			// the matching name label.
			m_playername[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupDeck_text0", new object[]{seteffect.lineup[i]});
		}
		
		m_deck_name.text = seteffect.name;
		
		//효과 부분 체크
		if(seteffect.effect[0] == seteffect.effect[1] &&
			seteffect.effect[0] == seteffect.effect[2])
		{
			// When all three effects are equal, one combined line is shown; otherwise each effect
			// gets its own label.
			m_subtext_obj[0].SetActive(true);
			m_subtext_obj[1].SetActive(false);
			m_effectOnetext.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupDeck_text1", new object[]{CB_Util.GetInstance().Get_ResultTextName((EnumList.AB_RESULT)seteffect.effect[0])});
		}
		else
		{
			m_subtext_obj[0].SetActive(false);
			m_subtext_obj[1].SetActive(true);
			m_effectMultext[0].text  = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupDeck_text2", new object[]{CB_Util.GetInstance().Get_ResultTextName((EnumList.AB_RESULT)seteffect.effect[0])});
			m_effectMultext[1].text  = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupDeck_text2", new object[]{CB_Util.GetInstance().Get_ResultTextName((EnumList.AB_RESULT)seteffect.effect[1])});
			m_effectMultext[2].text  = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupDeck_text2", new object[]{CB_Util.GetInstance().Get_ResultTextName((EnumList.AB_RESULT)seteffect.effect[2])});
		}
		//카드 부분 체크
		BatterInfo data;
		
		string PlayerName = string.Empty;
		int PlayCheck = 0;
		int CardCheck = 0;
		
		for(int i=0 ; i<m_card.Length ; i++)
		{
			// Each card_sidx is looked up as a batter, and the first card's player name goes into
			// the title.
			data = PlayerData.GetInstance().GetBatterByIndex(seteffect.card_sidx[i]);
			if(i == 0)
			{
				PlayerName = data.getPlayerName();
			}
			
			if(m_card[i] == null)
			{
				// The card is created under its background on first use and redrawn in place after
				// that.
				m_card[i] = DrawPlayerCard.GetInstance().DrawBatterCard(data, m_card_bg[i].transform, null, 0, true, false, -1, false, true).GetComponent<PlayerCard_Piece>();
				m_card[i].transform.localScale = Vector3.one;
				m_card[i].transform.localPosition = new Vector3(0, 1, 0);
			}
			else
			{
				DrawPlayerCard.GetInstance().DrawBatterCard(data, null, m_card[i].gameObject, 0, true, false, -1, false, true);
			}
			
            // A card counts as in use when the league team's batter at slot lineup[i] - 1 has that
            // index. In use counts toward both PlayCheck and CardCheck, while owned counts only
            // toward CardCheck.
            if (PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[seteffect.lineup[i] - 1].Index == seteffect.card_sidx[i])
            {
                m_card[i].GraySpriteVisible(false);
                CardCheck++;
                PlayCheck++;
                m_have_img[i].alpha = 1.0f;
                m_have_img[i].spriteName = "battle_room_sf_icon_have2";
                m_have_Label[i].alpha = 1.0f;
                m_have_Label[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label36", new object[0]);
            }
            else if (CB_Util.GetInstance().Check_HaveCard(seteffect.card_sidx[i]))
            {
                CardCheck++;
                m_card[i].GraySpriteVisible(false);
                m_card[i].SetEffectVisible(false);
                m_have_img[i].alpha = 1.0f;
                m_have_img[i].spriteName = "battle_room_sf_icon_have";
				m_have_Label[i].alpha = 1.0f;
				m_have_Label[i].text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label37", new object[0]);
			}
            else
            {
                m_card[i].GraySpriteVisible(false);
                m_card[i].SetEffectVisible(false);
                m_have_img[i].alpha = 0.0f;
				m_have_Label[i].alpha = 0.0f;
			}
		}
		
		
		m_deck_title.text = BpTextResourceManager.GetInstance().GetStringWithKey("Menu_PopupDeck_text3", new object[]{seteffect.lineup[0], PlayerName});
		
        // Three or more cards in use shows the in-use state. Otherwise, three or more cards at
        // least owned shows the owned state, and anything less shows the disabled state.
        if (PlayCheck >= 3)
        {
            m_enabled_sprite.spriteName = "battle_room_seteff_btn_enabled";
            m_enabled_label.color = new Color(118f / 255f, 231f / 255f, 252f / 255f);
            m_enabled_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label36", new object[0]);
        }
        else if (CardCheck >= 3)
        {
            m_enabled_sprite.spriteName = "battle_room_seteff_btn_enabled_have";
            m_enabled_label.color = new Color(118f / 255f, 231f / 255f, 252f / 255f);
            m_enabled_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label37", new object[0]);
        }
        else
		{
			m_enabled_sprite.spriteName = "battle_room_seteff_btn_disabled";
			m_enabled_label.color = new Color(225f / 255f, 225f / 255f, 225f / 255f);
			m_enabled_label.text = BpTextResourceManager.GetInstance().GetStringWithKey("BattlePage_New_label35", new object[0]);
		}
	}
	
	/// <summary>
	/// 보유카드 목록 체크
	/// </summary>
	private CARDHAVE_STATE[] Check_HaveCard(ST_SETEFFECT _seteffect)
	{
		// Returns one state per card: USE when the team's batter at slot lineup[i] - 1 has that
		// card index, otherwise HAVE or NONE from CB_Util ownership. Both the scoring in
		// Sort_HaveList and the item stars read this result.
		CARDHAVE_STATE[] result = new CARDHAVE_STATE[3];
		for(int i=0 ; i<_seteffect.card_sidx.Length ; i++)
		{
			if(PlayerData.GetInstance().GetMyLeagueTeam().m_tblBI[_seteffect.lineup[i] - 1].Index == _seteffect.card_sidx[i])
			{
				result[i] = CARDHAVE_STATE.USE;
			}
			else
			{
				result[i] = CB_Util.GetInstance().Check_HaveCard(_seteffect.card_sidx[i]) ? CARDHAVE_STATE.HAVE : CARDHAVE_STATE.NONE;
			}
		}
		return result;
	}
	
	/// <summary>
	/// 덱 리스트 클릭시(Menu_PopupDeckItem 클래스에서 보내줌]
	/// </summary>
	public void Click_DeckItemName(GameObject objname)
	{
		// The object's name is the index that the list callback in Show_PopupDeck gave it.
		Set_ActiveDeckItem(int.Parse(objname.name));
		
		m_DeckItemSelect = objname.GetComponent<Menu_PopupDeckItem>();
		m_DeckItemSelect.Set_SelectBack(true);
	}
    
    //리로드 라인업
    public void setLineUpReflash()
    {
        Data_Base.PlayerData.GetInstance().CopyBatterList();
        
		// Marks the selected entry as fully in use (33, the top score) and redraws its item.
		// Show_PopupDeck below then rescores from current data, rebuilds the list and selects the
		// first entry.
		view_seteffect[m_selectItem].sort_point = 33;
        
		m_DeckItemSelect.Set_ItemListData(view_seteffect[m_selectItem], Check_HaveCard(view_seteffect[m_selectItem]));
        
		// Relies on m_DeckItemSelect having been set by an earlier click or list draw.
		Set_ActiveDeckItem(int.Parse(m_DeckItemSelect.name));
        m_DeckItemSelect.Set_SelectBack(true);
        
		Show_PopupDeck();
    }
}
