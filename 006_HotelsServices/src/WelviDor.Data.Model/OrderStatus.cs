using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 订单状态
    /// </summary>
    [Flags]
    public enum OrderStatus {
        /// <summary>
        /// 默认
        /// </summary>
        [Description("默认")]
        None = 0,
        /// <summary>
        /// 启用
        /// </summary>
        [Description("启用")]
        Enable = 1,
        /// <summary>
        /// 禁用
        /// </summary>
        [Description("禁用")]
        Disable = 2,
        /// <summary>
        /// Unpaid shares 1 with Enable, so it carries Enable's Description, not an unpaid label.
        /// </summary>
        [Description("启用")]
        Unpaid = Enable,
    }
}
