using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// Values rise by 10 in the order a chip period advances: created, qualification count set,
    /// members matched.
    /// </summary>
    [Flags]
    public enum ChipDetailStatus {
        /// <summary>
        /// 默认
        /// </summary>
        [Description("默认")]
        None = 0,
        /// <summary>
        /// 创建认购期数
        /// </summary>
        [Description("创建")]
        Create = 10,
        /// <summary>
        /// 设置资格
        /// </summary>
        [Description("已设置资格数")]
        ChipQualificationCount = 20,
        /// <summary>
        /// 匹配会员
        /// </summary>
        [Description("已匹配会员")]
        MatchingMember = 30,
    }
}
