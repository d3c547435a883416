// Stands in for the web servers the game's code names (timeapi.org, telize.com geoip, google.com, graph.facebook.com
// pictures): one loopback HTTP server (HttpListener on 127.0.0.1, a free port) that the WWW stand-in reaches through
// MAGICTEMPLE_SERVER. /utc/now.json: the real current UTC time; /geoip: the local player's country from the players
// file; /: 200 "ok" (connection check); /<id>/picture: a blank (transparent) 1x1 PNG; anything else 404.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace StandIns
{
	public static class StandInServer
	{
		static readonly byte[] BlankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

		static readonly object gate = new object();
		static HttpListener listener;
		static string baseUrl;

		// Starts the server once per process; returns its base URL "http://127.0.0.1:PORT".
		public static string Start()
		{
			lock (gate)
			{
				if (listener != null)
					return baseUrl;
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				baseUrl = "http://127.0.0.1:" + port;
				listener = new HttpListener();
				listener.Prefixes.Add(baseUrl + "/");
				listener.Start();
				HttpListener running = listener;
				Task.Run(() => Serve(running));
				return baseUrl;
			}
		}

		public static void Stop()
		{
			lock (gate)
			{
				if (listener == null)
					return;
				listener.Close();
				listener = null;
				baseUrl = null;
			}
		}

		static async Task Serve(HttpListener running)
		{
			while (running.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await running.GetContextAsync();
				}
				catch (Exception)
				{
					return; // stopped
				}
				try
				{
					Answer(context);
				}
				catch (Exception e)
				{
					Console.WriteLine("ERROR: StandInServer: " + e.Message);
					context.Response.Abort();
				}
			}
		}

		static void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			string[] parts = path.Trim('/').Split('/');
			if (path == "/utc/now.json")
			{
				DateTime now = DateTime.UtcNow;
				JObject time = new JObject {
					{ "dateString", now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "+00:00" },
					{ "unixtime", new DateTimeOffset(now).ToUnixTimeSeconds() },
					{ "utc_offset", "+00:00" },
					{ "timezone", "UTC" } };
				Send(context, 200, "application/json", Encoding.UTF8.GetBytes(time.ToString(Newtonsoft.Json.Formatting.None)));
			}
			else if (path == "/geoip")
			{
				JObject geo = new JObject { { "country_code", PlayersFile.Load().local.country } };
				Send(context, 200, "application/json", Encoding.UTF8.GetBytes(geo.ToString(Newtonsoft.Json.Formatting.None)));
			}
			else if (path == "/" && context.Request.HttpMethod == "GET")
			{
				Send(context, 200, "text/plain", Encoding.UTF8.GetBytes("ok"));
			}
			else if (parts.Length == 2 && parts[1] == "picture" && parts[0].Length > 0)
			{
				Send(context, 200, "image/png", BlankPng);
			}
			else
			{
				Send(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
			}
		}

		static void Send(HttpListenerContext context, int status, string contentType, byte[] body)
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = contentType;
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}
}
