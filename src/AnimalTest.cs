/*
 * Drives one Spine-animated object and turns the end of each clip into game-state changes on the
 * player object "Ren". Awake looks up the shared objects by name, Start hooks AnimationEnd to the
 * skeleton's Complete event, and the SetAnimSkin overloads start a new clip. When a clip
 * completes, AnimationEnd branches on the name of the clip now on track 0. Depending on that name
 * it hides the object, turns the player's collider back on, clears or chains special moves through
 * RenDongZuo.DongZuo, changes velocities, or starts the next clip on another AnimalTest, so
 * sequences such as the elevator one advance one clip at a time.
 */
using UnityEngine;
using Spine;

public class AnimalTest : MonoBehaviour
{
    GameObject Ren, m_Camera;
    GameObject mPlayer;
    /// <summary>
    /// Taken from this same object in Awake; AnimationEnd reads its current clip name and the
    /// SetAnimSkin overloads drive it.
    /// </summary>
    SkeletonAnimation mSkeletonAnimation;
    Parkour par;
    /// <summary>
    /// Copy of the last clip name passed to SetAnimSkin; AnimationEnd branches on the live track
    /// instead, so the two can differ.
    /// </summary>
    public string ani;
    /// <summary>
    /// Filled when the crouch clip ends: the elevator child whose "guan" clip continues the
    /// sequence.
    /// </summary>
    AnimalTest at_DianTi_xia, at3;
    ZhuangBei zb;
    RenDongZuo rdz;
    EffectAnimationManager eam_shanbi;

    void Awake()
    {
        // Every lookup here is by object name, so if "AnimationItem002", "Ren", "Ren3" or "Camera"
        // is missing, Find returns null and the following GetComponent call throws.
        eam_shanbi = GameObject.Find("AnimationItem002").GetComponent<EffectAnimationManager>();

        Ren = GameObject.Find("Ren");
        par = Ren.GetComponent<Parkour>();
        zb = Ren.GetComponent<ZhuangBei>();
        rdz = Ren.GetComponent<RenDongZuo>();
        at3 = GameObject.Find("Ren3").GetComponent<AnimalTest>();
        mPlayer = this.gameObject;
        mSkeletonAnimation = mPlayer.GetComponent<SkeletonAnimation>();
        mPlayer = null;
        m_Camera = GameObject.Find("Camera");
    }

    void Start()
    {
        // The Spine state raises Complete each time a clip finishes a play, looping clips
        // included, so AnimationEnd can run more than once for the same clip.
        mSkeletonAnimation.state.Complete += AnimationEnd;
    }

    public void SetAnimAsset(string AssetName)
    {
        mSkeletonAnimation.skeletonDataAsset = (SkeletonDataAsset)Resources.Load(AssetName);
    }

    public void SetAnimSkin(string animation, float TimeScale, string skin)
    {
        // The animationName setter ignores a name equal to the last one set, so passing the
        // current clip does not restart it.
        mSkeletonAnimation.animationName = animation;
        mSkeletonAnimation.skeleton.SetSkin(skin);
        // Returns bones and slots to the setup pose so leftover pose from the previous clip does
        // not mix with the new skin.
        mSkeletonAnimation.skeleton.SetToSetupPose();
        mSkeletonAnimation.timeScale = TimeScale;
        ani = animation;
    }

    public void SetAnimSkin(string animation, float TimeScale)
    {
        mSkeletonAnimation.animationName = animation;
        mSkeletonAnimation.timeScale = TimeScale;
        ani = animation;
    }

    public void TimeScale(float TimeScale)
    {
        mSkeletonAnimation.timeScale = TimeScale;
    }

