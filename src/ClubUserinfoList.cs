using UnityEngine;

/// <summary>
/// Reuse scroll view item for a member row; UpdateData draws nothing.
/// </summary>
public class ClubUserinfoList : NGUIUsage.UIReuseScrollViewItem
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public override void UpdateData(NGUIUsage.IReuseItemData itemData)
	{
	}
}
