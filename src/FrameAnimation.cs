/*
 * Cycles a UISprite through numbered frames from starIndex to endIndex. It switches to the next
 * frame once more than distance real seconds have passed, so it keeps running while Time.timeScale
 * is zero.
 */
using UnityEngine;

/// <summary>
/// 帧动画
/// </summary>
public class FrameAnimation : MonoBehaviour
{
    public string spriteName;

    public int starIndex;

    public int endIndex;

    public float distance = 0.2f;

    private UISprite mUiSprite;

    private int num;

    float lastTime, nowTime;

    private void Awake()
    {
        mUiSprite = GetComponent<UISprite>();
    }

    private void Start()
    {
        mUiSprite.enabled = true;
        num = starIndex;
        lastTime = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        run();
    }

    void run()
    {
        nowTime = Time.realtimeSinceStartup;

        if (nowTime - lastTime > distance)
        {

            PlayFrameAnimation();

            lastTime = Time.realtimeSinceStartup;
        }
    }

    private void PlayFrameAnimation()
    {
        string name = spriteName;

        // After endIndex the sequence restarts at starIndex.
        if (num > endIndex)
        {
            num = starIndex;
        }
        // Numbers below 10 get a leading zero: with spriteName "coin", frames 9 and 10 become
        // "coin09" and "coin10".
        if (num < 10)
        {
            name += "0" + num;
        }
        else
        {
            name += num;
        }

        mUiSprite.spriteName = name;

        num++;

        mUiSprite.MakePixelPerfect();
    }
}
