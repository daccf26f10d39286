/*
 * Holds one emblem entry for the reusable emblem grid: display and price flags read by the list
 * item, plus the Index and Priority the grid interface requires.
 */
using UnityEngine;
using NGUIUsage;

public class ClubEmblemListData : IReuseItemData
{
    public int emblemindex = 0;
    public bool isUse = false;
    public bool isHave = false;
    public bool buy = false;
    public bool nonfree = false;
    public bool isEvent = false;
    public int price = 0;
    public string spriteName = string.Empty;

    private int m_nIndex = 0;
    private int m_nPriority = 0;

    public int Index { get { return m_nIndex; } set { m_nIndex = value; } }

    public int Priority { get { return m_nPriority; } set { m_nPriority = value; } }
}
