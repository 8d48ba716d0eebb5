using System.Collections.Generic;

namespace WelviDor.Data.Model
{
    /// <summary>
    /// Holds one ChipDetail for the whole order, whereas OrderChipModel attaches one per item.
    /// ItemCount is kept apart from ItemList.
    /// </summary>
    public class OrderModel
    {
        /// <summary>
        /// 订单信息
        /// </summary>
        public OrderInfo Order { get; set; }

        /// <summary>
        /// 总明细条数
        /// </summary>
        public int ItemCount { get; set; }
        /// <summary>
        /// 收货地址信息
        /// </summary>
        public OrderAddressView OrderAddress { get; set; }
        /// <summary>
        /// 订单明细列表
        /// </summary>
        public List<OrderItemInfo> ItemList { get; set; }
        /// <summary>
        /// 活动 
        /// </summary>
        public ChipDetailInfo ChipDetail { get; set; }
    }
}
