/*
 * Payment methods numbered 0 to 3, each with a display label. AliPay is 0, so an unset PayType
 * reads as AliPay. VXPay and ASPay are aliases of WxPay and AliPay and store the same numbers.
 */
using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    [Flags]
    public enum PayType {
        /// <summary>
        /// 支付宝
        /// </summary>
        [Description("支付宝")]
        AliPay = 0,
        /// <summary>
        /// 微信支付
        /// </summary>
        [Description("微信支付")]
        WxPay = 1,
        /// <summary>
        /// 金额
        /// </summary>
        [Description("余额支付")]
        BalancePay = 2,
        /// <summary>
        /// 卷轴支付
        /// </summary>
        [Description("认购卷轴支付")]
        ScrollPay = 3,
        [Description("微信支付")]
        VXPay = WxPay,
        [Description("支付宝")]
        ASPay = AliPay,
    }
}
