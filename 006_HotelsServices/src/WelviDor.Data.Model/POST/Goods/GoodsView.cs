/*
 * Row shape of the v_product database view through OrmLite. It holds the product id, type, code,
 * title, image, both prices, sort, status and the product type's name.
 */
namespace WelviDor.Data.Model
{
    using ServiceStack.DataAnnotations;
    using System;

    [Alias("v_product")]
    public class GoodsView : InfoBase
    {
        /// <summary>
        /// This view mapping declares no key attribute.
        /// </summary>
        public int ProductId { get; set; }

        public int ProductTypeId { get; set; }

        public ProductType Type { get; set; }

        public string Code { get; set; }

        public string Title { get; set; }

        public string Img { get; set; }

        public decimal Price { get; set; }

        public decimal MarketPrice { get; set; }

        public string Remark { get; set; }

        public int Sort { get; set; }

        public StatusEnum Status { get; set; }

        public string ProductTypeName { get; set; }
    }
}
