/*
 * Fills a bonus-info panel for the given game mode. Each mode picks a goal mode name and a current
 * mode name from the text table, formats them into the terms and popup text, and chooses which of
 * two sprites is visible. The title and reward lines are formatted with the goal name after the
 * switch.
 */
using UnityEngine;
using Data_Base;
using Util;

public class Menu_Loading_Bonus : MonoBehaviour
{
	
	public UILabel m_title_label;
	public UILabel m_reward_sub;
	public UISprite m_terms_sprite1;
	public UISprite m_terms_sprite2;
	public UILabel m_terms_sub;
	
	public UILabel m_PopupDesc;	
	
	
	public void Init_Loading(EnumList.GAMEMODE_TYPE _index)
	{
		gameObject.SetActive(true);
		
		string goalname = string.Empty;
		string modename = string.Empty;
		// The names pair up in a cycle: single mode uses mode 1 with goal 0, battle mode uses mode
		// 3 with goal 1, and both home-run modes use mode 0 with goal 3 under different text keys.
		switch(_index)
		{
			case EnumList.GAMEMODE_TYPE.SINGLE_MODE :
				goalname = BpTextResourceManager.GetInstance().GetStringWithKey("Common_GameMode0", new object[0]);
				modename = BpTextResourceManager.GetInstance().GetStringWithKey("Common_GameMode1", new object[0]);
				
				m_terms_sub.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Bonus_text2", new object[0]), modename);
				m_PopupDesc.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Bonus_text4", new object[0]), modename, goalname);
				m_terms_sprite1.alpha = 1f;
				m_terms_sprite1.spriteName =  "Battle_4";
				// MakePixelPerfect resizes the sprite to its source size, so the half scale
				// applied next halves that size.
				m_terms_sprite1.MakePixelPerfect();
				
				m_terms_sprite1.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
				m_terms_sprite2.alpha = 0f;
				break;
			
			case EnumList.GAMEMODE_TYPE.BATTLE_MODE :
				goalname = BpTextResourceManager.GetInstance().GetStringWithKey("Common_GameMode1", new object[0]);
				modename = BpTextResourceManager.GetInstance().GetStringWithKey("Common_GameMode3", new object[0]);
				
				m_terms_sub.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Bonus_text2", new object[0]), modename);
				m_PopupDesc.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Bonus_text4", new object[0]), modename, goalname);
				m_terms_sprite1.alpha = 1f;
				m_terms_sprite1.spriteName = "HomerunB_4";
				m_terms_sprite1.MakePixelPerfect();
				
				m_terms_sprite1.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
				m_terms_sprite2.alpha = 0f;
				break;
			
			case EnumList.GAMEMODE_TYPE.HR_SINGLE_MODE :
			case EnumList.GAMEMODE_TYPE.HR_ONLINE_MODE :
				goalname = BpTextResourceManager.GetInstance().GetStringWithKey("Common_GameMode3", new object[0]);
				modename = BpTextResourceManager.GetInstance().GetStringWithKey("Common_GameMode0", new object[0]);
				
				m_terms_sub.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Bonus_text3", new object[0]), modename);
				m_PopupDesc.text = string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Bonus_text5", new object[0]), modename, goalname);
				// Home-run modes show the second sprite and hide the first; the other modes do the
				// reverse.
				m_terms_sprite1.alpha = 0f;
				m_terms_sprite2.alpha = 1f;
				break;
		}
		
		m_title_label.text 	= string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Bonus_text0", new object[0]), goalname);
		m_reward_sub.text 	= string.Format(BpTextResourceManager.GetInstance().GetStringWithKey("Menu_Loading_Bonus_text1", new object[0]), goalname);
	}
	
}
