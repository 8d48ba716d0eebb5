/*
 * Device platform: Android is 0, so an unset value reads as Android; iOS is 1.
 */
using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 运行版本
    /// </summary>
    [Flags]
    public enum SSDeviceType {
        [Description("Android")]
        Android = 0,
        [Description("iOS")]
        iOS = 1,
    }
}
