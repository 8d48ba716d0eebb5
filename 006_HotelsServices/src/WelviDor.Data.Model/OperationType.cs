using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 操作类型
    /// </summary>
    [Flags]
    public enum OperationType {
        /// <summary>
        /// 入账
        /// </summary>
        [Description("入账")]
        OperationIn = 0,
        /// <summary>
        /// 出账
        /// </summary>
        [Description("出账")]
        OperationOut = 1,
        /// <summary>
        /// Addition is OperationIn (0), which is also what an unset field holds.
        /// </summary>
        [Description("入账")]
        Addition = OperationIn,
    }
}
