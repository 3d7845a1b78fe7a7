// Stand-in for the game's servers: a small HTTP/1.0-1.1 server on 127.0.0.1 that answers the
// login pages and DBManager's pages from state kept in memory for the run. The game's fixed
// hosts reach it through http_proxy=http://127.0.0.1:PORT, so a request line carries an absolute
// URI; only its path and query are read. Each reply is XML: <reply><result success="yes|no"
// error="..." values.../>rows...</reply>. Start also starts the chat and billing servers on TCP
// (ChatServer.cs, BillingServer.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security;
using System.Text;
using System.Threading;

public partial class GameServer
{
	// Settings: the login reply gives these ports with 127.0.0.1 for the chat and billing servers
	// (0 = any free port, set when they start).
	public int HttpPort;
	public int ChatPort;
	public int BillingPort;
	public string RootURL = "http://game.example/mobile/";
	public string BannerLinkURL = string.Empty;
	public string NewVersionEventReward = string.Empty;
	public string NoticeTitle = string.Empty;
	public string NoticeText = string.Empty;

	TcpListener listener;

	public GameServer(string tablePath)
	{
		LoadTables(tablePath);
	}

	/// <summary>Starts answering HTTP on 127.0.0.1:port (0 = any free port), and the chat and
	/// billing servers on ChatPort and BillingPort.</summary>
	public void Start(int port)
	{
		StartChat();
		StartBilling();
		listener = Listen(port, Serve);
		HttpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	/// <summary>Listens on 127.0.0.1:port (0 = any free port) and serves each connection on a
	/// thread of its own.</summary>
	static TcpListener Listen(int port, Action<TcpClient> serve)
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, port);
		l.Start();
		Thread thread = new Thread(delegate ()
		{
			while (true)
			{
				TcpClient client;
				try { client = l.AcceptTcpClient(); }
				catch (SocketException) { return; }
				catch (ObjectDisposedException) { return; }
				new Thread(delegate () { serve(client); }) { IsBackground = true }.Start();	// a thread each: a busy pool delays no reply
			}
		});
		thread.IsBackground = true;
		thread.Start();
		return l;
	}

	public void Stop()
	{
		listener.Stop();
		chatListener.Stop();
		billingListener.Stop();
	}

	static void Main(string[] args)
	{
		string table = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scenes.json");
		int port = 0;
		GameServer server = null;
		Dictionary<string, string> options = new Dictionary<string, string>();
		for (int i = 0; i + 1 < args.Length; i += 2)
			options[args[i]] = args[i + 1];
		if (options.ContainsKey("--table"))
			table = options["--table"];
		if (options.ContainsKey("--port"))
			port = int.Parse(options["--port"]);
		server = new GameServer(table);
		if (options.ContainsKey("--chat-port"))
			server.ChatPort = int.Parse(options["--chat-port"]);
		if (options.ContainsKey("--billing-port"))
			server.BillingPort = int.Parse(options["--billing-port"]);
		if (options.ContainsKey("--notice-title"))
			server.NoticeTitle = options["--notice-title"];
		if (options.ContainsKey("--notice-text"))
			server.NoticeText = options["--notice-text"];
		if (options.ContainsKey("--banner-url"))
			server.BannerLinkURL = options["--banner-url"];
		if (options.ContainsKey("--event-reward"))
			server.NewVersionEventReward = options["--event-reward"];
		server.Start(port);
		Console.WriteLine("GameServer http " + server.HttpPort + " chat " + server.ChatPort + " billing " + server.BillingPort);
		Thread.Sleep(Timeout.Infinite);
	}

	void Serve(TcpClient client)
	{
		using (client)
		{
			NetworkStream stream = client.GetStream();
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string line = reader.ReadLine();
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			if (line == null)
				return;

			// GET http://host/path/Page.asp?a=1&b=2 HTTP/1.1 (or a path alone)
			string target = line.Split(' ')[1];
			int start = target.IndexOf("://");
			if (start >= 0)
				target = target.Substring(target.IndexOf('/', start + 3));
			string query = string.Empty;
			int q = target.IndexOf('?');
			if (q >= 0)
			{
				query = target.Substring(q + 1);
				target = target.Substring(0, q);
			}
			string page = target.Substring(target.LastIndexOf('/') + 1).Replace(".asp", "");

			Dictionary<string, string> values = new Dictionary<string, string>();
			foreach (string pair in query.Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0)
					values[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
			}

			string status = "200 OK";
			string body;
			lock (this)
				body = Handle(page, values);
			if (body == null)
			{
				status = "404 Not Found";
				body = string.Empty;
			}
			byte[] content = Encoding.UTF8.GetBytes(body);
			// A client that reached this server as its proxy reads Proxy-Connection: without it, it may send
			// its next request on this connection while it closes.
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: "
				+ content.Length + "\r\nConnection: close\r\nProxy-Connection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(content, 0, content.Length);
		}
	}

	/// <summary>Runs the page of that name (a method taking a Request); null for no such page.</summary>
	string Handle(string page, Dictionary<string, string> values)
	{
		MethodInfo method = GetType().GetMethod(page, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(Request) }, null);
		if (method == null)
			return null;
		Request r = new Request(values);
		try
		{
			method.Invoke(this, new object[] { r });
			return r.Reply(true, string.Empty);
		}
		catch (TargetInvocationException e)
		{
			return new Request(values).Reply(false, e.InnerException.Message);
		}
	}

	/// <summary>A page's query values, and the values and rows of its reply.</summary>
	public class Request
	{
		readonly Dictionary<string, string> values;
		readonly StringBuilder result = new StringBuilder();
		readonly StringBuilder rows = new StringBuilder();

		public Request(Dictionary<string, string> values)
		{
			this.values = values;
		}

		public string S(string name)
		{
			string v;
			return values.TryGetValue(name, out v) ? v : string.Empty;
		}

		public int I(string name)
		{
			int v;
			if (!int.TryParse(S(name), out v))
				throw new Exception("Bad value of " + name);
			return v;
		}

		public void Set(string name, object value)
		{
			result.Append(Attr(name, value));
		}

		public void Row(string tag, params object[] nameValues)
		{
			rows.Append("<" + tag);
			for (int i = 0; i + 1 < nameValues.Length; i += 2)
				rows.Append(Attr((string)nameValues[i], nameValues[i + 1]));
			rows.Append("/>");
		}

		static string Attr(string name, object value)
		{
			if (value is bool)
				value = (bool)value ? 1 : 0;
			return " " + name + "=\"" + SecurityElement.Escape(value.ToString()).Replace("\n", "&#10;") + "\"";
		}

		public string Reply(bool success, string error)
		{
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?><reply><result" + Attr("success", success ? "yes" : "no")
				+ Attr("error", error) + result + "/>" + rows + "</reply>";
		}
	}
}
