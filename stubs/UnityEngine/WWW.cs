// Stands in for Unity's WWW and WWWForm: real HTTP through System.Net.Http; a coroutine yielding a WWW waits until isDone.
// The setting GAME_HTTP_HOST (an environment variable, e.g. 127.0.0.1:8080) sends every request to that host instead,
// keeping the path and query: the game's servers are then the server stand-in on this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		readonly List<KeyValuePair<string, byte[]>> m_Files = new List<KeyValuePair<string, byte[]>>();

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents) { m_Files.Add(new KeyValuePair<string, byte[]>(fieldName, contents)); }

		internal HttpContent Content()
		{
			if (m_Files.Count == 0) return new FormUrlEncodedContent(m_Fields);
			var multi = new MultipartFormDataContent();
			foreach (var f in m_Fields) multi.Add(new StringContent(f.Value, Encoding.UTF8), f.Key);
			foreach (var f in m_Files) multi.Add(new ByteArrayContent(f.Value), f.Key, f.Key + ".dat");
			return multi;
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();
		readonly Task m_Task;
		byte[] m_Bytes = new byte[0];
		string m_Error;

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form) { m_Task = Fetch(Redirect(url), form); }

		static string Redirect(string url)
		{
			string host = Environment.GetEnvironmentVariable("GAME_HTTP_HOST");
			if (string.IsNullOrEmpty(host)) return url;
			Uri uri = new Uri(url);
			return "http://" + host + uri.PathAndQuery;
		}

		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage r = form == null ? await s_Client.GetAsync(url) : await s_Client.PostAsync(url, form.Content());
				m_Bytes = await r.Content.ReadAsByteArrayAsync();
				if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { m_Error = e.Message; }
		}

		/// <summary>
		/// The version is ignored and nothing is cached, so each call is a fresh download, where
		/// Unity keeps bundles in its cache by version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public bool isDone { get { return m_Task.IsCompleted; } }
		public string error { get { return isDone ? m_Error : null; } }
		public string text { get { return isDone ? Encoding.UTF8.GetString(m_Bytes) : ""; } }
		/// <summary>
		/// Each read gives a new empty Texture2D and ignores the downloaded bytes, while Unity
		/// decodes them as an image.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(); } }
		public void Dispose() { }
	}
}
