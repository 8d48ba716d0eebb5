/*
 * Order kinds: Product (0, the default), Chip (1) and Other (100). SelfOrder and
 * ShoppingRegistration both alias Chip, and Common aliases Product, each keeping its target's
 * label.
 */
using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 订单类型
    /// </summary>
    [Flags]
    public enum OrderType {
        [Description("商城产品单")]
        Product = 0,
        [Description("认筹产品单")]
        Chip = 1,
        [Description("其他")]
        Other = 100,
        [Description("认筹产品单")]
        SelfOrder = Chip,
        [Description("认筹产品单")]
        ShoppingRegistration = Chip,
        [Description("商城产品单")]
        Common = Product,
    }
}
