/*
 * Request carrying a WarehouseId and a MerchantId on top of QueryBase.
 */
namespace WelviDor.Data.Model
{
    public class PurchaseCartPost : QueryBase
    {
        public int WarehouseId { get; set; }
        public int MerchantId { get; set; }
    }
}
