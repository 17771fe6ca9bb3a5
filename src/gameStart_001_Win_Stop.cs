/*
 * Pause menu during a run, where each button plays the click sound. Continue and Return first call
 * pause() on the runner's Parkour when Time.timeScale is below 1. Continue then closes the menu,
 * and Return leaves to the buy scene if the role has power or to the main view if not. Back
 * replaces this menu with the quit window.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class gameStart_001_Win_Stop : MonoBehaviour {

    public GameObject continueBtnGameObject;
    public GameObject returnBtnGameObject;
    public GameObject backBtnGameObject;
    public GameObject quitWinPrefab;
    private Transform mTransform;


    private void Awake()
    {
        // The quit window is parented to this panel.
        mTransform = GameObject.Find("Panel_Stop").transform;
        UIEventListener.Get (continueBtnGameObject).onClick = ContinueBtn;
        UIEventListener.Get (returnBtnGameObject).onClick = ReturnBtn;
        UIEventListener.Get (backBtnGameObject).onClick = BackBtn;
    }

    void Start(){
        //如果为挑战模式 不显示返回修改积分 直接退出
        if (Global.gameStyle == 3)
        {
            NGUITools.SetActive(returnBtnGameObject, false);
        }

    }
    private void BackBtn(GameObject go){
        AudioController.Play("24001");

        var child = Instantiate (quitWinPrefab) as GameObject;
        child.transform.parent = mTransform;
        // Places the quit window at z -60 under Panel_Stop, at unit scale.
        child.transform.localPosition = new Vector3 (0, 0, -60);
        child.transform.localScale = Vector3.one;

        Destroy (gameObject);
    }


    private void ReturnBtn(GameObject go){
        AudioController.Play("24001");

        if(Global.CurrentRole.power > 0)
        {
            if (Time.timeScale < 1) {
                GameObject.Find ("Ren").GetComponent<Parkour> ().pause ();
            }
            Application.LoadLevel ("005buyAction");
        }
        else
        {
            if (Time.timeScale < 1) {
                GameObject.Find ("Ren").GetComponent<Parkour> ().pause ();
            }
            Application.LoadLevel ("03mainView");
        }

    }

    private void ContinueBtn(GameObject go){
        AudioController.Play("24001");

        if (Time.timeScale < 1) {
            GameObject.Find ("Ren").GetComponent<Parkour> ().pause ();
        }
        Destroy(gameObject);
    }

}
