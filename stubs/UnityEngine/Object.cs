// Stand-in for the Unity engine's UnityEngine.Object: the base of every scene object and asset.
// A destroyed object compares equal to null and converts to false, as in the engine.
namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;
		string mName = "";

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.mDestroyed;
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object ? this == (Object)other : other == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>
		/// This returns only the name, while Unity's ToString adds the type name in parentheses
		/// after it.
		/// </summary>
		public override string ToString()
		{
			return name;
		}

		public static void Destroy(Object obj)
		{
			Scene.DestroyLater(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
			go.transform.root.gameObject.mKeep = true;
		}

		public static Object Instantiate(Object original)
		{
			return Scene.Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Scene.Instantiate(original, position, rotation);
		}
	}
}
