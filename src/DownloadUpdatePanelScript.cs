/*
 * Fetches asset bundles from BundleUrl into an Assetbundles folder under the current directory,
 * skipping files already there. It moves an optional progress slider as it goes and then runs the
 * callback. OpenLevel downloads a bundle, loads a scene additively and sets the flag that
 * GetLoadRate reports. Init points to the latest instance to wake, and that instance survives
 * scene loads.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;

/// <summary>
/// 下载资源包：从服务器的资源目录下载到本地 Assetbundles 目录（已有则不再下载），完成后回调
/// </summary>
public class DownloadUpdatePanelScript : MonoBehaviour
{
	public static DownloadUpdatePanelScript Init;
	private bool mLevelLoaded;

	void Awake()
	{
		Init = this;
		DontDestroyOnLoad(gameObject);
	}

	public void LoadScene(string assetBundleName, string path, Action callback)
	{
		// The path prefix becomes part of both the download URL and the local file name.
		StartCoroutine(Download(path + assetBundleName, null, callback));
	}

	public void LoadScene(string assetBundleName, UISlider progress, Action callback)
	{
		StartCoroutine(Download(assetBundleName, progress, callback));
	}

	public void OpenLevel(string assetName, string sceneName)
	{
		mLevelLoaded = false;
		StartCoroutine(Download(assetName, null, delegate { StartCoroutine(LoadLevel(sceneName)); }));
	}

	public bool GetLoadRate()
	{
		return mLevelLoaded;
	}

	private IEnumerator LoadLevel(string sceneName)
	{
		yield return Application.LoadLevelAdditiveAsync(sceneName);
		mLevelLoaded = true;
	}

	private IEnumerator Download(string file, UISlider progress, Action callback)
	{
		string localFile = Path.Combine(Directory.GetCurrentDirectory(), "Assetbundles", file);
		if (!File.Exists(localFile))
		{
			WWW www = new WWW(Global.BundleUrl + file);
			// 进度条从空开始，每帧显示下载进度
			if (progress != null) progress.sliderValue = 0;
			do
			{
				yield return null;
				if (progress != null) progress.sliderValue = www.progress;
			}
			while (!www.isDone);
			// On an error the callback never runs and the slider keeps its last value; after
			// OpenLevel, GetLoadRate then stays false.
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError(file + ": " + www.error);
				yield break;
			}
			Directory.CreateDirectory(Path.GetDirectoryName(localFile));
			File.WriteAllBytes(localFile, www.bytes);
		}
		if (progress != null) progress.sliderValue = 1;
		callback();
	}
}
