/*
 * Shows a level-up result panel: Set_LevelupStart activates it with its exit and OK buttons turned
 * off, Set_ProcessEnd turns them back on, and Hide_LevelupEnd deactivates it.
 */
using UnityEngine;

public class Menu_PopupLevelupEnd : MonoBehaviour {

	public UILabel m_levelup_name;
	public UILabel m_levelup_sub;
	public UISprite m_item_sprite;
	public UISprite m_result_sprite;
	public UIProgressBar m_gauge_sprite;
	public UIButton m_exit_btn;
	public UIButton m_ok_btn;

	void Show_LevelupEnd()
	{
		gameObject.SetActive( true);
	}

	public void Hide_LevelupEnd()
	{
		gameObject.SetActive( false);
	}

	public void Set_LevelupStart( int _index, int _end)
	{
		Show_LevelupEnd();
		m_exit_btn.enabled = false;
		m_ok_btn.enabled = false;
	}

	void Set_ProcessEnd()
	{
		m_exit_btn.enabled = true;
		m_ok_btn.enabled = true;
	}
}
