using System;
using UnityEngine;
using Xunit;

public class EnergyTests
{
	// A returning player's offline time is counted by the startup's MusicManager, which lives on into
	// the main view where the countdown shows.
	[Fact]
	public void OfflineTimeRefillsPowerAndCountdownShowsUntilFull()
	{
		Host.SignIn();
		string id = Global.CurrentRole._id;
		foreach (int[] absence in new[] { new[] { 3, 47, 7 }, new[] { 10, 65, 15 } })
		{
			Host.Server.GetRole(id)["power"] = absence[0];
			PlayerPrefs.SetString("LastTime", DateTime.Now.AddMinutes(-absence[1]).ToString());
			Host.Start(true);
			Startup.Run(null, s => { });
			mainviewUI ui = MainViewTests.MainView();
			Host.RunUntil(() => Global.CurrentRole.power == absence[2]);
			EngineHost.Step();
			Assert.Equal(absence[2], (int)Host.Server.GetRole(id)["power"]);
			if (absence[2] < 15) Assert.Matches(@"^(20 : 00|19 : 5\d)$", ui.CountdownLabel.text);
			else Assert.Equal(string.Empty, ui.CountdownLabel.text);
		}
	}
}
