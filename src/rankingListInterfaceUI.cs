/*
 * Shows the leaderboard screen. It plays a flip-open scale tween on the content panel, fills three
 * labels with the current role's name, rank and score, and adds one row prefab per entry of
 * Global.TenRoles under the grid, giving each row its Role through RankingManager. Awake caches
 * the grid transform and spring panel before Start uses them. The left and right handlers move the
 * spring panel target in 840-unit steps.
 */
using UnityEngine;
using System.Collections.Generic;
public class rankingListInterfaceUI : MonoBehaviour
{
	//排行榜信息面板
    public Transform			ContentTransform					= null;

    public GameObject			BackBtn					= null;
    public GameObject			LeftBtn					= null;
    public GameObject			RightBtn					= null;
    public GameObject			GridPanel					= null;

    SpringPanel gridSpringPanel = null;

    public UIInput[] itemRankings1;
    
    public GameObject RankingPrefab							= null;

    public UIGrid MUiGrid									= null;

	Transform  RankingTransform								= null;

    public UILabel[] Labels									= null;

    void Awake()
    {
        // 预制资源父物体
        RankingTransform = MUiGrid.transform;

        gridSpringPanel = GridPanel.GetComponent<SpringPanel>();

        UIEventListener.Get(BackBtn).onClick = BtnBack;
    }

    void Start ()
    {
        GameObject filpGameObject = ContentTransform.gameObject;
        // The content is squeezed to 0.01 in X over 0.2 s, and the onFinished handler scales it
        // back to full, giving a 0.4 s flip.
        TweenScale tws = TweenScale.Begin(filpGameObject, 0.2f, new Vector3(0.01f, 1.0f, 1.0f));
        tws.onFinished += delegate
        {
            TweenScale.Begin(filpGameObject, 0.2f, Vector3.one);
        };

		SetLabels();

		InitializePrefab();
    }

    void BtnBack(GameObject backBtn)
	{

		AudioController.Play("24001");

        Application.LoadLevelAsync("03mainView");
	}

    void BtnLeft(GameObject leftBtn)
    {
		AudioController.Play("24001");

        // Allowed only while x is in (-1680, 0], so from 0 the target steps to -840 and then
        // -1680, where it stops.
        if (gridSpringPanel.target.x <= 0 && gridSpringPanel.target.x > -1680)
        {
            gridSpringPanel.target = new Vector3(gridSpringPanel.target.x - 840, gridSpringPanel.target.y, gridSpringPanel.target.z);
            // Enabling the SpringPanel makes it move toward the new target.
            gridSpringPanel.enabled = true;
        }
    }

    void BtnRight(GameObject rightBtn)
    {
		AudioController.Play("24001");
        // Mirrors the left step: allowed for x in [-1680, 0), so -1680 goes to -840 and then 0.
        if (gridSpringPanel.target.x < 0 && gridSpringPanel.target.x >= -1680)
        {
            gridSpringPanel.target = new Vector3(gridSpringPanel.target.x + 840, gridSpringPanel.target.y, gridSpringPanel.target.z);
            gridSpringPanel.enabled = true;
        }
    }

    void normalRanking()
    {
        int sum = 0;

        // Copies at most five names in the dictionary's enumeration order; the break after the
        // fifth keeps the index inside a five-entry itemRankings1.
        foreach (KeyValuePair<string,Role> kp in Global.TenRoles)
        {
            itemRankings1[sum].text = kp.Value.name;

            sum += 1;

            if (sum > 4)
            {
                break;
            }
        }
    }

	//把数据初始化到预制资源
	void InitializePrefab()
	{
		Dictionary<string ,Role> mRoles = Global.TenRoles;
	
		foreach (Role mRole in mRoles.Values)
		{
			GameObject rankingPrefab = Instantiate(RankingPrefab) as GameObject;
			
			string tmpstr = mRole.rankings.ToString();			

			// Ranks 1 to 9 get a leading zero, so rank 3 names its row "03" and rank 12 "12";
			// ranks of 0 or less stay unpadded.
			if (mRole.rankings>0&&mRole.rankings<10)
			{
				tmpstr = "0" + tmpstr;
			}

			rankingPrefab.name = tmpstr;

			// Parented first, so the position and scale set next are relative to the grid.
			rankingPrefab.transform.parent = RankingTransform;
			rankingPrefab.transform.localPosition = Vector3.zero;
			rankingPrefab.transform.localScale = Vector3.one;
			
			RankingManager scriptRankingManger = rankingPrefab.GetComponent<RankingManager>();
			scriptRankingManger.SetRoleConfig(mRole);
		}

		// Tells the grid to lay out the rows just added.
		MUiGrid.repositionNow = true;
	}

	/// <summary>
	/// 当前玩家昵称
	/// 玩家排行
	/// 当前玩家当前积分
	/// </summary>
	void SetLabels()
	{

		//玩家昵称
		Labels[0].text = Global.CurrentRole.name;
		//玩家排行
		Labels[1].text = "当前排名: " + Global.returnRoleRanking(Global.CurrentRole._id);
		//玩家积分
		Labels[2].text = "当前积分: " + Global.CurrentRole.Score;

	}
}
