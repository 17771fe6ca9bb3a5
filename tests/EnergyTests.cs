using System;
using UnityEngine;
using Xunit;

public class EnergyTests
{
	[Fact]
	public void OfflineTimeRefillsPowerAndCountdownShowsUntilFull()
	{
		Host.SignIn();
		Host.Server.GetRole(Global.CurrentRole._id)["power"] = 5;
		Global.CurrentRole.power = 5;
		PlayerPrefs.SetString("LastTime", DateTime.Now.AddMinutes(-65).ToString());
		GameObject music = Host.Make("MusicManager");
		music.AddComponent<GlobalMethod>();
		music.AddComponent<updatePower>();
		music.SetActive(true);

		Host.RunUntil(() => Global.CurrentRole.power != 5);
		Assert.Equal(11, Global.CurrentRole.power);
		Assert.Equal(11, (int)Host.Server.GetRole(Global.CurrentRole._id)["power"]);
		Assert.Matches(@"^(20 : 00|19 : 5\d)$", Global.DaoShuShiJian);

		Global.CurrentRole.power = 15;
		EngineHost.Step();
		Assert.Equal(string.Empty, Global.DaoShuShiJian);
	}
}
