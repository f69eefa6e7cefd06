/*
 * Routes the game's SDK requests to Java methods on the Android activity. Each method fetches the
 * activity afresh and calls one Java method by name; off Android, only the base-class calls in the
 * overrides run. InitEnd starts login and then queries network type and operator. ReLogin hands
 * its callback to the base class and then starts login again. Methods with several values pack
 * them into a string array that becomes the Java call's argument list, and Pay adapts an integer
 * price and product id into the seven string fields that SDK91Pay sends.
 */
using UnityEngine;

namespace Assets.Plugins.SDKManager
{
	public class SdkPlatform91 : SdkAccessBase
	{

        public SdkPlatform91()
        {

        }

        /// <summary>
        /// 初始化时调用
        /// </summary>
        public override void Init()
        {
            base.Init();
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                // Call resolves the Java method by name at run time, so a name the activity lacks
                // fails only on a device.
                jo.Call("Init91SDK");
            }
        }

        /// <summary>
        /// Login this instance.
        /// </summary>
        public override void Login()
        {
            base.Login();
            // This calls base.Init, not this class's Init, so the Java SDK initialisation is not
            // repeated; only the base-class part of Init runs again on every login.
            base.Init();
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("SDK91Login");
            }
        }

        /// <summary>
        /// Inits the end.
        /// </summary>
        public override void InitEnd()
        {
            base.InitEnd();
            // This goes through this class's Login override, so base.Login and base.Init both run
            // again before the Java login call.
            Login();
            // These two queries are sent right after Login returns. Call returns nothing, so their
            // results are not read on this side.
            SDKNewWorkType();
            SDKOperator();
        }

        public override void SaveNoticeData(string noticeTime, string noticeContent)
        {
            base.SaveNoticeData(noticeTime, noticeContent);
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("SaveNoticeCondition", noticeTime, noticeContent);
            }
        }

        /// <summary>
        /// 切换账户
        /// </summary>
        public override void ReLogin(SDKCallback loginCallback)
        {
            // The callback goes only to the base class and is never stored in this class; this
            // override just adds a fresh start of the Java login.
            base.ReLogin(loginCallback);
            Login();
        }

        public void SDKGetLoginState()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("Get91LoginState");
            }
        }

        public void SDK91GuestLogin()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("SDK91GuestLogin");
            }
        }

        public void SDKLoginServerLog(string serverId)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("LoginServerLog_91", serverId);
            }
        }

        public void SDKChangeLoginUser()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                // Unlike ReLogin, this switches the account entirely on the Java side, with no
                // base-class call and no callback.
                jo.Call("ChangeLoginUser");
            }
        }

        public void SDKCreateAssistant(string serverId)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("Create91Assistant");
            }
        }

        /// <summary>
        /// Show, hide and destroy each call a separate Java method. Nothing on this side tracks
        /// whether the assistant exists, so calling them in a sensible order is left to callers.
        /// </summary>
        public void SDKShowAssistant()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("Show91Assistant");
            }
        }

        public void SDKHideAssistant()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("Hide91Assistant");
            }
        }

        public void SDKDestroyAssistant()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("Destroy91Assistant");
            }
        }

        public void SDKCreateRoleLog(string roleName, string serverId)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                string[] arr = new string[2];
                arr[0] = roleName;
                arr[1] = serverId;
                // A string[] converts to the params object[] of Call, so the array itself becomes
                // the argument list. The Java method receives two String arguments, role name then
                // server id, rather than one array.
                jo.Call("CreateRoleLog_91", arr);
            }
        }

        public void SDKRoleLevelLog(string roleLevel, string serverId)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                string[] arr = new string[2];
                arr[0] = roleLevel;
                arr[1] = serverId;
                // This unpacks the same way as the role-creation log: two String arguments, level
                // first and then server id.
                jo.Call("RoleLevelLog_91", arr);
            }
        }

        public void SDKOpenUserCenter()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("Open91UserCenter");
            }
        }

        public void SDKEnterBbs()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("Enter91Bbs");
            }
        }

        public void SDKPauseGame()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("SDK91Pause");
            }
        }

        public void SDKOpenPauseTips()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("SDKOpen91PauseTips");
            }
        }

        public void SDKBeforeQuitGame()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("SDK91BeforeQuitGame");
            }
        }

        public void SDKNewWorkType()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("getNetWorkType");
            }
        }

        public void SDKOperator()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("getOperator");
            }
        }

        /// <summary>
        /// All seven fields are strings, and their order in arr is the order of the Java method's
        /// parameters.
        /// </summary>
        public void SDK91Pay(string money, string oldMoney, string productId, string productName, string productNum, string serverId, string orderCallbackMsg)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                string[] arr = new string[7];
                arr[0] = money;
                arr[1] = oldMoney;
                arr[2] = productId;
                arr[3] = productName;
                arr[4] = productNum;
                arr[5] = serverId;
                arr[6] = orderCallbackMsg;
                // As with the role logs, the array is spread into seven separate String arguments
                // rather than sent as one Java array.
                jo.Call("SDK91Recharge", arr);
            }
        }

        public void Pay(string serverId, int productId, int money)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // Example: serverId "s1", productId 6 and money 30 send money "30", old money
                // "30", product id "6", name "6" plus a fixed suffix, count "1", server "s1" and a
                // fixed message. Appending "" turns each int into its decimal string.
                SDK91Pay(money + "", money + "", productId + "", productId + "钻石", 1 + "", serverId, "充值成功!");
            }
        }

      

    }


}
