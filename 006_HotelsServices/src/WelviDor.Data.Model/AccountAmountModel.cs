/*
 * Holds an account id and name with decimal totals. It has no Alias, key attributes or logic, so
 * every value is whatever the code filling it assigns.
 */
namespace WelviDor.Data.Model
{
    public class AccountAmountModel
    {
        public int AccountId { get; set; }
        public string AccountName { get; set; }
        //会员总佣金
        public decimal Commision { get; set; }
        //会员返还总额
        public decimal ChipCommision { get; set; }
        /// <summary>
        /// ShopCommision has no comment of its own; it shares its name with a decimal column on
        /// AccountInfo, as Commision and ChipCommision do.
        /// </summary>
        public decimal ShopCommision { get; set; }

        //提出金额
        public decimal OutAmount { get; set; }
        //累计获得佣金金额
        public decimal ProfitTotil { get; set; }

        //红包
        public decimal RedPacket { get; set; }

        public decimal RedPacketLogAmout { get; set; }
        //已购物额
        public decimal ShopingCommisionLogAmout { get; set; }
        //累计退款额
        public decimal RefundLogAmout { get; set; }
        //累计提现额
        public decimal WithdrawalLogAmout { get; set; }
        //已提现金额
        public decimal WithdrawalAmout { get; set; }
        //商贩提现
        public decimal ShopingOutLogAmout { get; set; }
        //代餐卡提现
        public decimal ChipOutLogAmout { get; set; }
    }
}
