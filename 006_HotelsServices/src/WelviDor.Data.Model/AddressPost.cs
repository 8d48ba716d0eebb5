/*
 * Form for saving a delivery address, built on QueryBase; the region is given only as a
 * ThirdCityId, not as province, city or district text.
 */
namespace WelviDor.Data.Model
{
    public class AddressPost : QueryBase
    {
        public int AddressId { get; set; }

        //收货人
        public string UserName { get; set; }

        //收货人联系电话
        public string Phone { get; set; }

        //收货地区
        public int ThirdCityId { get; set; }

        //详细信息
        public string DetailedAddress { get; set; }

        //是否默认地址
        public bool IsDefault { get; set; }
    }
}
