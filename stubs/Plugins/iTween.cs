// Replaces the iTween plug-in's ValueTo: tweens a float from "from" to "to" over "time" seconds,
// sends "onupdate" (with the value) to "onupdatetarget" each frame and "oncomplete" (with
// "oncompleteparams" when given) to "oncompletetarget" at the end, then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable mArgs;
	float mElapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().mArgs = args;
	}

	void Update()
	{
		float from = Convert.ToSingle(mArgs["from"]);
		float to = Convert.ToSingle(mArgs["to"]);
		mElapsed += Time.deltaTime;
		float t = Math.Min(mElapsed / Convert.ToSingle(mArgs["time"]), 1);
		((GameObject)mArgs["onupdatetarget"]).SendMessage((string)mArgs["onupdate"], from + (to - from) * t);
		if (t < 1) return;
		if (mArgs.ContainsKey("oncompleteparams")) ((GameObject)mArgs["oncompletetarget"]).SendMessage((string)mArgs["oncomplete"], mArgs["oncompleteparams"]);
		else ((GameObject)mArgs["oncompletetarget"]).SendMessage((string)mArgs["oncomplete"]);
		Destroy(this);
	}
}
