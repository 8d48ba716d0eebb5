using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// Mirrors ChipAccountType member for member, with the same numbers and descriptions.
    /// </summary>
    [Flags]
    public enum PartChipType 
    {
        /// <summary>
        /// 默认
        /// </summary>
        [Description("全部")]
        None = 0,
        /// <summary>
        /// 参与认购
        /// </summary>
        [Description("参与认购")]
        Participat = 10,
        /// <summary>
        /// 未认购
        /// </summary>
        [Description("未参与认购")]
        NoParticipat = 20,
    }
}
