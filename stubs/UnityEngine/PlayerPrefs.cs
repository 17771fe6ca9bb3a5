// Stand-in for the Unity engine's PlayerPrefs: kept in memory for the life of the process.
using System.Collections.Generic;

namespace UnityEngine
{
	public class PlayerPrefs
	{
		internal static Dictionary<string, object> mValues = new Dictionary<string, object>();

		public static bool HasKey(string key)
		{
			return mValues.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return mValues.ContainsKey(key) && mValues[key] is int ? (int)mValues[key] : 0;
		}

		public static string GetString(string key)
		{
			return mValues.ContainsKey(key) && mValues[key] is string ? (string)mValues[key] : "";
		}

		public static void SetInt(string key, int value)
		{
			mValues[key] = value;
		}

		public static void SetString(string key, string value)
		{
			mValues[key] = value;
		}
	}
}
