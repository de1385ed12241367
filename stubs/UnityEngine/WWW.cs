/* Stand-in for the Unity engine: WWW - an HTTP GET run in the background; relative urls resolve against env UNITY_WWW_BASE (default http://127.0.0.1:8089/). */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		volatile bool done;
		byte[] data;
		string err;

		public bool isDone { get { return done; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done ? data ?? new byte[0] : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public WWW(string url)
		{
			if (!url.Contains("://"))
			{
				string b = Environment.GetEnvironmentVariable("UNITY_WWW_BASE");
				url = new Uri(new Uri(string.IsNullOrEmpty(b) ? "http://127.0.0.1:8089/" : b), url).ToString();
			}
			Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage r = await client.GetAsync(url))
					{
						data = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				catch (Exception e) { err = e.InnerException?.Message ?? e.Message; }
				done = true;
			});
		}

		/// <summary>
		/// Does nothing in this stub, so a running request is neither aborted nor released, unlike
		/// Unity, where Dispose stops the download.
		/// </summary>
		public void Dispose() { }
	}
}
