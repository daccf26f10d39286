/*
 * A component on each list instance; UIListItem.SetIndex stores its item here.
 */
using UnityEngine;

public class cUIScrollListBase : MonoBehaviour
{
    public UIListItem ListItem;
}
