using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 返点状态
    /// </summary>
    [Flags]
    public enum OrderCommisionStatus {
        /// <summary>
        /// 未处理
        /// </summary>
        [Description("未处理")]
        None = 0,
        /// <summary>
        /// 已处理
        /// </summary>
        [Description("已返佣")]
        Processed = 1,
        /// <summary>
        /// 处理中
        /// </summary>
        [Description("处理中")]
        Processing = 2
    }
}
