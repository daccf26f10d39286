/*
 * Numbers game results DRAW 0, WIN 1 and LOSE 2.
 */
using UnityEngine;

namespace EnumList
{
	public enum GAMERESULT_TYPE
	{
		DRAW = 0,
		WIN,
		LOSE,
	}
}
