/*
 * Client start-up and hot resource update. ClientStart loads the font, the common atlas, the
 * language text and the update view, taking each from the persistent folder if it is there or else
 * from streaming assets. It then hands CheckAssetsUpdate to a host component as a coroutine.
 * CheckAssetsUpdate compares the apk and asset versions from three version files (persistent,
 * bundled and server) and may wipe the persistent folder. It waits on NetWorkState, which
 * OnButtonClick advances, then downloads one zip patch on a background thread while polling
 * isUpdate every frame until OnUpdateAssetFinish clears it. The callback runs on success and on
 * server failures, but not when a new package is required or when saving the version file fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Net;
using System.Threading;

using UnityEngine;
using Assets.Plugins;
using com.game.manager;
using com.game.start;
using com.game.module;
using com.game.utils;

/// <summary>
/// Invoked when CheckAssetsUpdate ends, after patching or after a server failure, so start-up can
/// continue.
/// </summary>
public delegate void UpdateFinish ();

public class ClientUpdate
{
    /// <summary>
    /// URL form for WWW loads; persistentPath keeps the plain file-system form of the same folder.
    /// </summary>
    public static readonly string persistentDataPath = "file:///"+Application.persistentDataPath+"/";
    public static readonly string assetListFileName = "AssetsList.assetbundle"; //服务端资源列表
    public static readonly string loaclAssetVersionFile = "AssetsList.txt";//本地资源版本文件
    public static readonly string versionFileName = "Version.assetbundle";
    public static readonly string versionTestFileName = "VersionTest.assetbundle";
    /// <summary>
    /// Paths relative to the persistent or streaming root, resolved through
    /// GetLocalAssetBundlePath.
    /// </summary>
    public static readonly string fontAssetFileName = "UI/Font/SimHei.assetbundle";
    public static readonly string commonAssetFileName = "UI/Common/common.assetbundle";
    public static readonly string language = "Xml/zh.assetbundle";
    public static readonly string fileExtension = ".assetbundle";

    private static readonly Dictionary<string, AssetFileDes> currentAssetFiles = new Dictionary<string, AssetFileDes>();
    public static List<AssetFileDes> downLoadList = new List<AssetFileDes>();
    /// <summary>
    /// When non-empty, replaces the server asset version before the local comparison; the apk check
    /// still uses the server file.
    /// </summary>
    public static string ServerAssetVersionForTest = null;
    public static bool updateInit = false;
    public static bool updateFinish = false;
    /// <summary>
    /// Static and shared by CheckAssetsUpdate and OnButtonClick: the coroutine spins while it is 1
    /// or 2, the button moves 2 to 3, and at 0 the button opens OpenURL.
    /// </summary>
    private static int NetWorkState = 1; //网络状态  0: 需要更新安装包; 1: 检测网络;  2:移动网络；3 : 继续更新
    private string codeMd5;
    private AssetBundle commonAssetBundle;
    private AssetBundle fontAssetBundle;

	/// <summary>
	/// 客户端首次需要启动的所有图片资源路径---资源列表文件路径
	/// </summary>
    public static string dataPathURL {
        get {
            if (Application.platform == RuntimePlatform.Android) {
                return Application.streamingAssetsPath + "/";
            } else {
                return "file:///" + Application.streamingAssetsPath + "/";
            }
        }
    }

    /// <summary>
    /// Server folder name: IOS on iPhone, Android on every other platform, editors and Windows
    /// included.
    /// </summary>
    private static string root { get { return Application.platform == RuntimePlatform.IPhonePlayer ? "IOS" : "Android"; } }

    /// <summary>
    /// 服务端更新资源路径 --服务端路径
    /// </summary>
    /// <value>The server UR.</value>
    public static string serverURL {
        // Platform decides first; on Android the test CDN is chosen only when a marker file exists
        // two folders above the persistent data path.
        get {
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                return GameUrlConst.ServerUrlIphonePlayer;
            }else if(Application.platform == RuntimePlatform.WindowsPlayer) {
                return GameUrlConst.ServerUrlWindowsPlayer;
            }else if (Application.platform == RuntimePlatform.WindowsEditor) {
                return GameUrlConst.ServerUrlWindowsEditor;
            }else if (Application.platform == RuntimePlatform.OSXEditor) {
                return GameUrlConst.ServerUrlOsxEditor;
            }else if (Application.platform == RuntimePlatform.Android && File.Exists(Application.persistentDataPath + "/../../MxqyUpdateTest4399.xml")) {
                return GameUrlConst.Cdnres4399Test;
            } else{
                return GameUrlConst.Cdnres; 
            }
        }
    }
    /// <summary>
    /// 客户端更新资源路径 - 存放在客户端路径
    /// </summary>
    /// <value>The local UR.</value>
    private static string persistentPath;

    public static int totalSize { get; private set; }

    public static int downedSize { get; private set; }

    /// <summary>
    /// Created by UpdateAsset, read for progress by CheckAssetsUpdate, flagged by StopDownload.
    /// </summary>
    private static ThreadDownloadPoint threadDownload;

    private static string updatePatchUrl;
    private static string localPatchUrl;
    /// <summary>
    /// Set true by UpdateAsset and false by OnUpdateAssetFinish; CheckAssetsUpdate waits on it
    /// frame by frame.
    /// </summary>
    private static bool isUpdate;
    /// <summary>
    /// Taken from an optional third line of the server version file.
    /// </summary>
    private static string _openURL;

    /// <summary>
    /// On iPhone, Windows player and Windows editor the constant wins over the server value;
    /// elsewhere the server value is used, with the iPhone constant as fallback.
    /// </summary>
    public static string OpenURL { get {
            if (Application.platform == RuntimePlatform.IPhonePlayer ){
                return GameUrlConst.OpenUrlIphonePlayer;
            } else if(Application.platform == RuntimePlatform.WindowsPlayer) {
                return GameUrlConst.OpenUrlWindowsPlayer;
            } else if(Application.platform == RuntimePlatform.WindowsEditor) {
                return GameUrlConst.OpenUrlWindowsEditor;
            } else if(_openURL != null) {
                return _openURL;
            } else {
                return GameUrlConst.OpenUrlIphonePlayer;
            }
        }
    }

    /// <summary>
    /// With init false the object survives scene loads and gets the UIRoot prefab at z -30; with
    /// init true a uiroot(Clone) child must already exist. Any failed asset load logs and ends the
    /// coroutine without invoking call.
    /// </summary>
    public static IEnumerator ClientStart(GameObject gameObject,UpdateFinish call, bool init = false)
    {
        //设置不休眠
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        persistentPath = Application.persistentDataPath;
        if (!init)
        {
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
            ClientUpdate.AddChild(gameObject, Resources.Load("zh_CN/prefab/ui/UIRoot") as GameObject, -30);
        }
        // Instantiate names the prefab copy with "(Clone)"; if this path is missing, Find returns
        // null and reading gameObject throws.
        ViewTree.go = gameObject.transform.Find("uiroot(Clone)/viewtree").gameObject;
        Viewport.go = gameObject.transform.Find("uiroot(Clone)/viewtree").gameObject;
        
        updateInit = true;
        #region 
        //先取common图集，加载ui用
        string fontPath = ClientUpdate.GetLocalAssetBundlePath(fontAssetFileName);
        // Font and common atlas stay loaded until the update view has been shown, since its UI
        // draws from them; only then are they unloaded.
        WWW fontAsset = new WWW(fontPath);
        Debug.Log("获取本地字体文件");
        yield return fontAsset;
        if (fontAsset.error != null)
        {
            Debug.LogError("获取本地字体文件失败");
            fontAsset.Dispose();
            yield break;
        }
        AssetBundle font = fontAsset.assetBundle;

        string commonPath = ClientUpdate.GetLocalAssetBundlePath(commonAssetFileName);
        WWW commonAsset = new WWW(commonPath);
        yield return commonAsset;
        if (commonAsset.error != null)
        {
            Debug.LogError("获取本地common图集失败");
            commonAsset.Dispose();
            yield break;
        }
		AssetBundle commom = commonAsset.assetBundle;
		
		string languagePath = ClientUpdate.GetLocalAssetBundlePath(language);
        WWW languageAsset = new WWW(languagePath);
        yield return languageAsset;
        if (languageAsset.error != null)
        {
            Debug.LogError("获取语言文件失败:" + languagePath);
            languageAsset.Dispose();
            yield break;
        }

        // Unload(true) afterwards also destroys this TextAsset, which is fine because
        // LanguageManager has already received its text.
        TextAsset words = languageAsset.assetBundle.mainAsset as TextAsset;
        LanguageManager.SetUp(words.text);
        words = null;
        languageAsset.assetBundle.Unload(true);
        languageAsset.Dispose();
        
        //下载UI资源成功，打开这个界面
        UpdateView view = UpdateView.Instance;
        string updateViewPath = ClientUpdate.GetLocalAssetBundlePath(view.url);

        WWW updateView = new WWW(updateViewPath);
        yield return updateView;
        // The splash logo is removed once the view load finishes, before the error check, so it
        // goes even when the view fails.
        Transform logo = gameObject.transform.Find("uiroot(Clone)/viewtree/Logo");
        if (logo != null) {
            GameObject background  = gameObject.transform.Find("uiroot(Clone)/viewtree/Logo/background").gameObject;
            NGUITools.RemoveComponent<UITexture>(background);
            GameObject.DestroyImmediate(logo.gameObject);
            Resources.UnloadUnusedAssets();
        }
        if (updateView.error != null)
        {
            Debug.LogError("获取本地加载文件View失败");
            updateView.Dispose();
            yield break;
        }

        view.openView(updateView.assetBundle.mainAsset as GameObject);
        view.obj.transform.parent = ViewTree.go.transform;
        view.obj.transform.localPosition = new Vector3(0, 0, 0);
        view.obj.transform.localRotation = Quaternion.identity;
        view.obj.transform.localScale = Vector3.one;

        // Unload(false) frees bundle data but keeps the instantiated view alive.
        updateView.assetBundle.Unload(false);
        // Waits one frame before ShowModel.
        yield return 0;
        view.ShowModel();
        commonAsset.assetBundle.Unload(false);
        fontAsset.assetBundle.Unload(false);
        commonAsset.Dispose();
        fontAsset.Dispose();
        //检查客户端资源
        if (gameObject.GetComponent<AppStart>() != null)
        {
            gameObject.GetComponent<AppStart>().StartCoroutine(CheckAssetsUpdate(call, view));
        }
        else {
            gameObject.GetComponent<ShowGizmos>().StartCoroutine(CheckAssetsUpdate(call, view));
        }
        #endregion
    }
    //一下为测试资源更新模式
    public static IEnumerator TestAssetUpdate(GameObject gameObject, UpdateFinish call)
    {
        UpdateView view = UpdateView.Instance;
        string updateViewPath = ClientUpdate.GetLocalAssetBundlePath(view.url);
        WWW updateView = new WWW(updateViewPath);
        yield return updateView;
        if (updateView.error != null)
        {
            Debug.LogError("获取本地加载文件View失败");
            updateView.Dispose();
            yield break;
        }
        GameObject viewGameobject = updateView.assetBundle.mainAsset as GameObject;
        NGUITools.SetLayer(viewGameobject, LayerMask.NameToLayer("TopUI"));
        view.openView(viewGameobject);
        view.obj.transform.parent = ViewTree.go.transform;
        view.obj.transform.localPosition = new Vector3(0, 0, 0);
        view.obj.transform.localRotation = Quaternion.identity;
        view.obj.transform.localScale = Vector3.one;
        updateView.assetBundle.Unload(false);
        yield return 0;
        gameObject.GetComponent<AppStart>().StartCoroutine(CheckAssetsUpdate(call, view));
    }

    #region//服务端更新检测

    /// <summary>
    /// Reads versions, waits for network, fetches the server version file, then applies at most one
    /// zip patch from the local to the server asset version.
    /// </summary>
    static IEnumerator CheckAssetsUpdate(UpdateFinish call, UpdateView view)
    {
        currentAssetFiles.Clear();
        downLoadList.Clear();
        string localAssetVersion = string.Empty;
        string localApkVersion = string.Empty;

        //读取本地资源版本文件
        DirectoryInfo storeDir = new DirectoryInfo(Application.persistentDataPath + "/");
        if (storeDir.Exists){
            // Without a persistent version file localAssetVersion stays empty, which sorts below
            // any real version.
            FileInfo versionfile = new FileInfo(Application.persistentDataPath+ "/" + versionFileName);
            if (versionfile.Exists){
                string localVersionPath = ClientUpdate.GetLocalAssetBundlePath(versionFileName);
                WWW versionAsset = new WWW(localVersionPath);
                yield return versionAsset;
                if (versionAsset.error != null){
                    Debug.LogError("获取本地版本文件失败");
                    versionAsset.Dispose();
                }else {
                    TextAsset localTxt = versionAsset.assetBundle.mainAsset as TextAsset;
                    string[] localVers = GetVersionString(localTxt.text);
                    if (localVers.Length >= 2)
                    {
                        localApkVersion = localVers[0];
                        localAssetVersion = localVers[1];
                    }
                    localTxt = null;
                    versionAsset.assetBundle.Unload(true);
                    versionAsset.Dispose();
                }
            }
        }

        //检查apk包里面的资源版本
        string streamingVersionPath = dataPathURL + versionFileName;
        WWW apkVersionAsset = new WWW(streamingVersionPath);
        string streamingApkVersion = string.Empty;
        string streamingAssetVersion = string.Empty;
        
        yield return apkVersionAsset;
        if (apkVersionAsset.error != null){
            Debug.LogError("获取APK版本文件失败");
            apkVersionAsset.Dispose();
        }else {
            TextAsset streamTxt = apkVersionAsset.assetBundle.mainAsset as TextAsset;
            string[] streamVer = GetVersionString(streamTxt.text);
            if (streamVer.Length >= 2){
                streamingApkVersion = streamVer[0];
                streamingAssetVersion = streamVer[1];
                AppStart.ClientVersion = streamingAssetVersion;
            }
            streamTxt = null;
            apkVersionAsset.assetBundle.Unload(true);
            apkVersionAsset.Dispose();
            //检查apk里面的资源和本地的，如果不一样，情况本地资源
            if (CompareVersion(streamingAssetVersion, localAssetVersion) > 0)
            {
                if (storeDir.Exists && localAssetVersion != string.Empty)  //非全新安装
                {
                    foreach (DirectoryInfo dir in storeDir.GetDirectories()) {
                        dir.Delete(true);
                    }
                    foreach (FileInfo file in storeDir.GetFiles()) {
                        file.Delete();
                    }
                }
                localAssetVersion = streamingAssetVersion;
            }

        }



        view.button.GetComponent<Button>().onClick += OnButtonClick;
        // Yielding an int waits one frame, so reachability is rechecked every frame despite the 5.
        while (NetWorkState == 1)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                view.SetInfo(LanguageManager.GetWord("UpdateView.NetFail"));
                yield return 5;
            }
            else
            {
                NetWorkState = 2;
            }
        }

        // Mobile data leaves state 2, so the user must confirm before downloading; any other
        // reachable network goes straight to 3.
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            NetWorkState = 2;
            view.SetInfo(LanguageManager.GetWord("UpdateView.NetTip"));
        }
        else
        {
            NetWorkState = 3;
        }
        // A fresh query value per request keeps HTTP caches from returning an older version file.
        int randNo = UnityEngine.Random.Range(1, 999999999);
        string serverVersionPath;
        // A marker file two folders above the persistent path switches to the test version file.
        if (File.Exists(Application.persistentDataPath + "/../../MxqyUpdateTest.xml"))
        {
            serverVersionPath = serverURL + GetVersionName(versionTestFileName, null) + "?" + randNo;
        }
        else {
            serverVersionPath = serverURL + GetVersionName(versionFileName, null) + "?" + randNo;
        }

        

        WWW serverversionAsset = new WWW(serverVersionPath);
        string serverApkVersion = string.Empty;
        string serverAssetVersion = string.Empty;
        view.SetLasetVersion(LanguageManager.GetWord("UpdateView.Updateing"), false);
        yield return serverversionAsset;
        // Server failure still marks the update finished and calls back, so the game starts with
        // local assets.
        if (serverversionAsset.error != null)
        {
            Debug.LogError("服务器访问失败");
            serverversionAsset.Dispose();
            view.SetLasetVersion(string.Empty, false);
            view.SetInfo(LanguageManager.GetWord("UpdateView.ServerFail"));
            updateFinish = true;
            if (call != null) {
                call();
            }
            yield break;
        }

        TextAsset serverTxt = serverversionAsset.assetBundle.mainAsset as TextAsset;
        if (serverTxt != null) {
            string[] serverVers = GetVersionString(serverTxt.text);
            if (serverVers.Length >= 2)
            {
                serverApkVersion = serverVers[0];
                serverAssetVersion = serverVers[1];
                // Overwrites the bundled version set earlier with the server's asset version.
                AppStart.ClientVersion = serverAssetVersion;
                if (serverVers.Length == 3) {
                    _openURL = serverVers[2];
                }
            }
        } else {
            Debug.LogError("服务端版本文件解析错误");
			updateFinish = true;
			if (call != null) {
				call();
			}
            yield break;
        }
        
         
        view.SetLasetVersion(serverAssetVersion, true);

		bool apkVersionOk = true;
		Debug.Log("serverApkVersion:"+serverApkVersion+" streamingApkVersion:"+streamingApkVersion);
		// A newer server apk on Android shows the new-package prompt, sets state 0 so the button
		// opens OpenURL, and ends without calling back; on other platforms only asset patching is
		// skipped.
		if(CompareVersion(serverApkVersion,streamingApkVersion) > 0)
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				view.SetNewApkVersion();
				NetWorkState = 0;
				view.button.SetActive(true);
				serverversionAsset.assetBundle.Unload(true);
				yield break;
			}
			apkVersionOk = false;
		}
		
		
        if (ServerAssetVersionForTest != null && ServerAssetVersionForTest != string.Empty) {
            serverAssetVersion = ServerAssetVersionForTest;
        }
        
		int versionCompare = CompareVersion(serverAssetVersion, localAssetVersion);
		
		if(apkVersionOk)
		{
			// The Windows player also patches when versions are equal.
			if (versionCompare > 0 || (Application.platform == RuntimePlatform.WindowsPlayer && versionCompare == 0)){

				// Example: local "1.0.3", server "1.0.5" on Android gives file v103_v105.zip under
				// serverURL + "Android/1_0_5/".
				string serverPatch = "v"+serverAssetVersion.Replace(".",string.Empty);
				string localPatch = "v"+localAssetVersion.Replace(".",string.Empty);
				string updatePatch = localPatch+"_"+serverPatch+".zip";
				updatePatchUrl = serverURL + root +"/"+serverAssetVersion.Replace(".","_")+"/" + updatePatch;
				localPatchUrl = Application.persistentDataPath + "/" + updatePatch;

				// 获取文件大小
				int totalDownloadSize;
				// Synchronous HTTP request on the coroutine's frame; only WebException is handled,
				// as a server failure.
				try
				{
					totalDownloadSize = GetTotalPatchSize();
				}
				catch (WebException ex)
				{
					Debug.LogError("获取更新包失败:" + ex.Message);
					serverversionAsset.assetBundle.Unload(true);
					serverversionAsset.Dispose();
					view.SetInfo(LanguageManager.GetWord("UpdateView.ServerFail"));
					updateFinish = true;
					if (call != null) {
						call();
					}
					yield break;
				}
				view.setSize(totalDownloadSize);
				// Size of a partial zip left by an earlier run, so the view can show resumed
				// progress.
				int lastDownloadSize = GetLastDownLoadSize();
				view.SetInitDownLoad(lastDownloadSize, totalDownloadSize);
				// On mobile data, non-tw builds show a WiFi tip and wait for the button; tw builds
				// download at once.
				if (NetWorkState == 2) {
					if (AppStart.LanguageMode != "tw") {
						view.labelLoading.text = LanguageManager.GetWord("UpdateView.WiFiTip");
						view.button.SetActive(true);
					} else {
						NetWorkState = 3;
					}
				}
				while (NetWorkState == 2) {
					yield return 5;
				}
                view.labelLoading.text = LanguageManager.GetWord("UpdateView.IsDownloading");
                UpdateAsset();
               
                while (isUpdate)
                {
                    view.UpdatethreadDownload(threadDownload);

                    // Example: total 1000 and downloaded 999 already count as done, switching the
                    // label to decompressing.
                    if (threadDownload.totalSize > 0 && threadDownload.totalSize <= (threadDownload.downloadSize + 1)) {
                        UpdateView.Instance.labelLoading.text = LanguageManager.GetWord("UpdateView.IsDecompressing");
                    }
                    yield return 0;
                }

				// The server version file is stored only after the patch has been applied, so an
				// interrupted update keeps the old local version and the next run requests the
				// same patch again; a storage failure ends without calling back.
				if(!CreateFile(Application.persistentDataPath, versionFileName, serverversionAsset.bytes))
				{
					Debug.LogError("存储下载的版本文件失败，请检查客户端空间:"+versionFileName);
                    view.sizeLabel.text = LanguageManager.GetWord("UpdateView.StoreFail");
					serverversionAsset.assetBundle.Unload(true);
					serverversionAsset.Dispose();
					yield break;
				}
			}
		}

        //释放变量
        serverversionAsset.assetBundle.Unload(true);
        serverversionAsset.Dispose();
        currentAssetFiles.Clear();
        downLoadList.Clear();

        updateFinish = true;
        AppStart.UpdateFinished = true;
        //通知启动
        if (call != null)
        {
            call();
        }
    }
    #endregion

    #region//辅助函数
    /// <summary>
    /// Example: null version gives "Android/Version.assetbundle"; version "1.0" gives
    /// "Android/1.0/StreamingAssets/Version.assetbundle".
    /// </summary>
    public static string GetVersionName(string fileName, string version)
    {
        if (version == null)
        {
            return root + "/" + fileName;
        }
        return root + "/" + version + "/StreamingAssets/" + fileName;
    }

    public static string GetLocalAssetBundlePath(string assetsName)
    {
        string assetsPath;
        FileInfo file = new FileInfo(Application.persistentDataPath + "/" + assetsName);
        if (file.Exists)
        {
            assetsPath = persistentDataPath + assetsName;
        }else {
            assetsPath = dataPathURL + assetsName;
        }
        Debug.Log("assetsName path is: " + assetsPath);
        return assetsPath;
    }

    /// <summary>
    /// 按数字比较版本号（1.0.10 比 1.0.9 新）；不是版本号时按字符比较
    /// </summary>
    static int CompareVersion(string a, string b)
    {
        // Version.TryParse needs two to four numeric parts, so "" or a single number falls back to
        // ordinal comparison, where an empty string sorts before any non-empty one.
        Version versionA, versionB;
        if (Version.TryParse(a, out versionA) && Version.TryParse(b, out versionB))
        {
            return versionA.CompareTo(versionB);
        }
        return string.Compare(a, b, StringComparison.Ordinal);
    }

    /// <summary>
    /// Splits on CR and LF and drops empty entries, so both CRLF and LF text give one entry per
    /// line.
    /// </summary>
    static string[] GetLineString(string str)
    {
        char[] delimiter = new char[] { '\r', '\n' };
        string[] arryValue = str.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
        return arryValue;
    }

    /// <summary>
    /// Expects "name:value" lines: apk version, asset version and an optional URL. Only 2 or 3
    /// lines are parsed; any other count leaves all three null. The result always has three slots,
    /// so callers' Length &gt;= 2 checks always pass. The third value keeps everything after the
    /// first colon because a URL contains colons. Example: "a:1.2" and "b:1.2.5" give ["1.2",
    /// "1.2.5", null].
    /// </summary>
    static string[] GetVersionString(string str) {
        char[] delimiter = new char[] { '\r', '\n' };
        string[] arryValue = str.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
        string[] ret = new string[3];

        if (arryValue.Length == 2) {
            ret[0] = arryValue[0].Split(':')[1];    //apk version
            ret[1] = arryValue[1].Split(':')[1];    //asset version
        }
        if (arryValue.Length == 3) {
            ret[0] = arryValue[0].Split(':')[1];    //apk version
            ret[1] = arryValue[1].Split(':')[1];    //asset version
            ret[2] = arryValue[2].Substring(arryValue[2].IndexOf(":", StringComparison.Ordinal) + 1);
        }
        return ret;
    }

    /// <summary>
    /// Reads groups of three lines (two strings, then an integer parsed with int.Parse); an
    /// incomplete final group only triggers the warning and is skipped. Example: seven lines build
    /// two entries.
    /// </summary>
    static List<AssetFileDes> GetAllFileDes(TextAsset txt)
    {
        string[] arryState = GetLineString(txt.text);
        List<AssetFileDes> retList = new List<AssetFileDes>();
        if (arryState.Length % 3 != 0)
        {
            Debug.LogWarning("文件列表解析格式错误");
        }
        for (int i = 0; i < arryState.Length - 2;i+=3)
        {
            AssetFileDes assetFile = new AssetFileDes(arryState[i], arryState[i+1],int.Parse(arryState[i+2]));
            retList.Add(assetFile);
        }
        return retList;
    }

    /// <summary>
    /// Creates any missing parent folder, so fileName may contain subfolders, and overwrites an
    /// existing file. Returns true only after the write and flush; an IOException is logged and
    /// gives false, while other exceptions propagate after the stream is closed.
    /// </summary>
    static bool CreateFile(string path, string fileName, byte[] bytes)
    {
        Stream sw=null;
        string file = path + "/" + fileName;
        string dir = file.Substring(0,file.LastIndexOf("/",StringComparison.Ordinal));
        bool finish = false;
        try
        {
            DirectoryInfo storeDir = new DirectoryInfo(dir);
            if (!storeDir.Exists)
            {
                Debug.Log("创建文件夹:" + dir);
                storeDir.Create();
            }
            Debug.Log("创建文件:" + file);
            FileInfo info = new FileInfo(file);
            sw =new FileStream(info.FullName, FileMode.Create, FileAccess.Write);
            sw.Write(bytes,0,bytes.Length);
            sw.Flush();
            finish = true;

            return finish;
        }
        catch (IOException ex)
        {
            Debug.LogError("写文件失败:" + ex.Message);
        }
        finally
        {
            if (sw != null)
            {
                sw.Close();
                sw.Dispose();
            }
        }

        return finish;
    }
    #endregion

    #region//{以下是辅助函数 AddChild， GetPicture， 创建异常默认贴图
    /// <summary>
    /// Creates an empty object at z = layer using the parent's layer; with a null parent it stays
    /// unparented at the origin.
    /// </summary>
    public static GameObject AddChild(GameObject parent, float layer = 0) {

        GameObject go = new GameObject();
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = new Vector3(0f, 0f, layer);
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }

        return go;
    }

    /// <summary>
    /// In state 0 every click opens OpenURL; in state 2 a click sets 3 and hides the button,
    /// releasing CheckAssetsUpdate's wait loop.
    /// </summary>
    public static void OnButtonClick(GameObject obj)
    {
        if (NetWorkState == 0)
        {
            Application.OpenURL(OpenURL);
        }
        if (NetWorkState == 2)
        {
            NetWorkState = 3;
            obj.SetActive(false);
        }
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab, float layer = 0)
    {

        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = new Vector3(0f, 0f, layer);
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }

        return go;
    }


    #endregion

    #region //以下是暂停下载功能

    /// <summary>
    /// Only raises needAbort; isUpdate is not reset here.
    /// </summary>
    public static void StopDownload()
    {
        if (threadDownload != null)
        {
            threadDownload.needAbort = true;
        }
    }


    /// <summary>
    /// isUpdate is set before the thread starts so CheckAssetsUpdate's poll loop cannot miss the
    /// download.
    /// </summary>
    static void UpdateAsset()
    {
        isUpdate = true;
        threadDownload = new ThreadDownloadPoint();
        threadDownload.updatePatchUrl = updatePatchUrl;
        threadDownload.localPatchUrl = localPatchUrl;
        threadDownload.updateCallback = OnUpdateAssetFinish;

        Thread downloadThread = new Thread(threadDownload.DownloadFileBreakPoint);
        threadDownload.downloadThread = downloadThread;
        downloadThread.Start();
    }

    /// <summary>
    /// Sends a GET and reads Content-Length without reading the body; a missing header gives -1,
    /// and the int cast overflows above 2 GB.
    /// </summary>
    static int GetTotalPatchSize()
    {
        Uri updatePatchUri = new Uri(updatePatchUrl);
        HttpWebRequest patchRequest = (HttpWebRequest)WebRequest.Create(updatePatchUri);
        HttpWebResponse patchResponse = (HttpWebResponse)patchRequest.GetResponse();
        long totalSize = patchResponse.ContentLength;
        patchResponse.Close();
        patchRequest.Abort();
        return (int) totalSize;
    }

    static int GetLastDownLoadSize()
    {
        int lastSize = 0;
        if (File.Exists(localPatchUrl))
        {
            // Opens with FileShare.ReadWrite so the length can be read even while another handle
            // has the file open.
            using (FileStream fs = new FileStream(localPatchUrl, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                lastSize = (int)fs.Length;
            }
        }
        return lastSize;
    }

    /// <summary>
    /// Unzips into persistentPath, deletes the zip, then clears isUpdate, so the coroutine resumes
    /// only after the files are in place.
    /// </summary>
    static void OnUpdateAssetFinish()
    {
        if (File.Exists(localPatchUrl))
        {
            FileStream fs = File.OpenRead(localPatchUrl);
            Util.DecompressToDirectory(fs, persistentPath);
        }
        if (File.Exists(localPatchUrl))
        {
            File.Delete(localPatchUrl);
        }
        isUpdate = false;
    }

    #endregion
}
