// Stand-in for the Unity engine's AndroidJavaClass: a Java class of this app's Java part, routed
// to AndroidSide; an unknown class throws, as the Java VM would.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
			AndroidSide.CheckClass(className);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			AndroidSide.Call(mClassName, methodName, args);
		}

		public FieldType GetStatic<FieldType>(string fieldName) where FieldType : AndroidJavaObject
		{
			return (FieldType)new AndroidJavaObject(AndroidSide.StaticField(mClassName, fieldName));
		}
	}
}
