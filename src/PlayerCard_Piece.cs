using UnityEngine;

/// <summary>
/// 선수 카드 프리팹("c_playercard/Batter_Card" …)의 그림 부품. DrawPlayerCard 가 카드 자료를 넣고,
/// 화면들은 효과, 잠금, 회색, 보유 표시를 켜고 끈다.
/// </summary>
public class PlayerCard_Piece : MonoBehaviour
{
	public UISprite m_Grade;				// 등급 틀 "T_PlayerNN"
	public UILabel m_Name;
	public UILabel m_Position;
	public UILabel m_Level;
	public UITexture m_Picture;				// 선수 그림
	public GameObject m_Select;				// 재료로 고른 표시
	public GameObject m_InTeam;				// 라인업에 있는 표시
	public GameObject m_Lock;				// 잠금 카드 표시
	public GameObject m_LockCover;			// 잠금 덮개
	public UISprite m_Gray;					// 쓸 수 없는 카드를 덮는 회색
	public GameObject m_Effect;				// 등급 효과
	public GameObject m_AddEffect;			// 더해진 효과
	public UISpriteAnimation m_CardsetAni;		// 세트덱 효과
	public UISpriteAnimation m_AddCardsetAni;	// 더해진 세트덱 효과
	public GameObject m_HaveMask;			// 보유 표시 덮개
	public GameObject m_HaveMaskLabel;
	public GameObject m_HaveMaskGet;		// 덮개의 "얻음" 표시

	/// <summary>
	/// 카드의 공통 부분: 등급 틀, 이름, 포지션 글, 레벨, 선수 그림.
	/// </summary>
	public void SetCardData(int _grade, string _name, string _position, int _level, int _sidx)
	{
		if (m_Grade != null)
			m_Grade.spriteName = string.Format("T_Player{0:D2}", _grade);
		if (m_Name != null)
			m_Name.text = _name;
		if (m_Position != null)
			m_Position.text = _position;
		ChangeLevel(_level);
		if (m_Picture != null)
			m_Picture.mainTexture = AssetBundleManager.GetInstance().LoadAsset_Texture(string.Format("c_playercard_img/{0}", _sidx));
	}

	// 레벨이 0 이하면 숨긴다.
	public void ChangeLevel(int _level)
	{
		if (m_Level == null)
			return;
		m_Level.gameObject.SetActive(_level > 0);
		m_Level.text = string.Format("Lv.{0}", _level);
	}

	// 0: 표시 없음, 1: 라인업에 있음, 2: 재료로 고름
	public void SetCheck(int _check)
	{
		if (m_InTeam != null)
			m_InTeam.SetActive(_check == 1);
		if (m_Select != null)
			m_Select.SetActive(_check == 2);
	}

	public void SetLock(bool _lock)
	{
		if (m_Lock != null)
			m_Lock.SetActive(_lock);
	}

	public void SetLockCover(bool _visible)
	{
		if (m_LockCover != null)
			m_LockCover.SetActive(_visible);
	}

	public void GraySpriteVisible(bool _visible)
	{
		if (m_Gray != null)
			m_Gray.gameObject.SetActive(_visible);
	}

	public void SetEffectVisible(bool _visible)
	{
		if (m_Effect != null)
			m_Effect.SetActive(_visible);
	}

	public void SetAddEffectvisible(bool _visible)
	{
		if (m_AddEffect != null)
			m_AddEffect.SetActive(_visible);
	}

	public void SetCardsetAniActive(bool _active)
	{
		if (m_CardsetAni != null)
			m_CardsetAni.gameObject.SetActive(_active);
	}

	/// <summary>
	/// 보유 표시 덮개. _bGet 이면 덮개에 "얻음" 표시도 켠다.
	/// </summary>
	public void Set_MI_HaveMask(bool _visible, bool _bGet = false)
	{
		if (m_HaveMask != null)
			m_HaveMask.SetActive(_visible);
		if (m_HaveMaskGet != null)
			m_HaveMaskGet.SetActive(_visible && _bGet);
	}

	public void Set_MI_HaveMaskLabel(bool _visible)
	{
		if (m_HaveMaskLabel != null)
			m_HaveMaskLabel.SetActive(_visible);
	}
}
