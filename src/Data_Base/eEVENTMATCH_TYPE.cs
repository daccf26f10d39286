/*
 * Numbers event match kinds NONE 0, WEEK 1 and GUERRILLA 2, with MAX 3.
 */
using UnityEngine;

namespace Data_Base
{
	public enum eEVENTMATCH_TYPE
	{
		eEVENTMATCH_TYPE_NONE = 0,
		eEVENTMATCH_TYPE_WEEK,
		eEVENTMATCH_TYPE_GUERRILLA,
		eEVENTMATCH_TYPE_MAX
	}
}
