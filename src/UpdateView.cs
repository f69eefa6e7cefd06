/*
 * Drives the download and update screen as one lazily created shared instance. openView clones the
 * prefab, finds the labelLoading, sizeLabel, versionLabel and button children, hides the button
 * and clears the progress state. The text setters write labels through LanguageManager words.
 * setSize, SetInitDownLoad and UpdatethreadDownload feed totalSize and downloadSize, which
 * UpdateDownLoadSize shows. The labels stay unassigned until openView runs, and only
 * UpdateDownLoadSize checks for that.
 */
using UnityEngine;
using Assets.Plugins;
using com.game.manager;

/// <summary>
/// 资源更新界面：版本、提示、下载进度，以及下载安装包或继续更新的按钮
/// </summary>
public class UpdateView
{
    private static UpdateView _instance;

    /// <summary>
    /// 界面预设所在的资源包
    /// </summary>
    public readonly string url = "UI/UpdateView/UpdateView.assetbundle";

    public GameObject obj;
    public GameObject button;
    public UILabel labelLoading;
    public UILabel sizeLabel;
    private UILabel versionLabel;

    private long totalSize;
    private long downloadSize;
    private string downloadInfo;

    public static UpdateView Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UpdateView();
            }
            return _instance;
        }
    }

    public void openView(GameObject prefab)
    {
        obj = GameObject.Instantiate(prefab) as GameObject;
        // Each child must sit directly under the clone with exactly this name; a missing one makes
        // Find return null and the .gameObject access throw.
        labelLoading = obj.transform.Find("labelLoading").gameObject.GetComponent<UILabel>();
        sizeLabel = obj.transform.Find("sizeLabel").gameObject.GetComponent<UILabel>();
        versionLabel = obj.transform.Find("versionLabel").gameObject.GetComponent<UILabel>();
        button = obj.transform.Find("button").gameObject;
        // The reset means a reopened view shows no old sizes, and the null downloadInfo makes the
        // next non-null thread message count as a change.
        button.SetActive(false);
        totalSize = 0;
        downloadSize = 0;
        downloadInfo = null;
    }

    public void ShowModel()
    {
        obj.SetActive(true);
    }

    public void SetInfo(string text)
    {
        labelLoading.text = text;
    }

    /// <summary>
    /// 显示最新版本号；isVersion为false时直接显示text
    /// </summary>
    public void SetLasetVersion(string text, bool isVersion)
    {
        versionLabel.text = isVersion ? string.Format(LanguageManager.GetWord("UpdateView.LastVersion"), text) : text;
    }

    public void SetNewApkVersion()
    {
        labelLoading.text = LanguageManager.GetWord("UpdateView.NewApk");
    }

    public void setSize(int total)
    {
        totalSize = total;
    }

    public void SetInitDownLoad(int done, int total)
    {
        downloadSize = done;
        totalSize = total;
        UpdateDownLoadSize();
    }

    /// <summary>
    /// 下载中每帧调用：取下载线程的进度，线程的提示有变化时显示它
    /// </summary>
    public void UpdatethreadDownload(ThreadDownloadPoint threadDownload)
    {
        downloadSize = threadDownload.downloadSize;
        totalSize = threadDownload.totalSize;
        // String inequality compares values, so the label is rewritten only when the thread's
        // message text changes, not every frame.
        if (threadDownload.UpdateInfo != downloadInfo)
        {
            downloadInfo = threadDownload.UpdateInfo;
            SetInfo(downloadInfo);
        }
    }

    /// <summary>
    /// 更新完成前每帧调用，界面打开后显示已下载和总大小
    /// </summary>
    public void UpdateDownLoadSize()
    {
        // Before any size is known totalSize is 0, so the label keeps its last text rather than
        // showing a zero total.
        if (sizeLabel != null && totalSize > 0)
        {
            // Both byte counts are divided by 1024f, so 2048 done of 10240 is passed to the word's
            // format as 2 and 10.
            sizeLabel.text = string.Format(LanguageManager.GetWord("UpdateView.DownloadSize"), downloadSize / 1024f, totalSize / 1024f);
        }
    }
}
