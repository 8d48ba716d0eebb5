/*
 * Query parameters that select comments by product and order, on top of QueryBase's common fields.
 */
namespace WelviDor.Data.Model
{
    public class ProductCommentQuery : QueryBase
    {
        public int ProductId { get; set; }
        public int OrderId { get; set; }
    }
}
