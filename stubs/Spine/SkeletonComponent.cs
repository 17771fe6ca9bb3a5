// Replaces spine-unity's SkeletonComponent, the base of SkeletonAnimation: builds the skeleton in
// Awake (from a blank placeholder data asset when none is set) and updates it every frame.
using Spine;
using UnityEngine;

public class SkeletonComponent : MonoBehaviour
{
	public SkeletonDataAsset skeletonDataAsset;
	public Skeleton skeleton;
	public float timeScale = 1;

	void Awake()
	{
		Initialize();
	}

	void Update()
	{
		UpdateSkeleton(Time.deltaTime);
	}

	public virtual void Initialize()
	{
		if (skeletonDataAsset == null) skeletonDataAsset = new SkeletonDataAsset();
		skeleton = new Skeleton();
	}

	// Without the art the skeleton has nothing to update; SkeletonAnimation advances its state.
	public virtual void UpdateSkeleton(float deltaTime)
	{
	}
}
