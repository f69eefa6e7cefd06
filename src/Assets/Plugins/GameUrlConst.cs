/*
 * Compile-time URL constants for resource updates. ClientUpdate.serverURL picks one of the server
 * bases by platform and appends relative patch and version paths to it, so every base it can
 * return ends with a slash. ClientUpdate.OpenURL uses the OpenUrl constants as the page opened
 * when a newer install package is required. On the iPhone, Windows player and Windows editor
 * platforms these OpenUrl constants take priority over any URL the server sends.
 */
namespace Assets.Plugins
{
    public class GameUrlConst
    {
        public const string Localhost = "http://localhost";

        /// <summary>
        /// 局域网地址
        /// </summary>
        public const string InternalNetwork = "http://172.16.10.140/";


        /// <summary>
        /// CDN地址
        /// </summary>
        public const string Cdnres = "http://image.cdn-main.example/";


        /// <summary>
        /// cdn4399 测试地址
        /// </summary>
        public const string Cdnres4399Test = "http://cdnres.publisher.example/res/test/";
   

        /// <summary>
        /// Tw地址
        /// </summary>
        public const string CdnresTw = "http://cdn.partner-tw.example/res/tw/";

        /// <summary>
        /// iPhonePlayer资源更新地址
        /// </summary>
        public const string ServerUrlIphonePlayer = "http://cdnres.publisher.example/res/IOS/";

        /// <summary>
        /// WindowPlayer资源更新地址
        /// </summary>
        public const string ServerUrlWindowsPlayer = "http://172.16.10.139/download/mobile/Windows/";

        /// <summary>
        /// WindowEdtior资源更新地址
        /// </summary>
        public const string ServerUrlWindowsEditor = "http://172.16.10.139/download/mobile/Android/";

        /// <summary>
        /// OsxEdtior资源更新地址
        /// </summary>
        public const string ServerUrlOsxEditor = "http://172.16.10.139/download/mobile/Ios/";

        /// <summary>
        /// iPhonePlayer你跳转的地址
        /// </summary>
        public const string OpenUrlIphonePlayer = "http://download.publisher.example/mobile";

        /// <summary>
        /// WindowPlayer跳转的地址
        /// </summary>
        public const string OpenUrlWindowsPlayer = "http://172.16.10.139/download/mobile";

        /// <summary>
        /// WindowEdtior跳转的地址
        /// </summary>
        public const string OpenUrlWindowsEditor = "http://172.16.10.139/download/mobile";
    }
}
