/*
 * A doubly linked list node, extended with a data index and the GameObject that displays it.
 * Changing the index stores the item in that object's cUIScrollListBase.
 */
using UnityEngine;

public class ListItemBase
{
    public ListItemBase Prev;
    public ListItemBase Next;
    public ListItemBase()
    {
        Prev = Next = null;
    }
}

public class UIListItem : ListItemBase    
{
    public int Index;
    public GameObject Target;
    public UIListItem()
    {
        Index = -1;
        Target = null;
    }
    /// <summary>
    /// Does nothing when the index is unchanged. Otherwise a non-null Target must carry a
    /// cUIScrollListBase.
    /// </summary>
    public void SetIndex(int index)
    {
        if(Index != index)
        {
            Index = index;
            if (this.Target != null)
            { 
                cUIScrollListBase listBase = this.Target.GetComponent<cUIScrollListBase>();
                listBase.ListItem = this;
            }
        }
    }
}
