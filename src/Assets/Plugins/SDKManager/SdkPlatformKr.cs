/*
 * Connects the game to Java SDK methods on the Android activity, looking up the activity on every
 * call like the other platform classes. Login starts with the Java terms and personal-information
 * request, and InitEnd adds nothing to the base class. The account switch and the other helper
 * calls are static, so they work without an instance. This requires UnityPlayer and
 * CurrentActivity to be static or constant members of the base class.
 */
using UnityEngine;

namespace Assets.Plugins.SDKManager
{
	public class SdkPlatformKr : SdkAccessBase
	{


        public SdkPlatformKr()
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
                jo.Call("InitKoreaSDK");
            }
        }

        /// <summary>
        /// Login this instance.
        /// </summary>
        public override void Login()
        {
            base.Login();
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                // The login flow starts through the terms and personal-information request rather
                // than through a Java method named for login.
                jo.Call("getTermsPersonalInfomation");
            }
        }

        /// <summary>
        /// Inits the end.
        /// </summary>
        public override void InitEnd()
        {
            // Only the base class runs here. Unlike InitEnd in the other platform classes, nothing
            // starts login, so login begins only when Login is called.
            base.InitEnd();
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

        public static void SDKChangeLoginUser()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("cleanCustomerLogin");
                // This clears the customer login, then reruns the same Java request that Login
                // uses. Because the method is static, it cannot call the instance Login, so
                // base.Login does not run here.
                jo.Call("getTermsPersonalInfomation");
            
            }
        }

        public static void ShowCustomerService()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("getCustomerService");
            }
        }

        public static void Open4399KoreaWebsite()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("open4399Website");
            }
        }

        public static  void ShowBannerAds()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                jo.Call("showBannerAds");
            }
        }

        public static  void EntertainKkTFriend(string text)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass(UnityPlayer);
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>(CurrentActivity);
                // text is passed unchanged as a single Java String argument.
                jo.Call("entertainKKTFriend", text);
            }
        }
    }


}
