using System;
using System.Collections.Generic;

namespace WelviDor.Data.Model
{
    /// <summary>
    /// One request covers two flows: IsCart true means cart checkout, false means the single-order
    /// flow. A single Type applies to every line in ProductList.
    /// </summary>
    public class OrderPost : QueryBase
    {
        /// <summary>
        ///  true  购物车    false 拼团购等单生成单流程
        /// </summary>
        public bool IsCart { get; set; }
        /// <summary>
        /// Each entry is one product line. ChipDetailId is a plain int, so a line that is not tied
        /// to a chip detail arrives as 0, not null.
        /// </summary>
        public List<ProductOrder> ProductList { get; set; }
        /// <summary>
        /// PurchaseVip 1-开市购     ;  SavingVip 2-开月购   BonusPoints 3-开员购   ,  Service 99-开服务    ,  Coupon 100-优惠券
        /// </summary>
        public OrderType Type { get; set; }
        /// <summary>
        /// 来源 单生成单流程
        /// </summary>
        public string OrderFrom { get; set; }
        /// <summary>
        /// 收货地址
        /// </summary>
        public int AddressId { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }

    public class ProductOrder
    {
        public int ProductId { get; set; }
        public int Qty { get; set; }
        public int ChipDetailId { get; set; }
        /// <summary>
        /// 产品参数Id
        /// </summary>
        public List<OrderProductParamModel> OrderProductParam { get; set; }
    }

    /// <summary>
    /// Name and Value travel as text next to ParamItemId, so the order line keeps the label and
    /// value, not only the id.
    /// </summary>
    public class OrderProductParamModel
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
}
