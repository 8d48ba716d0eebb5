/*
 * Request data carrying a withdrawal id, an audit status and a remark.
 */
namespace WelviDor.Data.Model
{
    public class WithdrawalAuditingPost : QueryBase
    {
        public int WithdrawalId { get; set; }

        public WithdrawalAuditingStatus Status { get; set; }

        public string Remark { get; set; }
    }
}
