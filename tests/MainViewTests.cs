/*
 * Drives the main screen and its child windows through the engine host and a fake server. Each
 * test builds the window objects by hand the way their prefabs hold them, then clicks buttons and
 * steps frames. Window wires a GlobalMethod and a button object into every public field whose name
 * contains "btn". MainView, DayPrefab and AwardPrefab add the remaining references on top. Open
 * instantiates a prefab under the contents transform, so it appears as a "(Clone)" child that
 * Shown and Digits can inspect. Outcomes depend on Global state and on the PlayerPrefs "date" and
 * "continuous" values, which tests set before MainView steps the engine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using FreePrizeDraw;
using UnityEngine;
using Xunit;

public class MainViewTests
{
	// A window as its prefab holds it: its GlobalMethod and script, a button (with collider) for each btn field.
	static T Window<T>(GameObject go) where T : Component
	{
		// The GlobalMethod sits beside the window script on the same object; MainView reads it
		// back with GetComponent rather than building another one.
		go.AddComponent<GlobalMethod>();
		T w = go.AddComponent<T>();
		// GetFields with no binding flags returns only public fields, so only public "btn" fields
		// get buttons.
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			// The match ignores case, so names like btnRanking, GetBtn and BtnOpenGO all qualify;
			// SetValue stores the new GameObject, so each matched field must be a GameObject
			// field.
			if (!f.Name.ToLower().Contains("btn")) continue;
			GameObject button = Host.Make(f.Name, go.transform);
			button.AddComponent<BoxCollider>();
			f.SetValue(w, button);
		}
		return w;
	}

	/// <summary>
	/// Passing a day prefab lets a test supply a dayView with its sprite rows and award window
	/// wired; otherwise a bare "dayView" prefab is opened.
	/// </summary>
	internal static mainviewUI MainView(GameObject day = null)
	{
		GameObject go = Host.Make("mainviewUI");
		// Tests find the gold display through the child named "Gold", not through a field, so that
		// name must stay.
		go.AddComponent<StringToNumimage>().TargeTransform = Host.Make("Gold", go.transform).transform;
		mainviewUI ui = Window<mainviewUI>(go);
		ui.myGlobalMethod = go.GetComponent<GlobalMethod>();
		ui.DiamondStringToNumimage = Host.Make<StringToNumimage>("Diamond", go.transform);
		ui.DiamondStringToNumimage_PK = Host.Make<StringToNumimage>("PK", go.transform);
		ui.PowerStringToNumimage = Host.Make<StringToNumimage>("Power", go.transform);
		ui.CountdownLabel = Host.Make<UILabel>("Countdown", go.transform);
		ui.mainBGPanel = Host.Make("BG", go.transform);
		ui.mainviewPanel = Host.Make("Panel", go.transform);
		ui.contectsTransform = Host.Make("Contents", go.transform).transform;
		// The prefabs are named so that Shown can find their clones, such as "startView(Clone)",
		// under the contents transform.
		ui.mainViewStartWindows = EngineHost.Prefab("startView");
		ui.NotiGameObject = EngineHost.Prefab("notiView");
		ui.dayViewWindows = day ?? EngineHost.Prefab("dayView");
		// Activating the view and then stepping two frames lets it start and open its first
		// window, which tests check right after this returns.
		go.SetActive(true);
		EngineHost.Step(2);
		return ui;
	}

	static GameObject DayPrefab()
	{
		GameObject go = EngineHost.Prefab("dayView");
		mainView_010_day day = Window<mainView_010_day>(go);
		day.AwardGameObject = AwardPrefab();
		// Three rows of seven sprites, named "day" plus row and index (for example "day06"), all
		// start disabled, so a test can see which ones the day window turns on.
		UISprite[][] rows = new UISprite[3][];
		for (int r = 0; r < 3; r++)
			rows[r] = Enumerable.Range(0, 7).Select(i => Host.Make<UISprite>("day" + r + i, go.transform)).ToArray();
		foreach (UISprite s in rows.SelectMany(row => row)) s.enabled = false;
		day.UiSprites = rows[0];
		day.GetUiSprites = rows[1];
		day.CurrentUiSprites = rows[2];
		return go;
	}

	static GameObject AwardPrefab()
	{
		GameObject go = EngineHost.Prefab("awardView");
		mainView_012_award award = Window<mainView_012_award>(go);
		award.giftboxGO = Host.Make("Box", go.transform);
		award.AwardGO = Host.Make("Prize", go.transform);
		award.AwardUiLabel = award.AwardGO.AddComponent<UILabel>();
		award.NotiPanel = EngineHost.Prefab("notiView");
		return go;
	}

	static T Open<T>(GameObject prefab, mainviewUI ui) where T : Component
	{
		// Instantiate names the copy with a "(Clone)" suffix, which Shown relies on.
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		go.transform.parent = ui.contectsTransform;
		EngineHost.Step();
		return go.GetComponent<T>();
	}

	static string Digits(Transform t)
	{
		string s = "";
		// The number display is read back as the sprite names of its children in child order; the
		// tests expect one child per digit, so 5000 reads "5000".
		for (int i = 0; i < t.childCount; i++) s += t.GetChild(i).GetComponent<UISprite>().spriteName;
		return s;
	}

	static bool Shown(mainviewUI ui, string window)
	{
		// Only windows placed under the contents transform count as shown.
		return ui.contectsTransform.FindChild(window + "(Clone)") != null;
	}

	[Fact]
	public void NoticeUpdateDownloadsNewPackageAndInstallsIt()
	{
		Host.Start();
		// The stored package name is the current one; after the update the test expects it to
		// become "parkour1.u32".
		PlayerPrefs.SetString("NotiData", "parkour0.u32");
		Startup.Run(Host.NewName(), s => { });
		string dir = Path.Combine(Directory.GetCurrentDirectory(), "Assetbundles");
		string apk = Path.Combine(dir, "parkour1.apk");
		// Files left over from an earlier run are deleted so that the existence checks below
		// reflect only this run.
		File.Delete(Path.Combine(dir, "parkour1.u32"));
		File.Delete(apk);
		GameObject go = Host.Make("notiView");
		mainView_011_noti noti = Window<mainView_011_noti>(go);
		noti.MUiLabel = Host.Make<UILabel>("Label", go.transform);
		noti.MUiSlider = Host.Make<UISlider>("Slider", go.transform);
		go.SetActive(true);
		EngineHost.Step();
		Assert.Equal("欢迎来到跑酷！每天登录可领取金币和时装。", noti.MUiLabel.text);
		Assert.True(noti.updateBtn.activeSelf);

		List<float> slider = new List<float>();
		// The slider is sampled every step until the install call arrives; the test needs at least
		// one value below 1 and a last value of exactly 1.
		noti.updateBtn.SendMessage("OnClick");
		Host.RunUntil(() => { slider.Add(noti.MUiSlider.sliderValue); return AndroidSide.Installed.Count > 0; });
		Assert.Contains(slider, v => v < 1);
		Assert.Equal(1f, slider.Last());
		Assert.Equal(new[] { apk }, AndroidSide.Installed);
		Assert.True(File.Exists(apk));
		// The downloaded .u32 is expected to be gone afterwards, with only the .apk kept and
		// installed.
		Assert.False(File.Exists(Path.Combine(dir, "parkour1.u32")));
		Assert.Equal("parkour1.u32", PlayerPrefs.GetString("NotiData"));
		// Unity's overloaded == reports a destroyed component as null, so this checks that the
		// notice window closed itself.
		Assert.True(noti == null);
		File.Delete(apk);
	}

	[Fact]
	public void MainViewShowsNumbersOpensWindowsAndFetchesRanking()
	{
		Host.SignIn();
		// Only the diamonds are set here; gold 5000 and power 15 are the signed-in role's values
		// as the asserts expect them.
		Global.CurrentRole.DiamondNum = 37;
		mainviewUI ui = MainView();
		Assert.Equal("5000", Digits(ui.transform.FindChild("Gold")));
		Assert.Equal("37", Digits(ui.DiamondStringToNumimage.transform));
		Assert.Equal("15", Digits(ui.PowerStringToNumimage.transform));
		Assert.True(Shown(ui, "dayView"));
		// Changing Global and stepping once shows that the view refreshes its power and countdown
		// every frame.
		Global.CurrentRole.power = 9;
		Global.DaoShuShiJian = "19 : 59";
		EngineHost.Step();
		Assert.Equal("9", Digits(ui.PowerStringToNumimage.transform));
		Assert.Equal("19 : 59", ui.CountdownLabel.text);

		Host.Click(ui.btnMainViewStart);
		// The start window does not open on the click frame but some steps later, and the main
		// panel is hidden by then.
		Assert.False(Shown(ui, "startView"));
		Host.RunUntil(() => Shown(ui, "startView"));
		Assert.False(ui.mainviewPanel.activeSelf);

		// TenRoles is emptied first, so NotEmpty after the ranking click proves that the list was
		// fetched.
		Global.TenRoles.Clear();
		Host.Click(ui.btnRanking);
		Host.RunUntil(() => EngineHost.LastLevel != null);
		Assert.Equal("017rankingListInterface", EngineHost.LastLevel);
		Assert.NotEmpty(Global.TenRoles);
	}

	[Fact]
	public void DailyRewardDayZeroPaysGoldDayOneGivesFashion()
	{
		Host.SignIn();
		string id = Global.CurrentRole._id;
		// A streak of 5 with the last claim two days ago makes this the day-zero reward, which
		// takes gold from 5000 to 5600.
		PlayerPrefs.SetInt("continuous", 5);
		PlayerPrefs.SetInt("date", DateTime.Now.DayOfYear - 2);
		mainviewUI ui = MainView(DayPrefab());
		GameObject get = ui.contectsTransform.FindChild("dayView(Clone)/GetBtn").gameObject;
		// The button is clicked twice, once by a direct message and once by Host.Click; the single
		// 600 rise in money shows that the reward is paid only once.
		get.SendMessage("OnClick");
		Host.Click(get);
		Host.RunUntil(() => Shown(ui, "awardView"));
		Assert.Equal(5600, (int)Host.Server.GetRole(id)["money"]);
		Assert.Equal("5600", Digits(ui.transform.FindChild("Gold")));
		Assert.False(Shown(ui, "dayView"));

		// With yesterday's date the next claim is the day-one reward, expected to be fashion
		// 10201, held and worn in slot "1".
		PlayerPrefs.SetInt("date", DateTime.Now.DayOfYear - 1);
		ui = MainView(DayPrefab());
		Host.Click(ui.contectsTransform.FindChild("dayView(Clone)/GetBtn").gameObject);
		Host.RunUntil(() => Shown(ui, "awardView"));
		Assert.NotNull(Host.Server.GetRole(id)["Entitys"]["10201"]);
		Assert.Equal("10201", Global.CurrentRole.HoldEntitys["1"]);
		Assert.True(Global.HaveFashions["1"].Dress);
		Assert.Equal("10201", Global.HaveFashions["1"].ID);
	}

	[Fact]
	public void FreeLotteryDrawsAPrizeAndGetStoresIt()
	{
		Host.SignIn();
		// LoadOnce 1 and today's date keep the day window closed, and the Get button stays on the
		// main view instead of leading to the action shop.
		Global.LoadOnce = 1;
		PlayerPrefs.SetInt("date", DateTime.Now.DayOfYear);
		mainviewUI ui = MainView();
		mainView_012_award award = Open<mainView_012_award>(AwardPrefab(), ui);
		Assert.False(award.BtnGetGO.activeSelf);
		Host.Click(award.BtnOpenGO);
		// The label must match this exact pattern; group 1 holds the gold amount, which must equal
		// one of the lottery entries.
		Match prize = Regex.Match(award.AwardUiLabel.text, @"^金币 X \[ffff00\](\d+)\[-\]$");
		Assert.True(prize.Success, award.AwardUiLabel.text);
		Assert.Contains(Global.Lotteries.Values, l => l.Number == prize.Groups[1].Value);
		Assert.True(award.BtnGetGO.activeSelf);

		Host.Click(award.BtnGetGO);
		// The award window destroys itself once the prize is stored.
		Host.RunUntil(() => award == null);
		string money = (5000 + int.Parse(prize.Groups[1].Value)).ToString();
		Assert.Equal(money, (string)Host.Server.GetRole(Global.CurrentRole._id)["money"]);
		Assert.Equal(money, Digits(ui.transform.FindChild("Gold")));
	}

	[Fact]
	public void FirstRunLotteryPrizeIsStoredOnTheWayToTheActionShop()
	{
		Host.SignIn();
		// LoadOnce and the date are left as SignIn leaves them, so Get loads the action shop level
		// at once and the gold save completes afterwards.
		mainView_012_award award = Open<mainView_012_award>(AwardPrefab(), MainView());
		Host.Click(award.BtnOpenGO);
		int money = 5000 + int.Parse(Regex.Match(award.AwardUiLabel.text, @"(\d+)\[-\]").Groups[1].Value);
		Host.Click(award.BtnGetGO);
		Assert.Equal("005buyAction", EngineHost.LastLevel);
		Host.RunUntil(() => (int)Host.Server.GetRole(Global.CurrentRole._id)["money"] == money);
	}

	[Fact]
	public void PrizeDrawCoversItsWholeRangeIncludingMax()
	{
		// The fixed seed makes the 1000 draws repeatable; the set must be exactly 1 to 10, so both
		// ends, including the max, are reachable.
		System.Random random = new System.Random(1);
		HashSet<long> drawn = new HashSet<long>(Enumerable.Range(0, 1000).Select(i => ToolMethods.GetRandomNumber(random, 1, 10)));
		Assert.Equal(Enumerable.Range(1, 10).Select(i => (long)i), drawn.OrderBy(n => n));
	}

	[Fact]
	public void DailyRewardAfterAWeekGivesTheLastDaysFashion()
	{
		Host.SignIn();
		// A streak of 8 with yesterday's date marks index 6 as current and index 5 as collected;
		// the reward must be fashion 10301 in slot "2", with no exception logged.
		PlayerPrefs.SetInt("continuous", 8);
		PlayerPrefs.SetInt("date", DateTime.Now.DayOfYear - 1);
		mainviewUI ui = MainView(DayPrefab());
		mainView_010_day day = ui.contectsTransform.FindChild("dayView(Clone)").GetComponent<mainView_010_day>();
		Assert.True(day.CurrentUiSprites[6].enabled);
		Assert.True(day.GetUiSprites[5].enabled);
		Host.Click(day.GetBtn);
		Host.RunUntil(() => Shown(ui, "awardView"));
		Assert.Equal("10301", Global.CurrentRole.HoldEntitys["2"]);
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
	}

	[Fact]
	public void PendingUpdateNoticeShowsOnSameDayStartAndAfterTheAward()
	{
		Host.SignIn();
		// With an update notice pending and today's date, the notice opens in place of the day
		// window.
		Global.isUpDateNoti = true;
		PlayerPrefs.SetInt("date", DateTime.Now.DayOfYear);
		mainviewUI ui = MainView();
		Assert.True(Shown(ui, "notiView"));
		Assert.False(Shown(ui, "dayView"));

		// Closing an award with Back opens a second notice, so two notice clones end up under the
		// contents transform.
		Host.Click(Open<mainView_012_award>(AwardPrefab(), ui).BtnBackGO);
		Assert.Equal(2, Enumerable.Range(0, ui.contectsTransform.childCount).Count(i => ui.contectsTransform.GetChild(i).name == "notiView(Clone)"));
	}
}
