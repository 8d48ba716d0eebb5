using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// Numbers step by ten from 10 to 40, with Other at 100. The gaps leave room between states.
    /// </summary>
    [Flags]
    public enum OrderChipStatus {
        /// <summary>
        /// 默认
        /// </summary>
        [Description("默认")]
        None = 0,
        /// <summary>
        /// 待开奖
        /// </summary>
        [Description("待开奖")]
        PreLottery = 10,
        /// <summary>
        /// 冻结中
        /// </summary>
        [Description("冻结中")]
        Frozen = 20,
        /// <summary>
        /// 全额退款
        /// </summary>
        [Description("全额退回")]
        FullRefund = 30,
        /// <summary>
        /// 订购成功
        /// </summary>
        [Description("订购成功")]
        ChipSuccess = 40,
        /// <summary>
        /// 其他
        /// </summary>
        [Description("其他")]
        Other = 100,
        /// <summary>
        /// Success is ChipSuccess (40), so both give the same Description.
        /// </summary>
        [Description("订购成功")]
        Success = ChipSuccess,
    }
}
