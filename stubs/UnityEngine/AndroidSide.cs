// Stand-in for this app's Android (Java) part: the pay wrappers, the two pay SDKs, the installer
// and the share SDK. Java answers the game as UnitySendMessage does: the message is delivered to
// the named object on the next frame. Billing answers unpaid; only a test may set Paid.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class AndroidSide
	{
		const string Activity = "com.zenlerix.zhangxiaohe.CustomUnityPlayerActivity";
		const string PaySdk = "com.Company.sdkdemo.GameSdk";
		const string GameSdk = "brilaro.org.qqwj2014.GameSdk";
		const string Player = "com.unity3d.player.UnityPlayer";
		const string ShareSdk = "net.sourceforge.simcpux.GameSdk";

		public static bool Paid;
		public static List<string> Installed = new List<string>();

		internal static void CheckClass(string className)
		{
			if (className != Activity && className != PaySdk && className != GameSdk && className != Player && className != ShareSdk)
			{
				throw new Exception("java.lang.ClassNotFoundException: " + className);
			}
		}

		internal static string StaticField(string className, string fieldName)
		{
			if (className == Activity && (fieldName == "payWrapper" || fieldName == "payWrapperMM")) return "PayWrapper";
			if (className == Player && fieldName == "currentActivity") return Activity;
			throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
		}

		internal static void Call(string className, string methodName, object[] args)
		{
			switch (className + "." + methodName)
			{
			case "PayWrapper.Unity_Init":
			case GameSdk + ".initSDK":
				return;
			case "PayWrapper.Unity_Order":
				if (Paid) Scene.UnitySendMessage("Main Camera2", "PaySucceedCallBack", (string)args[0]);
				else Scene.UnitySendMessage("Main Camera2", "PayReturn", "-1");
				return;
			case PaySdk + ".pay":
				Scene.UnitySendMessage("Main Camera2", "PayReturn", Paid ? (string)args[0] : "-1");
				return;
			case GameSdk + ".pay":
				Scene.UnitySendMessage("SDKEnter", "PayReturn", "{\"status\":" + (Paid ? 1 : -1) + ",\"itemid\":\"" + args[0] + "\"}");
				return;
			case Activity + ".install":
				if (!File.Exists((string)args[0])) throw new FileNotFoundException((string)args[0]);
				Installed.Add((string)args[0]);
				return;
			case ShareSdk + ".sinaweiboShare":
				Scene.UnitySendMessage("Main Camera2", "SinaWeiboCallback", "1");
				return;
			}
			throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}
	}
}
