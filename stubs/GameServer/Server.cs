// Stand-in for the game's server: serves the data folder and answers the client's ExchangeMethod posts over HTTP.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Server : IDisposable
	{
		private HttpListener mListener = new HttpListener();
		private string mDataFolder;
		private GameStore mStore = new GameStore();

		public Server(string prefix, string dataFolder)
		{
			mListener.Prefixes.Add(prefix);
			mDataFolder = dataFolder;
		}

		public void Start()
		{
			mListener.Start();
			Thread thread = new Thread(Loop);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			mListener.Close();
		}

		public void Dispose()
		{
			Stop();
		}

		public JObject GetRole(string id)
		{
			return mStore.GetRole(id);
		}

		public JObject FindRoleByName(string name)
		{
			return mStore.FindRoleByName(name);
		}

		private void Loop()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = mListener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				Handle(context);
			}
		}

		// Requests are answered one at a time on the loop's thread, so the store needs no lock.
		private void Handle(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string name = Uri.UnescapeDataString(request.Url.AbsolutePath.TrimStart('/'));
			int status = 200;
			byte[] answer = null;
			try
			{
				if (request.HttpMethod == "GET")
				{
					string path = Path.Combine(mDataFolder, name);
					if (File.Exists(path))
						answer = File.ReadAllBytes(path);
				}
				else if (request.HttpMethod == "POST")
				{
					string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
					string json = mStore.Answer(name, body);
					if (json != null)
						answer = Encoding.UTF8.GetBytes(json);
				}
				if (answer == null)
				{
					status = 404;
					answer = new byte[0];
				}
			}
			catch (Exception e)
			{
				status = 500;
				answer = Encoding.UTF8.GetBytes(e.Message);
			}
			context.Response.StatusCode = status;
			context.Response.ContentLength64 = answer.Length;
			context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
		}
	}
}
