using UnityEngine;
using System.Collections.Generic;

namespace Data_Base
{
	public struct stPOSTSEASON
	{
	}
}
