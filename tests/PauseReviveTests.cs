/*
 * Checks the in-run pause, quit and revive windows on hand-built objects, named as those windows
 * look them up (Camera2, Ren, Panel_Stop, 004_Win_Complete, 006_Image_heart). StopPrefab nests the
 * quit window as the pause window's quitWinPrefab. Pause calls pause() on Ren's disabled Parkour
 * and then instantiates the stop window, as the stop button does. Tests expect time scale 0 and a
 * disabled camera while paused, and 1.25 after resuming. They also check which level loads and
 * what the fake server saved.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class PauseReviveTests
{
	// The pause window with its quit window, as gameStartUI holds them.
	static GameObject StopPrefab()
	{
		GameObject quit = EngineHost.Prefab("gameStart_002_Win_Quit");
		quit.AddComponent<GlobalMethod>();
		gameStart_002_Win_Quit q = quit.AddComponent<gameStart_002_Win_Quit>();
		q.yesBtnGameObject = Host.Make("Yes", quit.transform);
		q.noBtnGameObject = Host.Make("No", quit.transform);
		GameObject stop = EngineHost.Prefab("gameStart_001_Win_Stop");
		gameStart_001_Win_Stop s = stop.AddComponent<gameStart_001_Win_Stop>();
		s.continueBtnGameObject = Host.Make("Continue", stop.transform);
		s.returnBtnGameObject = Host.Make("Return", stop.transform);
		s.backBtnGameObject = Host.Make("Back", stop.transform);
		s.quitWinPrefab = quit;
		return stop;
	}

	// The run as the pause windows look it up; Ren's Parkour has not started (pause needs only KongZhi).
	static Parkour Run()
	{
		GameObject camera = Host.Make("Camera2");
		camera.AddComponent<Camera>();
		GameObject ren = Host.Make("Ren");
		ren.AddComponent<BoxCollider>();
		ren.AddComponent<KongZhi>();
		Parkour parkour = ren.AddComponent<Parkour>();
		// A disabled MonoBehaviour gets no Update calls, so Ren's run logic stays still while the
		// windows work.
		parkour.enabled = false;
		GameObject panel = Host.Make("Panel_Stop");
		foreach (GameObject go in new[] { camera, ren, panel }) go.SetActive(true);
		EngineHost.Step();
		return parkour;
	}

	// The stop button: the run pauses and the pause window opens.
	static GameObject Pause(Parkour parkour, GameObject stopPrefab)
	{
		// The run is paused before the window is created, as the stop button does it.
		parkour.pause();
		GameObject stop = (GameObject)Object.Instantiate(stopPrefab);
		EngineHost.Step();
		return stop;
	}

	static GameObject Button(GameObject window, string name)
	{
		return window.transform.FindChild(name).gameObject;
	}

	[Fact]
	public void PauseWindowResumesReturnsAndQuitSavesGold()
	{
		Host.SignIn();
		Global.gameStyle = 0;
		Global.noLevel = 4;
		GameObject stopPrefab = StopPrefab();
		Parkour parkour = Run();
		Camera camera2 = GameObject.Find("Camera2").camera;

		GameObject stop = Pause(parkour, stopPrefab);
		// Pausing stops time and disables Camera2; Continue restores 1.25 and destroys the window,
		// which Unity's bool conversion reports as false.
		Assert.Equal(0f, Time.timeScale);
		Assert.False(camera2.enabled);
		Host.Click(Button(stop, "Continue"));
		Assert.Equal(1.25f, Time.timeScale);
		Assert.True(camera2.enabled);
		Assert.False(stop);

		stop = Pause(parkour, stopPrefab);
		// Back swaps the pause window for the quit window under Panel_Stop while time stays
		// stopped; No resumes the run and closes the quit window.
		Host.Click(Button(stop, "Back"));
		GameObject quit = GameObject.Find("gameStart_002_Win_Quit(Clone)");
		Assert.Equal("Panel_Stop", quit.transform.parent.name);
		Assert.False(stop);
		Assert.Equal(0f, Time.timeScale);
		Host.Click(Button(quit, "No"));
		Assert.Equal(1.25f, Time.timeScale);
		Assert.False(quit);

		Host.Click(Button(Pause(parkour, stopPrefab), "Back"));
		// On Yes the role's 5120 gold is saved to the server and the main view loads.
		Global.CurrentRole.money = 5120;
		Host.Click(Button(GameObject.Find("gameStart_002_Win_Quit(Clone)"), "Yes"));
		Assert.Equal(1.25f, Time.timeScale);
		Host.RunUntil(() => EngineHost.LastLevel != null);
		Assert.Equal("03mainView", EngineHost.LastLevel);
		Assert.Equal(5120, (int)Host.Server.GetRole(Global.CurrentRole._id)["money"]);

		// Each round builds a fresh run and clears LastLevel; Return loads the action shop when
		// power is left (2) and the main view when it is 0.
		foreach (int power in new[] { 2, 0 })
		{
			EngineHost.Step();
			EngineHost.LastLevel = null;
			Global.CurrentRole.power = power;
			Host.Click(Button(Pause(Run(), stopPrefab), "Return"));
			Assert.Equal(power > 0 ? "005buyAction" : "03mainView", EngineHost.LastLevel);
			Assert.Equal(1.25f, Time.timeScale);
		}
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
	}

	[Fact]
	public void ReviveIsBoughtBeforeTheRunGoesOnAndNoOpensTheNoCompleteWindow()
	{
		Host.Start();
		GameObject camera = Host.Make("Main Camera2");
		camera.AddComponent<GlobalMethod>();
		camera.AddComponent<gunshiTest>();
		GameObject ren = Host.Make("Ren");
		ren.AddComponent<BoxCollider>();
		Parkour parkour = ren.AddComponent<Parkour>();
		parkour.enabled = false;
		GameObject panel = Host.Make("004_Win_Complete");
		GameObject hearts = Host.Make("006_Image_heart");
		hearts.AddComponent<UIGrid>();
		gameStartUI.Init = Host.Make<gameStartUI>("UI Root");
		gameStartUI.Init.ReplyGameObject = EngineHost.Prefab("Heart");
		gameStartUI.Init.ReplyGameObject.AddComponent<ReplyPower>();
		foreach (GameObject go in new[] { camera, ren, panel, hearts }) go.SetActive(true);

		GameObject prefab = EngineHost.Prefab("gameStart_002_Win_Resurgence");
		prefab.AddComponent<GlobalMethod>();
		gameStart_002_Win_Resurgence r = prefab.AddComponent<gameStart_002_Win_Resurgence>();
		r.MStringToNumimage = prefab.AddComponent<StringToNumimage>();
		r.yesBtnGameObject = Host.Make("Yes", prefab.transform);
		r.NoBtnGameObject = Host.Make("No", prefab.transform);
		r.NoCompletePrefab = EngineHost.Prefab("gameStart_002_Win_NoComplete");

		// The run is set as ended: isOver -1, no life, Ren's collider off and the ShanBi special
		// action playing.
		Global.isOver = -1;
		Global.power = 0;
		Global.timer = 0;
		parkour.life = 0;
		parkour.Collider_Ren.enabled = false;
		parkour.TeShuDongZuo_Play = "ShanBi";
		GameObject win = (GameObject)Object.Instantiate(prefab);
		EngineHost.Step();
		// Before any purchase, the window's single sprite shows "2".
		Assert.Equal("2", win.GetComponentsInChildren<UISprite>().Single().spriteName);

		// Without a payment, Yes leaves the window open, the run ended and no heart added.
		Host.Click(Button(win, "Yes"));
		Assert.True(win);
		Assert.Equal(-1, Global.isOver);
		Assert.Equal(0, hearts.transform.childCount);

		// After payment the run resumes: one life with a heart named "0_life", a 10-second timer,
		// the collider on, the special action cleared and running turned back on.
		AndroidSide.Paid = true;
		Host.Click(Button(win, "Yes"));
		Assert.False(win);
		Assert.Equal(0, Global.isOver);
		Assert.Equal(1, parkour.life);
		Assert.Equal("0_life", hearts.transform.GetChild(0).name);
		Assert.Equal(1, hearts.transform.childCount);
		Assert.Equal(10f, Global.timer);
		Assert.True(parkour.Collider_Ren.enabled);
		Assert.Null(parkour.TeShuDongZuo_Play);
		Assert.True(parkour.pao_Play);

		win = (GameObject)Object.Instantiate(prefab);
		EngineHost.Step();
		// No closes the window and opens the no-complete window under 004_Win_Complete.
		Host.Click(Button(win, "No"));
		Assert.False(win);
		Assert.Equal(panel.transform, GameObject.Find("gameStart_002_Win_NoComplete(Clone)").transform.parent);
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
	}

	// A challenge run's quit stores this run's distance on the side the player plays, in both roles'
	// copies of the challenge, then saves the gold; a second tap on Yes while saving does nothing.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void QuitDuringChallengeStoresTheScoreOnThePlayersSideOnce(bool began)
	{
		// Two sign-ins make the first role the rival and the second the current player.
		Host.SignIn();
		string rival = Global.CurrentRole._id;
		Host.SignIn();
		string me = Global.CurrentRole._id;
		// began decides the player's side: the player's id is BeginId when true and EndId when
		// false.
		ChallengeOp op = new ChallengeOp { BeginId = began ? me : rival, EndId = began ? rival : me };
		JObject stored = JObject.FromObject(op);
		// Each role holds its own copy of the challenge, so both copies must receive the score.
		Host.Server.GetRole(me)["CompleteChallengeList"]["c1"] = stored;
		Host.Server.GetRole(rival)["CompleteChallengeList"]["c1"] = stored.DeepClone();
		Global.beginChallenge = op;
		Global.gameStyle = 3;
		Global.noLevel = 4;
		// The distance 620.4 is expected to be stored as 620.
		Global.distance = 620.4f;

		GameObject stop = Pause(Run(), StopPrefab());
		// Return is hidden during a challenge, so only Back leads to quitting.
		Assert.False(Button(stop, "Return").activeSelf);
		Host.Click(Button(stop, "Back"));
		GameObject quit = GameObject.Find("gameStart_002_Win_Quit(Clone)");
		// Yes is tapped twice, but only one loading animation may appear under the quit window.
		Button(quit, "Yes").SendMessage("OnClick");
		Host.Click(Button(quit, "Yes"));
		Assert.Single(Enumerable.Range(0, quit.transform.childCount), i => quit.transform.GetChild(i).name == "LoadingAnimation(Clone)");
		Host.RunUntil(() => EngineHost.LastLevel != null);

		Assert.Equal("03mainView", EngineHost.LastLevel);
		string side = began ? "BeginScore" : "EndScore";
		Assert.Equal(620, (int)Host.Server.GetRole(me)["CompleteChallengeList"]["c1"][side]);
		Assert.Equal(620, (int)Host.Server.GetRole(rival)["CompleteChallengeList"]["c1"][side]);
		// The other side's score stays 0.
		Assert.Equal(0, (int)Host.Server.GetRole(me)["CompleteChallengeList"]["c1"][began ? "EndScore" : "BeginScore"]);
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
	}
}
