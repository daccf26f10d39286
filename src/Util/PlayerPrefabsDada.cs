using UnityEngine;
using System.Collections.Generic;

namespace Util
{
	/// <summary>
	/// 기기에 남기는 사용자 설정 (PlayerPrefs): 게임 모드별로 고른 경기 전 아이템, 싱글 경기 속도, 미션 새 표시.
	/// </summary>
	public class PlayerPrefabsDada
	{
		private static PlayerPrefabsDada pInstance = null;

		public static PlayerPrefabsDada GetInstance()
		{
			if (pInstance == null)
				pInstance = new PlayerPrefabsDada();
			return pInstance;
		}

		// 홈런 배틀 아이템 칸 (고르면 1)
		public int[] m_bHomerun_CheckItem = new int[5];

		/// <summary>
		/// 이 모드에서 마지막으로 고른 아이템 칸들 (쉼표로 저장). 저장된 적이 없으면 빈 배열.
		/// </summary>
		public int[] Get_GameItem(EnumList.GAMEMODE _mode)
		{
			string s = PlayerPrefs.GetString("GameItem_" + (int)_mode, string.Empty);
			if (s.Length == 0)
				return new int[0];
			string[] parts = s.Split(',');
			int[] items = new int[parts.Length];
			for (int i = 0; i < parts.Length; i++)
				int.TryParse(parts[i], out items[i]);
			return items;
		}

		public void Set_GameItem(EnumList.GAMEMODE _mode, int[] _items)
		{
			string[] parts = new string[_items.Length];
			for (int i = 0; i < _items.Length; i++)
				parts[i] = _items[i].ToString();
			PlayerPrefs.SetString("GameItem_" + (int)_mode, string.Join(",", parts));
			PlayerPrefs.Save();
		}

		public ui_TRMenuInfo.eGameSpeed Get_SingleGameSpeed()
		{
			return (ui_TRMenuInfo.eGameSpeed)PlayerPrefs.GetInt("SingleGameSpeed", (int)ui_TRMenuInfo.eGameSpeed.eNORMAL);
		}

		public void Set_SingleGameSpeed(ui_TRMenuInfo.eGameSpeed _speed)
		{
			PlayerPrefs.SetInt("SingleGameSpeed", (int)_speed);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// 보상을 받을 수 있는 일일, 주간, 월간 미션이 있으면 미션 메뉴에 새 표시.
		/// </summary>
		public bool Get_MissionNewIconActive()
		{
			Data_Base.MissionData md = Data_Base.MissionData.GetInstance();
			return md.Check_MissionCompleteCount(Data_Base.MISSIONTYPE.DAILY) > 0
				|| md.Check_MissionCompleteCount(Data_Base.MISSIONTYPE.WEEK) > 0
				|| md.Check_MissionCompleteCount(Data_Base.MISSIONTYPE.MONTH) > 0;
		}
	}
}
