/*
 * Withdrawal audit states numbered 1 to 4, with no zero member, so an unset value has no name.
 * PendingReview, Disable and Objection alias WithdrawalRequest, Fail and Auditing, and keep their
 * labels.
 */
using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 审核状态
    /// </summary>
    [Flags]
    public enum WithdrawalAuditingStatus {
        /// <summary>
        /// 待转账
        /// </summary>
        [Description("待转账")]
        Auditing = 1,
        [Description("驳回")]
        Fail = 2,
        /// <summary>
        /// 提现申请
        /// </summary>
        [Description("已申请提现")]
        WithdrawalRequest = 3,
        /// <summary>
        /// 转账成功
        /// </summary>
        [Description("成功")]
        Success = 4,
        [Description("已申请提现")]
        PendingReview = WithdrawalRequest,
        [Description("驳回")]
        Disable = Fail,
        [Description("待转账")]
        Objection = Auditing,
    }
}
