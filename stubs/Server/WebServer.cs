// The game server's web part and CDN in one plain stand-in on loopback: the gateway's config, the patch list, the web replies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using Network_Web;

namespace Server
{
	/// <summary>
	/// One HTTP listener on 127.0.0.1: paths under "cdn/" are the CDN (the files put there, and an
	/// empty patch list for the config's revision), every other path a web request. A web request's
	/// param1 is decoded as WWWNetworkManager encodes it and answered with "value" 0, "server_ver"
	/// and the reply fields for its path (an override set by Answer, else replies.json), their
	/// placeholders filled from what the client sent, encoded the same way.
	/// </summary>
	public sealed partial class WebServer : IDisposable
	{
		public const string QAConfigFile = "BpQACDNConfig.dat";

		static readonly Regex s_Placeholder = new Regex("\"\\{\\{([^\"|{}]*)\\|([^\"]*)\\}\\}\"");

		readonly HttpListener m_Listener = new HttpListener();
		readonly Dictionary<string, string> m_FileReplies = new Dictionary<string, string>();
		readonly Dictionary<string, string> m_Replies = new Dictionary<string, string>();
		readonly Dictionary<string, byte[]> m_Files = new Dictionary<string, byte[]>();
		readonly List<KeyValuePair<string, string>> m_Requests = new List<KeyValuePair<string, string>>();
		readonly List<KeyValuePair<string, Dictionary<string, string>>> m_Sent = new List<KeyValuePair<string, Dictionary<string, string>>>();
		readonly Dictionary<string, int> m_Accounts = new Dictionary<string, int>();
		readonly List<string> m_CdnRequests = new List<string>();

		public string Url;
		public int Port;
		/// <summary>The CDN data revision the config names; its patch list is served empty unless one is put.</summary>
		public int Revision = 1;
		public string CompulsionPatchVersion = "0";
		/// <summary>The account index the first sign-in gets; each new sign-in key the next free one.</summary>
		public const int FirstAccount = 10001;
		/// <summary>The server's own account, the rival the replies name ("Rival", team 2): no sign-in gets it.</summary>
		public const int RivalAccount = 10002;
		public int ServerVersion = 0;
		/// <summary>A CDN path answered 404 while it is set.</summary>
		public string Failing;
		/// <summary>Gets each request path with its decoded body.</summary>
		public Action<string> Log;

