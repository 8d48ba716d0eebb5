/*
 * Holds CreateAccountId, a PayStatus and a decimal TotalFee on top of InfoBase; it has no Alias
 * attribute.
 */
namespace WelviDor.Data.Model
{
    public class AccountOrderPayModel : InfoBase
    {
        public int CreateAccountId { get; set; }
        public PayStatus PayStatus { get; set; }
        public decimal TotalFee { get; set; }
    }
}
