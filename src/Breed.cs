/*
 * Registers pools by name in one lazily made instance. Create replaces any pool of the same name,
 * and Get throws KeyNotFoundException for an unknown name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 对象池的登记处：按名字创建和取得对象池
/// </summary>
public class Breed
{
	private static Breed mInstance;
	private Dictionary<string, BreedPool> mPools = new Dictionary<string, BreedPool>();

	public static Breed Instance()
	{
		if (mInstance == null)
		{
			mInstance = new Breed();
		}
		return mInstance;
	}

	public BreedPool Create(string name, GameObject prefab)
	{
		BreedPool pool = new BreedPool(prefab);
		mPools[name] = pool;
		return pool;
	}

	public BreedPool Get(string name)
	{
		return mPools[name];
	}
}
