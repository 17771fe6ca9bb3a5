// Stand-in for the Unity engine's AndroidJavaObject: a reference to a Java object, here one of the
// small stand-ins of this app's Java part in AndroidSide.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal string mClassName;

		internal AndroidJavaObject(string className)
		{
			mClassName = className;
		}

		public void Call(string methodName, params object[] args)
		{
			AndroidSide.Call(mClassName, methodName, args);
		}

		public void Dispose()
		{
		}
	}
}
