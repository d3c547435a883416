// Stands in for UnityEngine.WWW and WWWForm: real HTTP with HttpClient, in the background. Every request goes to the
// base URL in env MAGICTEMPLE_SERVER with the original URL's path and query (the host is replaced, as a hosts file
// would); unset or empty, the request fails at once with error "offline", as on a phone with no connection.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		static readonly List<Task> inFlight = new List<Task>();

		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;
		string errorText;
		byte[] body = new byte[0];

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			string server = Environment.GetEnvironmentVariable("MAGICTEMPLE_SERVER");
			if (string.IsNullOrEmpty(server))
			{
				errorText = "offline";
				done = true;
				return;
			}
			string target = server.TrimEnd('/') + new Uri(url).PathAndQuery;
			HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, target);
			if (form != null)
				request.Content = new FormUrlEncodedContent(form.fields);
			lock (inFlight) inFlight.Add(Task.Run(() => Send(request)));
		}

		// Called by each frame first: the loopback server answers within a frame, as a fast network would, so that a
		// request made in one frame is done by the next whatever the speed of the simulated clock.
		internal static void Settle()
		{
			Task[] pending;
			lock (inFlight) { pending = inFlight.ToArray(); inFlight.Clear(); }
			Task.WaitAll(pending, 5000);
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token))
				{
					body = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				errorText = e.Message;
			}
			done = true;
		}

		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? errorText : null; } }
		public byte[] bytes { get { return done ? body : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public void Dispose()
		{
			cancel.Cancel();
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}
}
