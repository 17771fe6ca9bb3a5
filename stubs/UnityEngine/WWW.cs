// Stand-in for the Unity engine's WWW: file:// URLs read the file, http:// URLs make a real request
// (a POST when given a body) on a thread of its own. Coroutines that yield it wait until isDone.
// Dispose drops the bytes and bundle it holds.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient mClient = new HttpClient();

		volatile bool mDone;
		volatile float mProgress;
		byte[] mBytes = new byte[0];
		string mError;
		AssetBundle mAssetBundle;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, byte[] postData)
		{
			if (url.StartsWith("file://"))
			{
				string path = url.Substring("file://".Length);
				if (File.Exists(path)) mBytes = File.ReadAllBytes(path);
				else mError = "Couldn't open file " + path;
				mProgress = 1;
				mDone = true;
				return;
			}
			Thread thread = new Thread(() => Fetch(url, postData));
			thread.IsBackground = true;
			thread.Start();
		}

		void Fetch(string url, byte[] postData)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				// No Content-Type is set; Unity's WWW posts these bytes as
				// application/x-www-form-urlencoded.
				if (postData != null) request.Content = new ByteArrayContent(postData);
				using (HttpResponseMessage response = mClient.Send(request, HttpCompletionOption.ResponseHeadersRead))
				{
					long total = response.Content.Headers.ContentLength ?? 0;
					MemoryStream body = new MemoryStream();
					Stream stream = response.Content.ReadAsStream();
					byte[] buffer = new byte[4096];
					int read;
					while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
					{
						body.Write(buffer, 0, read);
						if (total > 0) mProgress = (float)body.Length / total;
					}
					mBytes = body.ToArray();
					if (!response.IsSuccessStatusCode) mError = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				mError = e.Message;
			}
			mProgress = 1;
			mDone = true;
		}

		public bool isDone { get { return mDone; } }
		public float progress { get { return mProgress; } }
		public string error { get { return mDone ? mError : null; } }
		public byte[] bytes { get { return mDone ? mBytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public AssetBundle assetBundle
		{
			get
			{
				if (mAssetBundle == null && mDone && mError == null) mAssetBundle = new AssetBundle(text);
				return mAssetBundle;
			}
		}

		public void Dispose()
		{
			mBytes = new byte[0];
			mAssetBundle = null;
		}
	}
}
