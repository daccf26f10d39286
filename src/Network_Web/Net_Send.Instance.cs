namespace Network_Web
{
	public partial class Net_Send
	{
		private static Net_Send pInstance = null;

		/// <summary>
		/// The one request builder every Web_Request goes through.
		/// </summary>
		public static Net_Send GetInstance()
		{
			if (pInstance == null)
			{
				pInstance = new Net_Send();
			}
			return pInstance;
		}
	}
}
