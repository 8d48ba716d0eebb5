/*
 * Bundles an AccountSimpleInfo with a ParentAccountName string, a PushCount and six decimal team
 * totals. With no OrmLite attributes or logic, every value is set by whatever code builds it.
 */
using WelviDor.Data.Model;

namespace WelviDor.Data.Model
{
    public class AccountDataModel
    {
        public AccountSimpleInfo Account { get; set; }
        public string ParentAccountName { get; set; }

        //推荐人数
        public int PushCount { get; set; }

        //总购物金额
        public decimal TeamShopCommision { get; set; }
        //总代餐卡分红金额
        public decimal TeamChipCommision { get; set; }
        //总提现金额
        public decimal TeamOutAmount { get; set; }
        //会员级次昨日佣金
        public decimal TeamLevelCommision { get; set; }

        //退款
        public decimal TeamRefundAmount { get; set; }
        //下线累计未退款
        public decimal TeamNoRefundAmount { get; set; }
    }
}
