/*
 * Acts as a base for platform SDK access: subclasses override the empty virtual Init, Login,
 * InitEnd and SaveNoticeData hooks, while the base keeps re-login and login-failure state that
 * callers read and set through properties. ReLogin is the only method with behavior, marking a
 * re-login in progress and storing its callback for other code to invoke.
 */
namespace Assets.Plugins.SDKManager
{
    public class SdkAccessBase
    {
        public const string UnityPlayer = "com.unity3d.player.UnityPlayer";
        public const string CurrentActivity = "currentActivity";

        public delegate void SDKCallback();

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
		/// Overrides should call the base so that IsReLogin and ReLoginCallback get set; nothing in
		/// this class clears IsReLogin afterwards, so it stays true until a caller resets it.
		/// </summary>
		public virtual void ReLogin(SDKCallback loginCallback)
        {
            IsReLogin = true;
            ReLoginCallback = loginCallback;
        }
    }
}
