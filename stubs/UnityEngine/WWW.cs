// Stand-in for Unity's WWW downloads and asset bundles (WWW, AssetBundle): real HTTP through one shared HttpClient,
// host names mapped to this machine by Host.HostNames, and LoadFromCacheOrDownload's version-keyed cache on disk.
using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly string m_Url, m_CacheFile;
		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		volatile bool m_Done;
		bool m_Disposed;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		long m_Received, m_Total;
		AssetBundle m_Bundle;

		public WWW(string url) : this(url, null) { }
		WWW(string url, string cacheFile)
		{
			m_Url = url;
			m_CacheFile = cacheFile;
			if (cacheFile != null && File.Exists(cacheFile)) { m_Bytes = File.ReadAllBytes(cacheFile); m_Done = true; return; }
			string target;
			try { target = MapHost(url); }
			catch (Exception e) { m_Error = e.Message; m_Done = true; return; }
			Task.Run(() => Fetch(target));
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string key;
			using (var sha = SHA1.Create()) key = Convert.ToHexString(sha.ComputeHash(Encoding.UTF8.GetBytes(url ?? "")));
			return new WWW(url, Path.Combine(Application.persistentDataPath, "Cache", key + "_" + version));
		}

		// replaces the authority of the URL when the host maps its host name to this machine
		static string MapHost(string url)
		{
			var uri = new Uri(url);
			if (!Host.HostNames.TryGetValue(uri.Host, out var to)) return uri.AbsoluteUri;
			int colon = to.LastIndexOf(':');
			var b = new UriBuilder(uri) { Host = colon < 0 ? to : to.Substring(0, colon), Port = colon < 0 ? -1 : int.Parse(to.Substring(colon + 1)) };
			return b.Uri.AbsoluteUri;
		}

		async Task Fetch(string target)
		{
			try
			{
				using (var resp = await s_Client.GetAsync(target, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token).ConfigureAwait(false))
				{
					if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					else
					{
						m_Total = resp.Content.Headers.ContentLength ?? 0;
						var ms = new MemoryStream();
						using (var s = await resp.Content.ReadAsStreamAsync(m_Cancel.Token).ConfigureAwait(false))
						{
							var buf = new byte[16384];
							int n;
							while ((n = await s.ReadAsync(buf, 0, buf.Length, m_Cancel.Token).ConfigureAwait(false)) > 0) { ms.Write(buf, 0, n); Interlocked.Add(ref m_Received, n); }
						}
						var bytes = ms.ToArray();
						if (m_CacheFile != null)
						{
							Directory.CreateDirectory(Path.GetDirectoryName(m_CacheFile));
							File.WriteAllBytes(m_CacheFile + ".part", bytes);
							File.Move(m_CacheFile + ".part", m_CacheFile, true);
						}
						m_Bytes = bytes;
					}
				}
			}
			catch (OperationCanceledException) { m_Error = m_Cancel.IsCancellationRequested ? "Request aborted" : "Request timeout"; }
			catch (HttpRequestException e) { m_Error = e.HttpRequestError == HttpRequestError.NameResolutionError ? "Cannot resolve destination host" : "Cannot connect to destination host"; }
			catch (Exception e) { m_Error = e.Message; }
			m_Done = true;
		}

		// Unity's WWW throws once disposed ("using" blocks dispose it)
		void CheckDisposed() { if (m_Disposed) throw new NullReferenceException("WWW class has already been disposed."); }

		public override bool keepWaiting { get { return !m_Disposed && !m_Done; } }
		public string error { get { CheckDisposed(); return m_Done ? m_Error : null; } }
		public float progress
		{
			get
			{
				CheckDisposed();
				if (m_Done) return 1f;
				long total = Interlocked.Read(ref m_Total), got = Interlocked.Read(ref m_Received);
				return total > 0 ? Mathf.Min(0.99f, (float)got / total) : 0f;
			}
		}
		public byte[] bytes { get { CheckDisposed(); return m_Done && m_Error == null ? m_Bytes : new byte[0]; } }
		public string text
		{
			get
			{
				var b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		public AssetBundle assetBundle
		{
			get
			{
				CheckDisposed();
				if (!m_Done || m_Error != null) return null;
				if (m_Bundle == null) m_Bundle = new AssetBundle { name = Path.GetFileName(new Uri(m_Url).AbsolutePath) };
				return m_Bundle;
			}
		}
		public void Dispose()
		{
			if (m_Disposed) return;
			m_Disposed = true;
			if (!m_Done) m_Cancel.Cancel();
		}
	}

	// a stand-in bundle holds no real assets
	public sealed class AssetBundle : Object
	{
		internal AssetBundle() { }
		/// <summary>
		/// The argument is ignored here. In Unity, Unload(true) also destroys the objects loaded
		/// from the bundle, but this bundle holds none.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
	}
}
