/*
 * Drives the main view's billing object and the SDK call classes against the server, and checks
 * what each payment leaves on the server's role, on the digit displays and in the engine log. Each
 * test sets AndroidSide.Paid to true only before the payments it expects to succeed. Grants reach
 * the screen and the server over frames, so each test runs frames with Host.RunUntil until the
 * expected value shows before it asserts.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class BillingTests
{
	[Fact]
	public void PaidCodesAddDiamondsGoldAndPower()
	{
		Host.SignIn();
		mainviewUI ui = ShopTests.MainView();
		gunshiTest billing = ui.mGunshiTest;
		// Built by hand as the gold panel's clone with GlobalMethod and mainView_008_panel_tool,
		// and active before btnAddGold is clicked below.
		GameObject tool = Host.Make("mainView_008_panel_gold(Clone)");
		tool.AddComponent<GlobalMethod>();
		tool.AddComponent<mainView_008_panel_tool>();
		tool.SetActive(true);
		JObject role = Host.Server.GetRole(Global.CurrentRole._id);
		// Power is set to 4 both on the server's role and on the client's copy, so that the
		// Order("10") call can be checked by power reaching 15 on both.
		role["power"] = Global.CurrentRole.power = 4;
		AndroidSide.Paid = true;

		billing.YDMMBuy("30000824934007", 1);
		// The test waits for the diamond digits and then reads the server's role, which by then
		// must hold the same 20.
		Host.RunUntil(() => ShopTests.Digits(ui.DiamondStringToNumimage.transform) == "20");
		Assert.Equal(20, (int)role["DiamondNum"]);

		Host.Click(ui.btnAddGold);
		Host.RunUntil(() => (int)role["money"] == 155000);
		Assert.Equal("155000", ShopTests.Digits(ui.transform));

		billing.Order("10");
		Host.RunUntil(() => Global.CurrentRole.power == 15);
		Assert.Equal(15, (int)role["power"]);
	}

	[Fact]
	public void SdkPaymentsReachTheSdkAndShowItsAnswer()
	{
		Host.Start();
		GameObject go = Host.Make("SDKEnter");
		SDKCallBack answer = go.AddComponent<SDKCallBack>();
		answer.info = Host.Make<UILabel>("info", go.transform);
		go.SetActive(true);

		// Paid is still unset, so the answer label is expected to show the cancel text.
		new yidongmmCall().Pay("钻石x80", 1);
		EngineHost.Step();
		Assert.Equal("取消购买", answer.info.text);

		AndroidSide.Paid = true;
		new yidongjidiCall().Pay("首充礼包", 1);
		EngineHost.Step();
		Assert.Equal("购买成功：{\"status\":1,\"itemid\":\"001\"}", answer.info.text);

		// The label is cleared first, so that a leftover answer can't satisfy the check: an item
		// name the SDK doesn't know must leave it empty and only log the not-found error.
		answer.info.text = "";
		new yidongmmCall().Pay("月卡", 1);
		EngineHost.Step();
		Assert.Equal("", answer.info.text);
		Assert.Contains("Error: 找不到需要购买的商品", EngineHost.Logs);
	}

	[Fact]
	public void GiftCodesFromTheSdkGrantDiamondsAndGoldAtOnceAndAreRecorded()
	{
		Host.SignIn();
		mainviewUI ui = ShopTests.MainView();
		gunshiTest billing = ui.mGunshiTest;
		JObject role = Host.Server.GetRole(Global.CurrentRole._id);
		AndroidSide.Paid = true;

		// Two gift codes in a row: the Gift pref records them joined with '-' in purchase order,
		// and the totals of 140 diamonds and 70000 gold are checked only after both have arrived.
		billing.YDMMBuy("30000824934006", 1);
		Host.RunUntil(() => PlayerPrefs.HasKey("Gift"));
		billing.YDMMBuy("30000824934015", 1);
		Host.RunUntil(() => PlayerPrefs.GetString("Gift") == "30000824934006-30000824934015");
		Assert.Equal(140, (int)role["DiamondNum"]);
		Assert.Equal(70000, (int)role["money"]);
		Assert.Equal("140", ShopTests.Digits(ui.DiamondStringToNumimage.transform));
		Assert.Equal("70000", ShopTests.Digits(ui.transform));
	}

	[Fact]
	public void UnpaidUnknownOrUnsavedPaymentsGrantNothing()
	{
		Host.SignIn();
		gunshiTest billing = ShopTests.MainView().mGunshiTest;
		JObject role = Host.Server.GetRole(Global.CurrentRole._id);

		// Made before Paid is set, so it is expected to grant nothing.
		billing.YDMMBuy("30000824934007", 1);
		AndroidSide.Paid = true;
		// A code no product matches, paid, so it is also expected to grant nothing.
		billing.YDMMBuy("30000824934099", 1);
		EngineHost.Step();

		// With the server URL pointing at a missing path, the test waits for the "mRole is null"
		// log and then expects neither copy of DiamondNum to have changed and no exception to have
		// been logged.
		Global.ServerUrl += "missing/";
		billing.YDMMBuy("30000824934007", 1);
		Host.RunUntil(() => EngineHost.Logs.Exists(l => l.Contains("mRole is null")));
		Assert.Equal(0, Global.CurrentRole.DiamondNum);
		Assert.Equal(0, (int)role["DiamondNum"]);
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
	}
}
