/*
 * Covers older screens: the scene shop with its buy window, plus the account, score, spending and
 * scene buttons, each built as bare objects and driven by clicks. In the second test the scripts
 * share one UI root whose GlobalMethod the others find, and labels are found by their object
 * names, so those names must stay as written.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class OldScreenTests
{
	[Fact]
	public void SceneShopListsThreeItemsBuyWindowOpensAndClosesAndPageBackOpensTheShop()
	{
		Host.Start();
		GameObject ui = Host.Make("Contents");
		sceneInterfaceUI shop = Host.Make<sceneInterfaceUI>("sceneInterface", ui.transform);
		shop.labelGold = Host.Make<UILabel>("Gold", ui.transform);
		shop.BackBtn = Host.Make("Back", ui.transform);
		shop.BuyBtn = Host.Make("Buy", ui.transform);
		shop.YesBtn = Host.Make("Yes", ui.transform);
		shop.NoBtn = Host.Make("No", ui.transform);
		shop.BuyWin = Host.Make("BuyWin", ui.transform);
		shop.BuyWin.SetActive(false);
		shop.ScenePanel = Host.Make("Panel", ui.transform);
		shop.Grids = Host.Make<UIGrid>("Grid", shop.ScenePanel.transform).gameObject;
		shop.SceneItemPrefab = EngineHost.Prefab("Item");
		mainView_007_panel_scene page = Host.Make<mainView_007_panel_scene>("ScenePage", ui.transform);
		page.btnSceneBack = Host.Make("PageBack", page.transform);
		page.mainViewShopWindows = EngineHost.Prefab("ShopWindow");
		ui.SetActive(true);
		EngineHost.Step();

		Transform grid = shop.Grids.transform;
		// The grid must hold three items, named with a two-digit index before the prefab name.
		Assert.Equal(new[] { "00Item", "01Item", "02Item" }, Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).name));
		// Both Yes and No close the buy window; each round opens it again first.
		foreach (GameObject close in new[] { shop.YesBtn, shop.NoBtn })
		{
			Host.Click(shop.BuyBtn);
			Assert.True(shop.BuyWin.activeSelf);
			Host.Click(close);
			Assert.False(shop.BuyWin.activeSelf);
		}

		// Page back opens the shop window under the page's parent and removes the page.
		Host.Click(page.btnSceneBack);
		Assert.Equal(ui.transform, GameObject.Find("ShopWindow(Clone)").transform.parent);
		Assert.Null(GameObject.Find("ScenePage"));
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
	}

	[Fact]
	public void OldScreensCheckTheAccountListScoresSpendAndAskForTheirScenes()
	{
		Host.SignIn();
		GameObject root = Host.Make("UI Root (2D)");
		GlobalMethod net = root.AddComponent<GlobalMethod>();
		Fast_Load fast = root.AddComponent<Fast_Load>();
		UILabel account = Host.Make<UILabel>("countLabel", root.transform);
		Host.Make<UILabel>("passwordLabel", root.transform);
		UILabel typed = Host.Make<UILabel>("InputLabel", root.transform);
		UILabel score = Host.Make<UILabel>("scopeLabel", root.transform);
		Host.Make<UILabel>("goldNum", root.transform).text = "9";
		UILabel list = Host.Make<UILabel>("ScoreLIst", root.transform);
		Load load = Host.Make<Load>("Login", root.transform);
		load.ErrorButton = EngineHost.Prefab("Error");
		GameObject create = Host.Make<CreateName>("Create", root.transform).gameObject;
		GameObject spend = Host.Make<xiaofeiButton>("Spend", root.transform).gameObject;
		GameObject goScores = Host.Make<GoScoreList>("GoScores", root.transform).gameObject;
		GameObject goCreate = Host.Make<Sence_GoCreate>("GoCreate", root.transform).gameObject;
		root.SetActive(true);
		EngineHost.Step();
		// Fast_Load picks up the GlobalMethod on the same root.
		Assert.Same(net, fast.myTest);

		// Only a 10-character name passes. "a" and an 11-character name bring up an error window,
		// which is renamed so the next Find misses it.
		foreach (string name in new[] { "a", "abcdefghijk", "abcdefghij" })
		{
			account.text = name;
			Host.Click(load.gameObject);
			GameObject error = GameObject.Find("Error(Clone)");
			Assert.Equal(name.Length != 10, error != null);
			if (error) error.name = name;
		}

		// Creating a role stores its name, score and owner, then clears both input labels.
		typed.text = "Tom";
		score.text = "1200";
		Host.Click(create);
		Assert.Equal("Tom 1200 " + Global.myUser.name, string.Join(" ", Global.RoleList.Select(r => r.name + " " + r.Score + " " + r.owner)));
		Assert.Equal("", typed.text + score.text);
		Host.Make<WacthScore>("Watch").gameObject.SetActive(true);
		EngineHost.Step();
		// The score list writes each role as name plus score, followed by a CRLF.
		Assert.Equal("Tom1200\r\n", list.text);

		// The stored Entitys object is held so that the check sees the purchase once it lands.
		JObject bought = (JObject)Host.Server.GetRole(Global.CurrentRole._id)["Entitys"];
		Host.Click(spend);
		// With the role's starting money, item 1001 is not bought within 300 tries; at money 10
		// the same click buys it.
		Assert.False(EngineHost.RunUntil(() => bought["1001"] != null, 300));
		Global.CurrentRole.money = 10;
		Host.Click(spend);
		Host.RunUntil(() => bought["1001"] != null);

		goScores.SendMessage("OnClick");
		Assert.Equal("ScoreList", EngineHost.LastLevel);
		goCreate.SendMessage("OnClick");
		Assert.Equal("CreateRole", EngineHost.LastLevel);
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
	}
}
