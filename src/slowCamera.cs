/*
 * Fades the UISprite on this object from opaque to transparent over fadeOutTime seconds, after
 * moving the object to local z of -20 at start.
 */
using UnityEngine;

public class slowCamera : MonoBehaviour
{
    // Fade out time in seconds
    public float fadeOutTime        = 2;

    private float fadeOutTimer      = 0;
    private UISprite mUISprite      = null;

    void Awake()
    {
        mUISprite = this.gameObject.GetComponent<UISprite>();
    }

    void Start()
    {
        gameObject.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -20);
    }

    void Update()
    {
        // check if fadeout is in progress
        if (fadeOutTimer >= 0 && fadeOutTimer < fadeOutTime)
        {
            // Clamped at fadeOutTime, so the sprite ends fully transparent; with a fadeOutTime of
            // 2, after 0.5 s alpha is 1 - 0.25 = 0.75.
            fadeOutTimer = Mathf.Min(fadeOutTimer + Time.deltaTime, fadeOutTime);
        }

        if (fadeOutTimer <= fadeOutTime)
        {
            // fade out
            mUISprite.alpha = 1 - fadeOutTimer / fadeOutTime;
            if (fadeOutTime >= fadeOutTime)
            {
                return;
            }
        }
    }
}
