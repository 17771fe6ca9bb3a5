/*
 * Drives one row of the challenge list. The row's GameObject name is the key into
 * Global.CurrentRole.CompleteChallengeList; on start the challenge is loaded into the shared
 * Global.beginChallenge and two label sets are filled, with the current role's side always in
 * MyUiLabels. Btns[0] accepts and Btns[1] refuses; each sends a request through GlobalMethod, and
 * isClicking blocks further taps until the callback arrives. Accepting marks the challenge with
 * state 2 and loads the game scene; refusing removes it and hands this row to challengeviewnew to
 * update its grid.
 */
using UnityEngine;

public class requestNewProfab : MonoBehaviour
{
    private challengeviewnew					mChallengeviewnew				= null;
    private GlobalMethod						mGlobalMethod					= null;

    public UILabel[]							MyUiLabels						= null;
    public UILabel[]							ChallengeUiLabels				= null;

    public GameObject[]							Btns							= null;

    private string challengeId											= null;
    private bool isClicking												= false;

    void Awake()
    {
        mChallengeviewnew = GameObject.Find("mainviewUI").GetComponent<challengeviewnew>();

        mGlobalMethod = GetComponent<GlobalMethod>();
    }

    void Start ()
    {
        challengeId = name;

        Initialzation();
    }

    void Initialzation()
    {
        InitializeLabels();

        InitializeEvent();
    }

    void InitializeLabels()
    {
        // If the name is not a key of CompleteChallengeList, this throws. Global.beginChallenge is
        // shared, so ClickAccept takes this row's own challenge again.
        Global.beginChallenge = Global.CurrentRole.CompleteChallengeList[challengeId];

        // If the current role started the challenge, the Begin fields are its own; otherwise its
        // own are the End fields, so the sides swap.
        if (Global.beginChallenge.BeginId.Equals(Global.CurrentRole._id))
        {
            MyUiLabels[0].text = Global.beginChallenge.BeginName;
            MyUiLabels[1].text = Global.beginChallenge.BeginScore.ToString();
            MyUiLabels[2].text = Global.beginChallenge.BeginIntegral.ToString();

            ChallengeUiLabels[0].text = Global.beginChallenge.EndName;
            ChallengeUiLabels[1].text = Global.beginChallenge.EndScore.ToString();
            ChallengeUiLabels[2].text = Global.beginChallenge.EndIntegral.ToString();
        }
        else
        {
            MyUiLabels[0].text = Global.beginChallenge.EndName;
            MyUiLabels[1].text = Global.beginChallenge.EndScore.ToString();
            MyUiLabels[2].text = Global.beginChallenge.EndIntegral.ToString();

            ChallengeUiLabels[0].text = Global.beginChallenge.BeginName;
            ChallengeUiLabels[1].text = Global.beginChallenge.BeginScore.ToString();
            ChallengeUiLabels[2].text = Global.beginChallenge.BeginIntegral.ToString();
        }
    }

    void InitializeEvent()
    {
        // All buttons share OnClick, which tells them apart by name.
        for (int mInt = 0; mInt < Btns.Length; mInt++)
        {
            UIEventListener.Get(Btns[mInt]).onClick = OnClick;
        }
    }

    void OnClick(GameObject go)
    {
        // Matching by name means a button named like Btns[0] counts as accept even if it is a
        // different object.
        if (go.name.Equals(Btns[0].name))
        {
            ClickAccept();
        }
        else if (go.name.Equals(Btns[1].name))
        {
            ClickRefuse();
        }
    }

    void ClickAccept()
    {
        // The flag is cleared only in a callback, so while a request is out every tap on this row
        // returns here.
        if (isClicking)
        {
            return;
        }

        isClicking = true;

        Global.beginChallenge = Global.CurrentRole.CompleteChallengeList[challengeId];
        mGlobalMethod.AcceptChallenge(Global.beginChallenge, AcceptChallengeCallback);
    }

    void AcceptChallengeCallback(int mInt)
    {
        isClicking = false;

        // Stored for the scenes loaded next, together with the style and level values set below.
        Global.challengeRoleId = challengeId;

        if (Global.CurrentRole.CompleteChallengeList.ContainsKey(challengeId))
        {
            Global.CurrentRole.CompleteChallengeList[challengeId].State = 2;
        }

        Global.gameStyle = 3;
        Global.noLevel = -1;

        // With SenceNum 4 the scene name is "Parkour4.PK".
        Global.SceneName = "Parkour" + Global.beginChallenge.SenceNum + ".PK";
        
        Application.LoadLevel("06gameAnimate");
    }

    void ClickRefuse()
    {
        if (isClicking)
        {
            return;
        }

        isClicking = true;

        mGlobalMethod.RefuseChallenge(challengeId, RefuseChallengeCallback);
    }

    void RefuseChallengeCallback(int mInt)
    {
        isClicking = false;

        if(Global.CurrentRole.CompleteChallengeList.ContainsKey(challengeId))
        {
            // Removed only after the refusal call returns, and only if the key is still present.
            Global.CurrentRole.CompleteChallengeList.Remove(challengeId);
        }

        // Passes this row's object so challengeviewnew can update its grid.
        mChallengeviewnew.UpdatePlayerPanelGrid(gameObject);
    }

    string GetMyScore(int myRanking, int challengeRanking)
    {
        Scores scScores = Global.returnScore(myRanking, challengeRanking);

        // WinScore 10 and LoseScore 5 give "+10 / 5".
        return "+" + scScores.WinScore + " / " + scScores.LoseScore;
    }
}
