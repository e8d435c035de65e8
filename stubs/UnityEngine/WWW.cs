// Stand-in for the Unity engine: WWW, a real HTTP GET or file:// read that a coroutine can wait on.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		volatile bool done;
		byte[] data = new byte[0];
		public string url { get; }
		public string error { get; private set; }
		public bool isDone => done;
		public byte[] bytes => done ? data : new byte[0];
		public string text => System.Text.Encoding.UTF8.GetString(bytes);
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public WWW(string url)
		{
			this.url = url;
			Task.Run(async () =>
			{
				try
				{
					if (url.StartsWith("file://")) data = await File.ReadAllBytesAsync(new Uri(url).LocalPath);
					else using (var r = await http.GetAsync(url))
						{
							data = await r.Content.ReadAsByteArrayAsync();
							if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
						}
				}
				catch (Exception x) { error = x.Message; data = new byte[0]; }
				done = true;
			});
		}
		/// <summary>
		/// Dispose does nothing here, so a running request still finishes, unlike Unity's WWW,
		/// which aborts it.
		/// </summary>
		public void Dispose() { }
	}
}
