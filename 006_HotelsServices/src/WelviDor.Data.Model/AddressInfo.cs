/*
 * Maps the Address table through OrmLite with an auto-increment AddressId key; each row holds a
 * recipient's name and phone, an area id and address text, a default flag, and remark, ordering
 * and status values.
 */
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    [Alias("Address")]
    public class AddressInfo : TeamInfoBase
    {
        [PrimaryKey, AutoIncrement]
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

        //备注
        public string Remark { get; set; }

        //排序
        public int Sort { get; set; }

        //状态
        public StatusEnum Status { get; set; }
    }
}
