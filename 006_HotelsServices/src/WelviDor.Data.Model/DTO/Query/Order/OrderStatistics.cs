namespace WelviDor.Data.Model
{
    /// <summary>
    /// All fee fields are decimal, so sums keep exact cents. Example of the frozen-fee rule: a
    /// total of 500.00 minus full refunds of 120.00 gives 380.00 frozen.
    /// </summary>
    public class OrderStatisticsModel : TeamInfoBase
    {
        /// <summary>
        /// 竞猜订单数
        /// </summary>
        public int ChipOrderCount { get; set; }
        /// <summary>
        /// 竞猜订单总金额
        /// </summary>
        public decimal ChipOrderTotalFee { get; set; }
        /// <summary>
        /// 竞猜订单全额退款金额
        /// </summary>
        public decimal ChipOrderFullRefundFee { get; set; }
        /// <summary>
        /// 冻结中的竞猜订单可提现金额 = 竞猜订单总金额 - 竞猜订单全额退款金额
        /// </summary>
        public decimal ChipOrderFrozendFee { get; set; }
        /// <summary>
        /// 正式订单数
        /// </summary>
        public int ShopOrderCount { get; set; }
        /// <summary>
        /// 正式订单总金额
        /// </summary>
        public decimal ShopOrderTotalFee { get; set; }
        /// <summary>
        /// 已提现金额
        /// </summary>
        public decimal WithdrawalFee { get; set; }
    }
}
