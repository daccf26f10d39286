using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The full chat window (menu chat or PvP chat): one Chat_Line row per line Chat_Manager holds,
/// copied from the template m_ChatLine and stacked downwards m_fLineHeight apart, with the newest
/// line at the bottom of the scroll view.
/// </summary>
public class Chat_Window : MonoBehaviour
{
	public Chat_Line m_ChatLine;
	public UIScrollView m_ScrollView;
	public UILabel m_ChannelLabel;
	public float m_fLineHeight = 40.0f;

	private List<Chat_Line> m_listLine = new List<Chat_Line>();

	public void Init_ChatWindow()
	{
		if (m_ChatLine != null)
			m_ChatLine.gameObject.SetActive(false);

		Set_ChannelNumberText(Chat_Manager.GetInstance().Get_RoomNumber());
		Set_ChatWindowActive(false);
	}

	public void Set_ChatWindowActive(bool _active)
	{
		gameObject.SetActive(_active);
	}

	/// <summary>
	/// Rebuilds every row from the chat list and scrolls to the newest line.
	/// </summary>
	public void Refresh_Window()
	{
		List<csChatData> listData = Chat_Manager.GetInstance().GetListData();

		while (m_listLine.Count < listData.Count)
			m_listLine.Add(CreateLine());

		for (int i = 0; i < m_listLine.Count; ++i)
		{
			m_listLine[i].ResetChatLine();
			if (i < listData.Count)
			{
				m_listLine[i].gameObject.SetActive(true);
				m_listLine[i].Initialize(i);
			}
			else
			{
				m_listLine[i].gameObject.SetActive(false);
			}
		}

		Reposition();
	}

	/// <summary>
	/// Adds the row of the newest line. When the list is full its oldest line was dropped, so
	/// every row moves up by one and the window is rebuilt.
	/// </summary>
	public void Add_LastLine()
	{
		List<csChatData> listData = Chat_Manager.GetInstance().GetListData();
		int nActive = 0;
		for (int i = 0; i < m_listLine.Count; ++i)
		{
			if (m_listLine[i].gameObject.activeSelf)
				nActive++;
		}

		if (nActive + 1 != listData.Count)
		{
			Refresh_Window();
			return;
		}

		if (m_listLine.Count < listData.Count)
			m_listLine.Add(CreateLine());

		Chat_Line line = m_listLine[listData.Count - 1];
		line.ResetChatLine();
		line.gameObject.SetActive(true);
		line.Initialize(listData.Count - 1);

		Reposition();
	}

	public void Set_ChannelNumberText(int _nRoomNumber)
	{
		if (m_ChannelLabel != null)
			m_ChannelLabel.text = _nRoomNumber.ToString();
	}

	/// <summary>
	/// The close button: back to the mini chat.
	/// </summary>
	public void Exit_Event()
	{
		Sound_Control.GetInstance().Play_MultySound(CM_SOUND.MEFF_2_22);
		Chat_Manager.GetInstance().SetChatWindowClose();
	}

	private Chat_Line CreateLine()
	{
		GameObject lineObj = NGUITools.AddChild(m_ChatLine.transform.parent.gameObject, m_ChatLine.gameObject);
		lineObj.name = string.Format("ChatLine_{0:D2}", m_listLine.Count);
		return lineObj.GetComponent<Chat_Line>();
	}

	private void Reposition()
	{
		Vector3 start = m_ChatLine.transform.localPosition;
		for (int i = 0; i < m_listLine.Count; ++i)
		{
			m_listLine[i].transform.localPosition = new Vector3(start.x, start.y - m_fLineHeight * i, start.z);
		}

		if (m_ScrollView != null)
			m_ScrollView.SetDragAmount(0f, 1f, true);
	}
}
