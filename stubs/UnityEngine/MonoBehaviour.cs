// Stand-in for the Unity engine's MonoBehaviour: the base of game scripts. The engine calls
// Awake, OnEnable, Start, Update, OnDisable and the trigger messages by name (see Scene).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mOn;
		internal bool mStarted;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Scene.StartCoroutine(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			Scene.Invoke(this, methodName, time, -1);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Scene.Invoke(this, methodName, time, repeatRate);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
