// The engine's stand-in: WWW and WWWForm, web requests made for real over HTTP.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	// A request starts when the WWW is made and runs in the background; a coroutine may yield it
	// and resumes once it is done. As in the engine, a request sent over the network is seen done
	// (or failed) no sooner than the frame after the one that made it, however fast the answer.
	// Requests to one server reach it in the order they were made, one at a time: each is sent once
	// the one made before it was answered (the game sends whole states, such as several saves of its
	// missions in one frame, and takes the last as the server's).
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();
		// The last request made to each server (scheme, host and port), done once it was answered.
		static readonly Dictionary<string, Task> s_Last = new Dictionary<string, Task>();
		internal static int s_InFlight;

		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		readonly object m_Lock = new object();
		volatile bool m_Done;
		int m_SentFrame = -1;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		Texture2D m_Texture;
		AssetBundle m_Bundle;

		public WWW(string url)
		{
			this.url = url;
			Send(HttpMethod.Get, null, null);
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Send(HttpMethod.Post, form.data, form.headers);
		}

		// Raw bytes are posted as a form, as the engine does.
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			Hashtable headers = new Hashtable();
			headers["Content-Type"] = "application/x-www-form-urlencoded";
			Send(HttpMethod.Post, postData, headers);
		}

		// The engine's cache: a bundle downloaded once for a URL and version is loaded from it, done
		// at once, instead of being downloaded again.
		static readonly Dictionary<string, byte[]> s_Cache = new Dictionary<string, byte[]>();
		string m_CacheKey;

		WWW() { }

		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
		{
			string key = version + " " + url;
			lock (s_Cache)
			{
				byte[] cached;
				if (s_Cache.TryGetValue(key, out cached))
				{
					WWW loaded = new WWW { url = url };
					loaded.Finish(cached, null);
					return loaded;
				}
			}
			WWW www = new WWW { url = url, m_CacheKey = key };
			www.Send(HttpMethod.Get, null, null);
			return www;
		}

		public string url { get; private set; }

		public bool isDone { get { return m_Done && Time.frameCount > m_SentFrame; } }

		public float progress { get { return isDone ? 1f : 0f; } }

		// Null while running and on success; the failure or the HTTP status otherwise.
		public string error { get { if (!isDone) return null; lock (m_Lock) return m_Error; } }

		public byte[] bytes { get { lock (m_Lock) return m_Bytes; } }

		public int bytesDownloaded { get { return bytes.Length; } }

		public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }

		// The downloaded image as a texture; data that is no image gives the engine's 8x8
		// stand-in texture.
		public Texture2D texture
		{
			get
			{
				if (!isDone) return null;
				if (m_Texture == null)
				{
					m_Texture = new Texture2D(8, 8);
					m_Texture.LoadImage(bytes);
				}
				return m_Texture;
			}
		}

		// A finished download of a file "<name>.asset" is the bundle <name> (see AssetBundle);
		// other data is no bundle.
		public AssetBundle assetBundle
		{
			get
			{
				if (!isDone || error != null) return null;
				string file = System.IO.Path.GetFileName(new Uri(url).AbsolutePath);
				if (m_Bundle == null && file.EndsWith(".asset")) m_Bundle = new AssetBundle(file.Substring(0, file.Length - 6));
				return m_Bundle;
			}
		}

		public void Dispose()
		{
			m_Cancel.Cancel();
		}

		void Send(HttpMethod method, byte[] body, Hashtable headers)
		{
			m_SentFrame = Time.frameCount;
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(method, url);
			}
			catch (Exception e)
			{
				Finish(new byte[0], e.Message);
				return;
			}
			if (body != null)
			{
				request.Content = new ByteArrayContent(body);
				if (headers != null)
					foreach (DictionaryEntry header in headers)
					{
						string name = header.Key.ToString(), value = header.Value == null ? "" : header.Value.ToString();
						if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
							request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(value);
						else if (!name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
							request.Headers.TryAddWithoutValidation(name, value);
					}
			}
			Interlocked.Increment(ref s_InFlight);
			TaskCompletionSource<bool> answered = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
			Task before;
			lock (s_Last)
			{
				string server = request.RequestUri != null && request.RequestUri.IsAbsoluteUri ? request.RequestUri.GetLeftPart(UriPartial.Authority) : url ?? string.Empty;
				s_Last.TryGetValue(server, out before);
				s_Last[server] = answered.Task;
			}
			Task.Run(async () =>
			{
				try
				{
					if (before != null) await before;
					using (HttpResponseMessage response = await s_Client.SendAsync(request, m_Cancel.Token))
					{
						byte[] data = await response.Content.ReadAsByteArrayAsync();
						Finish(data, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
					}
				}
				catch (Exception e)
				{
					Finish(new byte[0], e.Message);
				}
				finally
				{
					answered.SetResult(true);
					Interlocked.Decrement(ref s_InFlight);
					request.Dispose();
				}
			});
		}

		void Finish(byte[] data, string failure)
		{
			lock (m_Lock)
			{
				m_Bytes = data;
				m_Error = failure;
			}
			if (m_CacheKey != null && failure == null)
				lock (s_Cache) s_Cache[m_CacheKey] = data;
			m_Done = true;
		}
	}

	// Fields posted as application/x-www-form-urlencoded.
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

		// A fresh table each time: changing it does not change the form.
		public Hashtable headers
		{
			get
			{
				Hashtable table = new Hashtable();
				table["Content-Type"] = "application/x-www-form-urlencoded";
				return table;
			}
		}

		public byte[] data
		{
			get
			{
				StringBuilder body = new StringBuilder();
				foreach (KeyValuePair<string, string> entry in m_Fields)
				{
					if (body.Length > 0) body.Append('&');
					body.Append(Escape(entry.Key)).Append('=').Append(Escape(entry.Value));
				}
				return Encoding.UTF8.GetBytes(body.ToString());
			}
		}

		static string Escape(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}
}
