/*
 * Runs the startup scene's role creation and its failure paths. windowList records the code of
 * each message window shown, while EngineHost.LastLevel and the Application.Quit log show where
 * startup ended.
 */
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class SignInTests
{
	[Fact]
	public void EmptyOrTakenNameShowsErrorAndFreeNameThenCreatesRole()
	{
		string taken = Host.SignIn();
		Host.Start();
		loadingUI loading = Startup.BuildScene();
		Host.RunUntil(() => loading.inputObj.activeSelf);

		// An empty name shows window 0 at once, without waiting for an answer.
		loading.nameInput.text = "";
		Host.Click(loading.btnYes);
		Assert.Equal(new[] { 0 }, WindowConstans.windowList);

		// The two clicks with a taken name add only one window, and the server's answer adds a
		// third. The input is then cleared, no digits are drawn, the slider is hidden and the
		// taken role keeps its owner.
		loading.nameInput.text = taken;
		loading.btnYes.SendMessage("OnClick");
		loading.btnYes.SendMessage("OnClick");
		Assert.Equal(new[] { 0, 0 }, WindowConstans.windowList);
		Host.RunUntil(() => WindowConstans.windowList.Count == 3);
		Assert.Equal("", loading.nameInput.text);
		Assert.Equal(0, loading.TargeTransform.childCount);
		Assert.False(loading.MUiSlider.gameObject.activeSelf);
		Assert.NotEqual(Global.myUser.name, (string)Host.Server.FindRoleByName(taken)["owner"]);

		// A free name creates a role owned by the signed-in user and loads the main view without
		// showing any further window.
		string name = Host.NewName();
		loading.nameInput.text = name;
		Host.Click(loading.btnYes);
		Host.RunUntil(() => EngineHost.LastLevel != null);
		Assert.Equal("03mainView", EngineHost.LastLevel);
		Assert.Equal(3, WindowConstans.windowList.Count);
		Assert.Equal(Global.CurrentRole._id, (string)Host.Server.FindRoleByName(name)["_id"]);
		Assert.Equal(Global.myUser.name, (string)Host.Server.FindRoleByName(name)["owner"]);
	}

	[Fact]
	public async Task UnreachableServerOrLostRoleShowsErrorAndQuits()
	{
		Host.Start();
		// With nothing answering at this URL, window 1 is shown and the app quits.
		Global.ServerUrl = Program.FreeLoopbackUrl();
		Startup.BuildScene();
		Host.RunUntil(() => EngineHost.Logs.Contains("Application.Quit"));
		Assert.Equal(new[] { 1 }, WindowConstans.windowList);

		Host.SignIn();
		// Pointing the user's only role at an id with no stored role shows window 0. The app is
		// still running after 7.5 seconds of frames, then quits later without showing the name
		// input or loading a level.
		await new HttpClient().PostAsync(Global.ServerUrl + "SaveUser", new StringContent("{'name':'" + Global.myUser.name + "','RoleList':{'1':'gone'}}"));
		Host.Start(true);
		loadingUI loading = Startup.BuildScene();
		Host.RunUntil(() => WindowConstans.windowList.Count > 0);
		Assert.Equal(new[] { 0 }, WindowConstans.windowList);
		EngineHost.Step((int)(7.5f / EngineHost.FrameStep));
		Assert.DoesNotContain("Application.Quit", EngineHost.Logs);
		Host.RunUntil(() => EngineHost.Logs.Contains("Application.Quit"), 30);
		Assert.False(loading.inputObj.activeSelf);
		Assert.Null(EngineHost.LastLevel);
	}
}
