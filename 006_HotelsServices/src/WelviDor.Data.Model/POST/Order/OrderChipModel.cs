using System.Collections.Generic;

namespace WelviDor.Data.Model
{
    /// <summary>
    /// Unlike OrderModel, each ItemList entry pairs an order line with its own ChipDetailInfo, so
    /// one order can span several chip details.
    /// </summary>
    public class OrderChipModel
    {
        /// <summary>
        /// 订单信息
        /// </summary>
        public OrderInfo Order { get; set; }

        /// <summary>
        /// 总代金券明细
        /// </summary>
        public int ItemCount { get; set; }

        /// <summary>
        /// 收货地址信息
        /// </summary>
        public OrderAddressView OrderAddress { get; set; }
        public List<OrderChipItem> ItemList { get; set; }
    }

    public class OrderChipItem
    {
        /// <summary>
        /// 订单明细
        /// </summary>
        public OrderItemInfo OrderDetail { get; set; }
        /// <summary>
        /// 竞猜
        /// </summary>
        public ChipDetailInfo ChipDetail { get; set; }
    }
}
