// Replaces spine-csharp's Animation: a named animation of the skeleton data. Without the art it
// is only a name and a length in seconds.
namespace Spine
{
	public class Animation
	{
		internal float mDuration;

		internal Animation(string name, float duration)
		{
			Name = name;
			mDuration = duration;
		}

		public string Name { get; private set; }
	}
}
