// Replaces spine-csharp's CompleteArgs: the arguments of AnimationState.Complete.
using System;

namespace Spine
{
	public class CompleteArgs : EventArgs
	{
	}
}
