/*
 * Activates TipGameObject each time this panel is enabled while Global.LoadOnce is 0.
 */
using UnityEngine;

public class panel_mainview : MonoBehaviour 
{
    public GameObject TipGameObject;

    void OnEnable()
    {
        if (Global.LoadOnce.Equals(0))
        {
			NGUITools.SetActive(TipGameObject,true);
        }
    }
}
