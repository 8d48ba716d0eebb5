namespace WelviDor.Data.Model
{
    /// <summary>
    /// Uses OrderView rather than OrderInfo and carries no item list, only ItemCount.
    /// </summary>
    public class OrderInfoModel
    {
        /// <summary>
        /// 订单信息
        /// </summary>
        public OrderView Order { get; set; }

        /// <summary>
        /// 总明细条数
        /// </summary>
        public int ItemCount { get; set; }
        /// <summary>
        /// 收货地址信息
        /// </summary>
        public OrderAddressView OrderAddress { get; set; }
    }
}
