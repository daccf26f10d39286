using System.Text;
using LitJson;

namespace Network_Web
{
	/// <summary>
	/// The game's play logs. SendLogData_AAAA_BBBB sends log AAAA, detail BBBB, for the logged-in
	/// account through SeldeTraLogManager, with what it is about as a JSON description.
	/// </summary>
	public class FenreToLogo
	{
		private static FenreToLogo pInstance = null;

		public static FenreToLogo GetInstance()
		{
			if (pInstance == null)
			{
				pInstance = new FenreToLogo();
			}
			return pInstance;
		}

		/// <summary>Loading after login is done.</summary>
		public void SendLogData_0001_0002()
		{
			SendLog(1, 2, "{}");
		}

		/// <summary>The account has left the game (data and settings wiped).</summary>
		public void SendLogData_0001_0003()
		{
			SendLog(1, 3, "{}");
		}

		/// <summary>A single-game mission is completed.</summary>
		public void SendLogData_0007_0100(int nCount)
		{
			SendLog(7, 100, Desc("count", nCount));
		}

		/// <summary>A boast message has gone to a friend.</summary>
		public void SendLogData_0010_0003()
		{
			SendLog(10, 3, "{}");
		}

		/// <summary>Equipment worn by a card was enhanced.</summary>
		public void SendLogData_0106_0100(int nCardIndex, int nEquipIdx)
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter writer = new JsonWriter(sb);
			writer.WriteObjectStart();
			writer.WritePropertyName("card_idx");
			writer.Write(nCardIndex);
			writer.WritePropertyName("equip_idx");
			writer.Write(nEquipIdx);
			writer.WriteObjectEnd();
			SendLog(106, 100, sb.ToString());
		}

		/// <summary>A card left (bGet false) or joined (true) the owned cards.</summary>
		public void SendLogData_0108_0100(int nCardIndex, bool bGet)
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter writer = new JsonWriter(sb);
			writer.WriteObjectStart();
			writer.WritePropertyName("card_idx");
			writer.Write(nCardIndex);
			writer.WritePropertyName("get");
			writer.Write(bGet);
			writer.WriteObjectEnd();
			SendLog(108, 100, sb.ToString());
		}

		private string Desc(string strKey, int nValue)
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter writer = new JsonWriter(sb);
			writer.WriteObjectStart();
			writer.WritePropertyName(strKey);
			writer.Write(nValue);
			writer.WriteObjectEnd();
			return sb.ToString();
		}

		private void SendLog(int nLogID, int nLogDetailID, string strDescJson)
		{
			SeldeTraLog.SeldeTraLogManager.GetInstance().SendLog(nLogID, nLogDetailID, Data_Base.UserInfo.GetInstance().m_stUserInfo.nUserSeq, strDescJson);
		}
	}
}
