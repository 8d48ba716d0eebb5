/*
 * Carries three decimal amounts on top of QueryBase, with no logic.
 */
namespace WelviDor.Data.Model
{
    public class AccountProfitModel: QueryBase
    {
        public decimal Withdrawal { get; set; }
        public decimal BalancePay { get; set; }

        public decimal Profit { get; set; }
    }
}
