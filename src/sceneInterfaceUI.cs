/*
 * Runs the scene shop screen: it shows the role's money, builds three scene items in a centering
 * grid and opens or closes a buy window. Back goes to the shop scene, Buy opens the window, and
 * Yes and No both just close it. When the center-on-child component settles on an item, that item
 * grows to 1.3 times its size; when a drag ends, the last centered item shrinks back, so the two
 * handlers share centerObject.
 */
using UnityEngine;

public class sceneInterfaceUI : MonoBehaviour {

    public GameObject BackBtn = null;
    public GameObject BuyBtn = null;
    public GameObject BuyWin = null;

    public GameObject YesBtn = null;
    public GameObject NoBtn = null;

    public GameObject ScenePanel = null;
    public GameObject Grids = null;

    public GameObject SceneItemPrefab = null;

    public UILabel labelGold;

    private UIGrid gd = null;

    private UICenterOnChild coc = null;

    private UIDraggablePanel dp = null;

    private GameObject centerObject = null;
	
	// Use this for initialization
	void Start () {
        // Read once at start; nothing here refreshes it later.
        labelGold.text = System.Convert.ToString(Global.CurrentRole.money);

        InitializeSceneGrid();

        UIEventListener.Get(BackBtn).onClick = BtnBack;
        UIEventListener.Get(BuyBtn).onClick = BtnBuy;
        UIEventListener.Get(YesBtn).onClick = BtnYes;
        UIEventListener.Get(NoBtn).onClick = BtnNo;

        coc = Grids.GetComponent<UICenterOnChild>();
        // Unity objects test false when missing, so a panel without these components simply gets
        // no scale effects.
        if (coc)
        {
            coc.onFinished += onSceneFinished;
        }

        dp = ScenePanel.GetComponent<UIDraggablePanel>();
        if (dp)
        {
            dp.onDragFinished += onSceneDragFinished;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void InitializeSceneGrid()
    {
        gd = Grids.GetComponent<UIGrid>();

        Transform gridTransform = Grids.transform;

        for (int mInt = 0; mInt < 3; mInt++ )
        {
            GameObject item = Instantiate(SceneItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // The loop gives "00Item", "01Item" and "02Item".
            if (mInt < 10)
            {
                item.name = "0" + mInt + "Item";
            }
            else
            {
                item.name = mInt + "Item";
            }
            item.transform.parent = gridTransform;
            item.transform.localScale = Vector3.one;
        }
        // Asks the grid to lay out the three new items.
        gd.repositionNow = true;
    }

    void BtnBack(GameObject backBtn)
    {
        Application.LoadLevel("006shopInterface");
    }

    void BtnBuy(GameObject buyBty)
    {
        NGUITools.SetActive(BuyWin, true);
    }

    void BtnYes(GameObject yesBty)
    {
        NGUITools.SetActive(BuyWin, false);
    }

    void BtnNo(GameObject noBty)
    {
        NGUITools.SetActive(BuyWin, false);
    }
    void onSceneFinished()
    {
        // Can be null, in which case nothing is enlarged and the drag handler also does nothing.
        centerObject = coc.centeredObject;
        if (centerObject)
        {
            TweenScale.Begin(centerObject, 0.1f, new Vector3(1.3f, 1.3f, 1.3f));
        }
    }

    void onSceneDragFinished()
    {
        // centerObject keeps its last value, so a drag end shrinks the item that was enlarged most
        // recently.
        if (centerObject)
        {
            TweenScale.Begin(centerObject, 0.1f, Vector3.one);
        }
    }
}
