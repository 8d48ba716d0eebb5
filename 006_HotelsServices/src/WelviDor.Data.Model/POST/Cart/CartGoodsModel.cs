/*
 * Request data for one cart line. It holds the product identity and display fields, price,
 * quantity, product type, a subscription-detail id and the chosen product parameters.
 */
using System.Collections.Generic;

namespace WelviDor.Data.Model
{
    public class CartGoodsModel
    {
        public int ProductId { get; set; }
        /// <summary>
        /// 认购明细Id
        /// </summary>
        public int ChipDetailId { get; set; }
        public string Code { get; set; }
        public string Img { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
        public int Qty { get; set; }
        public ProductType ProductType { get; set; }
        /// <summary>
        /// 产品参数
        /// </summary>
        public List<CartProductParamModel> CartProductParam { get; set; }
    }
}
