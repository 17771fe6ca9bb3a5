using UnityEngine;


public class AnimationManager : MonoBehaviour
{
    public GameObject targetObj;
    public string methodName;

    //skeleton Animation Prefabs List
    public GameObject[] AnimationList;
    int playingIndex;

    // Use this for initialization
    void Start()
    {
    }

    //Play the specify animation and remember it, so it can be hidden again when it completes.
    public void PlayAnimation(int num)
    {
        if (num >= AnimationList.Length)
        {
            print("Animation don't  exist");
            return;
        }

        // Scale is aspect ratio × 2/3. 1920×1080 gives about 1.19, and a 3:2 screen gives 1.
        float scale = (float)Screen.width / Screen.height * 2f / 3f;
        AnimationList[num].transform.localScale = new Vector3(scale, scale, 1);

        AnimationList[num].SetActive(true);
        // Only the last played entry is remembered, so AnimationEnd hides only that one.
        playingIndex = num;
    }
    //Called on animation end
    public void AnimationEnd()
    {

        // The callback runs before the entry is hidden.
        if (targetObj != null && !string.IsNullOrEmpty(methodName))
        {
            //Perform the specify function on the animation end.
            targetObj.SendMessage(methodName);
        }

        AnimationList[playingIndex].SetActive(false);
    }


}
