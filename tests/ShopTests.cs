/*
 * Exercises the main view's fashion shop, the first-charge gift, the recommended fashion panel and
 * the gift rows of the gold panel. Fill, MainView and ShopPrefab build the objects the scripts
 * expect. OpenShop waits for the five layer animations to load before opening the shop. Each test
 * then clicks, steps frames and checks the role both in Global.CurrentRole and in the server's
 * stored copy. Paid purchases depend on AndroidSide.Paid; with it false, the first-charge test
 * expects nothing to be granted.
 */
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// Gives a script's unset GameObject, Transform and widget fields children named after them, as
	// its prefab holds them.
	internal static void Fill(MonoBehaviour b)
	{
		foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			Type t = f.FieldType;
			if (f.GetValue(b) != null) continue;
			if (t == typeof(GameObject)) f.SetValue(b, Host.Make(f.Name, b.transform));
			else if (t == typeof(Transform)) f.SetValue(b, Host.Make(f.Name, b.transform).transform);
			else if (t == typeof(UILabel) || t == typeof(UISprite) || t == typeof(UICheckbox) || t == typeof(StringToNumimage))
				f.SetValue(b, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(Host.Make(f.Name, b.transform), null));
		}
	}

	// The main view scene as its file holds it (already visited today, so no daily window), with
	// the shop's five character layers in the shop bundle.
	internal static mainviewUI MainView(GameObject fashionWindow = null)
	{
		foreach (string layer in new[] { "HatAnimation", "TieAnimation", "ClothesAnimation", "ShoseAnimation", "UmbrellaAnimation" })
		{
			GameObject prefab = EngineHost.Prefab(layer);
			prefab.AddComponent<SkeletonAnimation>();
			EngineHost.Register(layer, prefab);
		}
		PlayerPrefs.SetInt("date", DateTime.Now.DayOfYear);
		GameObject go = Host.Make("mainviewUI");
		go.AddComponent<StringToNumimage>();
		go.AddComponent<GlobalMethod>();
		mainviewUI ui = go.AddComponent<mainviewUI>();
		ui.contectsTransform = Host.Make("Contents", go.transform).transform;
		ui.mainviewPanel = Host.Make("mainviewPanel", ui.contectsTransform);
		ui.btnMainviewFashions = Host.Make("Fashions", go.transform);
		ui.mainViewFashionWindows = fashionWindow;
		Host.Make("goldPosition", go.transform);
		Fill(ui);
		go.SetActive(true);
		return ui;
	}

	// The digits a StringToNumimage shows under t.
	internal static string Digits(Transform t)
	{
		// Concatenates, in child order, the sprite names of the children that carry a UISprite and
		// skips the rest. For example, a gold amount of 2000 reads back as 2000.
		return string.Concat(Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<UISprite>()).Where(s => s != null).Select(s => s.spriteName));
	}

	// The fashion shop window's prefab and the cell prefab it fills its five type grids with; the
	// scroll limit counts the cells of "Pages", three of them shown.
	static GameObject ShopPrefab()
	{
		// The cell holds gold and diamond price children, each with a Label, and a drag-contents
		// child. Fill supplies the cell's other fields, and the item sprite gets its atlas
		// afterwards because that sprite only exists once Fill has run.
		GameObject cell = EngineHost.Prefab("fashion");
		cell.AddComponent<GlobalMethod>();
		cell.AddComponent<StringToNumimage>();
		FashionManager item = cell.AddComponent<FashionManager>();
		item.gos = new[] { Host.Make("gold", cell.transform), Host.Make("diamond", cell.transform) };
		foreach (GameObject price in item.gos) Host.Make<UILabel>("Label", price.transform);
		Host.Make<UIDragPanelContents>("Sprite (buff12)", cell.transform);
		Fill(item);
		item.itemUiSprite.atlas = item.itemUiSprite.gameObject.AddComponent<UIAtlas>();

		GameObject go = EngineHost.Prefab("mainView_006_panel_fashion_new");
		go.AddComponent<GlobalMethod>();
		go.AddComponent<StringToNumimage>();
		mainView_006_panel_fashion_new shop = go.AddComponent<mainView_006_panel_fashion_new>();
		shop.fashionPrefab = cell;
		// The five type fields are set by name through reflection, each to a Grid under a child
		// named after its type.
		foreach (string type in new[] { "hat", "tie", "clothes", "shose", "umbrella" })
			shop.GetType().GetField(type + "Transform").SetValue(shop, Host.Make<UIGrid>("Grid", Host.Make(type, go.transform).transform).transform);
		shop.GridTransform = Host.Make<UIGrid>("Pages", go.transform).transform;
		// With five cells here and three shown, the scroll test expects positions of 0, 200 and
		// 400: two steps of 200.
		for (int i = 0; i < 5; i++) Host.Make("page" + i, shop.GridTransform);
		shop.mUiDragPanelContents = Host.Make<UIDragPanelContents>("Drag", go.transform);
		shop.MUiDraggablePanels = Enumerable.Range(0, 5).Select(i => Host.Make<UIDraggablePanel>("Panel" + i, go.transform)).ToArray();
		shop.RechargeBtns = new[] { Host.Make("Yes", go.transform), Host.Make("No", go.transform) };
		Fill(shop);
		// The recharge window starts hidden, and the shop test expects it to appear after an
		// unaffordable buy.
		shop.RechargeWindows.SetActive(false);
		shop.hatUiCheckbox.startsChecked = true;
		return go;
	}

	static mainView_006_panel_fashion_new OpenShop(mainviewUI ui)
	{
		// Waits until all five layer prefabs are in AnimationPrefabInShop, clicks the fashion
		// button, waits for the shop clone, then steps two more frames before returning the shop's
		// script.
		Host.RunUntil(() => Global.AnimationPrefabInShop.Count == 5);
		Host.Click(ui.btnMainviewFashions);
		Host.RunUntil(() => GameObject.Find("mainView_006_panel_fashion_new(Clone)") != null);
		EngineHost.Step(2);
		return GameObject.Find("mainView_006_panel_fashion_new(Clone)").GetComponent<mainView_006_panel_fashion_new>();
	}

	static FashionManager Cell(string id)
	{
		// Each cell is named by its fashion id, so GameObject.Find gets the active cell for that
		// id.
		return GameObject.Find(id).GetComponent<FashionManager>();
	}

	// A row of the shop's gift list, named after its gift, on the shop's gold panel.
	static GiftManager GiftRow(string gift)
	{
		// An active object with the gold panel's clone name and a GlobalMethod is made first,
		// beside the row. The buy button gets a UIImageButton so its isEnabled can be read, and
		// the row is stepped once to show its gift.
		Host.Make("mainView_008_panel_gold(Clone)").AddComponent<GlobalMethod>().gameObject.SetActive(true);
		GameObject go = Host.Make(gift);
		GiftManager row = go.AddComponent<GiftManager>();
		Fill(row);
		row.BuyBtn.AddComponent<UIImageButton>();
		row.Labels = new[] { Host.Make<UILabel>("Name", go.transform), Host.Make<UILabel>("Price", go.transform), Host.Make<UILabel>("Free", go.transform) };
		row.StringToNumimages = new[] { Host.Make<StringToNumimage>("Diamond", go.transform), Host.Make<StringToNumimage>("Gold", go.transform) };
		row.EquitGrid = Host.Make<UIGrid>("Equips", go.transform);
		go.SetActive(true);
		EngineHost.Step();
		return row;
	}

	[Fact]
	public void FirstChargeGiftGrantsItsGoldAndFashionsOnlyWhenPaidAndMarksItsRowBought()
	{
		Host.SignIn();
		gameStartUI level = LevelTests.Play(1);
		GameObject win = Host.Make("mainView_013_shouchong");
		win.AddComponent<GlobalMethod>();
		mainView_013_shouchong gift = win.AddComponent<mainView_013_shouchong>();
		Fill(gift);
		level.ShouchongView = win;
		EngineHost.Step();
		level.ShowShouchong();
		JObject role = Host.Server.GetRole(Global.CurrentRole._id);

		// Unpaid: the window stays open, money is 5000, no entities are added and the main view is
		// not loaded.
		Host.Click(gift.BuyBtn);
		EngineHost.Step(10);
		Assert.True(win.activeSelf);
		Assert.Equal(5000, (int)role["money"]);
		Assert.Empty((JObject)role["Entitys"]);
		Assert.NotEqual("03mainView", EngineHost.LastLevel);

		// Paid: money rises by 60000 to 65000, fashions 10201 and 10301 are added on the server
		// and locally, and the main view loads.
		AndroidSide.Paid = true;
		Host.Click(gift.BuyBtn);
		Host.RunUntil(() => Global.CurrentRole.money == 65000 && Global.CurrentRole.Entitys.Count == 2);
		Assert.Equal("03mainView", EngineHost.LastLevel);
		Assert.Equal(65000, (int)role["money"]);
		Assert.Equal(new[] { "10201", "10301" }, ((JObject)role["Entitys"]).Properties().Select(p => p.Name).OrderBy(n => n));
		Assert.Equal(new[] { "10201", "10301" }, Global.CurrentRole.Entitys.Keys.OrderBy(n => n));

		// The gift's row, g1001, is then disabled and lists the sprites of those two fashions.
		GiftManager row = GiftRow("g1001");
		Assert.False(row.BuyBtn.GetComponent<UIImageButton>().isEnabled);
		Assert.Equal(new[] { "LingDai01", "YiFu01" }, row.EquitGrid.GetComponentsInChildren<UISprite>().Select(s => s.spriteName));
	}

	[Fact]
	public void FashionShopListsShowsBuysWearsScrollsAndSavesOnBack()
	{
		Host.SignIn();
		JObject role = Host.Server.GetRole(Global.CurrentRole._id);
		// The role owns 10101 and 10107 both on the server and locally, set by one chained
		// assignment.
		foreach (string id in new[] { "10101", "10107" }) role["Entitys"][id] = Global.CurrentRole.Entitys[id] = id;
		mainviewUI ui = MainView(ShopPrefab());
		mainView_006_panel_fashion_new shop = OpenShop(ui);
		Transform[] grids = { shop.hatTransform, shop.tieTransform, shop.clothesTransform, shop.shoseTransform, shop.umbrellaTransform };
		// Every fashion's cell sits under the grid indexed by its Type, from 0 for hat to 4 for
		// umbrella.
		Assert.All(Global.Fashions.Values, f => Assert.Equal(grids[int.Parse(f.Type)], GameObject.Find(f.ID).transform.parent));

		// Buying 10301 is expected to leave 2000 gold, drawn under goldPosition, and to show the
		// cell's checkbox.
		Host.Click(Cell("10301").buyBtnGameObject);
		Host.RunUntil(() => Global.CurrentRole.Entitys.ContainsKey("10301"));
		Assert.Equal(2000, (int)role["money"]);
		Assert.Equal("2000", Digits(GameObject.Find("goldPosition").transform));
		Assert.True(Cell("10301").mUiCheckbox.gameObject.activeSelf);

		// 10401 can't be afforded, so the recharge window opens with its tip sprite and no entity
		// is saved.
		Host.Click(Cell("10401").buyBtnGameObject);
		EngineHost.Step(10);
		Assert.True(shop.RechargeWindows.activeSelf);
		Assert.Equal("jinbibuzuduihuan", shop.RechargeTip.spriteName);
		Assert.Null(role["Entitys"]["10401"]);

		// Wearing 10107 and 10301 gives a goldBuff of 50 and a slowBuff of 10. Wearing 10101,
		// which takes the same slot 0 as 10107, deselects 10107 and drops goldBuff to 10.
		Host.Click(Cell("10107").mUiCheckbox.gameObject);
		Host.Click(Cell("10301").mUiCheckbox.gameObject);
		Assert.Equal(new[] { 50, 0, 10, 0 }, new[] { Global.goldBuff, Global.lifeBuff, Global.slowBuff, Global.speedBuff });
		// The slot 0 animation must be loaded in the scene before the swap.
		Host.RunUntil(() => Global.AnimationPrefabsInScene.ContainsKey("0"));
		Host.Click(Cell("10101").mUiCheckbox.gameObject);
		Assert.False(Cell("10107").chooseUiSprite.gameObject.activeSelf);
		Assert.Equal(10, Global.goldBuff);

		// Tapping a cell's image writes its attributes into the shop label.
		Host.Click(Cell("10407").itemUiSprite.gameObject);
		Assert.Equal("加速时间: +2\n特殊效果: +不减速", shop.mUiLabel.text);

		// One right tap moves the panel by one cell, 200 units.
		Host.Click(shop.RightBtnGameObject);
		EngineHost.Step(10);
		Assert.Equal(200f, shop.targetGO.transform.localPosition.y);

		// Back destroys the shop, shows the main panel again and saves the worn set: slot 0 holds
		// 10101 and slot 2 holds 10301.
		Host.Click(shop.backBtnGameObject);
		Host.RunUntil(() => shop == null);
		Assert.True(ui.mainviewPanel.activeSelf);
		Assert.Equal("{\"0\":\"10101\",\"2\":\"10301\"}", role["HoldEntitys"].ToString(Newtonsoft.Json.Formatting.None));
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
	}

	[Fact]
	public void RecommendShowsFirstUnownedGoldFashionAndPaidPurchaseOwnsAndWearsIt()
	{
		Host.SignIn();
		// The role already owns 10107. The panel's attribute text, and layer 1 being the only
		// active layer, show which fashion was picked. The paid buy then owns 10207, wears it in
		// slot 1 and hides the buy button.
		Global.CurrentRole.Entitys["10107"] = "10107";
		GameObject go = Host.Make("Recommend");
		go.AddComponent<GlobalMethod>();
		Recommend panel = go.AddComponent<Recommend>();
		Fill(panel);
		for (int i = 0; i < 5; i++) panel.animations[i] = Host.Make("Layer" + i, go.transform);
		go.SetActive(true);
		EngineHost.Step();
		Assert.Equal("生命上限: +1\n特殊效果: +生命上限+1", panel.m_Attribute.text);
		Assert.Equal(new[] { false, true, false, false, false }, panel.animations.Select(a => a.activeSelf));

		AndroidSide.Paid = true;
		Host.Click(panel.btnBuyAndEquip);
		Host.RunUntil(() => Global.CurrentRole.HoldEntitys.ContainsKey("1"));
		Assert.Equal("10207", Global.CurrentRole.HoldEntitys["1"]);
		Assert.Equal("10207", (string)Host.Server.GetRole(Global.CurrentRole._id)["Entitys"]["10207"]);
		Assert.False(panel.btnBuyAndEquip.activeSelf);
	}

	[Theory]
	[InlineData("g1002", false)]
	[InlineData("g1003", true)]
	public void PaidGiftRowAddsItsGoldAndOnlyTheNewPlayerPackStaysBuyable(string gift, bool buyableAgain)
	{
		Host.SignIn();
		MainView();
		GiftManager row = GiftRow(gift);
		// Both gifts are expected to bring money to 10000, and only g1003 stays enabled for
		// another buy.
		AndroidSide.Paid = true;
		Host.Click(row.BuyBtn);
		Host.RunUntil(() => Global.CurrentRole.money == 10000);
		Assert.Equal(10000, (int)Host.Server.GetRole(Global.CurrentRole._id)["money"]);
		Assert.Equal(buyableAgain, row.BuyBtn.GetComponent<UIImageButton>().isEnabled);
	}

	[Fact]
	public void ShopScrollsOneCellAtATimeBetweenItsEnds()
	{
		Host.SignIn();
		mainView_006_panel_fashion_new shop = OpenShop(MainView(ShopPrefab()));
		Transform panel = shop.targetGO.transform;
		// Left at the start keeps the panel at 0.
		Host.Click(shop.LeftBtnGameObject);
		EngineHost.Step(10);
		Assert.Equal(0f, panel.localPosition.y);

		// A click and a drag sent before the same 10 frames move the panel one cell, to 200, not
		// two.
		shop.RightBtnGameObject.SendMessage("OnClick");
		Cell("10101").itemUiSprite.gameObject.SendMessage("OnDrag", new Vector2(0, 5));
		EngineHost.Step(10);
		Assert.Equal(200f, panel.localPosition.y);

		// Two more drags reach 400 and stop there: five pages with three shown allow only two
		// steps.
		for (int i = 0; i < 2; i++)
		{
			Cell("10101").itemUiSprite.gameObject.SendMessage("OnDrag", new Vector2(0, 5));
			EngineHost.Step(10);
		}
		Assert.Equal(400f, panel.localPosition.y);
		Host.Click(shop.LeftBtnGameObject);
		EngineHost.Step(10);
		Assert.Equal(200f, panel.localPosition.y);
	}
}
