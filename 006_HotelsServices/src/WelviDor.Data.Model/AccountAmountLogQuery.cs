/*
 * Carries an account id and three nullable enums, each of which can be left unset as null.
 */
namespace WelviDor.Data.Model
{
    public class AccountAmountLogQuery: QueryBase
    {
        public int AccountId { get; set; }
        public AmountType? AmountType { get; set; }
        public OperationType? OperationType { get;set;}
        public OrderType? OrderType { get; set; }
    }
}
