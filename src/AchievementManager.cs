/*
 * Shows one achievement's name with a fixed sprite, which is visible only when the current role's
 * achievements contain that achievement's ID.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour {
    public UISprite MUiSprite;
    public UILabel MUiLabel;
    public void SetAchievement(UiAchievement mUiAchievement)
    {
        MUiLabel.text = mUiAchievement.Name;
        MUiSprite.spriteName = "xunzhang";
        MUiSprite.enabled = Global.CurrentRole.achievements.ContainsKey(mUiAchievement.ID);
    }

}
