/*
 * Drives the level-clear, endless, mixed and star-score result windows in the hosted engine.
 * Helpers build each window's object tree and script, set the Global run values the script reads,
 * then click buttons and step frames while the tests check labels, star states, the scene loaded
 * next and the role's stored values. Scoring and Tap work as a pair: Scoring clears
 * EngineHost.LastLevel and sets the level's Global fields before instantiating, and Tap releases
 * the wait on the run's saves and steps until a new scene load is recorded. Every test begins with
 * Host.Start or Host.SignIn before it sets any Globals.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests
{
	// The level-clear window as gameStartUI instantiates it once a level is run through.
	static GameObject ScoringPrefab()
	{
		GameObject win = EngineHost.Prefab("gameStart_001_Win_Scoring");
		Transform t = win.transform;
		win.AddComponent<GlobalMethod>();
		win.AddComponent<StringToNumimage>().TargeTransform = Host.Make("Gold", t).transform;
		gameStart_001_Win_Scoring s = win.AddComponent<gameStart_001_Win_Scoring>();
		s.BackBtnGameObject = Host.Make("Back", t);
		s.ReturnBtnGameObject = Host.Make("Return", t);
		s.NextBtnGameObject = Host.Make("Next", t);
		s.ShareBtnGameObject = Host.Make("Share", t);
		s.btnLotttery = Host.Make("Lottery", t);
		s.StarSprites = new UISprite[3];
		s.StarAnimations = new SkeletonAnimation[3];
		for (int i = 0; i < 3; i++)
		{
			s.StarSprites[i] = Host.Make<UISprite>("Star" + i, t);
			s.StarSprites[i].spriteName = "star_gray";
			s.StarAnimations[i] = Host.Make<SkeletonAnimation>("StarAnimation" + i, t);
			s.StarAnimations[i]._animationName = "xingxing";
		}
		s.PowerLabel = Host.Make<UILabel>("Power", t);
		s.MeterLabel = Host.Make<UILabel>("Meter", t);
		s.ActionLabel = Host.Make<UILabel>("Action", t);
		s.CurrentLevel = Host.Make<UILabel>("Level", t);
		s.TipUiSprite = Host.Make<UISprite>("Tip", t);
		s.Tips = Host.Make("Tips", t);
		return win;
	}

	/// <summary>
	/// Clearing LastLevel lets a later Tap wait for this window's own scene load. noLevel indexes
	/// strLevels to get SceneName. customId is reset to 11101 on each call, so the 11102 expected
	/// after Next is measured from a known start.
	/// </summary>
	static gameStart_001_Win_Scoring Scoring(GameObject prefab, int noLevel)
	{
		EngineHost.LastLevel = null;
		Global.noLevel = noLevel;
		Global.SceneName = Global.strLevels[noLevel];
		Global.customId = "11101";
		return ((GameObject)Object.Instantiate(prefab)).GetComponent<gameStart_001_Win_Scoring>();
	}

	static void Tap(gameStart_001_Win_Scoring win, string button)
	{
		// The click comes first, and only then does WinScoringNum turn 1, the flag the buttons
		// wait on, so the queued action runs. Tap then steps until a scene load is recorded, plus
		// one frame.
		Host.Click(win.transform.FindChild(button).gameObject);
		Global.WinScoringNum = 1;
		Host.RunUntil(() => EngineHost.LastLevel != null);
		EngineHost.Step();
	}

	[Fact]
	public void LevelClearShowsStarsAndStatsAndNextGoesToTheFollowingLevelOfItsGroup()
	{
		Host.SignIn();
		// Power is set both locally and in the server's stored role so the two can be compared
		// after the taps: 4 here, 5 expected at the end.
		Global.CurrentRole.power = 4;
		Host.Server.GetRole(Global.CurrentRole._id)["power"] = 4;
		Global.starNum = 2;
		Global.power = 2;
		// 1000.2 is expected to show as 1000 m, with the fraction dropped.
		Global.distance = 1000.2f;
		Global.ActionCompleteNum = 7;
		Global.LevelName = "2 — 2";
		// The gold label reads 170: the 120 gathered during the run plus the 50 reward.
		Global.playingGlod = 120;
		Global.RewardGold = 50;
		GameObject prefab = ScoringPrefab();
		gameStart_001_Win_Scoring win = Scoring(prefab, 4);
		EngineHost.Step();

		Assert.Equal("剩余血量:    2", win.PowerLabel.text);
		Assert.Equal("完成路程:    1000 m", win.MeterLabel.text);
		Assert.Equal("完成动作:    7", win.ActionLabel.text);
		Assert.Equal("—— 当前关卡:    2 — 2 ——", win.CurrentLevel.text);
		Assert.Equal("170", string.Concat(win.transform.FindChild("Gold").GetComponentsInChildren<UISprite>().Select(d => d.spriteName)));
		// Timeline for starNum 2: after 1 frame animation 0 is on, after 21 frames animation 1,
		// after 41 sprite 0 reads star, and after 61 sprite 1. The third star, beyond starNum,
		// never changes.
		Assert.Equal(new[] { true, false, false }, win.StarAnimations.Select(a => a.gameObject.activeSelf));
		EngineHost.Step(20);
		Assert.Equal(new[] { true, true, false }, win.StarAnimations.Select(a => a.gameObject.activeSelf));
		Assert.Equal(new[] { "star_gray", "star_gray", "star_gray" }, win.StarSprites.Select(s => s.spriteName));
		EngineHost.Step(20);
		Assert.Equal(new[] { "star", "star_gray", "star_gray" }, win.StarSprites.Select(s => s.spriteName));
		EngineHost.Step(20);
		Assert.Equal(new[] { "star", "star", "star_gray" }, win.StarSprites.Select(s => s.spriteName));
		Assert.False(win.StarAnimations[2].gameObject.activeSelf);
		Assert.True(win.NextBtnGameObject.activeSelf);

		// Next from level 4 is expected to load 005buyAction for level 5 in group 2, named 2 — 3.
		// This moves customId from 11101 to 11102 and SceneName to Parkour2.6.
		Tap(win, "Next");
		Assert.Equal("005buyAction", EngineHost.LastLevel);
		Assert.Equal(5, Global.noLevel);
		Assert.Equal(2, Global.levels);
		Assert.Equal("11102", Global.customId);
		Assert.Equal("2 — 3", Global.LevelName);
		Assert.Equal("Parkour2.6", Global.SceneName);

		// From level 5, Next instead returns to the main view, leaves noLevel at 5 and sets
		// returnLevel.
		Tap(Scoring(prefab, 5), "Next");
		Assert.Equal("03mainView", EngineHost.LastLevel);
		Assert.Equal(5, Global.noLevel);
		Assert.True(Global.returnLevel);

		// Back goes to the main view and sets returnCustom. Counting from the 4 set above, the
		// role's power reads 5 both in Global and on the server.
		Tap(Scoring(prefab, 4), "Back");
		Assert.Equal("03mainView", EngineHost.LastLevel);
		Assert.Equal(5, Global.CurrentRole.power);
		Assert.Equal(5, (int)Host.Server.GetRole(Global.CurrentRole._id)["power"]);
		Assert.True(Global.returnCustom);
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
	}

	// The last level of each group: Next stays in that group and on its row of the level table.
	[Theory]
	[InlineData(7, 3)]
	[InlineData(10, 4)]
	[InlineData(13, 5)]
	public void NextMapsTheLastLevelOfAGroupToThatGroup(int noLevel, int group)
	{
		Host.Start();
		Global.CurrentRole.power = 1;
		Global.starNum = 1;
		// levels is reset to 0 so the expected group can't be a value left over from an earlier
		// test.
		Global.levels = 0;
		// For example, noLevel 7 should set levels to 3, LevelName to 3 — 3 and SceneName to
		// strLevels[8].
		Tap(Scoring(ScoringPrefab(), noLevel), "Next");
		Assert.Equal(group, Global.levels);
		Assert.Equal(group + " — 3", Global.LevelName);
		Assert.Equal(Global.strLevels[noLevel + 1], Global.SceneName);
	}

	// The buttons wait for the run's saves to come back, only the first tap counts, and the last
	// level offers no Next.
	[Fact]
	public void LevelClearWaitsForTheSavesAndTakesOnlyTheFirstTap()
	{
		Host.SignIn();
		Global.CurrentRole.power = 0;
		Host.Server.GetRole(Global.CurrentRole._id)["power"] = 0;
		Global.starNum = 3;
		// WinScoringNum 0 stands for saves still pending. noLevel 14 is the last level, so Next
		// stays hidden.
		Global.WinScoringNum = 0;
		gameStart_001_Win_Scoring win = Scoring(ScoringPrefab(), 14);
		EngineHost.Step();
		Assert.False(win.NextBtnGameObject.activeSelf);

		// Return and Back are both clicked while the saves are pending, and 30 frames later
		// nothing has loaded. Once WinScoringNum turns 1, a single frame loads the main view and
		// resets the flag to 0. The server's power is still 0 thirty frames on, so Back's tap was
		// not taken.
		Host.Click(win.ReturnBtnGameObject);
		Host.Click(win.BackBtnGameObject);
		EngineHost.Step(30);
		Assert.Null(EngineHost.LastLevel);
		Global.WinScoringNum = 1;
		EngineHost.Step();
		Assert.Equal("03mainView", EngineHost.LastLevel);
		Assert.Equal(0, Global.WinScoringNum);
		EngineHost.Step(30);
		Assert.Equal(0, (int)Host.Server.GetRole(Global.CurrentRole._id)["power"]);
	}

	// Share: the loading shows until the share SDK answers, and a later tap shares again.
	[Fact]
	public void ShareWaitsForItsAnswerAndCanShareAgain()
	{
		Host.SignIn();
		gameStart_001_Win_Scoring win = Scoring(ScoringPrefab(), 4);
		EngineHost.Step();
		// Each pass expects a LoadingAnimation clone under the window to appear after the click
		// and to be removed once the share answers, so the second tap is served as well.
		for (int share = 0; share < 2; share++)
		{
			Host.Click(win.ShareBtnGameObject);
			Host.RunUntil(() => win.transform.FindChild("LoadingAnimation(Clone)") != null);
			Host.RunUntil(() => win.transform.FindChild("LoadingAnimation(Clone)") == null);
		}
	}

	// A result window of the endless and mixed modes: its buttons and its two rows of labels.
	static GameObject Window<T>() where T : Component
	{
		GameObject win = Host.Make(typeof(T).Name);
		foreach (string button in new[] { "002_Btn_Back", "003_Btn_Return", "004_Btn_Next" }) Host.Make(button, win.transform);
		Transform labels = Host.Make("005_Labels", win.transform).transform;
		foreach (string row in new[] { "001_Top", "002_Now" })
		{
			Transform r = Host.Make(row, labels).transform;
			foreach (string label in new[] { "001_Meter", "002_Gold", "003_Action", "004_Time" }) Host.Make<UILabel>(label, r);
		}
		win.AddComponent<T>();
		win.SetActive(true);
		EngineHost.Step();
		return win;
	}

	/// <summary>
	/// Reads the first count labels of the Top row, then of the Now row. For example, Labels(win,
	/// 3) yields the best meter, gold and action, then those of this run.
	/// </summary>
	static string[] Labels(GameObject win, int count)
	{
		return new[] { "001_Top", "002_Now" }.SelectMany(row => new[] { "001_Meter", "002_Gold", "003_Action", "004_Time" }.Take(count)
			.Select(label => win.transform.FindChild("005_Labels/" + row + "/" + label).GetComponent<UILabel>().text)).ToArray();
	}

	/// <summary>
	/// Clearing LastLevel first means an assertion after it sees only the load this click caused.
	/// </summary>
	static void Press(GameObject win, string button)
	{
		EngineHost.LastLevel = null;
		Host.Click(win.transform.FindChild(button).gameObject);
		EngineHost.Step();
	}

	[Fact]
	public void EndlessAndMixedResultsKeepTheBestsAndShowThisRun()
	{
		Host.Start();
		Global.CurrentRole.maxMeter = "500";
		Global.CurrentRole.maxGold = "300";
		Global.CurrentRole.maxAction = "9";
		// Endless: 620.4 beats the stored best of 500, so both rows show 620 m and maxMeter is
		// rewritten as 620. Gold 120 loses to 300, so the best stays 300, and action 12 beats 9.
		Global.distance = 620.4f;
		Global.playingGlod = 120;
		Global.unlimitedAction = 12;
		Global.noLevel = 0;
		GameObject win = Window<gameStart_002_Win_Unlimited>();
		Assert.Equal(new[] { "620 m", "300", "12", "620 m", "120", "12" }, Labels(win, 3));
		Assert.Equal(new[] { "620", "300", "12" }, new[] { Global.CurrentRole.maxMeter, Global.CurrentRole.maxGold, Global.CurrentRole.maxAction });
		// Next is expected to restart at 014gameStart and advance noLevel from 0 to 1.
		Press(win, "004_Btn_Next");
		Assert.Equal("014gameStart", EngineHost.LastLevel);
		Assert.Equal(1, Global.noLevel);
		Press(Window<gameStart_002_Win_Unlimited>(), "002_Btn_Back");
		Assert.Equal("03mainView", EngineHost.LastLevel);

		// Mixed: the best meter 800 beats 640 and the best action 20 beats 12. The best gold shows
		// the run's 120 over the stored 100, and for time the lower 80 wins over the stored 95.
		Global.CurrentRole.mixMaxMeter = 800;
		Global.CurrentRole.mixMaxGlod = 100;
		Global.CurrentRole.mixMaxAction = 20;
		Global.CurrentRole.mixTime = 95;
		Global.mixMeter = 640;
		Global.mixAction = 12;
		Global.mixTime = 80;
		win = Window<gameStart_003_Win_Mix>();
		Assert.Equal(new[] { "800 m", "120", "20", "80", "620", "120", "12", "80" }, Labels(win, 4));
		Press(win, "003_Btn_Return");
		Assert.Equal("014gameStart", EngineHost.LastLevel);
		// A stored time of 0 counts as no record, so the run's 80 is shown as the best.
		Global.CurrentRole.mixTime = 0;
		Assert.Equal("80", Labels(Window<gameStart_003_Win_Mix>(), 4)[3]);

		// winScoring shows Global.power over a fixed 5 on both labels, so 3 gives 3 / 5.
		Global.power = 3;
		win = Host.Make("winScoring");
		UILabel power = Host.Make<UILabel>("power", Host.Make("006_Score", win.transform).transform);
		UILabel power2 = Host.Make<UILabel>("power2", power.transform.parent);
		Transform stars = Host.Make("005_Sprite_Stars", win.transform).transform;
		foreach (string star in new[] { "001_one", "002_tow", "003_three" }) Host.Make<UISprite>(star, stars);
		win.AddComponent<winScoring>();
		win.SetActive(true);
		EngineHost.Step();
		Assert.Equal("体力:  3  /  5", power.text);
		Assert.Equal("获得能量:  3  /  5", power2.text);
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
	}
}
