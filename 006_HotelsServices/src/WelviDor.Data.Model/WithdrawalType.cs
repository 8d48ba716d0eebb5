/*
 * Payout channel. Bank is 0, so an unset value reads as Bank.
 */
using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 0、银行  1、支付宝
    /// </summary>
    [Flags]
    public enum WithdrawalType {
        [Description("银行")]
        Bank = 0,
        [Description("支付宝")]
        AliPay = 1
    }
}
