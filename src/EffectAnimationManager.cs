/*
 * Shows the effect object Item for a set number of plays. Play activates Item at the configured
 * TimeScale, and each EffectAnimationEnd call, sent per completed clip by ItemAnimationOp, counts
 * one play. When the count reaches LoopCount, Item is hidden and its track cleared; for
 * AnimationItem002 this also ends a dodge or secret move by turning the player's collider back on.
 * Stop hides it at once and resets the count.
 */
using UnityEngine;
 

public class EffectAnimationManager : MonoBehaviour {
	
	public GameObject Item;
	
	//Loop count of the effect animation
	public int LoopCount = 1;
 
	SkeletonAnimation _skeletonAnimation;
	int _count;

	public float TimeScale= 1;

	Parkour par;



	void Start () {
	 
		_skeletonAnimation = Item.GetComponent<SkeletonAnimation>();
	
		par = GameObject.Find("Ren").GetComponent<Parkour>();
	}

	public void Play()
	{
		Item.SetActive(true);	
		_skeletonAnimation.timeScale = TimeScale;	
	}

	public void Play(int lc)
	{
		// Counting starts again for the new LoopCount.
		_count = 0;
		LoopCount = lc;
		Item.SetActive(true);	
		_skeletonAnimation.timeScale = TimeScale;	
	}
	
	public void EffectAnimationEnd()
	{
		_count += 1;
        if (_count == LoopCount)
        {
            _count = 0;
          
            Item.SetActive(false);
			_skeletonAnimation.animationName = null;

            //闪避结束时控制
            if (this.name == "AnimationItem002")
            {
                if (par.TeShuDongZuo_Play == "ShanBi" || par.TeShuDongZuo_Play == "TeShu_MiShu")
                {
                    par.Collider_Ren.enabled = true;
                    par.TeShuDongZuo_Play = null;
                }
            }  

        }
		
	}

	public void Stop()
	{
		_count = 0;
		Item.SetActive(false);
		_skeletonAnimation.animationName = null;
	}
}
