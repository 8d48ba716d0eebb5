/*
 * Withdrawal row mapped to the Withdrawal table, with a database-assigned WithdrawalId and payee
 * details. It also holds separate account ids and dates for auditing and for finishing.
 */
using System;
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model {
    [Alias("Withdrawal")]
    public class WithdrawalInfo : TeamInfoBase {

        [PrimaryKey]
        [AutoIncrement]
        public Int32 WithdrawalId { get; set; }


        public WithdrawalType WithdrawalType { get; set; }


        public String Code { get; set; }


        public Decimal Amount { get; set; }


        public String BankName { get; set; }


        public String PayeeAccount { get; set; }


        public String PayeeRealName { get; set; }


        public String PayerShowName { get; set; }

        /// <summary>
        /// Stored next to Status as a separate column; this class does not keep the two in step.
        /// </summary>
        public Boolean IsAuditing { get; set; }

        public Int32 AuditingAccountId { get; set; }


        /// <summary>
        /// Non-nullable, so an unset audit date is DateTime.MinValue; FinishDate behaves the same
        /// way.
        /// </summary>
        public DateTime AuditingDate { get; set; }


        public WithdrawalAuditingStatus Status { get; set; }


        public String Remark { get; set; }


        public Int32 FinishedAccountId { get; set; }


        public DateTime FinishDate { get; set; }

    }
}
