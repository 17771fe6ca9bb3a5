// The start: the server stand-in on 127.0.0.1 (a free port) serving data/, the settings pointed at
// it, then the startup scene played as a player would. Usage: dotnet run --project example [name]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

public static class Program
{
	public static string DataFolder()
	{
		DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (!Directory.Exists(Path.Combine(dir.FullName, "data"))) dir = dir.Parent;
		return Path.Combine(dir.FullName, "data");
	}

	public static string FreeLoopbackUrl()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return "http://127.0.0.1:" + port + "/";
	}

	public static int Main(string[] args)
	{
		string url = FreeLoopbackUrl();
		using (GameServer.Server server = new GameServer.Server(url, DataFolder()))
		{
			server.Start();
			Global.ServerUrl = url;
			Console.WriteLine("server stand-in: " + url);
			Startup.Run(args.Length > 0 ? args[0] : null, Console.WriteLine);
		}
		return 0;
	}
}
