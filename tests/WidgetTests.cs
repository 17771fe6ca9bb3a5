/*
 * Drives the old HUD, its widgets, the timer-bar colours, skeleton animation and atlas texture
 * loading through the engine host, stepping frames and checking visible state. Each test calls
 * Host.Start and sets the Global fields before it activates anything. Hud and TimerBar build the
 * object trees that the components are looked up in by name.
 */
using System.Collections.Generic;
using System.Linq;
using Spine;
using UnityEngine;
using Xunit;

public class WidgetTests
{
	// The old in-game HUD: playingInterfaceUI with its buttons, windows and timer bar.
	static playingInterfaceUI Hud(GameObject ui)
	{
		playingInterfaceUI hud = ui.AddComponent<playingInterfaceUI>();
		hud.StopBtn = Host.Make("StopBtn", ui.transform);
		hud.StopContinueBtn = Host.Make("StopContinueBtn", ui.transform);
		hud.StopBackBtn = Host.Make("StopBackBtn", ui.transform);
		hud.CompleteBackBtn = Host.Make("CompleteBackBtn", ui.transform);
		hud.CompleteNextBtn = Host.Make("CompleteNextBtn", ui.transform);
		hud.StopWin = Host.Make("StopWin", ui.transform);
		hud.CompleteWin = Host.Make("CompleteWin", ui.transform);
		hud.StopWin.SetActive(false);
		hud.CompleteWin.SetActive(false);
		Host.Make<UISlider>("010_Progress Bar_Timer", ui.transform);
		return hud;
	}

	/// <summary>
	/// Builds the slider that the colour test finds as "005_Progress Bar_timer", gives it a
	/// Foreground child and a timerControl, and returns the foreground's UISprite, whose spriteName
	/// is read as the colour.
	/// </summary>
	static UISprite TimerBar(Transform parent)
	{
		UISlider bar = Host.Make<UISlider>("005_Progress Bar_timer", parent);
		bar.foreground = Host.Make("Foreground", bar.transform).transform;
		bar.gameObject.AddComponent<timerControl>();
		return bar.foreground.gameObject.AddComponent<UISprite>();
	}

