/*
 * Drives one run of the character. Start takes hearts and the gold bonus from Global. Update
 * restarts running after a special action ends, turns left and right input into a jump or a dodge,
 * tracks distance, timer and the coin magnet, and ends the run through Global.isOver. A trigger
 * either starts the special action named like the touched object or costs a heart unless the
 * shield is up. Resurgence restores a heart and, after a time-out, ten seconds.
 */
using UnityEngine;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// 跑酷主控(挂在"Ren"上)：奔跑、跳跃和闪避、特殊动作、受伤、计时和结算。
/// </summary>
public class Parkour : MonoBehaviour
{
	public Collider Collider_Ren;						//人物碰撞框，特殊动作时关闭
	public GameObject DianTi;							//电梯
	public float SuDu = 30;								//奔跑速度
	public bool test;									//测试时不播放声音
	public int life;									//剩余的心
	public int lifeAddBonus;
	public int timeMinusBonus;
	public int Money;
	public int MoneyBonus;
	public bool HuDun;									//护盾：抵挡一次伤害
	public bool XiJinBi;								//吸金币
	public int XiJinBi_Time;							//吸金币持续秒数
	public bool noJiansu;
	public bool noSuaiDao;
	public bool skidResistance;
	public bool jiansu;
	public bool bianshen_over;
	public bool dianti_shang;
	public bool KaiMen_Load;
	public bool kaisan_Play;
	public bool pao_Play;								//为true时重新开始跑
	public string TeShuDongZuo_Play;					//正在进行的特殊动作，null为没有

	private KongZhi mKongZhi;
	private RenDongZuo mRenDongZuo;
	private ZhuangBei mZhuangBei;
	private EffectAnimationManager mShanBi;
	private float mStartX;
	private float mTime;
	private string mDongZuo;							//上一帧的特殊动作

	void Awake ()
	{
		if (Collider_Ren == null)
			Collider_Ren = GetComponent<Collider>();
		mKongZhi = GetComponent<KongZhi>();
		mRenDongZuo = GetComponent<RenDongZuo>();
		mZhuangBei = GetComponent<ZhuangBei>();
	}

	void Start ()
	{
		mShanBi = GameObject.Find("AnimationItem002").GetComponent<EffectAnimationManager>();
		//穿上时装，取得加成
		mZhuangBei.MaoZi_Type();
		mZhuangBei.LingDai_Type();
		mZhuangBei.YiFu_Type();
		mZhuangBei.XieZi_Type();
		mZhuangBei.YuSan_Type();
		life = Global.power;								//心数已含时装的生命加成
		MoneyBonus = Global.goldBuff;
		mStartX = transform.position.x;
		pao_Play = true;
	}

	void Update ()
	{
		if (Global.isOver != 0)
			return;
		mKongZhi.ZanTing();
		// mDongZuo holds the last frame's action, so a change from some action to none restarts
		// running.
		if (mDongZuo != null && TeShuDongZuo_Play == null)
			pao_Play = true;							//特殊动作结束，重新开始跑
		mDongZuo = TeShuDongZuo_Play;
		if (pao_Play)
		{
			mRenDongZuo.DongZuo(0, "pao", 1, mZhuangBei.pifu(life));
			rigidbody.velocity = new Vector3(SuDu, rigidbody.velocity.y, rigidbody.velocity.z);
			pao_Play = false;
		}
		if (TeShuDongZuo_Play == null)
		{
			if (mKongZhi.LeftClicked())
				TeShuDongZuo("TiaoYue");
			else if (mKongZhi.RightClicked())
				TeShuDongZuo("ShanBi");
		}
		Global.distance = transform.position.x - mStartX;
		Global.timer -= Time.deltaTime;
		mTime += Time.deltaTime;
		// mTime grows only while the run goes on, so the magnet lasts the first XiJinBi_Time
		// seconds; with a value of 5 it is on while mTime < 5.
		XiJinBi = mTime < XiJinBi_Time;

		// The finish is checked first, so reaching the distance wins even in a frame where hearts
		// or time also ran out. For example, 5 hearts left give 3 stars and 2 give 2.
		if (Global.distance >= Global.totalDistance)
		{
			//跑完：剩余的心为星数
			rigidbody.velocity = Vector3.zero;
			Global.starNum = life < 3 ? life : 3;
			Global.isOver = 1;
		}
		else if (life <= 0 || Global.timer <= 0)
		{
			if (Global.timer < 0)
				Global.timer = 0;
			rigidbody.velocity = Vector3.zero;
			Global.isOver = -1;
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (Global.Actions.Values.Any(a => a.Name == other.name))
		{
			TeShuDongZuo(other.name);
			return;
		}
		//撞倒障碍
		other.enabled = false;
		if (HuDun)
		{
			HuDun = false;
		}
		else
		{
			gameStartUI.Init.DamageLife(1);
			// The heart count is read back from Global.power after DamageLife instead of being
			// lowered here.
			life = Global.power;
		}
	}

	public void TeShuDongZuo (string name)
	{
		TeShuDongZuo_Play = name;
		switch (name)
		{
		case "TiaoYue":			//跳跃，碰撞框不关
			mRenDongZuo.DongZuo(0, "xd001", 1, mZhuangBei.pifu(life));
			break;
		case "ShanBi":			//闪避特效结束时打开碰撞框
			Collider_Ren.enabled = false;
			mShanBi.Play();
			break;
		default:				//与物体同名的特殊动作
			// First throws when no action has this name. The skeleton index is the first run of
			// digits in SkeletionName, so bone2 picks skeleton 2, and a name with no digits makes
			// int.Parse fail.
			UiAction action = Global.Actions.Values.First(a => a.Name == name);
			Collider_Ren.enabled = false;
			mRenDongZuo.DongZuo(int.Parse(Regex.Match(action.SkeletionName, @"\d+").Value), action.AnimationName, 1, mZhuangBei.pifu(life));
			Global.ActionCompleteNum++;
			break;
		}
	}

	public void pause ()
	{
		mKongZhi.pause();
	}

	//复活：加一颗心，时间用完时加10秒
	public void Resurgence ()
	{
		gameStartUI.Init.ReplyLife(1);
		life = Global.power;
		Collider_Ren.enabled = true;
		TeShuDongZuo_Play = null;
		// Time is added only on a time-out, which Update left at 0, so the timer restarts at 10.
		if (Global.timer <= 0)
			Global.timer += 10;
		pao_Play = true;
	}
}
