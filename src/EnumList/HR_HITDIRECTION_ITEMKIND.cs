/*
 * Numbers two item kinds, TIME 0 and COMBO 1.
 */
using UnityEngine;

namespace EnumList
{
	public enum HR_HITDIRECTION_ITEMKIND
	{
		HR_HITDIRECTION_ITEMKIND_TIME = 0,
		HR_HITDIRECTION_ITEMKIND_COMBO,
	}
}
