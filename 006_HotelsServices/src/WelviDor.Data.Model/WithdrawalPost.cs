/*
 * Withdrawal request data: type, amount, a ChooseModelId and payee fields. It has no Code,
 * BankName or Status, so none of those can be supplied through this type.
 */
using System;

namespace WelviDor.Data.Model
{
    public class WithdrawalPost : QueryBase
    {
        public int WithdrawalId { get; set; }

        public WithdrawalType WithdrawalType { get; set; }


        public Decimal Amount { get; set; }


        public Int32 ChooseModelId { get; set; }


        /// <summary>
        /// 银行
        /// </summary>
        public String PayeeAccount { get; set; }


        /// <summary>
        /// 用户名
        /// </summary>
        public String PayeeRealName { get; set; }


        /// <summary>
        /// 支付宝
        /// </summary>
        public String PayerShowName { get; set; }


    }
}
