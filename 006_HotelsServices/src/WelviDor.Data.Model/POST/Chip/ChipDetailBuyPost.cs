/*
 * Request naming a single ChipDetailId on top of QueryBase.
 */
namespace WelviDor.Data.Model
{
    public class ChipDetailBuyPost : QueryBase
    {
        public int ChipDetailId { get; set; }
    }
}
