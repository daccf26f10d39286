using UnityEngine;

namespace Data_Base
{
	/// <summary>
	/// 도전과제 자료의 상수와 로컬 푸시.
	/// </summary>
	public class AchieveData
	{
		private static AchieveData pInstance = null;

		public static AchieveData GetInstance()
		{
			if (pInstance == null)
				pInstance = new AchieveData();
			return pInstance;
		}

		// 도전과제 표에서 식별 바이트가 이 값보다 작은 줄은 쓰지 않는 줄이다 (0 = 꺼짐).
		public readonly int ACHIEVE_HAVE_DATA_MAX = 1;

		/// <summary>
		/// 로컬 푸시를 등록하거나 취소한다 (번호별 동작은 AchieveManager.LocalPush).
		/// </summary>
		public void LocalPush(int _pushID, int _delaySecond, string _message)
		{
			AchieveManager.instance.LocalPush(_pushID, _delaySecond, _message);
		}
	}
}
