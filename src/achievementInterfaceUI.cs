using UnityEngine;

/// <summary>
/// Opens the achievement screen with a two-step scale effect on the content: it squeezes to 0.01
/// width in 0.2 s, then returns to full size in 0.2 s. Back plays sound "24001" and loads
/// "015systemInterface" asynchronously.
/// </summary>
public class achievementInterfaceUI : MonoBehaviour {
	
	public Transform ContenTransform;//内容节点

	public GameObject BackBtn;//返回按钮
	// Use this for initialization
	void Start () {

		//Content的两步缩放特效
		GameObject obGameObject=ContenTransform.gameObject;
		TweenScale tS=TweenScale.Begin(obGameObject,0.2f,new Vector3(0.01f,1,1));
		// The second tween starts only after the first finishes, which makes the two steps
		// sequential.
		tS.onFinished +=delegate(UITweener tween) {
			TweenScale.Begin(obGameObject,0.2f,Vector3.one);
		};

		UIEventListener.Get(BackBtn).onClick=BtnBack;
	}

	void BtnBack(GameObject backBtn){
		AudioController.Play("24001");
        Application.LoadLevelAsync("015systemInterface");
	}
}
