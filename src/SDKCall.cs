/*
 * Abstract base for platform payment SDKs. Subclasses supply init, pay and exit, and callSdkApi
 * invokes a named static method with arguments on a fixed Android Java class.
 */
using UnityEngine;

public abstract class SDKCall 
{
	private const string UCSDK_JAVA_CLASS_YDMM = "brilaro.org.qqwj2014.GameSdk"; 
	
	internal abstract void initSDK();
	internal abstract void Pay(string name, int count);
	internal abstract void Exit();

	
	public void callSdkApi(string apiName, params object[] args)
	{
		// The using block disposes the Java class reference after the single call.
		using (AndroidJavaClass jc = new AndroidJavaClass(UCSDK_JAVA_CLASS_YDMM))
		{
			jc.CallStatic(apiName, args);
		}
	}
}
