/*
 * Builds JSON request bodies with LitJson. WritePublicPacket adds the common account, version and
 * device fields, taken from the user-info and login-data singletons, and
 * Web_MakePost_GAME_InviteFriends wraps them in an object together with its own fields.
 */
using System.Text;
using LitJson;

namespace Network
{
	public class CPacketProcessWeb
	{
		public CPacketProcessWeb()
		{

		}

		private static CPacketProcessWeb m_Instance = null;

		/// <summary>
		/// Creates the single shared instance on the first call and returns that same instance
		/// afterwards.
		/// </summary>
		public static CPacketProcessWeb GetInstance()
		{
			if (m_Instance == null)
			{
				m_Instance = new CPacketProcessWeb();
			}

			return m_Instance;
		}

		/// <summary>
		/// Must be called between WriteObjectStart and WriteObjectEnd, because it writes bare
		/// property and value pairs.
		/// </summary>
		public void WritePublicPacket(JsonWriter writer)
		{
			writer.WritePropertyName("account_idx");
			writer.Write(Data_Base.UserInfo.GetInstance().m_stUserInfo.nUserSeq);

            writer.WritePropertyName("db_num");
            writer.Write(Data_Base.UserInfo.GetInstance().m_stUserInfo.nUserDBNum);

            writer.WritePropertyName("app_version");
            writer.Write(Network_Web.Net_Data.GetInstance().m_nLoginData.app_version);

            writer.WritePropertyName("carrier_id");
            writer.Write(Network_Web.Net_Data.GetInstance().m_nLoginData.carrier_id);

            writer.WritePropertyName("device_id");
            writer.Write(Network_Web.Net_Data.GetInstance().m_nLoginData.device_id);
		}

		public void Web_MakePost_GAME_InviteFriends()
		{
			StringBuilder builder = new StringBuilder();
			JsonWriter writer = new JsonWriter(builder);
			
			writer.WriteObjectStart();
			
			//공통
			WritePublicPacket(writer);
			// The user, ip, port and roomnumber fields are written here as the constants 0 to 3.
			writer.WritePropertyName("user");
			writer.Write(0);
			writer.WritePropertyName("ip");
			writer.Write(1);
            writer.WritePropertyName("port");
            writer.Write(2);
            writer.WritePropertyName("roomnumber");
            writer.Write(3);

            writer.WriteObjectEnd();

            if (Game_Setting.Get_Debug())
            {
            }
        }
	}
}
