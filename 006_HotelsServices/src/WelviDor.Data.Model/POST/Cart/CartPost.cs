using System;
using System.Collections.Generic;

namespace WelviDor.Data.Model
{
    /// <summary>
    /// TotalPrice is decimal so the payment total keeps exact cents.
    /// </summary>
    public class CartModel : InfoBase
    {
        public bool IsCart { get; set; }
        public List<CartGoodsModel> GoodsList { get; set; }

        /// <summary>
        /// PurchaseVip 1-开市购     ;  SavingVip 2-开月购   BonusPoints 3-开员购   ,  Service 99-开服务    ,  Coupon 100-优惠券
        /// </summary>
        public OrderType OrderType { get; set; }

        /// <summary>
        /// 支付总价格
        /// </summary>
        public Decimal TotalPrice { get; set; }
    }

    /// <summary>
    /// Same fields as OrderProductParamModel, so cart parameters map one to one onto order line
    /// parameters.
    /// </summary>
    public class CartProductParamModel
    {
        /// <summary>
        /// 产品参数项目Id
        /// </summary>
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

    /// <summary>
    /// EventType is a plain int, not an enum, so its allowed values are not checked by the type.
    /// </summary>
    public class CartPost : QueryBase
    {
        public int ProductId { get; set; }
        public int Qty { get; set; }
        public int EventType { get; set; }
        /// <summary>
        /// Cart carries the whole cart state beside the single-product ProductId and Qty.
        /// </summary>
        public CartModel Cart { get; set; }
        /// <summary>
        /// 产品参数Id
        /// </summary>
        public List<CartProductParamModel> CartProductParamModel { get; set; }
    }
}
