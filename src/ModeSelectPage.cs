/*
 * Mode selection screen offering a left and a right choice whose meaning depends on whether single
 * or battle play was picked. SetModeType stores that choice, fills the description labels and sets
 * the top frame's title, and LeftModeSelect and RightModeSelect then route to the season or
 * homerun entry for the stored mode. A lazily found static instance gives other code access to the
 * page.
 */
using UnityEngine;
using UIManager;

public class ModeSelectPage : MonoBehaviour {

	public enum ModeSelectType
	{
		SingleMode = 0,
		BattleMode = 1,
	}

	static ModeSelectPage m_pInstance = null;
	ModeSelectType m_eMode;

	public GameObject[] m_ModeSelect;
	public UISprite[] m_TextSprite;
	public UILabel[] m_DescLabel;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Searches the scene for the page on first use and caches it; OnDestroy clears the cache so a
	/// page loaded later is found again.
	/// </summary>
	public static ModeSelectPage GetInstance()
	{
		if( null == m_pInstance ) 
		{
			m_pInstance = FindObjectOfType( typeof(ModeSelectPage) ) as ModeSelectPage;
		}
		return m_pInstance;
	}

	void OnDestroy()
	{
		m_pInstance = null;
	}

	/// <summary>
	/// nIndex follows ModeSelectType, 0 single and 1 battle. Label 0 gets the left description and
	/// every other label the right one, so m_DescLabel needs at least as many entries as
	/// m_ModeSelect.
	/// </summary>
	public void SetModeType(int nIndex)
	{
		m_eMode = (ModeSelectType)nIndex;

		for(int i = 0; i < m_ModeSelect.Length; ++i)
		{
			m_DescLabel[i].text = i == 0 ? GetLeftDesc(nIndex) : GetRightDesc(nIndex);
		}

		// Single mode titles the frame as season, battle mode as homerun.
		if (nIndex == 0)
			Frame_Top.GetInstance().InitFrameTop((int)eMenu_Title.Mode_Season);
		else
			Frame_Top.GetInstance().InitFrameTop((int)eMenu_Title.Mode_Homerun);
	}

	/// <summary>
	/// 싱글시즌, 배틀 시즌 모드 선택
	/// </summary>
	public void LeftModeSelect()
	{
		switch (m_eMode)
		{
			case ModeSelectType.SingleMode:
				MethodsManager.GetInstance().SingleSeasonSelect();
				break;

			case ModeSelectType.BattleMode:
				MethodsManager.GetInstance().BattleSeasonSelect();
				break;
		}
	}

	/// <summary>
	/// 단-홈모드, 배-홈모드 선택
	/// </summary>
	public void RightModeSelect()
	{
		switch (m_eMode)
		{
			case ModeSelectType.SingleMode:
				MethodsManager.GetInstance().SingleHomerunSelect();
				break;

			case ModeSelectType.BattleMode:
				MethodsManager.GetInstance().BattleHomerunSelect();
				break;
		}
	}

	//	돌아가기
	public void CallBackReturnBtn()
	{
		// Shows the indicator and marks the director's result as a back action with a normal
		// single state before refreshing currency and switching to the lobby.
		Indicator.GetInstance().Active();
		Director.MenuDirector.GetInstance().m_nResultMode = (int)EnumList.RESULTSTATS.BACK;
		Director.MenuDirector.GetInstance().m_nSingleState = (int)EnumList.ST_SINGLE.NORMALGAME;

		//	재화 정보 초기화
		Frame_Top.GetInstance().CallBackGunyReflash(false);
		Frame_Top.GetInstance().CallBackCashReflash(false);
		ViewManager.GetInstance().ChangeView(eMANU.LOBBY);
	}

	//	사이드 이미지
	string GetLeftTextSprite(int nIndex)
	{
		string strSpriteName = string.Empty;
		if (nIndex == (int)ModeSelectType.SingleMode)
			strSpriteName = "font_league";
		else
			strSpriteName = "font_league";
		return strSpriteName;
	}

	string GetRightTextSprite(int nIndex)
	{
		string strSpriteName = string.Empty;
		if (nIndex == (int)ModeSelectType.SingleMode)
			strSpriteName = "font_homerun";
		else
			strSpriteName = "font_homerun";
		return strSpriteName;
	}

	string GetLeftDesc(int nIndex)
	{
		string strText = string.Empty;
		// Single mode shows a fixed English word; battle mode takes its text from the text
		// resources.
		if (nIndex == (int)ModeSelectType.SingleMode)
			strText = "SEASON";
		else
			strText = BpTextResourceManager.GetInstance().GetStringWithKey("image_label03");
		return strText;
	}

	string GetRightDesc(int nIndex)
	{
		string strText = string.Empty;
		if (nIndex == (int)ModeSelectType.SingleMode)
			strText = "HOMERUN";
		else
			strText = BpTextResourceManager.GetInstance().GetStringWithKey("image_label06");
		return strText;
	}
}
