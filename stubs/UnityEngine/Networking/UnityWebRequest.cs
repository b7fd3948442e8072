// Stand-in for Unity (UnityEngine.Networking): web requests served from file:// addresses only (no network); not the real engine.
using System;
using System.IO;

namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
		readonly string url;
		internal byte[] data;
		AsyncOperation operation;

		public UnityWebRequest(string url) { this.url = url; }

		public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

		public bool isDone => operation != null && operation.isDone;
		public bool isNetworkError { get; private set; }
		public string error { get; private set; }
		public ulong downloadedBytes => data == null ? 0UL : (ulong)data.LongLength;
		internal string LocalPath => Uri.TryCreate(url, UriKind.Absolute, out var uri) && uri.IsFile ? uri.LocalPath : null;

		public AsyncOperation Send()
		{
			operation = new AsyncOperation();
			var path = LocalPath;
			if (path == null) { isNetworkError = true; error = "Cannot resolve destination host"; }
			else if (!File.Exists(path)) error = "HTTP/1.1 404 Not Found";
			else data = File.ReadAllBytes(path);
			operation.doneAfterFrame = Time.frameCount; // like a download, done on a later frame
			return operation;
		}
	}

	public static class UnityWebRequestAssetBundle
	{
		/// <summary>
		/// This stub ignores the hash and crc. In Unity a nonzero crc is checked against the
		/// downloaded bundle and the hash keys the bundle cache.
		/// </summary>
		public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc) => new UnityWebRequest(uri);
	}

	public static class DownloadHandlerAssetBundle
	{
		public static AssetBundle GetContent(UnityWebRequest www) => www.isDone && www.data != null ? AssetBundle.LoadFromFile(www.LocalPath) : null;
	}
}
