using UnityEngine;
using System.Collections.Generic;

namespace Data_Base
{
	public class MissionData
	{
		private static MissionData pInstance = null;

		public static MissionData GetInstance()
		{
			if (pInstance == null)
				pInstance = new MissionData();
			return pInstance;
		}
	}
}
