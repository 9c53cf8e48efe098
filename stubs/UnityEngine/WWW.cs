// Stand-in for the Unity 4.x engine: WWW (real HTTP GET/POST and file:// reads) and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	// Starts at construction; a coroutine that yields it resumes once it has finished. file:// reads finish at once.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		readonly string url;
		volatile bool done;
		Task fetch;
		string err;
		byte[] data = new byte[0];
		Texture2D tex;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			if (url.StartsWith("file://"))
			{
				try { data = File.ReadAllBytes(url.Substring(7)); }
				catch (Exception e) { err = e.Message; }
				done = true;
			}
			else fetch = Task.Run(() => Fetch(form));
		}

		async Task Fetch(WWWForm form)
		{
			try
			{
				using (HttpResponseMessage r = form == null ? await client.GetAsync(url)
					: await client.PostAsync(url, new FormUrlEncodedContent(form.fields)))
				{
					byte[] body = await r.Content.ReadAsByteArrayAsync();
					if (r.IsSuccessStatusCode) data = body;
					else err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { err = e.Message; }
			done = true;
		}

		// the host's frames run faster than the wall clock: a yielded request is finished by the next frame
		internal void Wait() { if (fetch != null) fetch.Wait(); }

		public float progress { get { return done ? 1f : 0f; } }
		// null on success
		public string error { get { return done ? err : null; } }
		public string text { get { return done ? Encoding.UTF8.GetString(data) : ""; } }
		public Texture2D texture
		{
			get { return !done ? null : tex ?? (tex = new Texture2D(data) { name = Path.GetFileName(url) }); }
		}
	}
}
