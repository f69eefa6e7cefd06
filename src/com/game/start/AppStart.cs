/*
 * Boots the client in two stages. Start caps the frame rate, starts the client update coroutine
 * with APP_Start as its completion callback, and then sets up the SDK chosen by RunMode. When the
 * update finishes, LoadMain reads the code bundle, strips a header and trailer from its bytes,
 * loads them as an assembly into MainAssembly, and attaches the main and GameJoySDK components.
 * The other methods each take one string message and record the outcome in SDKManager's shared
 * update and login results, answering a pending relogin where one is flagged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using UnityEngine;
using System.Diagnostics;
using Object = UnityEngine.Object;
using com.game.SDK;
using Assets.Plugins.SDKManager;

namespace com.game.start
{
    //游戏开始的类
    public class AppStart : MonoBehaviour
    {
        /// <summary>
        /// Resolved against the local asset bundle location by ClientUpdate.GetLocalAssetBundlePath
        /// in LoadMain.
        /// </summary>
        public static readonly string codeLibFileName = "Code/Assembly-CSharp.assetbundle";
        /// <summary>
        /// Assigned by LoadMain once the code bytes load, and read by other scripts such as
        /// ButterflySkillData to look up types.
        /// </summary>
        public static Assembly MainAssembly;

        /// <summary>
        /// While false, Update refreshes the download size view every frame.
        /// </summary>
        public static bool UpdateFinished = false;

        /// <summary>
        /// Picks the SDK branch in Start and the language in GetCurrentLanguageMode;
        /// LoginTencentComplete overwrites it after a Tencent login.
        /// </summary>
        public static SdkRunMode RunMode = SdkRunMode.RunModeDeveloper;

        public static string LanguageMode = string.Empty;

        public static string ClientVersion = string.Empty;

		private void Start ()
		{ 
			UnityEngine.Debug.Log ("start: StartCoroutine(APPStart());");
			LinkedList<int> lList = new LinkedList<int> ();
			string a = typeof(XMLParser).ToString ();
			Application.targetFrameRate = 30;
			
			// StartCoroutine returns at the coroutine's first yield, so the SDK setup below runs
			// without waiting for the update to finish.
			StartCoroutine (
			                ClientUpdate.ClientStart (gameObject, new UpdateFinish (APP_Start), false));
			
			// Android is forced into developer mode, so none of the SDK branches below run there
			// and LanguageMode becomes "zh".
			if (Application.platform == RuntimePlatform.Android) 
			{
				RunMode = SdkRunMode.RunModeDeveloper;
			}
			
			// For 4399, SDKInitEnd follows init at once; for 91 it runs later from
			// SDK91InitSucceed on "normal"; Tw does nothing here.
			if (RunMode == SdkRunMode.RunMode4399) {
				SDKManager.SDKInit ();
				SDKInitEnd ();
			} else if (RunMode == SdkRunMode.RunMode91) {
				SDKManager.SDKInit ();
			} else if (RunMode == SdkRunMode.RunModeTw) {
			}
			
			LanguageMode = GetCurrentLanguageMode (RunMode);
			
		}

        private static void ApplicationPlaymodeStateChangedCallBack()
        { 
        }

        /// <summary>
        /// 测试模式，因为真机window路径不是本机路径，无法对比资源更新，所以没有调用，只能测试ios
        /// </summary>
        public void TestAssetUpdate(string version)
        {
            // The test update compares against this version, and EndTestAssetUpdate quits the app
            // when it finishes.
            ClientUpdate.ServerAssetVersionForTest = version;
            StartCoroutine(ClientUpdate.TestAssetUpdate(gameObject, new UpdateFinish(EndTestAssetUpdate)));
        }

        private void EndTestAssetUpdate()
        {
            Application.Quit();
        }

        private void Update()
        {
            if (!UpdateFinished)
            {
                UpdateView.Instance.UpdateDownLoadSize();
            }
        }

        public void APP_Start()
        {
            // Runs as a coroutine so the WWW request can be awaited across frames.
            StartCoroutine(LoadMain());
        }

        public IEnumerator LoadMain()
        {
            string codeAssetPath = ClientUpdate.GetLocalAssetBundlePath(codeLibFileName);
            WWW www = new WWW(codeAssetPath);
            // Suspends until the download completes or fails.
            yield return www;
            if (www.error != null)
            {
                // On error no assembly is loaded and no components are added.
                www.Dispose();
                UnityEngine.Debug.LogError("脚本文件加载错误");
            }
            else
            {
                AssetBundle bundle = www.assetBundle;

                TextAsset txt = bundle.mainAsset as TextAsset;
                UnityEngine.Debug.Log("txt size:" + txt.bytes.Length);

                try
                {
                    // GetBytes strips a fixed header and trailer before the bytes reach
                    // Assembly.Load.
                    byte[] code = GetBytes(txt);
                    Assembly gameAssembly = Assembly.Load(code);
                    MainAssembly = gameAssembly;
                    UnityEngine.Debug.Log("load main: assembly == null " + (gameAssembly == null));
                    Type type = gameAssembly.GetType("com.game.Main");
                    // Both components go on this same GameObject, so they live as long as the
                    // bootstrap object.
                    var com = gameObject.AddComponent(type);
                    UnityEngine.Debug.Log("gameObject.AddComponent(type) main == null " + (com == null));

					Type gameJoy = gameAssembly.GetType("GameJoySDK");
					var gameJoyCom = gameObject.AddComponent(gameJoy);
					UnityEngine.Debug.Log("gameObject.AddComponent(type) gameJoyCom == null " + (gameJoyCom == null));
                }
                catch (System.Exception e)
                {
                    // Any failure while loading or attaching is only logged, with the stack trace
                    // but not the message.
                    UnityEngine.Debug.Log("Exception" + e.StackTrace);
                }
                finally
                {
                    // Unload(true) also destroys loaded objects such as txt, which is no longer
                    // needed once the bytes were copied and loaded.
                    bundle.Unload(true);
                    www.Dispose();
                }
            }
        }

        public byte[] GetBytes(TextAsset text)
        {
            // Drops the first 24 and last 8 bytes. Example: a 1000-byte asset yields 968 bytes,
            // copied from offsets 24 through 991. Input shorter than 32 bytes gives a negative
            // size and throws.
            byte[] newBytes = new byte[text.bytes.Length - 32];
            System.Array.Copy(text.bytes, 24, newBytes, 0, newBytes.Length);
            return newBytes;
        }

        #region 4399SDK

        public void NotNewVersion(string msg)
        {
            // These update callbacks ignore their message argument and only set
            // SDKManager.updateResult.
            SDKManager.updateResult.Result = (byte)ResultState.State.Success;
        }

        public void NotSDCard(string msg)
        {
            SDKManager.updateResult.Result = (byte)ResultState.State.Error;
            SDKManager.updateResult.Msg = "没有SD卡";
        }

        public void CancelForceUpdate(string msg)
        {
            SDKManager.updateResult.Result = (byte)ResultState.State.Error;
            SDKManager.updateResult.Msg = "用户取消强制更新,退出游戏";
            // Of the update callbacks, only a cancelled forced update quits the app.
            Application.Quit();
        }

        public void CancelNormalUpdate(string msg)
        {
            SDKManager.updateResult.Result = (byte)ResultState.State.Warn;
            SDKManager.updateResult.Msg = "用户取消普通更新";
        }

        public void CheckVersionFailure(string msg)
        {
            SDKManager.updateResult.Result = (byte)ResultState.State.Warn;
            SDKManager.updateResult.Msg = "新版本检测失败";
        }

        public void NetWorkError(string msg)
        {
            SDKManager.updateResult.Result = (byte)ResultState.State.Error;
            SDKManager.updateResult.Msg = "网络链接错误";
        }

        public void SsjjsyException(string msg)
        {
            SDKManager.updateResult.Result = (byte)ResultState.State.Error;
            SDKManager.updateResult.Msg = "更新发生异常";
        }

        public void LoginComplete(string msg)
        {
            // Needs at least six comma-separated fields, passed in the order 3, 5, 0, 1, 2, 4; for
            // example "a,b,c,d,e,f" gives ("d","f","a","b","c","e"). Fewer fields throw
            // IndexOutOfRangeException.
            string[] info = msg.Split(',');
            SDKManager.UpdateLoginInfo(info[3], info[5], info[0], info[1], info[2], info[4]);
            SDKManager.loginResult.Result = (byte)ResultState.State.Success;

            // Clearing isReLogin before the callback means a pending relogin is answered once;
            // each success, error and exception handler does the same.
            if (SDKManager.isReLogin)
            {
                SDKManager.isReLogin = false;
                SDKManager.instance.ReLoginCallback();
            }
        }

        public void LoginError(string errmsg)
        {
            SDKManager.loginResult.Result = (byte)ResultState.State.Error;
            SDKManager.loginResult.Msg = "登陆错误：" + errmsg;

            if (SDKManager.isReLogin)
            {
                SDKManager.isReLogin = false;
                SDKManager.instance.ReLoginCallback();
            }
        }

        /// <summary>
        /// Leaves loginResult and isReLogin untouched.
        /// </summary>
        public void LoginCancel(string msg)
        {

        }

        public void LoginException(string msg)
        {
            SDKManager.loginResult.Result = (byte)ResultState.State.Error;
            SDKManager.loginResult.Msg = "登陆发生异常：" + msg;

            if (SDKManager.isReLogin)
            {
                SDKManager.isReLogin = false;
                SDKManager.instance.ReLoginCallback();
            }
        }

        public void ReceiveNetWorkType(string content)
        {
            SDKManager.PhoneInfo.NetWorkType = content;
        }

        public void ReceiveOperator(string content)
        {
            SDKManager.PhoneInfo.PhoneOperator = content;
        }

        #endregion

        #region 91SDK

        private void SDK91InitSucceed(string msg)
        {
            // Only "normal" and "force_close" act, and any other message is ignored; "normal" runs
            // SDKInitEnd before marking the update a success.
            if (msg == "normal")
            {
                SDKInitEnd();
                SDKManager.updateResult.Result = (byte)ResultState.State.Success;
            }
            else if (msg == "force_close")
            {
                QuitGame();
            }
        }

        private void Login91Success(string msg)
        {
            string[] info = msg.Split(',');
            // Needs at least three fields; the fourth argument is fixed to "0" and the last two
            // are empty.
            SDKManager.UpdateLoginInfo(info[0], info[1], info[2], "0", string.Empty, string.Empty);
            SDKManager.loginResult.Result = (byte)ResultState.State.Success;

            if (SDKManager.isReLogin)
            {
                SDKManager.isReLogin = false;
                SDKManager.instance.ReLoginCallback();
            }
        }

        private void Login91Fail(string msg)
        {
            SDKManager.loginResult.Result = (byte)ResultState.State.Error;
            SDKManager.loginResult.Msg = "登陆发生错误：" + msg;

            if (SDKManager.isReLogin)
            {
                SDKManager.isReLogin = false;
                SDKManager.instance.ReLoginCallback();
            }
        }

        private void Login91Cancel(string msg)
        { 

        }

        private void Login91GuestSuccess(string msg)
        {
            string[] info = msg.Split(',');
            // Field 1 is passed twice, so two fields are enough.
            SDKManager.UpdateLoginInfo(info[0], info[1], info[1], "0", string.Empty, string.Empty);
            SDKManager.loginResult.Result = (byte)ResultState.State.Success;

            if (SDKManager.isReLogin)
            {
                SDKManager.isReLogin = false;
                SDKManager.instance.ReLoginCallback();
            }
        }

        private void Login91GuestFail(string msg)
        {
            SDKManager.loginResult.Result = (byte)ResultState.State.Error;
            SDKManager.loginResult.Msg = "登陆发生错误：" + msg;

            if (SDKManager.isReLogin)
            {
                SDKManager.isReLogin = false;
                SDKManager.instance.ReLoginCallback();
            }
        }

        private void Login91GuestCancel(string msg)
        { 

        }

        #endregion

        public void QuitGame()
        {
            Application.Quit();
        }

        public void SDKInitEnd()
        {
            // Runs from Start for 4399 and from SDK91InitSucceed for 91, in this order: auto
            // update, pre-login log, login, then network type and operator queries.
            SDKManager.SDKAutoUpdate();
            SDKManager.SDKActivityBeforeLoginLog();
            SDKManager.SDKLogin();
            SDKManager.SDKNewWorkType();
            SDKManager.SDKOperator();
        }

        private string GetCurrentLanguageMode(SdkRunMode runMode)
        {
            switch (runMode)
            {
                // Developer, 4399, 91 and any unlisted mode all map to "zh".
                case SdkRunMode.RunModeDeveloper:
                case SdkRunMode.RunMode4399:
                case SdkRunMode.RunMode91:
                    return "zh";
                case SdkRunMode.RunModeKr:
                    return "kr";
                case SdkRunMode.RunModeTw:
                    return "tw";
                default:
                    return "zh";
            }
        }
        public void SetPictureUrl(string info)
        {
            SDKManager.loginResult.FaceUrl = info;
            UnityEngine.Debug.Log("SDKMANAGER"+info);
        }
        public void SetNickName(string name)
        {
            SDKManager.loginResult.NickName = name;
            UnityEngine.Debug.Log("SDKMANAGER" + name);
        }
        #region 腾讯正式渠道包、半测试渠道包和内侧
        public void LoginTencentComplete(string msg)
        {
            string[] info = msg.Split(',');
            // Needs at least nine comma-separated fields, passed to UpdateQQLoginInfo in their own
            // order.
            SDKManager.UpdateQQLoginInfo(info[0], info[1], info[2], info[3], info[4], info[5], info[6], info[7],info[8]);
            SDKManager.loginResult.Result = (byte)ResultState.State.Success;

            if (SDKManager.isReLogin)
            {
                SDKManager.isReLogin = false;
                SDKManager.instance.ReLoginCallback();
            }

            // A platform name of "5" selects RunModeShouQ and any other value RunModeWeiXin;
            // LanguageMode is not recomputed after this change.
            if(SDKManager.loginResult.PlantformName=="5")
            {
                RunMode = SdkRunMode.RunModeShouQ;
            }
            else
            {
                RunMode = SdkRunMode.RunModeWeiXin;
            }
            SDKManager.isLoginSuccess = true;

            SDKManager.WGQueryMyInfo(0);
        }
        #endregion

        #region 充值每次的回调
        public void PaySuccess(string msg)
        {
            UnityEngine.Debug.Log("sendToServerPaySuccess 收到SDK回调");
            // The null check lets a pay callback arrive with no handler registered; msg is
            // ignored.
            if (SDKManager.PaySuccess!= null)
            {
                UnityEngine.Debug.Log("SDKManager.PaySuccess ");
                SDKManager.PaySuccess();
            }
          
        }
        #endregion

        #region 腾讯登录错误回调处理
        public void LoginTencentFail(string msg)
        {
            // Stored before the callback so the handler can read it from LoginErrorMsg; unlike the
            // other login failures, loginResult and isReLogin are not touched.
            SDKManager.instance.LoginErrorMsg = msg;
            if (SDKManager.instance.LoginFailCallBack != null)
            {
                SDKManager.instance.LoginFailCallBack();
            }
        }
        #endregion
    }
}
