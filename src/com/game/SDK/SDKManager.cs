/*
 * Keeps the game's one platform access object and the results that SDK callbacks report. SDKInit
 * replaces the default SdkAccessBase with the class for AppStart.RunMode and calls its Init. Every
 * other call goes through instance, so before SDKInit they act on the default object. The
 * platform-only calls test the runtime type of instance and do nothing on other platforms.
 * UpdateLoginInfo and UpdateQQLoginInfo write into the shared loginResult.
 */
using UnityEngine;
using Assets.Plugins.SDKManager;
using com.game.start;

namespace com.game.SDK
{
    /// <summary>
    /// 平台SDK管理：按AppStart.RunMode创建平台接入，并保存SDK回调的结果
    /// </summary>
    public static class SDKManager
    {
        /// <summary>
        /// 当前平台接入；没有平台类的模式用SdkAccessBase
        /// </summary>
        public static SdkAccessBase instance = new SdkAccessBase();

        public static PlatformLoginResult updateResult = new PlatformLoginResult();
        /// <summary>
        /// Overwritten field by field on each login callback, so fields that the latest call does
        /// not set keep earlier values: after a QQ login and then a plain one, Msg, FaceUrl and
        /// NickName are still the QQ ones.
        /// </summary>
        public static PlatformLoginResult loginResult = new PlatformLoginResult();
        public static DeviceInfo PhoneInfo = new DeviceInfo();
        public static SdkAccessBase.SDKCallback PaySuccess;
        public static bool isLoginSuccess = false;

        /// <summary>
        /// 是否正在重新登陆，即平台接入的IsReLogin
        /// </summary>
        public static bool isReLogin
        {
            get
            {
                // The flag lives on the access object, so a value set before SDKInit is lost when
                // SDKInit replaces instance.
                return instance.IsReLogin;
            }
            set
            {
                instance.IsReLogin = value;
            }
        }

        public static void SDKInit()
        {
            // RunModeDeveloper, RunModeTw, RunModeShouQ and RunModeWeiXin take the default branch
            // and get a fresh SdkAccessBase.
            switch (AppStart.RunMode)
            {
                case SdkRunMode.RunMode4399:
                    instance = new SdkPlatform4399();
                    break;
                case SdkRunMode.RunMode91:
                    instance = new SdkPlatform91();
                    break;
                case SdkRunMode.RunModeKr:
                    instance = new SdkPlatformKr();
                    break;
                default:
                    instance = new SdkAccessBase();
                    break;
            }
            // Each call builds and initialises a new object; the previous instance is just
            // dropped.
            instance.Init();
        }

        public static void SDKAutoUpdate()
        {
            // The as cast gives null for any other platform class, which turns the call into a
            // no-op.
            SdkPlatform4399 sdk4399 = instance as SdkPlatform4399;
            if (sdk4399 != null)
            {
                sdk4399.SDKAutoUpdate();
            }
        }

        public static void SDKActivityBeforeLoginLog()
        {
            SdkPlatform4399 sdk4399 = instance as SdkPlatform4399;
            if (sdk4399 != null)
            {
                sdk4399.SDKActivityBeforeLoginLog();
            }
        }

        public static void SDKLogin()
        {
            instance.Login();
        }

        public static void SDKNewWorkType()
        {
            SdkPlatform4399 sdk4399 = instance as SdkPlatform4399;
            // At most one branch runs, and the 4399 test comes first.
            SdkPlatform91 sdk91 = instance as SdkPlatform91;
            if (sdk4399 != null)
            {
                sdk4399.SDKNewWorkType();
            }
            else if (sdk91 != null)
            {
                sdk91.SDKNewWorkType();
            }
        }

        public static void SDKOperator()
        {
            SdkPlatform4399 sdk4399 = instance as SdkPlatform4399;
            SdkPlatform91 sdk91 = instance as SdkPlatform91;
            if (sdk4399 != null)
            {
                sdk4399.SDKOperator();
            }
            else if (sdk91 != null)
            {
                sdk91.SDKOperator();
            }
        }

        /// <summary>
        /// 查询腾讯账号的个人信息
        /// </summary>
        public static void WGQueryMyInfo(int type)
        {
            // Off Android nothing is called; on Android it invokes the Java method WGQueryMyInfo
            // on Unity's current activity, with type as its int argument.
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(SdkAccessBase.UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(SdkAccessBase.CurrentActivity);
                jo.Call("WGQueryMyInfo", type);
            }
        }

        public static void UpdateLoginInfo(string plantformName, string timeStamp, string signStr, string suid, string targetServer, string verifyToken)
        {
            loginResult.PlantformName = plantformName;
            loginResult.TimeStamp = timeStamp;
            loginResult.SignStr = signStr;
            loginResult.Suid = suid;
            loginResult.TargetServer = targetServer;
            loginResult.VerifyToken = verifyToken;
        }

        public static void UpdateQQLoginInfo(string msg, string plantformName, string timeStamp, string signStr, string suid, string targetServer, string verifyToken, string faceUrl, string nickName)
        {
            loginResult.Msg = msg;
            // The common fields go through UpdateLoginInfo, so both callbacks fill them the same
            // way.
            UpdateLoginInfo(plantformName, timeStamp, signStr, suid, targetServer, verifyToken);
            loginResult.FaceUrl = faceUrl;
            loginResult.NickName = nickName;
        }
    }
}
