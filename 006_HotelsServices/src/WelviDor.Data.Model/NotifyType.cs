using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 消息展示类型
    /// </summary>
    [Flags]
    public enum NotifyType 
    {
        /// <summary>
        /// 默认
        /// </summary>
        [Description("默认")]
        None = 0,
        /// <summary>
        /// 系统通知
        /// </summary>
        [Description("系统通知")]
        System = 1,
        /// <summary>
        /// 物流助手
        /// </summary>
        [Description("物流助手")]
        Logistics = 2,
        /// <summary>
        /// 订单提醒
        /// </summary>
        [Description("订单提醒")]
        Order = 3,
        /// <summary>
        /// 客服消息
        /// </summary>
        [Description("客服消息")]
        CustomerService = 4,
        /// <summary>
        /// 余额记录
        /// </summary>
        [Description("余额记录")]
        Commision = 5,
        /// <summary>
        /// 退款提醒
        /// </summary>
        [Description("退款提醒")]
        Refund = 6,
        /// <summary>
        /// 提现提醒
        /// </summary>
        [Description("提现提醒")]
        Withdrawal = 7,
        /// <summary>
        /// Each alias below reuses an earlier number and copies its Description. A switch can list
        /// only one name per number.
        /// </summary>
        [Description("余额记录")]
        Asset = Commision,
        [Description("退款提醒")]
        Review = Refund,
        [Description("客服消息")]
        Service = CustomerService,
        /// <summary>
        /// File equals None (0), not a separate kind of notice.
        /// </summary>
        [Description("默认")]
        File = None,
        [Description("物流助手")]
        Notification = Logistics,
        /// <summary>
        /// Sys equals System (1). Notification equals Logistics (2).
        /// </summary>
        [Description("系统通知")]
        Sys = System,
    }
}
