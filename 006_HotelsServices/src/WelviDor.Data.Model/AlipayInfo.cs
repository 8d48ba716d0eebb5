/*
 * Maps the Alipay table through OrmLite with an auto-increment AlipayId key; each row holds an
 * account code and name as strings, plus ordering, remark and status values.
 */
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    [Alias("Alipay")]
    public class AlipayInfo: TeamInfoBase
    {
        [PrimaryKey, AutoIncrement]
        public int AlipayId { get; set; }

        //银行支付宝账号
        public string AlipayCode { get; set; }
        public string UserName { get; set; }

        //排序
        public int Sort { get; set; }

        //备注
        public string Remark { get; set; }
        public StatusEnum Status { get; set; }
    }
}
