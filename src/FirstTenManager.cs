/*
 * Fills one leaderboard row from its GameObject name, which must have the form "prefix_rank_id".
 * Ranks 0, 1 and 2 get the gold, silver and bronze crown sprites; other ranks hide the crown and
 * show rank plus one as text. The id selects the Role in Global.TenRoles whose name and score fill
 * the labels.
 */
using UnityEngine;

public class FirstTenManager : MonoBehaviour
{
    public UISprite MUiSprite;

    public UILabel[] MUiLabels;

    public GameObject Huangguan;

    private string id;

    private Role mRole;

    private SkeletonAnimation mSkeletonAnimation;

    private void Awake()
    {
        mSkeletonAnimation = Huangguan.GetComponent<SkeletonAnimation>();
    }

    private void Start()
    {
        Initialization();
    }

    #region 以下初始化数据
    /// <summary>
    /// 初始化
    /// </summary>
    private void Initialization()
    {
        // Sprite setup must run first because it sets id, which InitializeRole reads.
        InitializeSprite();

        InitializeRole();

        InitializeLabels();
    }

    /// <summary>
    /// 初始化精灵，根据排名显示前十的皇冠
    /// </summary>
    private void InitializeSprite()
    {
        // A random speed between 0.5 and 1.0 keeps the crown animations in different rows out of
        // step.
        float radnomScale = Random.Range(0.5f, 1.0f);

        mSkeletonAnimation.timeScale = radnomScale;

        string[] s = name.Split('_');
        string num = s[1];

        id = s[2];

        NGUITools.SetActive(MUiLabels[2].gameObject, false);

        if (num.Equals("0"))
        {
            MUiSprite.spriteName = "golden-crown";
        }
        else if (num.Equals("1"))
        {
            MUiSprite.spriteName = "silver-crown";
        }
        else if (num.Equals("2"))
        {
            MUiSprite.spriteName = "bronze-crown";
        }
        else
        {
            // Example: the name "row_4_abc" shows "5" and hides the crown sprite and its
            // animation.
            MUiLabels[2].text = (System.Convert.ToInt32(num) + 1).ToString();
            NGUITools.SetActive(MUiSprite.gameObject, false);
            NGUITools.SetActive(Huangguan, false);
            NGUITools.SetActive(MUiLabels[2].gameObject, true);
        }
    }

    /// <summary>
    /// 初始化用户
    /// </summary>
    private void InitializeRole()
    {
        mRole = Global.TenRoles[id];
    }

    /// <summary>
    /// 初始化标签
    /// </summary>
    private void InitializeLabels()
    {
        // When there is no role, the name and score labels keep their defaults.
        if (mRole == null)
        {
            return;
        }

        MUiLabels[0].text = mRole.name;
        MUiLabels[1].text = mRole.Score.ToString();
    }
    #endregion
}
