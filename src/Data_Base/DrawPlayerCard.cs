using UnityEngine;
using System.Collections.Generic;

namespace Data_Base
{
	public partial class DrawPlayerCard
	{
		private static DrawPlayerCard pInstance = null;

		public static DrawPlayerCard GetInstance()
		{
			if (pInstance == null)
				pInstance = new DrawPlayerCard();
			return pInstance;
		}
	}
}
