using UnityEngine;
using System.Collections.Generic;

namespace Data_Base
{
	public class AchieveData
	{
		private static AchieveData pInstance = null;

		public static AchieveData GetInstance()
		{
			if (pInstance == null)
				pInstance = new AchieveData();
			return pInstance;
		}
	}
}
