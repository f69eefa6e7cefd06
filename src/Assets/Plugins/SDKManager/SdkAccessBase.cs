namespace Assets.Plugins.SDKManager
{
    public class SdkAccessBase
    {
        /// <summary>
        /// These name the Android Java class and static field through which the current activity is
        /// reached.
        /// </summary>
        public const string UnityPlayer = "com.unity3d.player.UnityPlayer";
        public const string CurrentActivity = "currentActivity";

        public delegate void SDKCallback();

        /// <summary>
        /// Both re-login fields start cleared; the only place in this class that sets them is
        /// ReLogin.
        /// </summary>
        private bool _isReLogin = false;

        private SDKCallback _ReLoginCallback = null;

        private string _loginErrorMsg;

        private SDKCallback _loginFailCallBack = null;

        public bool IsReLogin
        {
            get
            {
                return _isReLogin;
            }
            set
            {
                _isReLogin = value;
            }
        }

        public SDKCallback ReLoginCallback
        {
            get
            {
                return _ReLoginCallback;
            }
            set
            {
                _ReLoginCallback = value;
            }
        }

        public string LoginErrorMsg
        {
            get
            {
                return _loginErrorMsg;
            }
            set
            {
                _loginErrorMsg = value;
            }
        }

        public SDKCallback LoginFailCallBack
        {
            get
            {
                return _loginFailCallBack;
            }
            set
            {
                _loginFailCallBack = value;
            }
        }

        /// <summary>
        /// Each hook does nothing by default, so a platform subclass overrides only the ones it
        /// needs.
        /// </summary>
        public virtual void Init()
        {

        }

        public virtual void Login()
        {

        }

		public virtual void InitEnd()
		{
				
		}

        public virtual void SaveNoticeData(string noticeTime, string noticeContent)
        {
        }

		/// <summary>
		/// This records the request and keeps the callback but never invokes it, so an override or
		/// caller must run it and reset IsReLogin.
		/// </summary>
		public virtual void ReLogin(SDKCallback loginCallback)
        {
            IsReLogin = true;
            ReLoginCallback = loginCallback;
        }
    }
}
