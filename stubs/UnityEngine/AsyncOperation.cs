// Stand-in for the Unity engine's AsyncOperation: a level load that is done on the next frame.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal int mDoneFrame;
		internal string mLevel;
		internal bool mAdditive;

		public bool isDone { get { return Scene.mFrame >= mDoneFrame; } }
	}
}
