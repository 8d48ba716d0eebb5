/*
 * OrmLite maps this to the v_address view, which adds province, city and district names to
 * AddressInfo.
 */
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    [Alias("v_address")]
    public class AddressView : AddressInfo
    {
        //省
        public string Province { get; set; }

        //市
        public string City { get; set; }

        //区
        public string Area { get; set; }
    }
}
