/*
 * Animates a two-layer correction gauge. Init_Correction sets both bars to a starting value,
 * SetGuageMax stores a per-type target in UserInfo's correction data, and Play_Correction picks
 * the end point and lets FixedUpdate move the second bar toward it. A failed run reads the target
 * SetGuageMax stored for that type, so that call must come first.
 */
using UnityEngine;
using Data_Base;

public class CorrectionBar : MonoBehaviour {
	
	public UIProgressBar[] m_GageBar;
	public UILabel m_Desc;
	private float m_fMax;

	private float tickValue;
	private bool m_bProgress = false;
	private bool b_Success = false;
	
	/// <summary>
	/// Steps the second bar once per fixed tick while a run is active. Reaching or passing the
	/// target clamps the bar to m_fMax and stops the run: a start of 0.5 with a target of 0.3 jumps
	/// to 0.3 on the first tick.
	/// </summary>
	void FixedUpdate() {
		if(m_bProgress == false)
			return;
		if(m_GageBar[1].value >= m_fMax) {
			m_GageBar[1].value = m_fMax;
			Stop_Correction();
		} else {
			m_GageBar[1].value += tickValue;
		}
	}  
	
	/// <summary>
	/// Both bars get the same value, so the first bar marks the starting level while the second
	/// grows past it. Unlisted types show zero with the second text. This also halts any running
	/// animation.
	/// </summary>
	public void Init_Correction(EnumList.eCORRECTION type, float value = 0.0f) {
		UserInfo.ST_CORRECTION data = UserInfo.GetInstance().m_stCorrectionData;
		if(type == EnumList.eCORRECTION.MERCENARY_EMPLOY) {
			data.MercenaryFore = value;
			m_GageBar[0].value = m_GageBar[1].value = data.MercenaryFore;
			m_Desc.text = BpTextResourceManager.GetInstance().GetStringWithKey("FailSupplement_text1");
		}
		else if(type == EnumList.eCORRECTION.STADIUM_UP) {
			data.StadiumUPFore = value;
			m_GageBar[0].value = m_GageBar[1].value = data.StadiumUPFore;
			m_Desc.text = BpTextResourceManager.GetInstance().GetStringWithKey("FailSupplement_text1");
		}
		else if(type == EnumList.eCORRECTION.HR_ENCHANT_UP) {
			data.HREnchantUPFore = value;
			m_GageBar[0].value = m_GageBar[1].value = data.HREnchantUPFore;
			m_Desc.text = BpTextResourceManager.GetInstance().GetStringWithKey("FailSupplement_text1");
		}
		else if(type == EnumList.eCORRECTION.BATTLE_SKIL_UP) {
			data.BattleSkilUPFore = value;
			m_GageBar[0].value = m_GageBar[1].value = data.BattleSkilUPFore;
			m_Desc.text = BpTextResourceManager.GetInstance().GetStringWithKey("FailSupplement_text1");
		}
		else {
			m_GageBar[0].value = m_GageBar[1].value = 0.0f;
			m_Desc.text = BpTextResourceManager.GetInstance().GetStringWithKey("FailSupplement_text2");
		}
		m_bProgress = false;
	}
	
	
	
	public void SetGuageMax(EnumList.eCORRECTION type, float value) {
		UserInfo.ST_CORRECTION data = UserInfo.GetInstance().m_stCorrectionData;
		if(type == EnumList.eCORRECTION.MERCENARY_EMPLOY)
			UserInfo.GetInstance().m_stCorrectionData.MercenaryForeAdd = value;
		else if(type == EnumList.eCORRECTION.STADIUM_UP)
			UserInfo.GetInstance().m_stCorrectionData.StadiumUPForeAdd = value;
		else if(type == EnumList.eCORRECTION.HR_ENCHANT_UP)
			UserInfo.GetInstance().m_stCorrectionData.HREnchantUPForeAdd = value;
		else if(type == EnumList.eCORRECTION.BATTLE_SKIL_UP)
			UserInfo.GetInstance().m_stCorrectionData.BattleSkilUPForeAdd = value;
			
	}
	
	
	/// <summary>
	/// A success targets a full bar (1.0); otherwise the target is the type's stored ForeAdd value,
	/// and an unlisted type keeps the previous m_fMax.
	/// </summary>
	public void Play_Correction(EnumList.eCORRECTION type, bool bSucess = true) {
		UserInfo.ST_CORRECTION data = UserInfo.GetInstance().m_stCorrectionData;
		b_Success = false;
		if(bSucess == true) {
			m_fMax = 1.0f;
			b_Success = true;
		} 
		else {
			if(type == EnumList.eCORRECTION.MERCENARY_EMPLOY)
				m_fMax = data.MercenaryForeAdd;
			else if(type == EnumList.eCORRECTION.STADIUM_UP)
				m_fMax = data.StadiumUPForeAdd;
			else if(type == EnumList.eCORRECTION.HR_ENCHANT_UP)
				m_fMax = data.HREnchantUPForeAdd;
			else if(type == EnumList.eCORRECTION.BATTLE_SKIL_UP)
				m_fMax = data.BattleSkilUPForeAdd;
		}
		const float speed = 2.0f;
		float time = speed / Time.deltaTime;
		
		// One twentieth of the remaining gap, so the bar arrives in about 20 fixed updates: from
		// 0.3 to 0.5 each step adds 0.01.
		this.tickValue = (m_fMax - m_GageBar[1].value) / 20.0f;
		m_bProgress = true;
	}
	
	/// <summary>
	/// A failed run leaves both bars as they are, so the reached target stays visible.
	/// </summary>
	public void Stop_Correction() {
		m_bProgress = false;
		if(b_Success == true)
			m_GageBar[0].value = m_GageBar[1].value = 0.0f;
		m_fMax = 0.0f;
	}
}
