using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// Steps of 10 follow the order from awaiting payment to finished, and Cancel sits apart at
    /// 100. None (0) is the value before any status is set.
    /// </summary>
    [Flags]
    public enum OrderItemStatus {
        /// <summary>
        /// 默认
        /// </summary>
        [Description("默认")]
        None = 0,
        /// <summary>
        /// 待付款
        /// </summary>
        [Description("待付款")]
        PrePay = 10,
        /// <summary>
        /// 待发货
        /// </summary>
        [Description("待发货")]
        PreSend = 20,
        /// <summary>
        /// 已发货
        /// </summary>
        [Description("已发货")]
        Send = 30,
        /// <summary>
        /// 已签收
        /// </summary>
        [Description("已签收")]
        Receipt = 40,
        /// <summary>
        /// 待评价
        /// </summary>
        [Description("待评价")]
        PreComment = 50,
        /// <summary>
        /// 已完成
        /// </summary>
        [Description("已完成")]
        Finish = 60,
        /// <summary>
        /// 已取消
        /// </summary>
        [Description("已取消")]
        Cancel = 100,
    }
}
