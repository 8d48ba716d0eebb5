/*
 * Product list categories numbered 0 to 3. The enum is not marked [Flags], and Collect (0) is the
 * default.
 */
using System.ComponentModel;

namespace WelviDor.Data.Model {
    public enum GoodsType {
        [Description("常用产品")]
        Collect = 0,
        [Description("团队产品")]
        Team = 1,
        [Description("分享的")]
        Share = 2,
        [Description("查询")]
        Search = 3,
    }
}
