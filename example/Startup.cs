// The startup scene as its scene file would build it, and the player's way through it: the
// catalogs and notice are read, an account is made or found, a name is typed (or the random
// name taken) and Yes clicked, until the game asks for its next scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Startup
{
	/// <summary>
	/// This holds the values of Global's public static fields as first seen by NewProcess; later
	/// calls restore from it instead of taking a new snapshot.
	/// </summary>
	static Dictionary<FieldInfo, object> mGlobalAtStart;

	// A new process: no scene, Global as the game starts with it; PlayerPrefs stay on the device.
	public static void NewProcess()
	{
		EngineHost.Reset(true);
		// The snapshot is taken only once, so whatever Global holds at the first call becomes the
		// start state for every later call.
		if (mGlobalAtStart == null)
		{
			mGlobalAtStart = new Dictionary<FieldInfo, object>();
			foreach (FieldInfo field in typeof(Global).GetFields(BindingFlags.Static | BindingFlags.Public))
				mGlobalAtStart[field] = field.GetValue(null);
		}
		foreach (KeyValuePair<FieldInfo, object> field in mGlobalAtStart)
		{
			// This parses as (non-array collection) or Role or User. Those get a new empty
			// instance, because the snapshot holds the same object the game has since filled;
			// anything else, arrays and null included, is put back as it was. For example, Levels
			// becomes a new empty dictionary, CurrentRole a new Role(), and strLevels gets its
			// original array back.
			bool made = field.Value is ICollection && !(field.Value is Array) || field.Value is Role || field.Value is User;
			field.Key.SetValue(null, made ? Activator.CreateInstance(field.Key.FieldType) : field.Value);
		}
		// Run counts error windows by this list's length, so the list has to start empty.
		WindowConstans.windowList.Clear();
	}

	/// <summary>
	/// Objects start inactive so their components do not wake before BuildScene has wired the
	/// loadingUI fields; BuildScene activates them at the end.
	/// </summary>
	static GameObject Build(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	public static loadingUI BuildScene()
	{
		GameObject camera = Build("Main Camera2", null);
		camera.AddComponent<gunshiTest>();
		camera.AddComponent<GlobalMethod>();
		GameObject music = Build("MusicManager", null);
		music.AddComponent<updatePower>();
		music.AddComponent<GlobalMethod>();
		music.AddComponent<MusicManager>();
		GameObject download = Build("DownloadUpdatePanel", null);
		download.AddComponent<DownloadUpdatePanelScript>();

		GameObject root = Build("UI Root (2D)", null);
		GameObject ui = Build("loadingUI", root.transform);
		ui.AddComponent<GlobalMethod>();
		loadingUI loading = ui.AddComponent<loadingUI>();
		loading.TargeTransform = Build("Panel", ui.transform).transform;
		loading.inputObj = Build("Input", ui.transform);
		loading.nameInput = Build("NameInput", loading.inputObj.transform).AddComponent<UIInput>();
		loading.nameInput.label = Build("Label", loading.nameInput.transform).AddComponent<UILabel>();
		loading.btnYes = Build("Btn_Yes", loading.inputObj.transform);
		loading.randomBtn = Build("Btn_Random", loading.inputObj.transform);
		loading.MUiSlider = Build("Progress Bar", ui.transform).AddComponent<UISlider>();

		// Input (inputObj) is left out of this list, so it and its children stay hidden until
		// loadingUI shows it, and Run waits on exactly that.
		foreach (GameObject go in new GameObject[] { camera, music, download, root, ui, loading.TargeTransform.gameObject,
			loading.nameInput.gameObject, loading.nameInput.label.gameObject, loading.btnYes, loading.randomBtn, loading.MUiSlider.gameObject })
		{
			go.SetActive(true);
		}
		return loading;
	}

	// Runs the startup; typedName null takes the random name. Returns the scene the game asks for.
	public static string Run(string typedName, Action<string> print)
	{
		loadingUI loading = BuildScene();
		// Either the name prompt appears or the game asks for a scene without it; if neither
		// happens in time, the run fails with the collected logs.
		if (!EngineHost.RunUntil(() => loading.inputObj.activeSelf || EngineHost.LastLevel != null))
			throw new TimeoutException("startup did not finish: " + string.Join("\n", EngineHost.Logs));
		EngineHost.RunUntil(() => Global.Noti != null);
		print("catalogs: " + Global.Levels.Count + " levels, " + Global.Customs.Count + " customs, " + Global.Actions.Count + " actions, "
			+ Global.Fashions.Count + " fashions, " + Global.Gifts.Count + " gifts, " + Global.Lotteries.Count + " lottery prizes, "
			+ Global.Missions.Count + " missions, " + Global.Achievements.Count + " achievements");
		print("notice: " + Global.Noti);
		print("account: " + Global.myUser.name);
		// This is the window count before each Yes; any window beyond it means that attempt was
		// refused.
		int errors = WindowConstans.windowList.Count;
		while (loading.inputObj.activeSelf && EngineHost.LastLevel == null)
		{
			// The typed name is tried only once. After a refusal typedName is null, so later
			// rounds click Btn_Random instead.
			if (typedName == null)
			{
				loading.randomBtn.SendMessage("OnClick");
			}
			else
			{
				loading.nameInput.text = typedName;
				typedName = null;
			}
			print("name typed: " + loading.nameInput.text);
			loading.btnYes.SendMessage("OnClick");
			EngineHost.RunUntil(() => EngineHost.LastLevel != null || WindowConstans.windowList.Count > errors);
			if (WindowConstans.windowList.Count > errors)
			{
				print("error window " + WindowConstans.windowList[errors] + ", try again");
				errors = WindowConstans.windowList.Count;
			}
		}
		// The loop also ends when the prompt hides before a scene is asked for, so the request is
		// awaited again here.
		EngineHost.RunUntil(() => EngineHost.LastLevel != null);
		print("role: " + Global.CurrentRole.name + " (id " + Global.CurrentRole._id + ", gold " + Global.CurrentRole.money
			+ ", power " + Global.CurrentRole.power + ")");
		print("next scene: " + EngineHost.LastLevel);
		return EngineHost.LastLevel;
	}
}
