// Stand-in for the Unity engine (headless): WWW as an HTTP GET run in the background.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Downloads a URL in the background; a coroutine may wait on it.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> m_Task;
		string m_Error;

		/// <summary>Starts the GET.</summary>
		public WWW(string url)
		{
			m_Task = Task.Run(async () => {
				try
				{
					using (HttpResponseMessage r = await s_Client.GetAsync(url))
					{
						if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
						return await r.Content.ReadAsByteArrayAsync();
					}
				}
				catch (Exception e) { m_Error = e.Message; return new byte[0]; }
			});
		}

		/// <summary>Whether the download ended.</summary>
		public bool isDone { get { return m_Task.IsCompleted; } }
		/// <summary>The error, or null.</summary>
		public string error { get { m_Task.Wait(); return m_Error; } }
		/// <summary>The body as text.</summary>
		public string text { get { return Encoding.UTF8.GetString(m_Task.Result); } }

		/// <summary>The body as an image; its size is read from a PNG header, anything else is the 8x8 dummy.</summary>
		public Texture2D texture
		{
			get
			{
				byte[] b = m_Task.Result;
				if (b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
					return new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
				return new Texture2D(8, 8);
			}
		}

		/// <summary>Frees the download.</summary>
		public void Dispose() { }
	}
}
