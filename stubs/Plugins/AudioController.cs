// Replaces the ClockStone Audio Toolkit's AudioController (the audio device): it keeps the set of
// audio ids playing; no sound is made.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	static HashSet<string> mPlaying = new HashSet<string>();

	public static void Play(string audioID)
	{
		mPlaying.Add(audioID);
	}

	public static void Stop(string audioID)
	{
		mPlaying.Remove(audioID);
	}

	public static bool IsPlaying(string audioID)
	{
		return mPlaying.Contains(audioID);
	}

	public static void PauseAll(float fadeOut)
	{
		mPlaying.Clear();
	}

	internal static void Reset()
	{
		mPlaying.Clear();
	}
}
