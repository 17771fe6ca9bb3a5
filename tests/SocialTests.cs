/*
 * Covers rankings, challenge rows, startup's closing of stale challenges, mission claims and
 * achievements. Challenged creates a rival role and has it challenge the signed-in role through
 * GlobalMethod.Challenge. It then reloads that role from the server so its CompleteChallengeList
 * holds the new challenges, and rows named by those ids are built and clicked. Results are checked
 * both in Global and in the server's stored role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class SocialTests
{
	static UILabel[] Labels(Transform parent, int n)
	{
		// Makes n labels named Label0 onward under parent, returned in the order they were made.
		return Enumerable.Range(0, n).Select(i => Host.Make<UILabel>("Label" + i, parent)).ToArray();
	}

	static string Texts(UILabel[] labels)
	{
		// Joins the label texts with single spaces, so three labels read like 10 Ann 900.
		return string.Join(" ", labels.Select(l => l.text));
	}

	// Another player challenges the signed-in one once per scene number, one after the other; the
	// signed-in role is then loaded again with its challenges. Gives the challenge ids in that order.
	static List<string> Challenged(params int[] scenes)
	{
		// The first sign-in's role becomes the rival, and the second leaves Global.CurrentRole on
		// the role being challenged.
		Host.SignIn();
		string rival = Global.CurrentRole._id;
		Host.SignIn();
		GlobalMethod net = Host.Make<GlobalMethod>("net");
		net.gameObject.SetActive(true);
		foreach (int n in scenes)
		{
			// Each challenge waits for its callback to report 1 before the next is sent, so the
			// server stores them in this order.
			int answer = 0;
			net.Challenge(new ChallengeOp { BeginId = rival, EndId = Global.CurrentRole._id, SenceNum = n }, r => answer = r);
			Host.RunUntil(() => answer == 1);
		}
		// CurrentRole is replaced with the server's copy, where the challenges were stored.
		Global.CurrentRole = Host.Server.GetRole(Global.CurrentRole._id).ToObject<Role>();
		return Global.CurrentRole.CompleteChallengeList.Keys.ToList();
	}

	[Fact]
	public void RankingsShowEachRowsRankNameAndScoreAndThePlayersRank()
	{
		Host.SignIn();
		Role me = Global.CurrentRole;
		// Ann has rankings 10, the player 7 and Bob none. Bob's rank therefore shows as 0, while 7
		// is padded to 07. The player's row shows the signed-in role's score of 1000.
		Global.TenRoles = new Dictionary<string, Role> {
			{ "a", new Role { _id = "a", name = "Ann", Score = 900, rankings = 10 } },
			{ me._id, new Role { _id = me._id, name = me.name, Score = me.Score, rankings = 7 } },
			{ "b", new Role { _id = "b", name = "Bob", Score = 0 } } };
		GameObject row = EngineHost.Prefab("Row");
		row.AddComponent<RankingManager>().Labels = Labels(row.transform, 3);

		GameObject ui = Host.Make("rankingList");
		rankingListInterfaceUI list = ui.AddComponent<rankingListInterfaceUI>();
		list.ContentTransform = Host.Make("Content", ui.transform).transform;
		list.BackBtn = Host.Make("Back", ui.transform);
		list.GridPanel = Host.Make<SpringPanel>("Panel", ui.transform).gameObject;
		list.MUiGrid = Host.Make<UIGrid>("Grid", list.GridPanel.transform);
		list.Labels = Labels(ui.transform, 3);
		list.RankingPrefab = row;
		// Both lists share the content and the row prefab, and the small list is expected to show
		// only the first two rows.
		rankinglistmainview small = ui.AddComponent<rankinglistmainview>();
		small.ContentTransform = list.ContentTransform;
		small.MUiGrid = Host.Make<UIGrid>("SmallGrid", ui.transform);
		small.RankingPrefab = row;
		// Each top entry's name carries a position and a role id. Position 0 gets the golden-crown
		// sprite and hides its third label. Position 3 shows 4 there and hides both the crown
		// sprite and Huangguan.
		FirstTenManager[] tops = { Host.Make<FirstTenManager>("Top_0_" + me._id, ui.transform), Host.Make<FirstTenManager>("Top_3_a", ui.transform) };
		foreach (FirstTenManager top in tops)
		{
			top.MUiSprite = Host.Make<UISprite>("Crown", top.transform);
			top.MUiLabels = Labels(top.transform, 3);
			top.Huangguan = Host.Make<SkeletonAnimation>("Huangguan", top.transform).gameObject;
		}
		ui.SetActive(true);
		EngineHost.Step();

		Func<UIGrid, string[]> rows = g => Enumerable.Range(0, g.transform.childCount)
			.Select(i => Texts(g.transform.GetChild(i).GetComponent<RankingManager>().Labels)).ToArray();
		Assert.Equal(new[] { "10 Ann 900", "07 " + me.name + " 1000", "0 Bob 0" }, rows(list.MUiGrid));
		Assert.Equal(new[] { "10 Ann 900", "07 " + me.name + " 1000" }, rows(small.MUiGrid));
		Assert.Equal(me.name + " 当前排名: 7 当前积分: 1000", Texts(list.Labels));
		Assert.Equal("golden-crown", tops[0].MUiSprite.spriteName);
		Assert.Equal(me.name + " 1000", Texts(tops[0].MUiLabels.Take(2).ToArray()));
		Assert.False(tops[0].MUiLabels[2].gameObject.activeSelf);
		Assert.Equal("Ann 900 4", Texts(tops[1].MUiLabels));
		Assert.True(tops[1].MUiLabels[2].gameObject.activeSelf);
		Assert.False(tops[1].MUiSprite.gameObject.activeSelf || tops[1].Huangguan.activeSelf);
	}

	[Fact]
	public void AcceptPlaysTheTappedRowsChallengeAndRefuseRemovesItsRow()
	{
		List<string> ids = Challenged(3, 5);
		GameObject ui = Host.Make("mainviewUI");
		ui.AddComponent<challengeviewnew>();
		Transform grid = Host.Make<UIGrid>("Grid", ui.transform).transform;
		// Each row is named by its challenge id and sits under the grid.
		requestNewProfab[] rows = ids.Select(id => {
			requestNewProfab row = Host.Make<GlobalMethod>(id, grid).gameObject.AddComponent<requestNewProfab>();
			row.MyUiLabels = Labels(row.transform, 3);
			row.ChallengeUiLabels = Labels(row.transform, 3);
			row.Btns = new[] { Host.Make("Accept", row.transform), Host.Make("Refuse", row.transform) };
			return row;
		}).ToArray();
		ui.SetActive(true);
		EngineHost.Step();
		// Before play, each side shows its name followed by 0 0.
		ChallengeOp first = Global.CurrentRole.CompleteChallengeList[ids[0]];
		Assert.Equal(first.EndName + " 0 0", Texts(rows[0].MyUiLabels));
		Assert.Equal(first.BeginName + " 0 0", Texts(rows[0].ChallengeUiLabels));

		JObject stored = (JObject)Host.Server.GetRole(Global.CurrentRole._id)["CompleteChallengeList"];
		// Refusing the second row removes it from the grid and from the server's list.
		Host.Click(rows[1].Btns[1]);
		Host.RunUntil(() => grid.childCount == 1);
		Assert.Equal(new[] { ids[0] }, stored.Properties().Select(p => p.Name));

		// Accepting the first challenge, made with scene 3, loads 06gameAnimate on Parkour3.PK and
		// stores State 2.
		Host.Click(rows[0].Btns[0]);
		Host.RunUntil(() => EngineHost.LastLevel != null);
		Assert.Equal("06gameAnimate", EngineHost.LastLevel);
		Assert.Equal("Parkour3.PK", Global.SceneName);
		Assert.Equal(2, (int)stored[ids[0]]["State"]);
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
	}

	[Fact]
	public void PlayedChallengeShowsWinOrDrawAndStartPlaysTheTappedRow()
	{
		List<string> ids = Challenged(3, 4, 5);
		Dictionary<string, ChallengeOp> ops = Global.CurrentRole.CompleteChallengeList;
		// Challenge 2 ends 100 to 200 in the player's favor, challenge 3 ties at 150, and
		// challenge 1 is unplayed.
		ops[ids[1]].BeginScore = 100;
		ops[ids[1]].EndScore = 200;
		ops[ids[2]].BeginScore = ops[ids[2]].EndScore = 150;
		GameObject grid = Host.Make("Grid");
		playerPrefab[] rows = ids.Select(id => {
			playerPrefab row = Host.Make<playerPrefab>(id, grid.transform);
			row.StartBtn = Host.Make("Start", row.transform);
			row.MyUiLabels = Labels(row.transform, 4);
			row.ChallengeUiLabels = Labels(row.transform, 4);
			return row;
		}).ToArray();
		grid.SetActive(true);
		EngineHost.Step();

		// Only the unplayed row keeps Start and hides its result label. The win is marked on the
		// player's side alone, and the tie on both sides.
		Assert.True(rows[0].StartBtn.activeSelf);
		Assert.False(rows[0].MyUiLabels[3].gameObject.activeSelf);
		Assert.Equal(new[] { "胜", "" }, new[] { rows[1].MyUiLabels[3].text, rows[1].ChallengeUiLabels[3].text });
		Assert.Equal(new[] { "平", "平" }, new[] { rows[2].MyUiLabels[3].text, rows[2].ChallengeUiLabels[3].text });
		Assert.False(rows[1].StartBtn.activeSelf || rows[2].StartBtn.activeSelf);

		// Start sets challengeRoleId to the row's name, which is the challenge id.
		Host.Click(rows[0].StartBtn);
		Assert.Equal("06gameAnimate", EngineHost.LastLevel);
		Assert.Equal("Parkour3.PK", Global.SceneName);
		Assert.Equal(ids[0], Global.challengeRoleId);
	}

	[Fact]
	public void RequestRowAcceptsOnlyWithChallengeTimesAndRefuseDropsItOnTheServer()
	{
		Host.SignIn();
		Role rival = Global.CurrentRole;
		Host.SignIn();
		Role me = Global.CurrentRole;
		// The rival is known through TenRoles and is waiting for the player's answer.
		Global.TenRoles[rival._id] = rival;
		me.WaitForAcceptChallenge[rival._id] = rival._id;
		JObject stored = (JObject)Host.Server.GetRole(me._id)["CompleteChallengeList"];
		// Three challenges are stored: a played tie, one with EndScore 1, and one still open under
		// key c. Refusing is expected to drop only c.
		stored["draw"] = JObject.FromObject(new ChallengeOp { BeginId = rival._id, EndId = me._id, BeginScore = 400, EndScore = 400, State = 2 });
		stored["expired"] = JObject.FromObject(new ChallengeOp { BeginId = rival._id, EndId = me._id, EndScore = 1 });
		stored["c"] = JObject.FromObject(new ChallengeOp { BeginId = rival._id, EndId = me._id });
		GameObject played = EngineHost.Prefab("Played");
		Host.Make<UILabel>("004_label_playname", played.transform);
		Host.Make<UILabel>("005_label_challengename", played.transform);

		GameObject ui = Host.Make("Requests");
		UIGrid grid = Host.Make<UIGrid>("Grid", ui.transform);
		// The row is named 01_ followed by the rival id.
		requestPrefab row = Host.Make<GlobalMethod>("01_" + rival._id, ui.transform).gameObject.AddComponent<requestPrefab>();
		row.targetPrefab = played;
		row.targetGrid = grid;
		GameObject yes = Host.Make<UIEventListener>("003_btn_accept", row.transform).gameObject;
		GameObject no = Host.Make<UIEventListener>("004_btn_refuse", row.transform).gameObject;
		ui.SetActive(true);
		EngineHost.Step();

		// Without challenge times, accepting does nothing. With one, a Played clone named by the
		// rival appears holding both names, AcceptedChallengeList maps the rival to 0 plus its id,
		// and the waiting list empties. A third click adds no second row.
		Host.Click(yes);
		Assert.Equal(0, grid.transform.childCount);
		me.GetChallengeTime = 1;
		Host.Click(yes);
		Transform shown = grid.transform.GetChild(0);
		Assert.Equal(rival._id, shown.name);
		Assert.Equal(me.name, shown.FindChild("004_label_playname").GetComponent<UILabel>().text);
		Assert.Equal(rival.name, shown.FindChild("005_label_challengename").GetComponent<UILabel>().text);
		Assert.Equal("0" + rival._id, me.AcceptedChallengeList[rival._id]);
		Assert.Empty(me.WaitForAcceptChallenge);
		Host.Click(yes);
		Assert.Equal(1, grid.transform.childCount);

		// Refusing destroys the row.
		Host.Click(no);
		Host.RunUntil(() => !row);
		Assert.Equal(new[] { "draw", "expired" }, stored.Properties().Select(p => p.Name));
	}

	[Fact]
	public void StartupClosesOnlyChallengesLeftOpenTwelveHoursOrMore()
	{
		Host.SignIn();
		string rival = Global.CurrentRole._id;
		Host.SignIn();
		string me = Global.CurrentRole._id;
		JObject stored = (JObject)Host.Server.GetRole(me)["CompleteChallengeList"];
		// The challenges began 11 and 13 hours ago, and only the 13-hour one should be closed with
		// EndScore 1.
		foreach (int hours in new[] { 11, 13 })
			stored["h" + hours] = JObject.FromObject(new ChallengeOp { BeginId = rival, EndId = me, BeginTime = DateTime.Now.AddHours(-hours) });
		PlayerPrefs.SetString("LastTime", DateTime.Now.ToString());

		Host.Start(true);
		Assert.Equal("005buyAction", Startup.Run(null, s => { }));
		Host.RunUntil(() => (int)stored["h13"]["EndScore"] == 1);
		Assert.Equal(0, (int)stored["h11"]["EndScore"]);
	}

	[Fact]
	public void ClaimingAMissionStoresItsGoldAndDiamondsOnTheServer()
	{
		Host.SignIn();
		GameObject ui = Host.Make("UI_Script_Control");
		ui.AddComponent<GlobalMethod>();
		missionInterface missions = ui.AddComponent<missionInterface>();
		missions.ContentTransform = Host.Make("Content", ui.transform).transform;
		missions.backBtn = Host.Make("Back", ui.transform);
		// The row is named 61002, and its mission text is filled on start. Claiming brings money
		// to 6000 and diamonds to 5 on the server.
		missionManager row = Host.Make<missionManager>("61002", missions.ContentTransform);
		row.btn = Host.Make("Claim", row.transform);
		row.MUiSprite = Host.Make<UISprite>("Done", row.transform);
		row.missionContent = Host.Make<UILabel>("Text", row.transform);
		row.GoldStringToNumimage = Host.Make<StringToNumimage>("Gold", row.transform);
		row.DiamondStringToNumimage = Host.Make<StringToNumimage>("Diamond", row.transform);
		ui.SetActive(true);
		EngineHost.Step();
		Assert.Equal("完成10个特殊动作", row.missionContent.text);

		Host.Click(row.btn);
		JObject stored = Host.Server.GetRole(Global.CurrentRole._id);
		Host.RunUntil(() => Global.CurrentRole.money == 6000);
		Assert.Equal(6000, (int)stored["money"]);
		Assert.Equal(5, (int)stored["DiamondNum"]);
	}

	[Fact]
	public void AchievementRowShowsItsMedalOnlyWhenTheRoleHasIt()
	{
		Host.SignIn();
		GameObject ui = Host.Make("achievementInterface");
		GlobalMethod net = ui.AddComponent<GlobalMethod>();
		achievementInterfaceUI screen = ui.AddComponent<achievementInterfaceUI>();
		screen.ContenTransform = Host.Make("Content", ui.transform).transform;
		screen.BackBtn = Host.Make("Back", ui.transform);
		AchievementManager[] rows = { Host.Make<AchievementManager>("Earned", ui.transform), Host.Make<AchievementManager>("Open", ui.transform) };
		foreach (AchievementManager row in rows)
		{
			row.MUiSprite = Host.Make<UISprite>("Medal", row.transform);
			row.MUiLabel = Host.Make<UILabel>("Name", row.transform);
		}
		ui.SetActive(true);
		// The achievement 111061 is reported done, and its answer is awaited through WinScoringNum
		// turning 1 before the rows are set.
		net.passAchievementConfig("111061", 1);
		Host.RunUntil(() => Global.WinScoringNum == 1);

		// The owned achievement shows its medal, while the other shows only its name with the
		// medal disabled.
		rows[0].SetAchievement(Global.Achievements["111061"]);
		rows[1].SetAchievement(Global.Achievements["112061"]);
		Assert.Equal("通关第一章 通关第二章", rows[0].MUiLabel.text + " " + rows[1].MUiLabel.text);
		Assert.True(rows[0].MUiSprite.enabled);
		Assert.False(rows[1].MUiSprite.enabled);
		// Back opens 015systemInterface.
		Host.Click(screen.BackBtn);
		Assert.Equal("015systemInterface", EngineHost.LastLevel);
	}
}
