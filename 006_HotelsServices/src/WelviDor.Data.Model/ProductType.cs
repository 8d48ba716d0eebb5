/*
 * Product kind: 0 for regular goods and 1 for subscription goods. Chip aliases ChipProduct.
 */
using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    [Flags]
    public enum ProductType {
        [Description("商品")]
        Product = 0,
        [Description("认购商品")]
        ChipProduct = 1,
        [Description("认购商品")]
        Chip = ChipProduct,
    }
}
