/*
 * Sets the notice text, sizes the label by character count and sets its position tween to start
 * off to the right. Three handlers swap the background objects, reveal the notice and finally
 * delete all notice popups.
 */
using UnityEngine;

public class NoticePopup : MonoBehaviour
{
	public UILabel m_Notice;
	public TweenPosition[] m_BackGround;

	public void Init(string strDesc)
	{
		int x = 500;
		m_Notice.text = strDesc;
		// A 40-character text gets width 640, so the tween starts at x = 500 + 640 = 1140.
		if(m_Notice.text.Length < 50)
		{
			m_Notice.width = m_Notice.text.Length * 16;
		}else{
			m_Notice.width = m_Notice.text.Length * 11;
		}
		m_Notice.GetComponent<TweenPosition>().from = new Vector3(x + m_Notice.width, m_Notice.transform.localPosition.y, 0);
	}

	public void Notice_OnFinished_00()
	{
		m_BackGround[0].gameObject.SetActive(false);
		m_BackGround[1].gameObject.SetActive(true);
	}

	public void BG_OnFinished_00()
	{
		m_Notice.gameObject.SetActive(true);
	}

	public void BG_OnFinished_01()
	{
		Util.PopupBox.GetInstance().DeleteSetNoticePopupAll();
	}
}
