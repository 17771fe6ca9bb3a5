/*
 * Mission reward screen. On start its content scales in. The back button returns to the system
 * interface scene. SaveGoldDiamond saves a reward as two chained server calls, diamonds first and
 * then gold, and saveGoldNum holds the gold in between.
 */
using UnityEngine;

public class missionInterface : MonoBehaviour 
{
	public Transform ContentTransform;
	public GameObject backBtn;
	private GlobalMethod mGlobalMethod;
	/// <summary>
	/// Gold still waiting to be saved; 0 means none, and it is reset before the gold request is
	/// sent.
	/// </summary>
	private int saveGoldNum = 0;
	
    /// <summary>
    /// 生命周期函数
    /// </summary>
    void Awake()
    {
        mGlobalMethod = GetComponent<GlobalMethod>();
        UIEventListener.Get(backBtn).onClick = OnClick;
    }

    /// <summary>
    /// 缩放动画效果
    /// </summary>
    void Start()
    {
        TweenScale up = TweenScale.Begin(ContentTransform.gameObject, .2f, new Vector3(.01f, 1, 1));
        up.onFinished += (tween) =>
        {
            TweenScale.Begin(ContentTransform.gameObject, .2f, Vector3.one);
        }; 
    }

    private void OnClick(GameObject go)
    {
        Application.LoadLevel("015systemInterface");
    }

    /// <summary>
    /// 记录金币和钻石
    /// </summary>
    /// <param name="gold"></param>
    /// <param name="diamond"></param>
    public void SaveGoldDiamond(int gold, int diamond)
    {
        SaveDiamond(diamond,gold);
    }

    private void SaveDiamond(int diamondNum, int goldNum)
    {
        saveGoldNum = goldNum;
        SaveDiamond(diamondNum);
    }
    
    private void SaveDiamond(int diamondNum)
    {
		// Sends the new total, not the reward: 10 diamonds held plus a reward of 5 sends 15.
		// starNum is copied unchanged.
		int num =diamondNum+Global.CurrentRole.DiamondNum;
		
		SaveGoldConfig config = new SaveGoldConfig()
        {
            Num = num,
            RoleId = Global.CurrentRole._id
        };
		
		config.starNum = Global.CurrentRole.starNum;
		
		mGlobalMethod.SaveDiamond(config,saveDiamondCallback);
    }
    
	private void saveDiamondCallback(Role mRole)
    {
		// A reply for another owner is ignored, and the chain stops there.
		if(mRole.owner.Equals(Global.CurrentRole.owner))
		{
			Global.CurrentRole=mRole;
			
			// Gold is saved only when the reward had gold, using the money from the role just
			// returned. Example: money 200 and a reward of 30 send 230.
			if (saveGoldNum != 0)
			{
				SaveGoldConfig config = new SaveGoldConfig()
	            {
	                Num = Global.CurrentRole.money + saveGoldNum,
	                RoleId = Global.CurrentRole._id
	            };
				
				config.starNum = Global.CurrentRole.starNum;
				saveGoldNum=0;
	            mGlobalMethod.SaveGold(config,saveGoldCallback); 
			}
			else
			{
				UpdateNum();
			}
		}
    }
	
    private void saveGoldCallback(Role mRole)
    {
		if(mRole.owner.Equals(Global.CurrentRole.owner))
		{
			Global.CurrentRole=mRole;
			
			UpdateNum();
		}    
    }
	
	public void UpdateNum()
	{
		
	}
}
