/*
 * Shows a random player card on the loading screen. It loads the loading-card list, picks an
 * entry, looks the player up as a batter or pitcher, and draws the card with name, position, hand,
 * stats, weather and grade. The list is cleared at the end, so each call reloads it from the
 * database.
 */
using UnityEngine;
using Data_Base;
using Util;
using Director;
public class Menu_Loading_Card : MonoBehaviour {
	
	public GameObject m_Card_BG;
	
	public UISprite m_Card_Wear;
	public UISprite m_Card_Inbox;
	
	public UILabel[] m_Card_Info;
	public UILabel[] m_Card_StateName;
	public UILabel[] m_Card_State;
	
	public UILabel m_Card_Desc;
	
	
	public UILabel m_PopupDesc;	
	
	public void Init_Loading(){
		
		
		gameObject.SetActive(true);
		
		
		Database.GetInstance().DB_Load_LoadingCard();
		// Needs at least one row; with an empty list Random.Range(0,0) returns 0 and the index
		// lookup throws.
		int _cardIndex = Random.Range(0,Database.GetInstance().m_listlodingcard.Count);
		int _index = Database.GetInstance().m_listlodingcard[_cardIndex].index;
		int _type = Util.Utility.GetInstance().Get_PlayerType(_index);
		
		Network_Web.Net_Data.GetInstance().bNetCheck=false;
		
			if(_type == 0)
			{
				BatterInfo _bp = PlayerData.GetInstance().GetBatterByIndex(_index);
				
				
				DrawPlayerCard.GetInstance().DrawBatterCard(_bp, m_Card_BG.transform, null, 0, true, false, -1, false, true);
				// The year is shown as two digits, so 2009 becomes "09".
				m_Card_Info[0].text = string.Format("{0:D2} {1}", _bp.year % 100, _bp.player.name);
				// Position and hand are stored counting from 1, while the text arrays index from
				// 0, hence the minus one.
				m_Card_Info[1].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("PLAYER_POSITION_0", _bp.position1-1 );
				m_Card_Info[2].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", _bp.hand1-1);
				Card_Utill.GetInstance().Get_Stete_Color(m_Card_State,m_Card_StateName,_bp,null,false,"");
	
				m_Card_Wear.spriteName = string.Format("card_weather_{0}",_bp.weather);
					
				m_Card_Inbox.spriteName = string.Format("team_create_player_info_{0}",_bp.grade);
			}
			else if(_type == 1)
			{
				PitcherInfo _pitcherInfo = PlayerData.GetInstance().GetPitcherByIndex(_index);
				DrawPlayerCard.GetInstance().DrawPitcherCard(_pitcherInfo, m_Card_BG.transform, null, 0, true, false, -1, false, true);
				m_Card_Info[0].text = string.Format("{0:D2} {1}", _pitcherInfo.year % 100, _pitcherInfo.player.name);
				m_Card_Info[1].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("PLAYER_POSITION_0", _pitcherInfo.position1-1 );
				m_Card_Info[2].text = BpTextResourceManager.GetInstance().GetStringIndexWithKey("POSITION_RIGHT_BATTER", _pitcherInfo.hand1-1);
				m_Card_Wear.spriteName = string.Format("card_weather_{0}",_pitcherInfo.weather);
				Card_Utill.GetInstance().Get_Stete_Color(m_Card_State,m_Card_StateName,null,_pitcherInfo,false,"");
				m_Card_Inbox.spriteName = string.Format("team_create_player_info_{0}",_pitcherInfo.grade);
			}
	
			// Set for every type; a type other than 0 or 1 leaves the card area unchanged.
			m_Card_Desc.text = Database.GetInstance().m_listlodingcard[_cardIndex].subtext;
			
			m_PopupDesc.text = 	BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Card_text0", new object[0]);
		
			Database.GetInstance().m_listlodingcard.Clear();
	}
	
	
}
