namespace Assets.Plugins.SDKManager
{
    /// <summary>
    /// 支付物品类型
    /// </summary>
    public class PayType
    {
        /// <summary>
        /// 钻石
        /// </summary>
        public const string Diamond = "diamond";
        /// <summary>
        /// 月卡
        /// </summary>
        public const string MonthCard = "monthCard";
    }
}
