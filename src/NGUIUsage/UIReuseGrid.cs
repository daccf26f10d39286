namespace NGUIUsage
{
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// A list over NGUI that keeps all its data (IReuseItemData) but only as many row objects as
	/// fill the clip region of its UIReuseScrollView plus one line. The rows are laid out in cells
	/// like UIGrid (m_nMaxPerLine cells per line, from the top-left going right, then down; lines
	/// run down for a vertical scroll view and right for a horizontal one), and when the view
	/// scrolls the rows that leave it are moved to the lines that come in and given their data.
	/// The row object is m_goItem, or else the first child that holds a UIReuseScrollViewItem,
	/// which then serves only as the template.
	/// </summary>
	public class UIReuseGrid : MonoBehaviour
	{
		public GameObject m_goItem = null;
		public float m_fCellWidth = 200f;
		public float m_fCellHeight = 200f;
		public int m_nMaxPerLine = 1;

		[HideInInspector]
		public UIReuseScrollView m_reuseScrollView = null;

		List<IReuseItemData> m_listItemData = new List<IReuseItemData>();
		List<UIReuseScrollViewItem> m_listItem = new List<UIReuseScrollViewItem>();

		bool m_bInit = false;

		public int MaxItemData
		{
			get { return m_listItemData.Count; }
		}

		void Awake()
		{
			Init();
		}

		void Init()
		{
			if (m_bInit)
				return;
			m_bInit = true;

			if (m_goItem == null)
			{
				for (int i = 0; i < transform.childCount; ++i)
				{
					Transform child = transform.GetChild(i);
					if (child.GetComponent<UIReuseScrollViewItem>() != null)
					{
						m_goItem = child.gameObject;
						break;
					}
				}
			}
			if (m_goItem != null && m_goItem.transform.parent == transform)
				m_goItem.SetActive(false);

			if (m_reuseScrollView == null)
				m_reuseScrollView = NGUITools.FindInParents<UIReuseScrollView>(gameObject);
			if (m_reuseScrollView != null)
				m_reuseScrollView.SetGrid(this);
		}

		bool IsHorizontal
		{
			get { return m_reuseScrollView != null && m_reuseScrollView.movement == UIScrollView.Movement.Horizontal; }
		}

		int PerLine
		{
			get { return Mathf.Max(1, m_nMaxPerLine); }
		}

		int LineCount
		{
			get { return (m_listItemData.Count + PerLine - 1) / PerLine; }
		}

		float LineSize
		{
			get { return Mathf.Max(1f, IsHorizontal ? m_fCellWidth : m_fCellHeight); }
		}

		public void AddItem(IReuseItemData itemData, bool bUpdate = true)
		{
			m_listItemData.Add(itemData);
			if (bUpdate)
				UpdateAllItemData();
		}

		/// <summary>
		/// Puts the data in place of the one at index; an index past the end adds it instead.
		/// </summary>
		public void ReplaceItem(IReuseItemData itemData, int index, bool bUpdate)
		{
			if (index < 0)
				return;
			if (index < m_listItemData.Count)
				m_listItemData[index] = itemData;
			else
				m_listItemData.Add(itemData);
			if (bUpdate)
				UpdateAllItemData();
		}

		/// <summary>
		/// Removes count data from index on (as many as there are).
		/// </summary>
		public void RemoveItem(int index, bool bUpdate, int count = 1)
		{
			if (index < 0 || index >= m_listItemData.Count || count <= 0)
				return;
			m_listItemData.RemoveRange(index, Mathf.Min(count, m_listItemData.Count - index));
			if (bUpdate)
				UpdateAllItemData();
		}

		public void ClearItem(bool bUpdate = true)
		{
			m_listItemData.Clear();
			if (bUpdate)
				UpdateAllItemData();
		}

		public IReuseItemData GetItemData(int index)
		{
			if (index < 0 || index >= m_listItemData.Count)
				return null;
			return m_listItemData[index];
		}

		/// <summary>
		/// The data itself, so a sort on it reorders the list; UpdateAllItemData shows the result.
		/// </summary>
		public List<IReuseItemData> GetItemList()
		{
			return m_listItemData;
		}

		/// <summary>
		/// Orders by Priority, lowest first.
		/// </summary>
		public int AscendingSort(IReuseItemData a, IReuseItemData b)
		{
			return a.Priority.CompareTo(b.Priority);
		}

		/// <summary>
		/// Makes enough rows for the view, then gives every row in view its data again and parks the
		/// rest. Call it after the data changed.
		/// </summary>
		public void UpdateAllItemData()
		{
			Init();
			MakeItems();

			for (int i = 0; i < m_listItem.Count; ++i)
				m_listItem[i].SetItemData(null);

			if (m_reuseScrollView != null)
			{
				m_reuseScrollView.InvalidateBounds();
				m_reuseScrollView.UpdateScrollbars();
			}
			RefreshVisibleItems();
		}

		/// <summary>
		/// Moves the rows to the lines in view; a row whose line did not change keeps its data
		/// without redrawing.
		/// </summary>
		public void RefreshVisibleItems()
		{
			if (m_listItem.Count == 0)
				return;

			int nFirst = FirstVisibleLine() * PerLine;
			int nPool = m_listItem.Count;

			for (int i = 0; i < nPool; ++i)
			{
				int nDataIndex = nFirst + i;
				UIReuseScrollViewItem item = m_listItem[nDataIndex % nPool];

				if (nDataIndex >= m_listItemData.Count)
				{
					item.SetItemData(null);
					item.gameObject.SetActive(false);
					continue;
				}

				item.transform.localPosition = CellPosition(nDataIndex, item.transform.localPosition.z);
				item.gameObject.SetActive(true);

				IReuseItemData data = m_listItemData[nDataIndex];
				if (item.ItemData != data)
					item.SetItemData(data);
			}
		}

		/// <summary>
		/// True when the view shows the line of the last data.
		/// </summary>
		public bool IsLastLineVisible()
		{
			return FirstVisibleLine() + VisibleLineCount() - 1 >= LineCount - 1;
		}

		/// <summary>
		/// The area all lines take, in the space of relativeTo (the scroll view).
		/// </summary>
		public Bounds CalculateContentBounds(Transform relativeTo)
		{
			int nLines = Mathf.Max(1, LineCount);
			int nPerLine = Mathf.Min(PerLine, Mathf.Max(1, m_listItemData.Count));
			float fWidth = m_fCellWidth * (IsHorizontal ? nLines : nPerLine);
			float fHeight = m_fCellHeight * (IsHorizontal ? nPerLine : nLines);

			Vector3 topLeft = new Vector3(-m_fCellWidth * 0.5f, m_fCellHeight * 0.5f, 0f);
			Vector3 bottomRight = topLeft + new Vector3(fWidth, -fHeight, 0f);

			Bounds b = new Bounds(relativeTo.InverseTransformPoint(transform.TransformPoint(topLeft)), Vector3.zero);
			b.Encapsulate(relativeTo.InverseTransformPoint(transform.TransformPoint(bottomRight)));
			return b;
		}

		Vector3 CellPosition(int nDataIndex, float z)
		{
			int nLine = nDataIndex / PerLine;
			int nCell = nDataIndex % PerLine;
			if (IsHorizontal)
				return new Vector3(m_fCellWidth * nLine, -m_fCellHeight * nCell, z);
			return new Vector3(m_fCellWidth * nCell, -m_fCellHeight * nLine, z);
		}

		/// <summary>
		/// The clip region of the scroll view's panel in this grid's space, as x min, y max, width,
		/// height; false without a clipping panel.
		/// </summary>
		bool GetClipInGrid(out Vector2 topLeft, out Vector2 size)
		{
			topLeft = Vector2.zero;
			size = Vector2.zero;
			if (m_reuseScrollView == null || m_reuseScrollView.panel == null)
				return false;

			Vector4 clip = m_reuseScrollView.panel.finalClipRegion;
			if (clip.z <= 0f || clip.w <= 0f)
				return false;

			Transform panelTrans = m_reuseScrollView.panel.transform;
			Vector3 tl = transform.InverseTransformPoint(panelTrans.TransformPoint(new Vector3(clip.x - clip.z * 0.5f, clip.y + clip.w * 0.5f, 0f)));
			Vector3 br = transform.InverseTransformPoint(panelTrans.TransformPoint(new Vector3(clip.x + clip.z * 0.5f, clip.y - clip.w * 0.5f, 0f)));
			topLeft = new Vector2(tl.x, tl.y);
			size = new Vector2(Mathf.Abs(br.x - tl.x), Mathf.Abs(tl.y - br.y));
			return true;
		}

		int FirstVisibleLine()
		{
			Vector2 topLeft, size;
			if (!GetClipInGrid(out topLeft, out size))
				return 0;

			// A line is centred on its cell, so line n starts half a cell before n cells.
			float fStart = IsHorizontal ? topLeft.x : -topLeft.y;
			int nLine = Mathf.FloorToInt((fStart + LineSize * 0.5f) / LineSize);
			int nMaxFirst = Mathf.Max(0, LineCount - VisibleLineCount());
			return Mathf.Clamp(nLine, 0, nMaxFirst);
		}

		int VisibleLineCount()
		{
			Vector2 topLeft, size;
			if (!GetClipInGrid(out topLeft, out size))
				return Mathf.Max(1, LineCount);
			return Mathf.CeilToInt((IsHorizontal ? size.x : size.y) / LineSize) + 1;
		}

		/// <summary>
		/// Adds rows from the template until there is one per cell of the visible lines, never more
		/// than the data needs.
		/// </summary>
		void MakeItems()
		{
			if (m_goItem == null)
				return;

			int nNeed = Mathf.Min(VisibleLineCount() * PerLine, m_listItemData.Count);
			while (m_listItem.Count < nNeed)
			{
				GameObject go = NGUITools.AddChild(gameObject, m_goItem);
				go.name = string.Format("{0}_{1}", m_goItem.name, m_listItem.Count);
				UIReuseScrollViewItem item = go.GetComponent<UIReuseScrollViewItem>();
				if (item == null)
				{
					Object.Destroy(go);
					return;
				}
				m_listItem.Add(item);
			}
		}
	}
}
