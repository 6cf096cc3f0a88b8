// Stand-in for the game's log server: listens on loopback, takes each posted form, prints its path
// with its fields, keeps them for the caller and answers an empty JSON object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public class LogServer : IDisposable
{
	public class Post
	{
		public string Path;
		public Dictionary<string, string> Fields;
	}

	readonly HttpListener listener = new HttpListener();
	readonly List<Post> posts = new List<Post>();
	public string BaseUrl { get; private set; }

	public LogServer()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		BaseUrl = "http://" + IPAddress.Loopback + ":" + port + "/";
		listener.Prefixes.Add(BaseUrl);
		listener.Start();
		Task.Run(Serve);
	}

	public List<Post> Posts { get { lock (posts) return posts.ToList(); } }

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			var post = new Post
			{
				Path = context.Request.Url.AbsolutePath,
				Fields = body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('='))
					.ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "")
			};
			Console.WriteLine("[log server] " + post.Path + " " + string.Join(" ", post.Fields.Select(f => f.Key + "=" + f.Value)));
			lock (posts) posts.Add(post);
			byte[] answer = System.Text.Encoding.UTF8.GetBytes("{}");
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
		}
	}

	public void Dispose() { listener.Close(); }
}
