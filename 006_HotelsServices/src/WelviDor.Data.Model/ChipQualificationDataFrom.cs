using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// Register is 0, so a qualification whose source was never set reads as registration.
    /// </summary>
    [Flags]
    public enum ChipQualificationDataFrom 
    {
        /// <summary>
        /// 注册
        /// </summary>
        [Description("注册")]
        Register = 0,
        /// <summary>
        /// 随机抽取
        /// </summary>
        [Description("随机")]
        Random = 1,
        /// <summary>
        /// 手动添加
        /// </summary>
        [Description("手动添加")]
        Manual = 2,
    }
}
