/*
 * Order trade progress codes spaced by tens from PrePay (10) to Finish (60), with Cancel at 100
 * and None at 0 as the default. Every name after Cancel is an alias that shares an existing number
 * and label, except HadConfirm (25) and HadTimeout (110), which add values of their own. Because
 * aliases share numbers, a stored value cannot show which name was written, and converting it back
 * to text may give either name.
 */
using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 订单交易状态
    /// </summary>
    [Flags]
    public enum OrderTradeStatus
    {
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
        [Description("已发货")]
        Sent = Send,
        [Description("已签收")]
        Finished = Receipt,
        [Description("已完成")]
        Completed = Finish,
        [Description("默认")]
        Error = None,
        [Description("待发货")]
        Paid = PreSend,
        [Description("待评价")]
        Commented = PreComment,
        [Description("已取消")]
        Cancelled = Cancel,
        [Description("已发货")]
        Delivery = Send,
        [Description("待评价")]
        Comment = PreComment,
        [Description("已签收")]
        Sign = Receipt,
        [Description("待付款")]
        NotPay = PrePay,
        [Description("待发货")]
        PaySucess = PreSend,
        [Description("已签收")]
        HadReceive = Receipt,
        [Description("待付款")]
        UnHandle = PrePay,
        [Description("待发货")]
        HadPay = PreSend,
        /// <summary>
        /// Its own value sits in the gap between PreSend (20) and Send (30), so ordering by number
        /// puts confirmed orders after awaiting-shipment and before shipped.
        /// </summary>
        [Description("已确认")]
        HadConfirm = 25,
        [Description("已发货")]
        HadDelivery = Send,
        [Description("已完成")]
        HadFinish = Finish,
        /// <summary>
        /// Takes 110, above Cancel (100), so it sorts after every other status.
        /// </summary>
        [Description("已超时")]
        HadTimeout = 110,
        [Description("已取消")]
        HadTrash = Cancel,
        [Description("默认")]
        Err = None,
    }
}
