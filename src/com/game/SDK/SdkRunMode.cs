/*
 * Channels the game can run as; SDKInit maps three to platform classes.
 */
namespace com.game.SDK
{
    /// <summary>
    /// 运行模式（渠道）
    /// </summary>
    public enum SdkRunMode
    {
        RunModeDeveloper,
        RunMode4399,
        RunMode91,
        RunModeTw,
        RunModeKr,
        RunModeShouQ,
        RunModeWeiXin,
    }
}
