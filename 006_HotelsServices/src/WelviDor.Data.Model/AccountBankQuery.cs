/*
 * Status is non-nullable here, so an unset one holds StatusEnum's zero value rather than null.
 */
namespace WelviDor.Data.Model
{
    public class AccountBankQuery : QueryBase
    {
        public int AccountBankId { get; set; }
        public int BankId { get; set; }
        public string SearchKey { get; set; }
        public StatusEnum Status { get; set; }
    }
}
