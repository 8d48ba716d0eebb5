/*
 * Request carrying an OrderId and an OrderItemId on top of QueryBase.
 */
namespace WelviDor.Data.Model
{
    public class ChipWinningPrizePost : QueryBase
    {
        public int OrderId { get; set; }
        public int OrderItemId { get; set; }
    }
}
