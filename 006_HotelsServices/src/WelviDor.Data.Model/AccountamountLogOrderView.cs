/*
 * Reads the v_accountamountlog_order view through OrmLite: the amount-log fields of
 * AccountAmountLogInfo without OldCommision, plus pay type and pay status values.
 */
using System;
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    [Alias("v_accountamountlog_order")]
    public class AccountamountLogOrderView: TeamInfoBase
    {
        public int AccountAmountLogId { get; set; }
        public int AccountId { get; set; }
        //金额
        public decimal Amount { get; set; }
        public AmountType AmountType { get; set; }
        public OperationType Type { get; set; }
        public int OrderId { get; set; }
        public OrderType OrderType { get; set; }
        /// <summary>
        /// 金额描述
        /// </summary>
        public string Remark { get; set; }
        public int FromAccountId { get; set; }
        /// <summary>
        /// PayType and PayStatus are not columns of AccountAmountLog, so code that needs them must
        /// read through this view type.
        /// </summary>
        public PayType PayType { get; set; }
        //订单支付状态
        public PayStatus PayStatus { get; set; }
    }
}
