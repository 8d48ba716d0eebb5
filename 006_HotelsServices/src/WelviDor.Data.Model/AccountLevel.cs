/*
 * Membership tiers numbered 0 to 4, each with a Description label. The second block of names are
 * aliases that reuse those five values and labels, so storing either name writes the same number.
 */
using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 商城会员等级
    /// </summary>
    [Flags]
    public enum AccountLevel {
        [Description("普通会员")]
        Guest = 0,
        [Description("优选会员")]
        Ordinary = 1,
        [Description("银牌大使")]
        SilverMedal = 2, 
        [Description("金牌总监")]
        GoldMedal = 3, 
        [Description("全民合伙人")]
        Partner = 4,
        [Description("普通会员")]
        Buyer = Guest,
        [Description("优选会员")]
        SupplyChainPlatformVIP = Ordinary,
        [Description("银牌大使")]
        SupplyChainPlatformSVIP = SilverMedal,
        [Description("金牌总监")]
        PartnerInternal = GoldMedal,
        [Description("全民合伙人")]
        PartnerShare = Partner,
    }
}
