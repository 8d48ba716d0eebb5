/*
 * Read model mapped through its Alias to v_Withdrawal. It carries WithdrawalInfo's columns without
 * the finish fields, and adds AccountName, UserName and AuditingAccountName.
 */
using System;
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model {
    [Alias("v_Withdrawal")]
    public class WithdrawalView : TeamInfoBase {

        /// <summary>
        /// Holds the WithdrawalInfo id but, unlike that class, has no PrimaryKey or AutoIncrement
        /// attribute.
        /// </summary>
        public Int32 WithdrawalId { get; set; }


        public WithdrawalType WithdrawalType { get; set; }


        public String Code { get; set; }


        public Decimal Amount { get; set; }

        public Boolean IsAuditing { get; set; }

        /// <summary>
        /// 银行
        /// </summary>
        public String BankName { get; set; }

        /// <summary>
        /// 银行卡号,
        /// </summary>
        public String PayeeAccount { get; set; }


        /// <summary>
        /// 真实姓名
        /// </summary>
        public String PayeeRealName { get; set; }


        /// <summary>
        /// 支付宝
        /// </summary>
        public String PayerShowName { get; set; }


        public Int32 AuditingAccountId { get; set; }


        /// <summary>
        /// Non-nullable DateTime, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime AuditingDate { get; set; }


        public WithdrawalAuditingStatus Status { get; set; }


        /// <summary>
        /// This name and the two below it do not appear in WithdrawalInfo.
        /// </summary>
        public String AccountName { get; set; }


        public String UserName { get; set; }


        public String AuditingAccountName { get; set; }


        public String Remark { get; set; }


    }
}
