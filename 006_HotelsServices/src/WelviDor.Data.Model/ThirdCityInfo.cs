/*
 * OrmLite maps this class to the ThirdCity table; each row is keyed by ThirdCityId and names one
 * province, city and district.
 */
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    [Alias("ThirdCity")]
    public class ThirdCityInfo
    {
        [PrimaryKey]
        public int ThirdCityId { get; set; }

        //省
        public string Province { get; set; }

        //市
        public string City { get; set; }

        //区
        public string Area { get; set; }
    }
}
