namespace NGUIUsage
{
	using UnityEngine;

	/// <summary>
	/// One row object of a UIReuseGrid. The grid keeps only enough rows to fill the view and hands
	/// each one the data of the line that scrolls under it, so a row must redraw itself fully from
	/// the data it is given.
	/// </summary>
	public abstract class UIReuseScrollViewItem : MonoBehaviour
	{
		IReuseItemData m_itemData = null;

		/// <summary>
		/// The data the row shows now; null while the row is parked.
		/// </summary>
		public IReuseItemData ItemData
		{
			get { return m_itemData; }
		}

		/// <summary>
		/// Called by the grid with the row's new data; the row is active when this runs.
		/// </summary>
		public abstract void UpdateData(IReuseItemData itemData);

		internal void SetItemData(IReuseItemData itemData)
		{
			m_itemData = itemData;
			if (itemData != null)
				UpdateData(itemData);
		}
	}
}
