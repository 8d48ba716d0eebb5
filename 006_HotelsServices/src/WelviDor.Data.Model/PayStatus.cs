/*
 * Payment states run from None (0, unpaid and the default) through Payment, RefundRequest and
 * Refund (1 to 3), plus Failure at -1. The last three names alias existing values and keep
 * matching labels.
 */
using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 支付状态
    /// </summary>
    [Flags]
    public enum PayStatus {
        [Description("未支付")]
        None = 0,
        [Description("已支付")]
        Payment = 1,
        [Description("已申请退款")]
        RefundRequest = 2,
        [Description("退款成功")]
        Refund = 3,
        [Description("失败")]
        Failure = -1,
        [Description("未支付")]
        Waiting = None,
        [Description("已申请退款")]
        UnRequest = RefundRequest,
        [Description("退款成功")]
        RequestSuccessed = Refund,
    }
}
