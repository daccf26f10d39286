/*
 * Keeps two short queues of timed buffs, one for the player and one for the opponent, and shows
 * them as sprites. ActiveBuff places buff code 11 or 12 in the first free slot with a timestamp.
 * Update removes at most one buff per side per frame once m_BuffTime seconds have passed.
 * DefenceOtherAttack and DefenceMyAttack use up a buff when an attack item is checked against it.
 * DeleteBuff shifts slot 1 into slot 0, so each side needs at least two slots.
 */
using UnityEngine;
using Network;

public class HRItemBuff : MonoBehaviour
{
	public UISprite[]	m_Buffs;
	public UISprite[]	m_OtherBuffs;
	/// <summary>
	/// Length of each array that Awake creates; DeleteBuff reads slots 0 and 1, so it must be at
	/// least two.
	/// </summary>
	public byte			m_BuffCount;
	
	/// <summary>
	/// Buff code per slot: 11 shows the battle_11 sprite and blocks, 12 shows the battle_12 sprite
	/// and calls ReturnAttack. A value of -1 or less marks a free slot.
	/// </summary>
	private short[]		m_BuffIndexes;
	private short[]		m_OtherBuffIndexes;
	private float[]		m_BuffTimes;
	/// <summary>
	/// Activation times (Time.time) of the opponent's buffs, parallel to m_OtherBuffIndexes.
	/// </summary>
	private float[]		m_OtherBuffItems;
	
	/// <summary>
	/// Buff lifetime in whole seconds, compared in Update against time elapsed since activation.
	/// </summary>
	public byte			m_BuffTime;
	
	/// <summary>
	/// Hides every sprite and allocates the four parallel arrays from m_BuffCount; the new arrays
	/// hold zeros.
	/// </summary>
	void Awake()
	{
		for(byte i=0; i<m_Buffs.Length; ++i)
		{
			m_Buffs[i].alpha = 0;
		}
		
		for(byte i=0; i<m_OtherBuffs.Length; ++i)
		{
			m_OtherBuffs[i].alpha = 0;
		}
		
		m_BuffIndexes = new short[m_BuffCount];
		m_OtherBuffIndexes = new short[m_BuffCount];
		m_BuffTimes = new float[m_BuffCount];
		m_OtherBuffItems = new float[m_BuffCount];
	}
	
	/// <summary>
	/// Fills the first free slot on the chosen side; when every slot is taken, the buff is dropped.
	/// </summary>
	public void ActiveBuff(bool myBuff, bool bDefence)
	{
		if(myBuff)
		{
			for(byte i=0; i<m_BuffIndexes.Length; ++i)
			{
				if(m_BuffIndexes[i] > -1) continue;
				
				m_BuffIndexes[i] = bDefence ? (short)11 : (short)12;
				m_Buffs[i].spriteName = bDefence ? "homerun_item_battle_11" : "homerun_item_battle_12";
				m_Buffs[i].alpha = 1;
				
				m_BuffTimes[i] = Time.time;
				break;
			}
		}
		else
		{
			for(byte i=0; i<m_OtherBuffIndexes.Length; ++i)
			{
				if(m_OtherBuffIndexes[i] > -1) continue;
				
				m_OtherBuffIndexes[i] = bDefence ? (short)11 : (short)12;
				m_OtherBuffs[i].spriteName = bDefence ? "homerun_item_battle_11" : "homerun_item_battle_12";
				m_OtherBuffs[i].alpha = 1;
				
				m_OtherBuffItems[i] = Time.time;
				break;
			}
		}
	}
	
	void Update()
	{
		for(byte i=0; i<m_BuffIndexes.Length; ++i)
		{
			if(m_BuffIndexes[i] <= -1)
				continue;
			
			// Example: with m_BuffTime 10 and a buff started at 3.0, it expires on the first frame
			// at or after 13.0.
			if(Time.time - m_BuffTimes[i] < m_BuffTime)
				continue;
				
			// DeleteBuff always drops slot 0, and the break limits removal to one buff per side
			// per frame.
			DeleteBuff(true);				
			break;
		}
		
		for(byte i=0; i<m_OtherBuffIndexes.Length; ++i)
		{
			if(m_OtherBuffIndexes[i] <= -1)
				continue;
			
			if(Time.time - m_OtherBuffItems[i] < m_BuffTime)
				continue;
				
			DeleteBuff(false);				
			break;
		}
	}
	
