namespace WelviDor.Data.Model
{
    /// <summary>
    /// Shipping data is set per order line, since OrderItemId comes with OrderId.
    /// </summary>
    public class OrderTripPost : QueryBase
    {
        /// <summary>
        /// OrderId
        /// </summary>
        public int OrderId { get; set; }
        /// <summary>
        /// OrderItemId
        /// </summary>
        public int OrderItemId { get; set; }
        /// <summary>
        /// 物流代码
        /// </summary>
        public string TripCode { get; set; }
        /// <summary>
        /// 快递公司
        /// </summary>
        public string ExpressCompany { get; set; }
    }
}