		/// <summary>A server answering from the replies file (a JSON object: path → reply fields); null for overrides alone.</summary>
		public WebServer(string strRepliesFile = null)
		{
			if (strRepliesFile != null)
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(strRepliesFile)))
				{
					foreach (JsonProperty member in doc.RootElement.EnumerateObject())
					{
						m_FileReplies[member.Name] = Inner(member.Value.GetRawText());
					}
				}
			}
			WWWNetworkManager.SetKey(Net_Data.GetInstance().m_strEncrytionKey);
		}

		public string CdnUrl
		{
			get { return Url + "cdn/"; }
		}

		public void Start()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + Port + "/";
			m_Listener.Prefixes.Add(Url);
			m_Listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		/// <summary>
		/// The gateway's config (as BpCDNConfig parses it) with the web, CDN and update on this server and the battle server on the given port,
		/// each optional feature the client reads on (coupon, friend point gifts, the guest login notice, the review, friend invites).
		/// </summary>
		public string Config(int nBattlePort)
		{
			return "{\"value\":0,\"cdnInfo\":{\"domain_web\":\"" + Url + "\",\"domain_web_port\":\"" + Port
				+ "\",\"domain_update\":\"" + Url + "update\",\"domain_battle\":\"127.0.0.1\",\"domain_battle_port\":\"" + nBattlePort
				+ "\",\"domain_cdn\":\"" + CdnUrl + "\",\"cdndatarevision\":\"" + Revision + "\",\"recommendpatchversion\":\"0\","
				+ "\"compulsionpatchversion\":\"" + CompulsionPatchVersion + "\",\"patchpopupmessage\":\"-\",\"couponenable\":\"y\","
				+ "\"giftitemenable\":\"n\",\"giftsocialpointenable\":\"y\",\"crashreportenable\":\"n\",\"guestloginpopupenable\":\"y\","
				+ "\"reviewenable\":\"y\",\"friendinvite\":\"y\"}}";
		}

		/// <summary>Writes the config as the QA config file the downloader reads from the data folder.</summary>
		public void WriteQAConfig(string strDataDir, int nBattlePort)
		{
			File.WriteAllText(Path.Combine(strDataDir, QAConfigFile), Config(nBattlePort));
		}

		/// <summary>The request path of a type, as the client builds it under the web server's URL.</summary>
		public static string PathOf(EnumList.eWEBCOMM eType)
		{
			return Net_Data.GetInstance().GetUrl(eType).Substring(Game_Setting.Get_WebServerUrl().Length);
		}

		/// <summary>Sets the reply fields (a JSON object's members, "value" and "server_ver" added) for a request type, over the replies file; null drops them.</summary>
		public void Answer(EnumList.eWEBCOMM eType, string fields)
		{
			AnswerPath(PathOf(eType), fields);
		}

		/// <summary>The same for a path that is no request type, such as the ranking server's "marble/..." calls.</summary>
		public void AnswerPath(string path, string fields)
		{
			lock (m_Replies)
			{
				if (fields == null)
				{
					m_Replies.Remove(path);
				}
				else
				{
					m_Replies[path] = fields;
				}
			}
		}

		/// <summary>Puts a file on the CDN, at its path under the CDN URL ("<revision>/PatchList.json").</summary>
		public void Put(string path, string content)
		{
			lock (m_Files)
			{
				m_Files[path] = Encoding.UTF8.GetBytes(content);
			}
		}

		/// <summary>
		/// Puts the patch list naming every bundle the client loads after the download (Data_Asset's
		/// enums), each a file "<name>.asset" the engine stand-in reads as its src/Assets folder; returns the list.
		/// </summary>
		public string PutBundles()
		{
			List<string> bundles = new List<string>();
			foreach (Type type in new[] { typeof(ASSETCOMMON), typeof(ASSETMENU), typeof(ASSETGAME) })
				foreach (string name in Enum.GetNames(type))
					if (name != "MAX")
					{
						bundles.Add("{\"AssetFileName\":\"" + name + ".asset\",\"Version\":1,\"CRC\":0,\"FileSize\":6,\"ListDataNames\":[\"" + name + "\"]}");
						Put(Revision + "/" + name + ".asset", "bundle");
					}
			string list = "{\"Datas\":[" + string.Join(",", bundles) + "]}";
			Put(Revision + "/PatchList.json", list);
			return list;
		}

		/// <summary>The web requests received so far: path and the decoded JSON body.</summary>
		public List<KeyValuePair<string, string>> Requests
		{
			get { lock (m_Requests) { return new List<KeyValuePair<string, string>>(m_Requests); } }
		}

		/// <summary>The CDN paths asked for so far, under the CDN URL.</summary>
		public List<string> CdnRequests
		{
			get { lock (m_CdnRequests) { return new List<string>(m_CdnRequests); } }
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
				try
				{
					string path = context.Request.Url.AbsolutePath.TrimStart('/');
					byte[] bytes = path.StartsWith("cdn/") ? Cdn(path.Substring(4)) : Encoding.UTF8.GetBytes(Web(path, new StreamReader(context.Request.InputStream).ReadToEnd()));
					if (bytes == null)
					{
						context.Response.StatusCode = 404;
						bytes = new byte[0];
					}
					context.Response.ContentLength64 = bytes.Length;
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				}
				catch (Exception e) when (e is ObjectDisposedException || e is HttpListenerException
					|| e is InvalidOperationException && (!m_Listener.IsListening || e.TargetSite?.DeclaringType == typeof(HttpListenerResponse)))
				{
					// (the server was stopped while it answered, or the client went away, its response closed with it:
					// the reply is dropped)
					if (!m_Listener.IsListening)
						return;
				}
			}
		}

		byte[] Cdn(string path)
		{
			lock (m_CdnRequests)
			{
				m_CdnRequests.Add(path);
			}
			Log?.Invoke("cdn/" + path);
			byte[] bytes;
			lock (m_Files)
			{
				if (path == Failing)
				{
					return null;
				}
				if (m_Files.TryGetValue(path, out bytes))
				{
					return bytes;
				}
			}
			return path == Revision + "/PatchList.json" ? Encoding.UTF8.GetBytes("{\"Datas\":[]}") : null;
		}

		string Web(string path, string body)
		{
			string param = string.Empty;
			foreach (string pair in body.Split('&'))
			{
				if (pair.StartsWith("param1="))
				{
					param = WWWNetworkManager.BPDecrypt_Base64(WebUtility.UrlDecode(pair.Substring(7)));
				}
			}
			Log?.Invoke(path + " " + param);

			Dictionary<string, string> sent = new Dictionary<string, string>();
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(param))
				{
					foreach (JsonProperty member in doc.RootElement.EnumerateObject())
					{
						sent[member.Name] = member.Value.GetRawText();
					}
				}
			}
			catch (Exception)
			{
			}

			string fields;
			int nAccount = Account(path, sent);
			bool bFile;
			lock (m_Replies)
			{
				bFile = !m_Replies.TryGetValue(path, out fields);
				if (bFile && !m_FileReplies.TryGetValue(path, out fields))
				{
					fields = string.Empty;
				}
			}
			string reply;
			lock (m_Requests)
			{
				m_Requests.Add(new KeyValuePair<string, string>(path, param));
				m_Sent.Add(new KeyValuePair<string, Dictionary<string, string>>(path, sent));
				fields = Friends(path, sent, nAccount, fields, bFile);
				fields = Keep(path, sent, nAccount, fields, bFile);
				fields = Cards(path, sent, nAccount, fields, bFile);
				fields = Clubs(path, sent, nAccount, fields, bFile);
				fields = Stadiums(path, sent, nAccount, fields, bFile);
				reply = "{\"value\":0,\"server_ver\":" + ServerVersion + (fields.Trim().Length > 0 ? "," + s_Placeholder.Replace(fields, m => Fill(m.Groups[1].Value, m.Groups[2].Value, nAccount)) : "") + "}";
			}
			return WWWNetworkManager.BPEncrypt_Base64(reply);
		}

		/// <summary>
		/// The account a request is of: the one its "account_idx" names, but for the login the account
		/// of its sign-in key ("sns_idx"), a new one for a key not seen before, put in its "account_idx"
		/// for the reply (its own team and nickname come from that account's requests alone).
		/// </summary>
		int Account(string path, Dictionary<string, string> sent)
		{
			string key;
			if (path == "login" && sent.TryGetValue("sns_idx", out key))
			{
				key = key.Trim('"');
				int nAccount;
				bool bNew = false;
				lock (m_Accounts)
				{
					if (!m_Accounts.TryGetValue(key, out nAccount))
					{
						nAccount = FirstAccount + m_Accounts.Count;
						if (nAccount >= RivalAccount)
						{
							nAccount++;
						}
						m_Accounts[key] = nAccount;
						bNew = true;
					}
				}
				if (bNew)
				{
					NewFriends(nAccount);
				}
				sent["account_idx"] = nAccount.ToString();
			}
			return Of(sent);
		}

		/// <summary>The nickname an account (by its index, the battle login's id) made its team with; null for an account not signed in or no team yet.</summary>
		public string Nickname(long lAccount)
		{
			int nAccount = (int)lAccount;
			if (lAccount != nAccount || !IsAccount(nAccount))
			{
				return null;
			}
			string nickname;
			lock (m_Requests)
			{
				nickname = JsonSerializer.Deserialize<string>(Fill("game/teamcreate:nickname", string.Empty, nAccount));
			}
			return nickname.Length > 0 ? nickname : null;
		}

		/// <summary>The latest account signed in, but the one given, that made its team; 0 none.</summary>
		int Other(int nAccount)
		{
			for (int i = m_Sent.Count - 1; i >= 0; i--)
			{
				int nOther = Of(m_Sent[i].Value);
				if (m_Sent[i].Key == "game/teamcreate" && nOther != nAccount && IsAccount(nOther))
				{
					return nOther;
				}
			}
			return 0;
		}

		bool IsAccount(int nAccount)
		{
			lock (m_Accounts)
			{
				return m_Accounts.ContainsValue(nAccount);
			}
		}

		static int Of(Dictionary<string, string> sent)
		{
			string value;
			int nAccount;
			return sent.TryGetValue("account_idx", out value) && int.TryParse(value, out nAccount) ? nAccount : 0;
		}

		/// <summary>
		/// A placeholder's value as JSON: the field "name" of the latest request of the account that sent
		/// it (this one first), or "path:field" of the account's latest request to that path; "~name" the
		/// same of another account (the one given, else the latest other one signed in that made its team); else the default.
		/// </summary>
		string Fill(string name, string strDefault, int nAccount, int nOther = 0)
		{
			if (name.StartsWith("*"))
			{
				// "*name": the "|"-separated list the client sent in that field, as a JSON array of numbers.
				string list = JsonSerializer.Deserialize<string>(Fill(name.Substring(1), string.Empty, nAccount, nOther));
				return "[" + string.Join(",", list.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)) + "]";
			}
			if (name.StartsWith("~"))
			{
				name = name.Substring(1);
				nAccount = nOther != 0 ? nOther : Other(nAccount);
				if (nAccount == 0)
				{
					return Default(strDefault);
				}
			}
			int nCut = name.IndexOf(':');
			string path = nCut >= 0 ? name.Substring(0, nCut) : null;
			string field = nCut >= 0 ? name.Substring(nCut + 1) : name;
			for (int i = m_Sent.Count - 1; i >= 0; i--)
			{
				if (Of(m_Sent[i].Value) != nAccount || path != null && m_Sent[i].Key != path)
				{
					continue;
				}
				string value;
				if (m_Sent[i].Value.TryGetValue(field, out value))
				{
					return value;
				}
				if (path != null)
				{
					break;
				}
			}
			return Default(strDefault);
		}

		static string Default(string strDefault)
		{
			double d;
			if (strDefault == "true" || strDefault == "false" || strDefault == "null"
				|| double.TryParse(strDefault, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
			{
				return strDefault;
			}
			return JsonSerializer.Serialize(strDefault);
		}

		/// <summary>A JSON object's text without its braces: its members.</summary>
		static string Inner(string strObject)
		{
			strObject = strObject.Trim();
			return strObject.Substring(1, strObject.Length - 2).Trim();
		}

		public void Dispose()
		{
			m_Listener.Stop();
			m_Listener.Close();
		}
	}
}
