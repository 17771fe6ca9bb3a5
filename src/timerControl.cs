using UnityEngine;

public class timerControl : MonoBehaviour {

    private UISlider mUISlider = null;
    private UISprite mUISprite = null;

	void Start () {


        // An object named "005_Progress Bar_timer" with a UISlider must exist when this starts.
        mUISlider = GameObject.Find("005_Progress Bar_timer").GetComponent<UISlider>();

        mUISprite = mUISlider.foreground.GetComponent<UISprite>();

	}
	
	void Update () {

        // Half or more shows blue, a quarter up to a half shows yellow, and below a quarter shows
        // red.
        if (mUISlider.sliderValue >= 0.5f)
        {
            mUISprite.spriteName = "blue";
        }
        else if (mUISlider.sliderValue < 0.5f && mUISlider.sliderValue >= 0.25f)
        {
            mUISprite.spriteName = "yellow";
        }
        else if (mUISlider.sliderValue < 0.25f)
        {
            mUISprite.spriteName = "red";
        }
	}
}
