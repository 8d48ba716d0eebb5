/*
 * Withdrawal filter with a free-text SearchKey, plus a nullable status and type that may be left
 * unset.
 */
namespace WelviDor.Data.Model {
    public class WithdrawalQuery : QueryBase {
        public int WithdrawalId { get; set; }


        public string SearchKey{ get; set; }

        public WithdrawalAuditingStatus? Status { get; set; }

        public WithdrawalType? WithdrawalType { get; set; }

    }
}
