/*
 * Request carrying ChipId, ChipDetailId, ProductId and a search string on top of QueryBase.
 */
namespace WelviDor.Data.Model
{
    public class ChipAccountPost : QueryBase
    {
        public int ChipId { get; set; }
        public int ChipDetailId { get; set; }
        public int ProductId { get; set; }
        public string SearchKey { get; set; }
    }
}
