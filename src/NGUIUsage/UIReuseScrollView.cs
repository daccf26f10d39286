namespace NGUIUsage
{
	using UnityEngine;

	/// <summary>
	/// The scroll view of a UIReuseGrid. Its bounds are those of the whole list (every data line),
	/// not of the few row objects that exist, and each move tells the grid to refill its rows.
	/// m_OnReachEnd is called when a move brings the last line into view.
	/// </summary>
	public class UIReuseScrollView : UIScrollView
	{
		public delegate void OnReachEnd();

		public OnReachEnd m_OnReachEnd = null;

		UIReuseGrid m_reuseGrid = null;

		internal void SetGrid(UIReuseGrid grid)
		{
			m_reuseGrid = grid;
			InvalidateBounds();
		}

		/// <summary>
		/// The list changed size, so the bounds are worked out again on the next use.
		/// </summary>
		internal void InvalidateBounds()
		{
			mCalculatedBounds = false;
		}

		public override Bounds bounds
		{
			get
			{
				if (m_reuseGrid == null)
					return base.bounds;
				if (!mCalculatedBounds)
				{
					mCalculatedBounds = true;
					mBounds = m_reuseGrid.CalculateContentBounds(transform);
				}
				return mBounds;
			}
		}

		public override void MoveRelative(Vector3 relative)
		{
			base.MoveRelative(relative);

			if (m_reuseGrid == null)
				return;

			m_reuseGrid.RefreshVisibleItems();

			if (m_OnReachEnd != null && m_reuseGrid.MaxItemData > 0 && m_reuseGrid.IsLastLineVisible())
				m_OnReachEnd();
		}
	}
}