	/// <summary>
	/// Moves slot 1 into slot 0 and clears slot 1; slot 0's sprite is hidden only when the code
	/// moved into it is free.
	/// </summary>
	private void DeleteBuff(bool myBuff)
	{
		if(myBuff)
		{
			m_BuffIndexes[0] = m_BuffIndexes[1];
			m_BuffIndexes[1] = -1;
			
			m_Buffs[0].spriteName = m_Buffs[1].spriteName;
			m_Buffs[1].spriteName = string.Empty;
			
			m_BuffTimes[0] = m_BuffTimes[1];
			m_BuffTimes[1] = 0;
			
			m_Buffs[1].alpha = 0;
			
			if(m_BuffIndexes[0] <= -1)
				m_Buffs[0].alpha = 0;
		}
		else
		{
			m_OtherBuffIndexes[0] = m_OtherBuffIndexes[1];
			m_OtherBuffIndexes[1] = -1;
			
			m_OtherBuffs[0].spriteName = m_OtherBuffs[1].spriteName;
			m_OtherBuffs[1].spriteName = string.Empty;
			
			m_OtherBuffItems[0] = m_OtherBuffItems[1];
			m_OtherBuffItems[1] = 0;
			
			m_OtherBuffs[1].alpha = 0;
			
			if(m_OtherBuffIndexes[0] <= -1)
				m_OtherBuffs[0].alpha = 0;
		}
	}
	
	public bool DefenceOtherAttack()
	{
		// With m_nHomerunUniform equal to 15 and opponent item index 3, the attack is blocked
		// without using up a buff.
		if (Director.MenuDirector.GetInstance().m_nHomerunUniform == 15 
			&& HRBattleOnline_Game.GetInstance().GetOtherItemIdx() == 3)
		{
			HRBattleOnline_Game.GetInstance().Set_Itemparticle(11);			
			return true;
		}
		
		// The first active own buff decides the outcome, and each outcome adds one to its own
		// achievement.
		for(byte i=0; i<m_BuffIndexes.Length; ++i)
		{
			if(m_BuffIndexes[i] <= -1)
				continue;
			
			if(m_BuffIndexes[i] == 11)
			{
				HRBattleOnline_Game.GetInstance().Set_Itemparticle(11);		// 배트에 이펙트 설정
							
				DeleteBuff(true);
				AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.VSHOMERUN_SUCCESS_DEFENCE,1);
				return true;
			}
			else if(m_BuffIndexes[i] == 12)
			{
				HRBattleOnline_Game.GetInstance().Set_Itemparticle(12);		// 배트에 이펙트 설정
				
				HRBattleOnline_Game.GetInstance().ReturnAttack();
				DeleteBuff(true);
				AchieveManager.instance.UpdateProgress(EnumList.eACHIEVE.VSHOMERUN_SUCCESS_RETURNATTACK,1);
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Checks whether the opponent's buff stops the player's attack; a reflect replays the item the
	/// player used as an offline opponent use.
	/// </summary>
	public bool DefenceMyAttack()
	{
		for(byte i=0; i<m_OtherBuffIndexes.Length; ++i)
		{
			if(m_OtherBuffIndexes[i] <= -1)
				continue;
			
			if(m_OtherBuffIndexes[i] == 11)
			{
				HRBattleOnline_Game.GetInstance().m_otehrview.Show_OtherView(11);
				
				DeleteBuff(false);
				return true;
			}
			else if(m_OtherBuffIndexes[i] == 12)
			{
				HRBattleOnline_Game.GetInstance().m_otehrview.Show_OtherView(12);
				
				// lockedItem is the item index that ClickItem stored when the player used the
				// item.
				HRBattleOnline_Game.GetInstance().Use_HBItemOffLine(1, HRItemSlot.instance.lockedItem);
				
				DeleteBuff(false);
				return true;
			}
		}
		
		return false;
	}
}