    void AnimationEnd(object sender, Spine.CompleteArgs e)
    {
        // The getter reads track 0, so this is the name of the clip that has just finished.
        switch (mSkeletonAnimation.animationName)
        {
            case "feizou":          //飞走
            case "pao":             //跑
            case "C1":
                this.gameObject.SetActive(false);
                break;
            case "animation":       //默认
                // LingDao_P and LiuGou keep their default clip after it ends, Niao2 and Niao3 are
                // hidden, and any other object gets its track cleared and its time scale set to 0.
                if (this.name != "LingDao_P" && this.name != "LiuGou")
                {
                    if (this.name == "Niao2" || this.name == "Niao3")
                    {
                        this.gameObject.SetActive(false);
                    }
                    else
                    {
                        SetAnimSkin(null, 0);
                    }
                }
                break;

            case "tiao01-01":       //tiao01-01-远跳落地
                par.pao_Play = true;
                break;

            case "kualan":          //kualan -跨栏
            case "fangun01":        //滚冲落地
            case "fangun02":        //滚冲起跳
            case "xiahua":          //下滑落地
            case "teshu02":         //火箭筒

            case "teshu05":         //滑滚姿势
            case "teshu04":         //伏地挺身
            case "teshu03":         //竞歪听吊顶墙体落下起身
            case "xd004":           //荡绳
            case "xd005-1-1":       //拉电门
            case "xd008":           //飞机降落landing
            case "xd010":           //挖墙体
                // Ends a special move: the player's collider comes back on and the current special
                // move is cleared.
                par.Collider_Ren.enabled = true;
                par.TeShuDongZuo_Play = null;
                break;

            case "teshu01-02":      //tiao01-02-远跳
                // Adds 10 to the horizontal speed and forces an upward speed of 50, e.g. (30, -5,
                // 0) becomes (40, 50, 0); the landing clip queued next finishes the long jump.
                Ren.rigidbody.velocity = new Vector3(Ren.rigidbody.velocity.x + 10f, 50, 0);
                rdz.DongZuo(2, "teshu01-03", 0.4f, zb.pifu(par.life));
                break;

            case "teshu01-03":      //tiao01-03-远跳落地
                par.TeShuDongZuo_Play = null;
                break;

            case "pujie":
                rdz.TimeScale(0);
                break;

            case "motuoche01":      //摩托车爆炸
                if (!par.test) { AudioController.Stop("22005"); }
                par.TeShuDongZuo_Play = null;
                par.pao_Play = true;
                break;
            case "zhuangdao02"://撞倒落地
                if (par.TeShuDongZuo_Play == "ZhuangQiang")//撞墙结束
                {
                    if (!par.test) { AudioController.Play("24005"); }
                    par.pao_Play = true;
                    par.TeShuDongZuo_Play = null;
                    par.TeShuDongZuo("TiaoYue");
                    Ren.rigidbody.velocity = new Vector3(200, 80, 0);
                }

                // This check runs after the block above, so it sees whatever
                // par.TeShuDongZuo("TiaoYue") left in TeShuDongZuo_Play.
                if (par.TeShuDongZuo_Play == "JingWeiTing")//惊扰听
                {
                    par.TeShuDongZuo_Play = null;
                }
                break;

            case "bianshen":        //bianshen人变身
                par.bianshen_over = true;
                rdz.GuGe_num(0);
                break;

            case "go":      //go开门
                if (this.name == "kaimen")
                {
                    par.KaiMen_Load = true;
                }
                break;

            case "xd003-01":    //下蹲后站立
            case "xd001":       //地面起跳
                par.TeShuDongZuo_Play = null;
                par.jiansu = false;
                par.pao_Play = true;
                break;

            case "xd011-01":    //进地铁站弯腰后变小、
                rdz.DongZuo(3, "xd011-02", 0.4f, zb.pifu(par.life));
                Ren.rigidbody.velocity = new Vector3(0, 0, 0);
                break;

            case "xd011-02":    //下蹲瞬间切人体
                rdz.GuGe_num(0);
                // Searches every Transform under the elevator, its root included, and starts
                // "guan" on each one named DianTi_xia; when that object's "guan" clip completes,
                // its own AnimalTest runs the "guan" case below.
                foreach (Transform item in par.DianTi.GetComponentsInChildren<Transform>())
                {
                    if (item.name == "DianTi_xia")
                    {
                        at_DianTi_xia = item.GetComponent<AnimalTest>();
                        at_DianTi_xia.SetAnimSkin("guan", 1);
                    }
                }
                break;

            case "guan":
                // dianti_shang makes only the first "guan" completion of an elevator entry launch
                // the player upward; xd011-03 resets it.
                if (par.TeShuDongZuo_Play == "JinDianTi" && !par.dianti_shang)//进电梯前第一段动画结束，切换为第二段动画
                {
                    Ren.rigidbody.velocity = new Vector3(0, 50, 0);
                    par.dianti_shang = true;
                }
                break;
            case "dainti":    //电梯全部动画播放完毕
                if (par.TeShuDongZuo_Play == "JinDianTi")
                {
                    // End of the elevator sequence: the stand-up clip xd011-03 then restores the
                    // collider and clears the move.
                    rdz.DongZuo(3, "xd011-03", 0.4f, zb.pifu(par.life));
                }
                break;

            case "xd011-03":    //站起身
                par.Collider_Ren.enabled = true;
                par.dianti_shang = false;
                par.TeShuDongZuo_Play = null;
                break;

            case "xd006":       //出电梯落地
                // Moves the player 55 units right and sets z to -1, e.g. (100, 4, 0) becomes (155,
                // 4, -1), and the camera's local x is moved back by 30.
                Ren.transform.position = new Vector3(Ren.transform.position.x + 55, Ren.transform.position.y, -1);
                m_Camera.transform.localPosition = new Vector3(m_Camera.transform.localPosition.x - 30, m_Camera.transform.localPosition.y, m_Camera.transform.localPosition.z);
                par.Collider_Ren.enabled = true;
                par.TeShuDongZuo_Play = null;
                break;

            case "xd007":       //翻滚结束
            case "xd009":       //逃出最后一间厢房结束动画
            case "xd002":       //二段跳结束
                par.Collider_Ren.enabled = true;
                par.TeShuDongZuo_Play = null;
                // These endings also hide the dodge effect at once, instead of waiting for its
                // loop count.
                eam_shanbi.Stop();
                break;

            case "yusan":
                // Chains the umbrella clip into "yusan-copy3" on the player.
                rdz.DongZuo(4, "yusan-copy3", 1, zb.pifu(par.life));
                break;

            case "yusan-copy":  //雨伞落下
                par.kaisan_Play = false;
                break;
        }
    }
}
