// Test helpers: one server stand-in for the whole run on a free loopback port serving data/, and a
// new process (engine and game state) for each test; the engine is static, so tests run one at a time.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Host
{
	static string mUrl;
	public static GameServer.Server Server;

	// A new process pointed at the server stand-in; PlayerPrefs are kept only when asked (a restart).
	public static void Start(bool keepPlayerPrefs = false)
	{
		if (Server == null)
		{
			mUrl = Program.FreeLoopbackUrl();
			Server = new GameServer.Server(mUrl, Program.DataFolder());
			Server.Start();
		}
		if (!keepPlayerPrefs) EngineHost.Reset();
		Startup.NewProcess();
		Global.ServerUrl = mUrl;
	}

	public static string NewName()
	{
		return "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
	}
}
