/*
 * Red packet kinds 1 and 2, aliased as Login and Recommend. The same-named AmountType members are
 * 4 and 5, so casting between the two enums changes meaning.
 */
using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 红包类型
    /// </summary>
    [Flags]
    public enum RedPacketType {
        /// <summary>
        /// 登录奖励
        /// </summary>
        [Description("登录奖励")]
        SignRedPacket =1,
        /// <summary>
        /// 推荐奖励
        /// </summary>
        [Description("推荐奖励")]
        RecommendRedPacket =2,
        [Description("登录奖励")]
        Login = SignRedPacket,
        [Description("推荐奖励")]
        Recommend = RecommendRedPacket,
    }
}
