/*
 * Carries a BankId, a search string and a non-nullable Status.
 */
namespace WelviDor.Data.Model
{
    public class BankQuery:QueryBase
    {
        public int BankId { get; set; }
        public string SearchKey { get; set; }
        public StatusEnum Status { get; set; }
    }
}
