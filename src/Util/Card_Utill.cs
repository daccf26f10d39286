using UnityEngine;
using System.Collections.Generic;

namespace Util
{
	public partial class Card_Utill
	{
		private static Card_Utill pInstance = null;

		public static Card_Utill GetInstance()
		{
			if (pInstance == null)
				pInstance = new Card_Utill();
			return pInstance;
		}
	}
}
