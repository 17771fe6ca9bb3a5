/*
 * A smaller leaderboard: on start it plays the same two-step flip tween on its content and adds a
 * row prefab under the grid for every role in Global.TenRoles with a positive rank, each row
 * shrunk, offset sideways and given its Role through RankingManager.
 */
using System.Collections.Generic;
using UnityEngine;
using mainViewGuild;

public class rankinglistmainview : MonoBehaviour
{
    public Transform ContentTransform = null;

    public GameObject GridPanel = null;

    public GameObject RankingPrefab = null;

    public UIGrid MUiGrid = null;

    Transform RankingTransform = null;

    void Awake()
    {
        // 预制资源父物体
        RankingTransform = MUiGrid.transform;
    }

    void Start()
    {
        GameObject fliGameObject = ContentTransform.gameObject;

        TweenScale tws = TweenScale.Begin(fliGameObject, 0.2f, new Vector3(0.01f, 1.0f, 1.0f));

        tws.onFinished += delegate
        {
            TweenScale.Begin(fliGameObject, 0.2f, Vector3.one);
        };
		
		InitializePrefab();
	}

	void Update()
	{ }


    //把数据初始化到预制资源
    void InitializePrefab()
    {
        Dictionary<string, Role> mRoles = Global.TenRoles;

        foreach (Role mRole in mRoles.Values)
        {
             // Roles ranked 0 or below get no row.
             if(mRole.rankings>0)
            {
          GameObject rankingPrefab = Instantiate(RankingPrefab) as GameObject;
			
            string tmpstr = mRole.rankings.ToString();

		
                // Only positive ranks reach here, so every rank under 10 is padded and rank 7
                // becomes "07".
                if (mRole.rankings<10)
			{
				tmpstr = "0" + tmpstr;
			}

			rankingPrefab.name = tmpstr;

            // Parented before the local offset and scale are set, so both apply relative to the
            // grid.
            rankingPrefab.transform.parent = RankingTransform;
            rankingPrefab.transform.localPosition = new Vector3(-114, 0, 0);
            rankingPrefab.transform.localScale = new Vector3(0.48f, 0.60f, 1);
			
            RankingManager scriptRankingManger = rankingPrefab.GetComponent<RankingManager>();

            scriptRankingManger.SetRoleConfig(mRole);
        }			}

        MUiGrid.repositionNow = true;
    }

}
