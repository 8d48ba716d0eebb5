/*
 * OrderAddressInfo plus province, city and area names, mapped by OrmLite to v_order_address.
 */
namespace WelviDor.Data.Model
{
    using ServiceStack.DataAnnotations;

    [Alias("v_order_address")]
    public class OrderAddressView : OrderAddressInfo
    {
        public string Province { get; set; }

        public string City { get; set; }

        public string Area { get; set; }
    }
}
