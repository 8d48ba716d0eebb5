/*
 * Maps rows of the OrderAddress table through OrmLite. It ties an OrderId and AddressId to a user
 * name, phone, ThirdCityId and detailed address.
 */
namespace WelviDor.Data.Model
{
    using ServiceStack.DataAnnotations;

    [Alias("OrderAddress")]
    public class OrderAddressInfo : TeamInfoBase
    {
        /// <summary>
        /// The database generates this key on insert.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public int OrderAddressId { get; set; }

        public int OrderId { get; set; }

        public int AddressId { get; set; }

        public string UserName { get; set; }

        public string Phone { get; set; }

        public int ThirdCityId { get; set; }

        public string DetailedAddress { get; set; }

        public string Remark { get; set; }
    }
}
