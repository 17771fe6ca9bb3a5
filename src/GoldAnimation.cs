/*
 * Destroys its GameObject when the Spine animation state on it reports a completion. The component
 * is fetched in Awake so that Start can subscribe to the state's Complete event.
 */
using UnityEngine;

public class GoldAnimation : MonoBehaviour
{
    private SkeletonAnimation mSkeletonAnimation;

    private void Awake()
    {
        mSkeletonAnimation = transform.GetComponent<SkeletonAnimation>();
    }

    void Start()
    {
        mSkeletonAnimation.state.Complete += state_Complete;
    }

    private void Update()
    {
    }

    void state_Complete(object sender, Spine.CompleteArgs e)
    {
        Destroy(gameObject);
    }
}
