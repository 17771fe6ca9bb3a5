// Stand-in for the Unity engine's Debug: messages go to EngineHost.Logs.
namespace UnityEngine
{
	public class Debug
	{
		static void Write(string kind, object message)
		{
			EngineHost.Logs.Add(kind + message);
		}

		public static void Log(object message)
		{
			Write("", message);
		}

		public static void LogError(object message)
		{
			Write("Error: ", message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning: ", message);
		}

		/// <summary>
		/// Unlike Unity, which uses the context to link the message to that object in the console,
		/// this stub ignores the context argument.
		/// </summary>
		public static void LogWarning(object message, Object context)
		{
			Write("Warning: ", message);
		}
	}
}
