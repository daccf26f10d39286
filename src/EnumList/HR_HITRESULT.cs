/*
 * Numbers two hit results, HIT 0 and MISS 1.
 */
using UnityEngine;

namespace EnumList
{
	public enum HR_HITRESULT
	{
		HR_HITRESULT_HIT = 0,
		HR_HITRESULT_MISS,
	}
}
