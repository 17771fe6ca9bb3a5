/*
 * Plays level scenes of the running game frame by frame. Play sets the level globals, registers a
 * builder that EngineHost runs when the game asks for the level scene, and wires the HUD with its
 * buttons, digit displays, life grid and window prefabs. Each test then signs in or starts a
 * process, calls Play or builds its own objects, and drives the run with touches, clicks, a key
 * press and trigger messages sent to the runner. Results are read through Digits, through Count,
 * from the Global fields and from the role the server stores. Frames advance only through
 * EngineHost.Step and Host.RunUntil, so each check holds only at the frame where it is made.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	// The game scene (014gameStart) with its HUD as its scene file holds it, and the level scene its Start
	// asks for, built when the engine loads it (coins: JinBi's XML; no coins without). Nothing runs yet.
	internal static gameStartUI Play(int noLevel, string coins = null)
	{
		// These globals are set before the HUD is activated at the end; levels is noLevel / 3 + 1,
		// so noLevel 2 gives 1 and noLevel 4 gives 2.
		Global.noLevel = noLevel;
		Global.levels = noLevel / 3 + 1;
		Global.SceneName = Global.strLevels[noLevel];
		// These are defaults that tests change after Play returns and before any frame runs:
		// totalDistance becomes 300, 1000, 100000 or 60 below, tests that set lifeBuff to 1 then
		// expect four hearts, and gameStyle 3 is the challenge run.
		Global.gameStyle = 0;
		Global.totalDistance = 500;
		Global.showKeys = true;
		Global.lifeBuff = 0;
		// The builder captures coins and runs only when the engine loads this scene name, so
		// everything it makes exists only after the first frames. It creates two effect objects
		// whose Item child the tests watch: AnimationItem002 turns on during a dodge and
		// AnimationItem000 during the magnet.
		EngineHost.Scenes[Global.SceneName] = () =>
		{
			foreach (string name in new[] { "AnimationItem002", "AnimationItem000" })
			{
				EffectAnimationManager effect = Host.Make<EffectAnimationManager>(name);
				SkeletonAnimation skeleton = Host.Make<SkeletonAnimation>("Item", effect.transform);
				ItemAnimationOp op = skeleton.gameObject.AddComponent<ItemAnimationOp>();
				op.AnimationManager = effect;
				op.SkeletonAnimation = skeleton;
				effect.Item = skeleton.gameObject;
				// The Item starts inactive; tests reach it through GetChild(0) of its effect and
				// check activeSelf.
				effect.Item.SetActive(false);
				effect.gameObject.SetActive(true);
			}
			Host.Make<Barrierproperties>("Barrierproperties").gameObject.SetActive(true);
			Host.Make<Renderer>("BiXue").gameObject.SetActive(true);
			Host.Make("Camera").SetActive(true);
			// Camera2 carries a Camera because the pause check reads its camera.enabled; the plain
			// Camera object has none.
			Host.Make<Camera>("Camera2").gameObject.SetActive(true);
			Host.Ren().gameObject.SetActive(true);
			// With no coins the level has no DaoJu, so the coin tests have to pass XML.
			if (coins == null) return;
			Host.Make("DaoJu").SetActive(true);
			JinBi jinBi = Host.Make<JinBi>("JinBi");
			jinBi.Text_JinBi = new TextAsset(coins);
			jinBi.gameObject.SetActive(true);
		};

		// The HUD root stays inactive while its fields are wired, and only hud.SetActive(true) at
		// the end lets its scripts run; the Gold child is the display that Digits reads for the
		// collected gold.
		GameObject hud = Host.Make("UI_Script_Control");
		hud.AddComponent<GlobalMethod>();
		hud.AddComponent<StringToNumimage>().TargeTransform = Host.Make("Gold", hud.transform).transform;
		gameStartUI ui = hud.AddComponent<gameStartUI>();
		ui.StopBtn = Host.Make("StopBtn", hud.transform);
		ui.leftJumpBtnGameObject = Host.Make("LeftJump", hud.transform);
		ui.rightDodgeBtnGameObject = Host.Make("RightDodge", hud.transform);
		ui.leftDodgeBtnGameObject = Host.Make("LeftDodge", hud.transform);
		ui.rightJumpBtnGameObject = Host.Make("RightJump", hud.transform);
		ui.FunBtnGo = Host.Make("Fun", hud.transform);
		ui.TimeNumUiSprite = Host.Make<UISprite>("TimeNum", hud.transform);
		ui.mNowMeterStringToNumimage = Host.Make<StringToNumimage>("NowMeter", hud.transform);
		ui.mTopMeterStringToNumimage = Host.Make<StringToNumimage>("TopMeter", hud.transform);
		ui.mTimeNumStringToNumimage = Host.Make<StringToNumimage>("Time", hud.transform);
		// The grid's children are the hearts, named N_life; tests read its childCount as the
		// number of hearts left.
		ui.mLifeTransform = Host.Make<UIGrid>("006_Image_heart", hud.transform).transform;
		// One Panel object serves as both panelTransform and Panel_Black_Trans, so the pause and
		// revive windows are counted under the same parent.
		ui.panelTransform = ui.Panel_Black_Trans = Host.Make("Panel", hud.transform).transform;
		ui.winCompleteTransform = Host.Make("004_Win_Complete", hud.transform).transform;
		// Three chapter skeletons, inactive and set to the animation "animation"; the first test
		// waits for Animations[0] to turn on and then off.
		ui.Animations = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			SkeletonAnimation chapter = Host.Make<SkeletonAnimation>("Chapter" + i, hud.transform);
			chapter._animationName = "animation";
			ui.Animations[i] = chapter.gameObject;
			ui.Animations[i].SetActive(false);
		}
		// Prefabs come from EngineHost.Prefab and get the scripts they need added here; the revive
		// window's Yes, No and Price children are later found by path through FindChild.
		ui.IdlePowerGameObject = EngineHost.Prefab("Heart");
		ui.IdlePowerGameObject.AddComponent<SkeletonAnimation>();
		ui.ReplyGameObject = EngineHost.Prefab("ReplyHeart");
		ui.ReplyGameObject.AddComponent<SkeletonAnimation>();
		ui.ReplyGameObject.AddComponent<ReplyPower>();
		ui.FadeCameraGameObject = EngineHost.Prefab("FadeCamera");
		ui.StopWinPrefabGameObject = EngineHost.Prefab("gameStart_001_Win_Stop");
		ui.NormalWinPrefabGameObject = EngineHost.Prefab("gameStart_001_Win_Scoring");
		ui.ChallengePrefabGameObject = EngineHost.Prefab("gameStart_003_Win_Mix");
		ui.ResurgencePrefabGameObject = EngineHost.Prefab("gameStart_002_Win_Resurgence");
		gameStart_002_Win_Resurgence revive = ui.ResurgencePrefabGameObject.AddComponent<gameStart_002_Win_Resurgence>();
		revive.yesBtnGameObject = Host.Make("Yes", revive.transform);
		revive.NoBtnGameObject = Host.Make("No", revive.transform);
		revive.MStringToNumimage = Host.Make<StringToNumimage>("Price", revive.transform);
		hud.SetActive(true);
		return ui;
	}

	/// <summary>
	/// Joins the spriteName of every UISprite under the component in GetComponentsInChildren order,
	/// so a display whose sprites are "5", "2", "0", "0" reads "5200"; a display with no sprites
	/// gives "".
	/// </summary>
	static string Digits(Component number)
	{
		return string.Concat(number.GetComponentsInChildren<UISprite>().Select(s => s.spriteName));
	}

	/// <summary>
	/// Counts only direct children whose name matches exactly; instantiated windows are counted by
	/// their name with "(Clone)".
	/// </summary>
	static int Count(Transform parent, string name)
	{
		return Enumerable.Range(0, parent.childCount).Count(i => parent.GetChild(i).name == name);
	}

	[Fact]
	public void LevelShowsHeartsAndDigitsPausesAndChapterClearPlaysOnceThenSaves()
	{
		Host.SignIn();
		string id = Global.CurrentRole._id;
		// RewardGold, customId and maxAction set before Play feed the end-of-level save checked at
		// the bottom: money 5200, three stars under "1003" and [2] in completeList["1"].
		Global.RewardGold = 200;
		Global.customId = "1003";
		Global.CurrentRole.maxAction = "20";
		gameStartUI ui = Play(2);
		// Set after Play but before the first frame, so the hearts built at start already count it
		// and the grid reaches four.
		Global.lifeBuff = 1;
		EngineHost.Step();
		// The first frame runs the game scene's start, which asks for the level scene; LastLevel
		// holds the name that was loaded.
		Assert.Equal("Parkour1.6", EngineHost.LastLevel);
		Host.RunUntil(() => ui.mLifeTransform.childCount == 4);

		// The extra Step lets the stop window open. The game then has timeScale 0 and Camera2 off,
		// and the displays show gold 0, the top meter 500 (totalDistance), the distance formatted
		// F0 and the timer formatted F2.
		Host.Click(ui.StopBtn);
		EngineHost.Step();
		Assert.Equal(0, Time.timeScale);
		Assert.False(GameObject.Find("Camera2").camera.enabled);
		Assert.Equal(1, Count(ui.panelTransform, "gameStart_001_Win_Stop(Clone)"));
		Assert.Equal("0", Digits(ui.transform.FindChild("Gold")));
		Assert.Equal("500", Digits(ui.mTopMeterStringToNumimage));
		Assert.True(Global.distance > 10);
		Assert.Equal(Global.distance.ToString("F0"), Digits(ui.mNowMeterStringToNumimage));
		Assert.Equal(Global.timer.ToString("F2"), Digits(ui.mTimeNumStringToNumimage));
		// Return resumes the game: after one frame timeScale is above 0 again.
		EngineHost.PressKey(KeyCode.Return);
		EngineHost.Step();
		Assert.True(Time.timeScale > 0);

		Host.RunUntil(() => ui.Animations[0].activeSelf);
		AudioController.Stop("21006"); // the clip has played out: it must not start again each frame
		EngineHost.Step();
		// One frame after the clip is stopped it must still be off, and no scoring window is open
		// while the chapter animation is shown.
		Assert.False(AudioController.IsPlaying("21006"));
		Assert.Equal(0, Count(ui.winCompleteTransform, "gameStart_001_Win_Scoring(Clone)"));
		// The scoring window may open only after Animations[0] has turned off; the 30 extra frames
		// check that the animation stays off and that the window opens exactly once.
		Host.RunUntil(() => !ui.Animations[0].activeSelf);
		EngineHost.Step(30);
		Assert.False(ui.Animations[0].activeSelf);
		Assert.Equal(1, Count(ui.winCompleteTransform, "gameStart_001_Win_Scoring(Clone)"));
		JObject stored = Host.Server.GetRole(id);
		// The save reaches the server over frames, so the role is polled until money is 5200
		// before the achievement, stars and completeList are read.
		Host.RunUntil(() => (int)stored["money"] == 5200);
		Assert.Contains("1310120", ((JObject)stored["achievements"]).Properties().Select(p => p.Name));
		Assert.Equal(3, (int)stored["starNum"]["1003"]);
		Assert.Equal(new[] { 2 }, stored["completeList"]["1"].Values<int>());
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
	}

	[Fact]
	public void IntroPlaysItsAnimationThenAsksForTheGameAndAnUnknownIndexOnlyPrints()
	{
		// Built without a level: manager 0 has thirteen intro animations and playNewAnimation, and
		// manager 1 has one animation and two tts scripts with _nVal 0 and 1.
		Host.Start();
		Global.noLevel = 0;
		AnimationManager[] managers = new AnimationManager[2];
		for (int m = 0; m < 2; m++)
		{
			managers[m] = Host.Make<AnimationManager>("Manager" + m);
			managers[m].AnimationList = new GameObject[m == 0 ? 13 : 1];
			for (int i = 0; i < managers[m].AnimationList.Length; i++)
			{
				SkeletonAnimation skeleton = Host.Make<SkeletonAnimation>("Animation" + i, managers[m].transform);
				AnimationOp op = skeleton.gameObject.AddComponent<AnimationOp>();
				op.AnimationManager = managers[m];
				op.SkeletonAnimation = skeleton;
				managers[m].AnimationList[i] = skeleton.gameObject;
				skeleton.gameObject.SetActive(false);
			}
		}
		managers[0].gameObject.AddComponent<playNewAnimation>();
		// Index 1 is past the end of manager 1's one-entry list, so that tts is expected to log
		// "Animation don't  exist" and throw nothing, while index 0 turns its animation on.
		foreach (int index in new[] { 0, 1 })
		{
			tts tip = managers[1].gameObject.AddComponent<tts>();
			tip.ManagerUi = managers[1];
			tip._nVal = index;
		}
		managers[0].gameObject.SetActive(true);
		managers[1].gameObject.SetActive(true);
		EngineHost.Step();

		// After one frame only the last of the thirteen, index 12, is active, playing "animation".
		Assert.Equal(new[] { 12 }, Enumerable.Range(0, 13).Where(i => managers[0].AnimationList[i].activeSelf));
		Assert.Equal("animation", managers[0].AnimationList[12].GetComponent<SkeletonAnimation>().animationName);
		Assert.True(managers[1].AnimationList[0].activeSelf);
		Assert.Contains("Animation don't  exist", EngineHost.Logs);
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
		Assert.Null(EngineHost.LastLevel);
		// The game scene is asked for only after further frames, and by then the intro animation
		// is off.
		Host.RunUntil(() => EngineHost.LastLevel != null);
		Assert.Equal("014gameStart", EngineHost.LastLevel);
		Assert.False(managers[0].AnimationList[12].activeSelf);
	}

	[Fact]
	public void RenRunsDodgesJumpsDoesAMoveAndKnocksOverNpcsUntilTheEnd()
	{
		Host.SignIn();
		// The fashion and prefab in slot "2" make the runner wear YiFu, which is checked through
		// its YiFu child below.
		Global.HaveFashions["2"] = Global.Fashions["10307"];
		Global.AnimationPrefabsInScene["2"] = EngineHost.Prefab("YiFu07");
		gameStartUI ui = Play(1);
		Global.totalDistance = 300;
		EngineHost.Step();
		// The NPC is added after the first frame, once the level is running; its Animal child
		// carries AnimalTest like the runner's skeletons.
		GameObject npc = Host.Make("NPC");
		npc.AddComponent<Rigidbody>();
		npc.AddComponent<BoxCollider>();
		npc.AddComponent<NPC>();
		Host.Make<SkeletonAnimation>("Animal", npc.transform).gameObject.AddComponent<AnimalTest>();
		npc.SetActive(true);
		EngineHost.Step(10);
		GameObject ren = GameObject.Find("Ren");
		SkeletonAnimation ren0 = ren.transform.FindChild("Ren0").GetComponent<SkeletonAnimation>();
		SkeletonAnimation ren1 = ren.transform.FindChild("Ren1").GetComponent<SkeletonAnimation>();
		// After ten frames the runner is more than 5 to the right, and Global.distance equals its
		// x exactly.
		Assert.True(ren.transform.position.x > 5);
		Assert.Equal(ren.transform.position.x, Global.distance);
		Assert.Equal("pao", ren0.animationName);
		Assert.NotNull(ren.transform.FindChild("YiFu"));

		// Touches use the 960 by 640 screen: x 800, on the right, dodges (collider off and
		// AnimationItem002's item shown until the collider returns), and x 100, on the left, jumps
		// (Ren0 plays xd001 and then pao again).
		EngineHost.Touch(new Vector2(800, 300));
		EngineHost.Step();
		GameObject dodge = GameObject.Find("AnimationItem002").transform.GetChild(0).gameObject;
		Assert.False(ren.collider.enabled);
		Assert.True(dodge.activeSelf);
		Host.RunUntil(() => ren.collider.enabled);
		Assert.False(dodge.activeSelf);

		EngineHost.Touch(new Vector2(100, 300));
		EngineHost.Step();
		Assert.Equal("xd001", ren0.animationName);
		Host.RunUntil(() => ren0.animationName == "pao");

		int moves = Global.ActionCompleteNum;
		// A KuaLan trigger is a move: Ren1 takes over from Ren0 to play kualan, the collider is
		// off while it plays and ActionCompleteNum rises by one.
		ren.SendMessage("OnTriggerEnter", Host.Make<BoxCollider>("KuaLan"));
		EngineHost.Step();
		Assert.True(ren1.gameObject.activeSelf && !ren0.gameObject.activeSelf);
		Assert.Equal("kualan", ren1.animationName);
		Assert.False(ren.collider.enabled);
		Assert.Equal(moves + 1, Global.ActionCompleteNum);
		Host.RunUntil(() => ren.collider.enabled);
		// x is read once the collider is back; one frame later Ren0 runs pao again, and five more
		// frames must carry distance past x.
		float x = Global.distance;
		EngineHost.Step();
		Assert.True(ren0.gameObject.activeSelf && !ren1.gameObject.activeSelf);
		Assert.Equal("pao", ren0.animationName);
		EngineHost.Step(5);
		Assert.True(Global.distance > x);

		// After hitting the NPC and 40 frames, the NPC is at rest and three hearts remain; the
		// LaJiTong trigger then takes one heart.
		ren.SendMessage("OnTriggerEnter", npc.collider);
		EngineHost.Step(40);
		Assert.Equal(Vector3.zero, npc.rigidbody.velocity);
		Assert.Equal(3, ui.mLifeTransform.childCount);
		ren.SendMessage("OnTriggerEnter", Host.Make<BoxCollider>("LaJiTong"));
		Host.RunUntil(() => ui.mLifeTransform.childCount == 2);
		// With two hearts left the run ends at totalDistance with isOver 1 and two stars; two
		// frames later the runner has stopped and exactly one scoring window is open.
		Host.RunUntil(() => Global.isOver == 1);
		Assert.Equal(2, Global.starNum);
		EngineHost.Step(2);
		Assert.Equal(Vector3.zero, ren.rigidbody.velocity);
		Assert.Equal(1, Count(ui.winCompleteTransform, "gameStart_001_Win_Scoring(Clone)"));
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
	}

	[Fact]
	public void CoinsSpawnFromTheFirstRowAreCollectedAndTheHatsMagnetPullsThemFor15Seconds()
	{
		Host.SignIn();
		Global.HaveFashions["0"] = Global.Fashions["10107"];
		Global.AnimationPrefabsInScene["0"] = EngineHost.Prefab("MaoZi07");
		// Three coin rows at x 20, 250 and 600; after three frames two coins exist, at heights 0
		// and 40.
		gameStartUI ui = Play(1, "<ROOT><table x=\"20\" y=\"0\"/><table x=\"250\" y=\"40\"/><table x=\"600\" y=\"40\"/></ROOT>");
		Global.totalDistance = 1000;
		// goldBuff 20 is set before any coin is taken; gold then reads 25 after the first coin and
		// 50 after the second.
		Global.goldBuff = 20;
		EngineHost.Step(3);
		Transform daoJu = GameObject.Find("DaoJu").transform;
		Transform ren = GameObject.Find("Ren").transform;
		System.Func<float[]> coins = () => daoJu.GetComponentsInChildren<Transform>().Where(t => t.name == "JinBi").Select(t => t.position.y).ToArray();
		Assert.Equal(new[] { 0f, 40f }, coins());

		Transform gold = ui.transform.FindChild("Gold");
		Host.RunUntil(() => Digits(gold) == "25");
		// Taking the first coin turns on the magnet effect, AnimationItem000's item, with the hat
		// from slot "0" worn.
		Assert.True(GameObject.Find("AnimationItem000").transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(new[] { 40f }, coins());
		Host.RunUntil(() => Digits(gold) == "50");
		// The second coin, at height 40, is counted while the runner is still between x 150 and
		// 250.
		Assert.InRange(ren.position.x, 150, 250);

		// Past x 650 the magnet's 15 seconds are over: the coin at height 40 stays in place and
		// gold stays 50.
		Host.RunUntil(() => ren.position.x > 650);
		Assert.Equal(new[] { 40f }, coins());
		Assert.Equal("50", Digits(gold));
	}

	[Fact]
	public void LosingEveryHeartOpensReviveOncePayingRunsOnWithOneHeartAndRunningOutOfTimeEndsToo()
	{
		Host.SignIn();
		Global.HaveFashions["1"] = Global.Fashions["10207"];
		Global.AnimationPrefabsInScene["1"] = EngineHost.Prefab("LingDai07");
		gameStartUI ui = Play(4);
		Global.totalDistance = 100000;
		Global.lifeBuff = 1;
		// Ren exists only once the level scene has loaded, so the test waits for it before looking
		// it up.
		Host.RunUntil(() => GameObject.Find("Ren") != null);
		GameObject ren = GameObject.Find("Ren");
		Parkour parkour = ren.GetComponent<Parkour>();
		Host.RunUntil(() => ui.mLifeTransform.childCount == 4);
		Assert.Equal(4, parkour.life);
		Assert.Equal("Parkour2.4", EngineHost.LastLevel);
		Assert.Equal(0, Count(ui.winCompleteTransform, "LoadingAnimation(Clone)"));
		// Hearts are hit from 3 down to 0: after each LaJiTong trigger and 15 frames, heart N_life
		// is partly faded (alpha between 0.01 and 0.99), and then the grid drops to N children and
		// parkour.life equals N.
		for (int hearts = 3; hearts >= 0; hearts--)
		{
			SkeletonAnimation heart = ui.mLifeTransform.FindChild(hearts + "_life").GetComponent<SkeletonAnimation>();
			ren.SendMessage("OnTriggerEnter", Host.Make<BoxCollider>("LaJiTong"));
			EngineHost.Step(15);
			Assert.InRange(heart.skeleton.a, 0.01f, 0.99f);
			Host.RunUntil(() => ui.mLifeTransform.childCount == hearts);
			Assert.Equal(hearts, parkour.life);
		}
		// With no hearts left isOver is -1, the runner has stopped and one revive window is open;
		// clicking StopBtn then opens no pause window.
		Assert.Equal(-1, Global.isOver);
		Assert.Equal(Vector3.zero, ren.rigidbody.velocity);
		Assert.Equal(1, Count(ui.panelTransform, "gameStart_002_Win_Resurgence(Clone)"));
		Host.Click(ui.StopBtn);
		Assert.Equal(0, Count(ui.panelTransform, "gameStart_001_Win_Stop(Clone)"));

		// Paying, with Paid set and then Yes, closes the window and restarts the run with one
		// heart and isOver 0, and the runner moves right again.
		AndroidSide.Paid = true;
		Host.Click(ui.panelTransform.FindChild("gameStart_002_Win_Resurgence(Clone)/Yes").gameObject);
		EngineHost.Step(2);
		Assert.Equal(0, Global.isOver);
		Assert.Equal(1, ui.mLifeTransform.childCount);
		Assert.Equal(1, parkour.life);
		Assert.Equal(0, Count(ui.panelTransform, "gameStart_002_Win_Resurgence(Clone)"));
		Assert.True(ren.rigidbody.velocity.x > 0);

		// This time -1 comes from the timer running out: timer is 0 and the revive window opens
		// again. Paying gives between 9 and 10 seconds and raises the hearts to 2.
		Host.RunUntil(() => Global.isOver == -1);
		EngineHost.Step(2);
		Assert.Equal(0f, Global.timer);
		Assert.Equal(1, Count(ui.panelTransform, "gameStart_002_Win_Resurgence(Clone)"));
		Host.Click(ui.panelTransform.FindChild("gameStart_002_Win_Resurgence(Clone)/Yes").gameObject);
		EngineHost.Step(2);
		Assert.Equal(0, Global.isOver);
		Assert.InRange(Global.timer, 9, 10);
		Assert.Equal(2, ui.mLifeTransform.childCount);
		Assert.Equal(2, parkour.life);

		// Two hits within a second take both hearts, and paying while they still fade gives one back.
		for (int hit = 0; hit < 2; hit++)
		{
			ren.SendMessage("OnTriggerEnter", Host.Make<BoxCollider>("LaJiTong"));
			EngineHost.Step(15);
		}
		// Both hearts have already left the grid while still fading, and isOver is -1 before Yes
		// is clicked.
		Assert.Equal(0, ui.mLifeTransform.childCount);
		Assert.Equal(-1, Global.isOver);
		Host.Click(ui.panelTransform.FindChild("gameStart_002_Win_Resurgence(Clone)/Yes").gameObject);
		EngineHost.Step(2);
		Assert.Equal(1, ui.mLifeTransform.childCount);
		Assert.Equal(1, parkour.life);
		// The test waits until no 0_life or 1_life is left under the grid's parent, then checks
		// that the heart given back is still the grid's only child.
		Host.RunUntil(() => Count(ui.mLifeTransform.parent, "0_life") + Count(ui.mLifeTransform.parent, "1_life") == 0);
		Assert.Equal(1, ui.mLifeTransform.childCount);
	}

	[Fact]
	public void ChallengeRunAddsItsGoldToTheServersRole()
	{
		Host.SignIn();
		string id = Global.CurrentRole._id;
		// A challenge whose BeginId, EndId and mId are all the signed-in role, so the gold added
		// at the end goes to that role on the server.
		Global.beginChallenge = new ChallengeOp { BeginId = id, EndId = id, mId = id };
		gameStartUI ui = Play(1, "<ROOT><table x=\"20\" y=\"0\"/></ROOT>");
		// gameStyle 3 and totalDistance 60 are set after Play but before any frame; the run is
		// over once WinScoringNum rises past its saved value.
		Global.gameStyle = 3;
		Global.totalDistance = 60;
		int saved = Global.WinScoringNum;
		Host.RunUntil(() => Global.WinScoringNum > saved);
		Assert.Equal(1, Count(ui.winCompleteTransform, "gameStart_003_Win_Mix(Clone)"));
		// BeginScore lands between 60 and 62, and with one coin row the stored money ends at 5005.
		Assert.InRange(Global.beginChallenge.BeginScore, 60, 62);
		Assert.Equal(5005, (int)Host.Server.GetRole(id)["money"]);
	}
}
