/*
 * Bridges the game's SDK calls to Java methods on the Android activity. Every method builds an
 * AndroidJavaClass from UnityPlayer, reads the static object named by CurrentActivity, and invokes
 * one Java method by name, so the Java side must define each named method with matching
 * parameters. On other platforms the Android branches are skipped, so the overrides only make
 * their base-class calls. Nothing is cached, and each call looks the activity up again. InitEnd
 * chains the startup sequence: update check, pre-login log, login, then the network type and
 * operator queries.
 */
using UnityEngine;

namespace Assets.Plugins.SDKManager
{
	public class SdkPlatform4399 : SdkAccessBase
	{
        public SdkPlatform4399()
        {

        }

        /// <summary>
        /// 初始化时调用
        /// </summary>
        public override void Init()
        {
            // base.Init runs before the Java call, so on non-Android platforms it is the only part
            // of Init that takes effect.
            base.Init();
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                // Call looks the Java method up by name at run time, so a name the activity lacks
                // fails only when this line runs on a device, not at compile time.
                jo.Call("InitSDK");
            }
        }

        public override void Login()
        {
            base.Login();
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("Login");
            }
        }

        /// <summary>
        /// Inits the end.
        /// </summary>
        public override void InitEnd()
        {
            base.InitEnd();
            // These steps run in this fixed order, and each returns once its Java method returns.
            // Login is therefore only started, not necessarily completed, when the network type
            // and operator queries are sent.
            SDKAutoUpdate();
            SDKActivityBeforeLoginLog();
            // This goes through this class's Login override, so base.Login also runs here.
            Login();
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
                // Both strings are passed as two separate Java String arguments, time first and
                // content second.
                jo.Call("SaveNoticeCondition", noticeTime, noticeContent);
            }
        }

        public void SDKPay(string serverId, int money, string payInfo)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                // money is passed as a Java int and the other two as Java strings, so the Java
                // method must take (String, int, String) in this order.
                jo.Call("PayNew", serverId, money, payInfo);
            }
        }

        public void SDKAutoUpdate()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("AutoUpdate");
            }
        }

        public void SDKLoginServerLog(string serverId)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("LoginServerLog", serverId);
            }
        }

        public void SDKChangeLoginUser()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                // This clears the stored login data, then calls the Java Login method directly
                // rather than this class's Login, so base.Login does not run on an account switch.
                jo.Call("CleanLoginData");
                jo.Call("Login");
            }
        }

        public void SDKActivityOpenLog()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("ActivityOpenLog");
            }
        }

        public void SDKActivityBeforeLoginLog()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("ActivityBeforeLoginLog");
            }
        }

        public void SDKCreateAssistant(string serverId)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("ShowAssistant", serverId);
            }
        }

        public void SDKCreateRoleLog(string roleName, string serverId)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("CreateRoleLog", roleName);
            }
        }

        public void SDKRoleLevelLog(string roleLevel, string serverId)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("RoleLevelLog", roleLevel);
            }
        }

        public void SDKBeforeQuitGame()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("SDK4399BeforeQuitGame");
            }
        }

        public void SDKNewWorkType()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                // Call returns nothing here, so this method does not read the network type back
                // into C#.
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
        /// This gives the common pay signature. It forwards serverId and money to SDKPay and passes
        /// PayType.Diamond as the payInfo string.
        /// </summary>
        public void Pay(string serverId, int productId, int money)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                SDKPay(serverId, money, PayType.Diamond);
            }
        }


    }


}
