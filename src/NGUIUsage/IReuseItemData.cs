/*
 * Declares an interface for items carrying a settable integer index and priority.
 */
namespace NGUIUsage
{
	using UnityEngine;

	public interface IReuseItemData
	{
		int Index
		{
			get;
			set;
		}

		int Priority
		{
			get;
			set;
		}
	}
}
