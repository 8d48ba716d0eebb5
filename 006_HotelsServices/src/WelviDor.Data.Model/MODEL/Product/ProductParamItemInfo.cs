/*
 * OrmLite mapping of the ProductParamItem table: one named parameter value for a product, linked
 * by ProductId and ParamItemId, with a database-generated key.
 */
namespace WelviDor.Data.Model
{
    using ServiceStack.DataAnnotations;

    [Alias("ProductParamItem")]
    public class ProductParamItemInfo : TeamInfoBase
    {
        [PrimaryKey]
        [AutoIncrement]
        public int ProductParamItemId { get; set; }

        public int ProductId { get; set; }

        public int ParamItemId { get; set; }

        /// <summary>
        /// 属性名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 属性值
        /// </summary>
        public string Value { get; set; }
    }
}
