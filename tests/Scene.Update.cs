using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

static partial class Scene
{
	public const string BundlePath = "/bundles/Unity5.4/";

	/// <summary>The update screen: CheckForUpdate on a canvas with its message, bar and buttons, and the bundle list manager;
	/// the game's build order and scenes.</summary>
	public static CheckForUpdate UpdateScreen()
	{
		MenuScene.Register();
		var canvas = Obj("Canvas");
		var update = canvas.AddComponent<CheckForUpdate>();
		update.messageObj = Obj("Message", canvas.transform, default(Vector3), typeof(Text)).GetComponent<Text>();
		update.progressBar = Obj("ProgressBar", canvas.transform, default(Vector3), typeof(Image)).GetComponent<Image>();
		update.skipBtn = Obj("Skip", canvas.transform);
		update.retryBtn = Obj("Retry", canvas.transform);
		Obj("AssetBundleManager", null, default(Vector3), typeof(AssetBundleDataManager));
		return update;
	}

	/// <summary>The config.json the server gives: the three bundles (DOCKYARD, DUBAI, HOTEL) at one version.</summary>
	public static string Config(int version)
	{
		string Entry(string n) { return "{\"link\":\"" + GameConsts.Consts.ASSETBUNDLE_LINK + n + "\",\"version\":" + version + "}"; }
		return "{\"android\":{\"assetBundles\":[" + Entry("dockyard") + "," + Entry("dubai") + "," + Entry("hotel") + "]}}";
	}

	/// <summary>Points the game's config and bundle hosts at a loopback port.</summary>
	public static void MapHosts(int configPort, int bundlePort)
	{
		Host.HostNames["downloads.example"] = "127.0.0.1:" + configPort;
		Host.HostNames["assets.example"] = "127.0.0.1:" + bundlePort;
	}

	/// <summary>A loopback port nothing listens on: the server is down.</summary>
	public static int ClosedPort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>Runs frames until the condition holds, for at most some seconds of real time (downloads run on their own threads).</summary>
	public static bool StepUntil(Func<bool> done, double seconds = 10)
	{
		var clock = Stopwatch.StartNew();
		while (!done())
		{
			if (clock.Elapsed.TotalSeconds > seconds) return false;
			Host.Step();
			Thread.Sleep(2);
		}
		return true;
	}

	/// <summary>
	/// A loopback HTTP server: answers the files it holds, 404 otherwise. A held file sends half its bytes and
	/// waits for Release (at most 10 s). Stops when disposed.
	/// </summary>
	public sealed class Server : IDisposable
	{
		readonly HttpListener m_Listener = new HttpListener();
		TaskCompletionSource m_Gate = Open();
		readonly ConcurrentDictionary<string, (byte[] bytes, bool held)> m_Files = new ConcurrentDictionary<string, (byte[], bool)>();
		readonly ConcurrentDictionary<string, int> m_Hits = new ConcurrentDictionary<string, int>();
		public readonly int Port;

		public Server()
		{
			// the test thread, a pool thread, steps frames while downloads and answers run on the pool
			ThreadPool.GetMinThreads(out int workers, out int io);
			ThreadPool.SetMinThreads(Math.Max(workers, 8), io);
			Port = ClosedPort();
			m_Listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
			m_Listener.Start();
			Task.Run(Serve);
		}

		public void File(string path, string text) { m_Files[path] = (System.Text.Encoding.UTF8.GetBytes(text), false); }
		public void Bundle(string name, bool held = false) { m_Files[BundlePath + name] = (new byte[1000], held); if (held && m_Gate.Task.IsCompleted) m_Gate = new TaskCompletionSource(); }
		static TaskCompletionSource Open() { var g = new TaskCompletionSource(); g.SetResult(); return g; }
		public void Release() { m_Gate.TrySetResult(); }
		public int HitsOf(string path) { return m_Hits.TryGetValue(path, out var n) ? n : 0; }

		async Task Serve()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await m_Listener.GetContextAsync(); } catch { return; }
				_ = Answer(ctx);
			}
		}

		async Task Answer(HttpListenerContext ctx)
		{
			try
			{
				string path = ctx.Request.Url.AbsolutePath;
				m_Hits.AddOrUpdate(path, 1, (k, n) => n + 1);
				if (!m_Files.TryGetValue(path, out var file)) { ctx.Response.StatusCode = 404; ctx.Response.Close(); return; }
				ctx.Response.ContentLength64 = file.bytes.Length;
				int half = file.held ? file.bytes.Length / 2 : file.bytes.Length;
				await ctx.Response.OutputStream.WriteAsync(file.bytes, 0, half);
				await ctx.Response.OutputStream.FlushAsync();
				if (file.held) await Task.WhenAny(m_Gate.Task, Task.Delay(TimeSpan.FromSeconds(10)));
				await ctx.Response.OutputStream.WriteAsync(file.bytes, half, file.bytes.Length - half);
				ctx.Response.Close();
			}
			catch (Exception) { }
		}

		public void Dispose()
		{
			m_Gate.TrySetResult();
			m_Listener.Stop();
			m_Listener.Close();
		}
	}
}

static partial class Scene
{
	/// <summary>The download-all panel: login button, the circle holding the ring, the connection text; a back button; the bundle list manager.</summary>
	public static DownloadAllBundels DownloadAllPanel()
	{
		GameConsts.InitABList(); // made by the update screen at the start
		var panel = Obj("DownloadPanel");
		Obj("LoginBtn", panel.transform);
		var circle = Obj("Circle", panel.transform);
		var ring = Obj("Ring", circle.transform, default(Vector3), typeof(MeshRenderer), typeof(CircularProgress));
		ring.GetComponent<Renderer>().material = new Material(Shader.Find("Unlit/Transparent Cutout"));
		Obj("ConnectionText", panel.transform, default(Vector3), typeof(TextMesh));
		var all = panel.AddComponent<DownloadAllBundels>();
		all.backButton = Obj("Back");
		Obj("AssetBundleManager", null, default(Vector3), typeof(AssetBundleDataManager));
		return all;
	}

	/// <summary>The new-version prompt on its camera, with the Download and Later buttons (Later hidden).</summary>
	public static NewVersionInfo NewVersionPrompt(NewVersionInfo.UpdateType type)
	{
		var cam = Camera(new Vector3(0, 0, -10));
		var prompt = cam.gameObject.AddComponent<NewVersionInfo>();
		prompt.m_TypeOfUpdate = type;
		foreach (var name in new[] { "Download", "Later" })
		{
			var b = Obj(name, cam.transform, new Vector3(name == "Download" ? -2 : 2, 0, 10), typeof(BoxCollider), typeof(SpriteRenderer), typeof(SpriteHolder));
			var holder = b.GetComponent<SpriteHolder>();
			holder.m_Normal = Sprite.Create(new Texture2D(4, 4) { name = "Normal" }, new Rect(0, 0, 4, 4), Vector2.zero);
			holder.m_Highlight = Sprite.Create(new Texture2D(4, 4) { name = "Highlight" }, new Rect(0, 0, 4, 4), Vector2.zero);
			b.GetComponent<SpriteRenderer>().sprite = holder.m_Normal;
		}
		cam.transform.Find("Later").gameObject.SetActive(false);
		return prompt;
	}
}
