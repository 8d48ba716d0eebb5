/*
 * Five decimal totals of withdrawal amounts, split as all, success, failure, auditing and
 * requested. It has no Alias or key attributes.
 */
namespace WelviDor.Data.Model {
    public class WithdrawalStatisticsModel : TeamInfoBase {
        /// <summary>
        /// 全部
        /// </summary>
        public decimal AllAmount { get; set; }

        /// <summary>
        /// 成功金额
        /// </summary>
        public decimal SuccessAmount { get; set; }

        /// <summary>
        /// 失败
        /// </summary>
        public decimal FailAmount { get; set; }

        public decimal AuditingAmount { get; set; }

        public decimal RequestAmount { get; set; }

    }
}
