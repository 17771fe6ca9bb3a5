/*
 * Keeps copies of one prefab for reuse. Spawn activates and places the first inactive copy, making
 * a new one when none is free, and drops destroyed copies first. Unspawn only deactivates a copy
 * and leaves it in the list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 对象池：预先生成不激活的副本，取出时激活一个空闲的（没有空闲的就再生成一个），放回时取消激活
/// </summary>
public class BreedPool
{
	private GameObject mPrefab;
	private List<GameObject> mObjects = new List<GameObject>();

	public BreedPool(GameObject prefab)
	{
		mPrefab = prefab;
	}

	/// <summary>
	/// This copies the prefab passed here, not the one the pool was made with.
	/// </summary>
	public void Preload(int count, GameObject prefab)
	{
		for (int i = 0; i < count; i++)
		{
			GameObject go = (GameObject)Object.Instantiate(prefab);
			go.SetActive(false);
			mObjects.Add(go);
		}
	}

	public GameObject Spawn(Vector3 position, Quaternion rotation, Transform parent)
	{
		mObjects.RemoveAll(go => go == null);
		GameObject free = mObjects.Find(go => !go.activeSelf);
		if (free == null)
		{
			free = (GameObject)Object.Instantiate(mPrefab);
			mObjects.Add(free);
		}
		free.transform.parent = parent;
		free.transform.position = position;
		free.transform.rotation = rotation;
		free.SetActive(true);
		return free;
	}

	public void Unspawn(GameObject obj)
	{
		obj.SetActive(false);
	}
}
