/*
 * Reads rows of the v_AccountAmountLog view through OrmLite: the amount-log fields of
 * AccountAmountLogInfo plus an account name and two mobile strings.
 */
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    [Alias("v_AccountAmountLog")]
    public class AccountAmountLogView: TeamInfoBase
    {
        public int AccountAmountLogId { get; set; }
        public int AccountId { get; set; }
        //金额
        public decimal Amount { get; set; }
        public AmountType AmountType { get; set; }
        public OperationType Type { get; set; }
        public int OrderId { get; set; }
        public OrderType OrderType { get; set; }
        //金额描述
        public string Remark { get; set; }
        public string AccountName { get; set; }
        public string Mobile { get; set; }
        /// <summary>
        /// FormAccountMobile is spelt as it stands, and OrmLite selects a view column by that exact
        /// property name, so renaming it changes the query.
        /// </summary>
        public string FormAccountMobile { get; set; }
        public int FromAccountId { get; set; }
        //调整前的佣金
        public decimal OldCommision { get; set; }
    }
}
