namespace Assets.Plugins.SDKManager
{
    public class ResultState
    {
        /// <summary>
        /// 返回状态
        /// </summary>
        public enum State : byte
        {
            /// <summary>
            /// 等待
            /// </summary>
            Wait = 0,
            /// <summary>
            /// 成功
            /// </summary>
            Success = 1,
            /// <summary>
            /// 警告
            /// </summary>
            Warn = 2,
            /// <summary>
            /// 异常
            /// </summary>
            Error = 3,
        }
    }
}
