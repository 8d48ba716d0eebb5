using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 时间类型
    /// </summary>
    [Flags]
    public enum TimeType {
        /// <summary>
        /// 今天
        /// </summary>
        [Description("今天")]
        Day = 0,
        /// <summary>
        /// 本周
        /// </summary>
        [Description("本周")]
        Week = 1,
        /// <summary>
        /// 本月
        /// </summary>
        [Description("本月")]
        Month = 2,
        /// <summary>
        /// 本年
        /// </summary>
        [Description("本年")]
        Year = 3,
    }
}