	[Fact]
	public void OldHudAndWidgetsShowWhatTheyTrack()
	{
		Host.Start();
		Global.timer = 60;
		Global.noLevel = 0;
		Global.isOver = 1;
		Global.LoadOnce = 0;
		GameObject ui = Host.Make("UI Root");
		playingInterfaceUI hud = Hud(ui);
		Transform nums = Host.Make<timeNumControl>("TimeNum", ui.transform).transform;
		for (int i = 0; i < 6; i++) Host.Make("Num" + i, nums);
		UISprite fade = Host.Make<UISprite>("SlowCamera", ui.transform);
		fade.gameObject.AddComponent<slowCamera>();
		UISprite fire = Host.Make<UISprite>("Fire", ui.transform);
		FrameAnimation frames = fire.gameObject.AddComponent<FrameAnimation>();
		frames.spriteName = "fire";
		frames.endIndex = 10;
		GameObject win = Host.Make<WinSuccessPrefab>("WinSuccess", ui.transform).gameObject;
		panel_mainview panel = Host.Make<panel_mainview>("panel_mainview", ui.transform);
		panel.TipGameObject = Host.Make("Tip", ui.transform);
		panel.TipGameObject.SetActive(false);
		ui.AddComponent<MusicManager>();
		ui.SetActive(true);
		// With LoadOnce at 0 the tip turns on when the root activates; the run-end test sets
		// LoadOnce to 1 and the tip stays off.
		Assert.True(panel.TipGameObject.activeSelf);

		List<string> shown = new List<string>();
		// Records each change of fire sprite. With endIndex 10 the names run fire00 to fire10
		// inclusive, then wrap to fire00.
		for (int frame = 1; frame <= 90; frame++)
		{
			EngineHost.Step();
			if (fire.spriteName != shown.LastOrDefault()) shown.Add(fire.spriteName);
			if (frame == 30) Assert.Equal(0.5f, fade.alpha, 2);
			// WinSuccess still exists at frame 57 but is destroyed by frame 90, which the later
			// Assert.False checks through Unity's destroyed-object test.
			if (frame == 57) Assert.True(win);
		}
		// With noLevel 0 and isOver 1, the 90 frames end with a load of the first strLevels entry.
		Assert.Equal(Global.strLevels[0], EngineHost.LastLevel);
		Assert.False(hud.CompleteWin.activeSelf);
		Assert.Equal(new[] { "fire00", "fire01", "fire02", "fire03", "fire04", "fire05", "fire06", "fire07", "fire08", "fire09", "fire10", "fire00" }, shown.Take(12));
		Assert.True(fade.alpha < 0.02f && fade.transform.localPosition.z == -20);
		Assert.False(win);
		// TimeNum sits at 0.8 scale with six Num children; two frames after one is destroyed it is
		// back at 1.
		Assert.Equal(0.8f, nums.localScale.x);
		Object.Destroy(nums.GetChild(0).gameObject);
		EngineHost.Step(2);
		Assert.Equal(1f, nums.localScale.x);

		// Dropping the timer from 60 to 30 gives a slider value of 30 / 60 = 0.5 after one step.
		Global.timer = 30;
		EngineHost.Step();
		UISlider bar = GameObject.Find("010_Progress Bar_Timer").GetComponent<UISlider>();
		Assert.Equal(0.5f, bar.sliderValue);

		// Key U starts the "V1.1" clip and key K stops it, each by the next step.
		EngineHost.PressKey(KeyCode.U);
		EngineHost.Step();
		Assert.True(AudioController.IsPlaying("V1.1"));
		EngineHost.PressKey(KeyCode.K);
		EngineHost.Step();
		Assert.False(AudioController.IsPlaying("V1.1"));

		GameObject target = Host.Make("Test");
		target.AddComponent<test>();
		// With a 90 degree yaw, a click moves the target from x 400 to between 287.0 and 287.4 and
		// logs "123".
		target.transform.rotation = Quaternion.Euler(0, 90, 0);
		target.transform.position = new Vector3(400, 5, 0);
		target.SetActive(true);
		target.SendMessage("OnMouseDown");
		Assert.InRange(target.transform.position.x, 287.0f, 287.4f);
		Assert.Contains("123", EngineHost.Logs);
		target.transform.rotation = Quaternion.identity;
		target.transform.position = new Vector3(400, 5, 0);
		// With identity rotation the click is sent from a background thread. It must return within
		// five seconds and leave x at 400.
		System.Threading.Thread click = new System.Threading.Thread(() => target.SendMessage("OnMouseDown")) { IsBackground = true };
		click.Start();
		Assert.True(click.Join(5000));
		Assert.Equal(400, target.transform.position.x);

		// Stop shows its window and sets timeScale to 0, and Continue hides it and restores 1.
		// Back restores 1 and loads 03mainView. No log line may mention an exception.
		Host.Click(hud.StopBtn);
		Assert.True(hud.StopWin.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Host.Click(hud.StopContinueBtn);
		Assert.False(hud.StopWin.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Host.Click(hud.StopBtn);
		Host.Click(hud.StopBackBtn);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("03mainView", EngineHost.LastLevel);
		Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Exception"));
	}

	[Fact]
	public void RunEndFreezesHudAndTimerColourFollowsTheBar()
	{
		Host.Start();
		Global.timer = 60;
		Global.noLevel = 0;
		Global.LoadOnce = 1;
		GameObject ui = Host.Make("UI Root");
		playingInterfaceUI hud = Hud(ui);
		UISprite colour = TimerBar(ui.transform);
		panel_mainview panel = Host.Make<panel_mainview>("panel_mainview", ui.transform);
		panel.TipGameObject = Host.Make("Tip", ui.transform);
		panel.TipGameObject.SetActive(false);
		ui.SetActive(true);
		Assert.False(panel.TipGameObject.activeSelf);

		UISlider timer = GameObject.Find("005_Progress Bar_timer").GetComponent<UISlider>();
		// Bar values map to colours: 0.5 blue, 0.3 and 0.25 yellow, 0.2 red. Each is read one step
		// after the value is set.
		foreach (KeyValuePair<float, string> shade in new Dictionary<float, string> { { 0.5f, "blue" }, { 0.3f, "yellow" }, { 0.25f, "yellow" }, { 0.2f, "red" } })
		{
			timer.sliderValue = shade.Key;
			EngineHost.Step();
			Assert.Equal(shade.Value, colour.spriteName);
		}

		// Key E ends the run. Within three steps CompleteWin shows and time stops, and OnClick on
		// its back button resumes time and loads 03mainView.
		EngineHost.PressKey(KeyCode.E);
		EngineHost.Step(3);
		Assert.True(hud.CompleteWin.activeSelf);
		Assert.Equal(0, Time.timeScale);
		hud.CompleteBackBtn.SendMessage("OnClick");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("03mainView", EngineHost.LastLevel);
	}

	[Fact]
	public void SkeletonPlaysByNameAndLoaderMatchesPagesByFileName()
	{
		Host.Start();
		SkeletonAnimation skeleton = Host.Make<SkeletonAnimation>("Niao2");
		skeleton.skeletonDataAsset = new SkeletonDataAsset();
		skeleton.skeletonDataAsset.animations["fei"] = 0.5f;
		skeleton.gameObject.SetActive(true);
		int completes = 0;
		skeleton.state.Complete += (sender, e) => completes++;

		// A 0.5 second "fei" at timeScale 0.5 takes 0.5 / 0.5 = 1 second. No Complete fires after
		// 29 steps and one fires after 31, and the name is kept afterwards.
		skeleton.timeScale = 0.5f;
		skeleton.animationName = "fei";
		Assert.Equal("fei", skeleton.animationName);
		EngineHost.Step(29);
		Assert.Equal(0, completes);
		EngineHost.Step(2);
		Assert.Equal(1, completes);
		Assert.Equal("fei", skeleton.animationName);
		skeleton.animationName = null;
		Assert.Null(skeleton.animationName);

		Material hero = new Material { mainTexture = new Texture { name = "hero", width = 512, height = 256 } };
		AtlasAsset atlas = new AtlasAsset { name = "heroAtlas", materials = new[] { new Material { mainTexture = new Texture { name = "boss" } }, hero } };
		AtlasPage page = new AtlasPage(), missing = new AtlasPage();
		MaterialsTextureLoader loader = new MaterialsTextureLoader(atlas);
		// "images/hero.png" matches the texture named "hero", so the page gets that material and
		// its 512 by 256 size. "niao" matches none, which leaves rendererObject null and logs a
		// warning naming both it and the atlas.
		loader.Load(page, "images/hero.png");
		loader.Load(missing, "images/niao.png");
		Assert.Same(hero, page.rendererObject);
		Assert.Equal(512, page.width);
		Assert.Equal(256, page.height);
		Assert.Null(missing.rendererObject);
		Assert.Contains(EngineHost.Logs, l => l.StartsWith("Warning: ") && l.Contains("\"niao\"") && l.Contains("heroAtlas"));
	}

	[Fact]
	public void SkeletonKeepsARepeatedNameRunningAndLoopsRaiseEachEnd()
	{
		Host.Start();
		SkeletonAnimation skeleton = Host.Make<SkeletonAnimation>("Ren0");
		skeleton.loop = true;
		skeleton._animationName = "pao";
		skeleton.gameObject.SetActive(true);
		int completes = 0;
		skeleton.state.Complete += (sender, e) => completes++;
		Assert.Equal("pao", skeleton.animationName);

		EngineHost.Step(20);
		// Assigning the same name at step 20 does not restart the loop. The first Complete still
		// lands by step 31 and the third by step 91, and timeScale 0 stops any further ends.
		skeleton.animationName = "pao";
		EngineHost.Step(11);
		Assert.Equal(1, completes);
		EngineHost.Step(60);
		Assert.Equal(3, completes);
		skeleton.timeScale = 0;
		EngineHost.Step(60);
		Assert.Equal(3, completes);
	}
}
