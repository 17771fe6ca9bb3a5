// Test helpers: one server stand-in for the whole run on a free loopback port serving data/, a new
// process (engine and game state) for each test, and the few steps a scene file or a player takes:
// build an object, click it, run frames until something shows. The engine is static, so tests run
// one at a time.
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

	// A new player signed in through the startup scene: the catalogs are read from data/, the role
	// is stored on the server and Global.CurrentRole holds it. The startup scene is gone again.
	public static string SignIn()
	{
		Start();
		string name = NewName();
		Startup.Run(name, s => { });
		EngineHost.Step();
		EngineHost.LastLevel = null;
		EngineHost.Logs.Clear();
		return name;
	}

	public static string NewName()
	{
		return "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
	}

	// An object as a scene file holds it: a root starts inactive (the test sets its scripts' fields,
	// then activates it), a child is active under its parent.
	public static GameObject Make(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent == null) go.SetActive(false);
		else go.transform.parent = parent;
		return go;
	}

	public static T Make<T>(string name, Transform parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	// The runner as a level scene holds it: "Ren" with its run scripts and skeletons "Ren0".."Ren3".
	public static Parkour Ren(Transform parent = null)
	{
		GameObject ren = Make("Ren", parent);
		ren.AddComponent<Rigidbody>();
		ren.AddComponent<BoxCollider>();
		ren.AddComponent<KongZhi>();
		ren.AddComponent<RenDongZuo>();
		ren.AddComponent<ZhuangBei>();
		for (int i = 0; i < 4; i++) Make<SkeletonAnimation>("Ren" + i, ren.transform).gameObject.AddComponent<AnimalTest>();
		return ren.AddComponent<Parkour>();
	}

	// A tap as NGUI's camera sends it, then one frame.
	public static void Click(GameObject go)
	{
		go.SendMessage("OnClick");
		EngineHost.Step();
	}

	// Runs frames until the condition holds; fails with the engine's log otherwise.
	public static void RunUntil(Func<bool> condition, int maxFrames = 3000)
	{
		Assert.True(EngineHost.RunUntil(condition, maxFrames), "timed out; log:\n" + string.Join("\n", EngineHost.Logs));
	}
}
