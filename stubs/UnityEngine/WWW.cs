// Stand-in for the Unity engine: WWW, answered from the STANDIN_WWW_ROOT folder or by a real HTTP GET; offline it fails.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient();
		byte[] data = new byte[0];
		string failure;
		volatile bool finished;

		public WWW(string url)
		{
			string root = Environment.GetEnvironmentVariable("STANDIN_WWW_ROOT");
			if (Application.Offline)
			{
				failure = "Unable to resolve host: no network";
				finished = true;
				return;
			}
			if (!string.IsNullOrEmpty(root))
			{
				// With STANDIN_WWW_ROOT set, only the URL's file name picks a local file, ignoring
				// host and folders, and the result is ready at once; Unity downloads the URL
				// itself.
				string file = Path.Combine(root, Path.GetFileName(new Uri(url).AbsolutePath));
				if (File.Exists(file))
					data = File.ReadAllBytes(file);
				else
					failure = "404 Not Found";
				finished = true;
				return;
			}
			client.GetAsync(url).ContinueWith(t => {
				try
				{
					HttpResponseMessage response = t.Result;
					if (response.IsSuccessStatusCode)
						data = response.Content.ReadAsByteArrayAsync().Result;
					else
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e)
				{
					failure = e.GetBaseException().Message;
				}
				finished = true;
			});
		}

		public bool isDone {
			get { return finished; }
		}

		public string error {
			get { return finished ? failure : null; }
		}

		public byte[] bytes {
			get { return finished ? data : new byte[0]; }
		}

		public string text {
			get { return Encoding.UTF8.GetString(bytes); }
		}
	}
}
