/*
 * Shows the notice text and, when an update is flagged, lets the player download and install a new
 * package. Update disables both buttons and hands Global.NewVersion to DownloadUpdatePanelScript,
 * which reports progress on the slider and then calls FinishLoadScene. That renames the downloaded
 * file to an .apk, asks gunshiTest to install it and records the version before closing. With no
 * version name the flag is cleared and the panel closes at once.
 */
using UnityEngine;
using System.Collections;

public class mainView_011_noti : MonoBehaviour {
    public UISlider MUiSlider;
    public GameObject updateBtn;
    public GameObject cancelBtn;
    public UILabel MUiLabel;
    bool isClickUpdateBtn;
    private GlobalMethod mGlobalMethod;
    private DownloadUpdatePanelScript mDownloadUpdatePanelScript;
    private gunshiTest mGunshiTest;
    void Awake()
    {
        UIEventListener.Get(updateBtn).onClick = ClickUpdate;
        UIEventListener.Get(cancelBtn).onClick = ClickCancel;
        mGlobalMethod = GetComponent<GlobalMethod>();
        mDownloadUpdatePanelScript=DownloadUpdatePanelScript.Init;
        // Needs an object named Main Camera2 carrying gunshiTest in the scene, since
        // FinishLoadScene installs through it.
        mGunshiTest=GameObject.Find("Main Camera2").GetComponent<gunshiTest>();
    }

    void Start()
    {
        MUiLabel.text = Global.Noti;
        // The update button only appears while Global.isUpDateNoti is set.
        NGUITools.SetActive(updateBtn,Global.isUpDateNoti);
    }

    void ClickCancel(GameObject go)
    {
        Destroy(gameObject);
    }

    void ClickUpdate(GameObject go)
    {
        if (isClickUpdateBtn)
        {
            return;
        }
        mGlobalMethod.CreateLoading(transform);
        isClickUpdateBtn = true;
        // Disabling the colliders blocks both buttons until the panel is destroyed.
        updateBtn.GetComponent<BoxCollider>().enabled = false;
        cancelBtn.GetComponent<BoxCollider>().enabled = false;
        UpdateVersion();
    }

    IEnumerator UpdateNoti()
    {
        WWW www = new WWW(Global.NotiSource);
        yield return www;
        string[] mNoti = www.text.Split('#');
        MUiLabel.text = mNoti[1];
        isClickUpdateBtn = false;
        mGlobalMethod.DeleteLoading();
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }

    private void UpdateVersion()
    {
        if (!string.IsNullOrEmpty( Global.NewVersion))
        {
            mDownloadUpdatePanelScript.LoadScene(Global.NewVersion,MUiSlider, FinishLoadScene);
        }
        else
        {
            Global.isUpDateNoti = false;
            isClickUpdateBtn = false;
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// 加载完成
    /// </summary>
    
        public void FinishLoadScene()
        {
            // Example: NewVersion "game.2" is renamed to "game.apk" in the same folder; only the
            // text before the first dot is kept.
            string[] mVersion = Global.NewVersion.Split('.');
            Debug.Log(mVersion[0]);
            // File.Move throws if the target .apk already exists.
            System.IO.File.Move(FileSytemPath() + Global.NewVersion, FileSytemPath() + mVersion[0]+".apk");
            Global.isUpDateNoti = false;
            isClickUpdateBtn = false;
            mGunshiTest.install(FileSytemPath() + mVersion[0] +".apk");
            SaveVersion();
    }
        private string FileSytemPath()
        {
            // Same folder layout as the bundle downloads, but as a plain path, because File.Move
            // takes a filesystem path rather than a file URL.
            string mPath = System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar + "Assetbundles" + System.IO.Path.DirectorySeparatorChar;
            if (Application.platform == RuntimePlatform.Android)
            {

                mPath = "/mnt/sdcard/Assetbundles/";

            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                mPath = Application.persistentDataPath + "/Assetbundles/";

            }
            return mPath;
        }
    private void SaveVersion()
    {
        // The installed version name is persisted in PlayerPrefs under NotiData.
        PlayerPrefs.SetString("NotiData", Global.NewVersion);
        Destroy(gameObject);
    }
}
