using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// ShopCommission is 0, so an AmountType that was never assigned reads as a shop rebate rather
    /// than as no type.
    /// </summary>
    [Flags]
    public enum AmountType {
        /// <summary>
        /// 商城分销返点
        /// </summary>
        [Description("商城分销返点")]
        ShopCommission = 0,
        /// <summary>
        /// 认购佣金
        /// </summary>
        [Description("认购佣金")]
        ChipCommission = 1,
        /// <summary>
        /// 退款
        /// </summary>
        [Description("退款")]
        Refund = 2,
        /// <summary>
        /// 提现
        /// </summary>
        [Description("提现")]
        Withdrawal = 3,
        /// <summary>
        /// 登录奖励
        /// </summary>
        [Description("登录奖励")]
        SignRedPacket = 4,
        /// <summary>
        /// 推荐奖励
        /// </summary>
        [Description("推荐奖励")]
        RecommendRedPacket = 5,
    }
}
