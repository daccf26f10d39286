using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Network_Web;

namespace Game.Tests
{
	/// <summary>
	/// The web game server's part for the tests, on loopback: each request is answered with the
	/// fields the test set for its request type, encoded as the client's protocol expects. The
	/// client finds it through the CDN gateway's config, as the downloader hands it on.
	/// </summary>
	sealed class WebServer : IDisposable
	{
		readonly HttpListener m_Listener = new HttpListener();
		readonly Dictionary<string, string> m_Replies = new Dictionary<string, string>();
		readonly List<KeyValuePair<string, string>> m_Requests = new List<KeyValuePair<string, string>>();
		readonly Thread m_Thread;

		public readonly string Url;

		public WebServer()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port + "/";
			m_Listener.Prefixes.Add(Url);
			m_Listener.Start();
			m_Thread = new Thread(Serve) { IsBackground = true };
			m_Thread.Start();

			Player.Start();
			BpCDNConfig.GetInstance().ParseBpCDNConfigJSONData("{\"value\":0,\"cdnInfo\":{\"domain_web\":\"" + Url + "\",\"domain_web_port\":\"" + port
				+ "\",\"domain_update\":\"" + Url + "update\",\"domain_battle\":\"127.0.0.1\",\"domain_battle_port\":\"" + port
				+ "\",\"domain_cdn\":\"" + Url + "cdn/\",\"cdndatarevision\":\"1\",\"recommendpatchversion\":\"0\",\"compulsionpatchversion\":\"0\","
				+ "\"patchpopupmessage\":\"-\",\"couponenable\":\"n\",\"giftitemenable\":\"n\",\"giftsocialpointenable\":\"n\",\"crashreportenable\":\"n\","
				+ "\"guestloginpopupenable\":\"n\",\"reviewenable\":\"n\",\"friendinvite\":\"n\"}}");
			WWWNetworkManager.SetKey(Net_Data.GetInstance().m_strEncrytionKey);
		}

		/// <summary>The request path of a type, as the client builds it under the server's URL.</summary>
		public static string PathOf(EnumList.eWEBCOMM eType)
		{
			return Net_Data.GetInstance().GetUrl(eType).Substring(Game_Setting.Get_WebServerUrl().Length);
		}

		/// <summary>Sets the reply fields (a JSON object's members, "value" and "server_ver" added) for a request type.</summary>
		public void Answer(EnumList.eWEBCOMM eType, string fields)
		{
			AnswerPath(PathOf(eType), fields);
		}

		/// <summary>The same for a path that is no request type, such as the ranking server's "marble/..." calls.</summary>
		public void AnswerPath(string path, string fields)
		{
			lock (m_Replies)
			{
				m_Replies[path] = fields;
			}
		}

		/// <summary>The requests received so far: path and the decoded JSON body.</summary>
		public List<KeyValuePair<string, string>> Requests
		{
			get { lock (m_Requests) { return new List<KeyValuePair<string, string>>(m_Requests); } }
		}

		/// <summary>Sends a request the way the screens do and runs frames until its reply was handled.</summary>
		public LitJson.JsonData Request(EnumList.eWEBCOMM eType)
		{
			int nBefore = Requests.Count;
			Net_Mgr.GetInstance().Web_Request(eType);
			Player.RunUntil(() => Requests.Count > nBefore && Net_Data.GetInstance().m_RecvMsg != string.Empty);
			KeyValuePair<string, string> sent = Requests[nBefore];
			return LitJson.JsonMapper.ToObject(sent.Value);
		}

		void Serve()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = m_Listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				string param = string.Empty;
				foreach (string pair in body.Split('&'))
				{
					if (pair.StartsWith("param1="))
					{
						param = WWWNetworkManager.BPDecrypt_Base64(WebUtility.UrlDecode(pair.Substring(7)));
					}
				}
				string path = context.Request.Url.AbsolutePath.TrimStart('/');
				string fields;
				lock (m_Replies)
				{
					if (!m_Replies.TryGetValue(path, out fields))
					{
						fields = null;
					}
				}
				string reply = fields == null ? "{\"value\":-1,\"server_ver\":0}" : "{\"value\":0,\"server_ver\":0" + (fields.Length > 0 ? "," + fields : "") + "}";
				lock (m_Requests)
				{
					m_Requests.Add(new KeyValuePair<string, string>(path, param));
				}
				byte[] bytes = Encoding.UTF8.GetBytes(WWWNetworkManager.BPEncrypt_Base64(reply));
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			m_Listener.Stop();
			m_Listener.Close();
		}
	}
}
