/*
 * Plays an intro animation chosen by Global.noLevel, and registers loadLevel as the
 * AnimationManager callback by target and method name. loadLevel hides the skin button, clears the
 * callback and loads the game scene asynchronously.
 */
using UnityEngine;

public class playNewAnimation : MonoBehaviour 
{
	private AnimationManager mAnimationManager;
    private GameObject mBtnSkinGameObject;

	// Use this for initialization
    void Start()
    {
		mAnimationManager = GetComponent<AnimationManager>();
		
		Global.isOver = 0;
        mBtnSkinGameObject = GameObject.Find("btn_skin");
		// Levels 0, 6 and 12 play animations 12, 13 and 15 with a matching voice clip; any other
		// level plays 16 with no sound.
		switch(Global.noLevel)
		{
		case 0:
			mAnimationManager.PlayAnimation(12);
			AudioController.Play("V1.1");
			
			mAnimationManager.targetObj = this.gameObject;
			mAnimationManager.methodName = "loadLevel";
			break;
		case 6:
			mAnimationManager.PlayAnimation(13);
			AudioController.Play("V2.1");
			
			mAnimationManager.targetObj = this.gameObject;
			mAnimationManager.methodName = "loadLevel";
			break;
		case 12:
			mAnimationManager.PlayAnimation(15);
			AudioController.Play("V3.1");
			
			mAnimationManager.targetObj = this.gameObject;
			mAnimationManager.methodName = "loadLevel";
			break;
		default:
			mAnimationManager.PlayAnimation(16);
			
			mAnimationManager.targetObj = this.gameObject;
			mAnimationManager.methodName = "loadLevel";
			break;
		}

	}
   
	void loadLevel()
	{
        if (mBtnSkinGameObject != null)
        {
            NGUITools.SetActive(mBtnSkinGameObject, false);
        }
		
		// Clearing the target and method name stops later animations on this manager from calling
		// back here.
		mAnimationManager.targetObj = null;
		mAnimationManager.methodName = string.Empty;
		Application.LoadLevelAsync("014gameStart");
	}
}
