/*
 * Runs startup twice against the host. A new name goes to "03mainView" and creates a server role
 * with 5000 money, owned by the stored account. A restarted host with no name reloads that role
 * and goes to "005buyAction".
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class StartupTests
{
	[Fact]
	public void NewPlayerCreatesRoleAndReturningPlayerLoadsIt()
	{
		Host.Start();
		string name = Host.NewName();
		Assert.Equal("03mainView", Startup.Run(name, s => { }));
		JObject stored = Host.Server.FindRoleByName(name);
		Assert.Equal(Global.CurrentRole._id, (string)stored["_id"]);
		Assert.Equal((string)stored["owner"], PlayerPrefs.GetString("account"));
		Assert.Equal(5000, (int)stored["money"]);

		Host.Start(true);
		Assert.Equal("005buyAction", Startup.Run(null, s => { }));
		Assert.Equal((string)stored["_id"], Global.CurrentRole._id);
		Assert.Equal(name, Global.CurrentRole.name);

		// The startup scene entered again in the same process reads the catalogs anew.
		EngineHost.LastLevel = null;
		Assert.Equal("005buyAction", Startup.Run(null, s => { }));
		Assert.Equal(name, Global.CurrentRole.name);
	}
}
