using UnityEngine;
using System.Collections.Generic;

namespace Util
{
	public class PlayerPrefabsDada
	{
		private static PlayerPrefabsDada pInstance = null;

		public static PlayerPrefabsDada GetInstance()
		{
			if (pInstance == null)
				pInstance = new PlayerPrefabsDada();
			return pInstance;
		}
	}
}
