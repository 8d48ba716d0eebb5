/*
 * Two-state display switch, None (0) or Display (1). True and Yes alias Display, and No and NoSet
 * alias None, each keeping its target's label.
 */
using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 显示默认
    /// </summary>
    [Flags]
    public enum DefaultDisplay {
        /// <summary>
        /// 不
        /// </summary>
        [Description("默认")]
        None = 0,
        /// <summary>
        /// 是的
        /// </summary>
        [Description("显示")]
        Display = 1,
        [Description("显示")]
        True = Display,
        [Description("显示")]
        Yes = Display,
        [Description("默认")]
        No = None,
        [Description("默认")]
        NoSet = None,
    }
}
