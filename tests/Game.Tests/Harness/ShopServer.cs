using System.Collections.Generic;
using System.Reflection;

namespace Game.Tests
{
	/// <summary>
	/// For the shop and reward tests: replies for paths that are not a request type, such as the
	/// ranking server's "marble/..." calls, which the client sends under the same web server URL.
	/// </summary>
	static class ShopServer
	{
		/// <summary>Sets the reply fields for a request path, as WebServer.Answer does for a request type.</summary>
		public static void AnswerPath(this WebServer server, string path, string fields)
		{
			Dictionary<string, string> replies = (Dictionary<string, string>)typeof(WebServer).GetField("m_Replies", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(server);
			lock (replies)
			{
				replies[path] = fields;
			}
		}
	}
}
