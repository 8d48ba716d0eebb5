/*
 * Maps one row of the AccountAmountLog table through OrmLite, keyed by an auto-increment
 * AccountAmountLogId. Each row records an amount for AccountId with its amount and operation type,
 * an order reference, a source account and an OldCommision value.
 */
using System;
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    [Alias("AccountAmountLog")]
    public class AccountAmountLogInfo: TeamInfoBase
    {
        [AutoIncrement, PrimaryKey]
        public int AccountAmountLogId { get; set; }
        public int AccountId { get; set; }
        //金额
        public decimal Amount { get; set; }
        public AmountType AmountType { get; set; }
        public OperationType Type { get; set; }
        public int OrderId { get; set; }
        public OrderType OrderType { get; set; }
        public int FromAccountId { get; set; }
        public decimal OldCommision { get; set; }
        //金额描述
        public string Remark { get; set; }
    }
}
