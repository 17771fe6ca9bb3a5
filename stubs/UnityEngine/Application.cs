// Stand-in for the Unity engine's Application: level loads are recorded for the host and carried
// out at the end of the frame (see Scene); the platform is a desktop one.
using System.IO;

namespace UnityEngine
{
	public class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }

		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(Path.Combine(Directory.GetCurrentDirectory(), "persistentData")).FullName; }
		}

		public static void LoadLevel(string name)
		{
			Scene.LoadLevel(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			Scene.LoadLevel(name, true);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return Scene.LoadLevel(levelName, false);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			return Scene.LoadLevel(levelName, true);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
		}

		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Texture2D.BlankPng);
		}
	}
}
