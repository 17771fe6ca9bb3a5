// Host side of the engine stand-in: the only non-Unity surface. Whoever plays the engine (the
// example, the tests) builds objects and prefabs, registers assets and scene builders, sets input,
// steps frames and reads what the game asked for.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	public static class EngineHost
	{
		static List<KeyCode> mPressed = new List<KeyCode>();
		static List<Touch> mTouches = new List<Touch>();

		public static List<string> Logs = new List<string>();
		public static string LastLevel;
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		public static float FrameStep
		{
			get { return Time.mFrameStep; }
			set { Time.mFrameStep = value; }
		}

		// A prefab: an asset root that is never in the scene and never runs.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			Scene.mRoots.Remove(go);
			go.mIsAsset = true;
			return go;
		}

		public static void Register(string path, Object asset)
		{
			Resources.mAssets[path] = asset;
		}

		// The key is down (and held) on the next frame and up on the one after.
		public static void PressKey(KeyCode key)
		{
			mPressed.Add(key);
		}

		// Fingers on the screen during the next frame only.
		public static void Touch(params Vector2[] positions)
		{
			foreach (Vector2 p in positions)
			{
				Touch touch = new Touch();
				touch.mPosition = p;
				mTouches.Add(touch);
			}
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				Input.mUp = new HashSet<KeyCode>(Input.mDown);
				Input.mDown = new HashSet<KeyCode>(mPressed);
				Input.mHeld = new HashSet<KeyCode>(mPressed);
				Input.mTouches = mTouches.ToArray();
				mPressed.Clear();
				mTouches.Clear();
				Scene.Frame();
			}
		}

		// Steps frames until the condition holds, giving background downloads time to finish.
		public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Step();
				Thread.Sleep(1);
			}
			return condition();
		}

		public static void Reset(bool keepPlayerPrefs = false)
		{
			Scene.Clear();
			Resources.mAssets.Clear();
			if (!keepPlayerPrefs) PlayerPrefs.mValues.Clear();
			Scenes.Clear();
			Logs.Clear();
			LastLevel = null;
			mPressed.Clear();
			mTouches.Clear();
			Time.timeScale = 1;
			Time.mTime = 0;
			AndroidSide.Paid = false;
			AndroidSide.Installed.Clear();
			AudioController.Reset();
		}
	}
}
