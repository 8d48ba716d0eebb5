using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 广告类型
    /// </summary>
    [Flags]
    public enum PositionType {
        /// <summary>
        /// 默认值
        /// </summary>
        [Description("产品")]
        None = 0,
        /// <summary>
        /// 广告
        /// </summary>
        [Description("广告")]
        Ad = 1,
    }
}
