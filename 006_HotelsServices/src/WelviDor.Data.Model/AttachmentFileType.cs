using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// 附件类型
    /// </summary>
    [Flags]
    public enum AttachmentFileType
    {
        /// <summary>
        /// 默认值
        /// </summary>
        [Description("默认")]
        None = 0,
        /// <summary>
        /// 广告附件
        /// </summary>
        [Description("广告")]
        Banner = 60001,
        /// <summary>
        /// 产品附件
        /// </summary>
        [Description("产品")]
        Product = 60002,
        /// <summary>
        /// 评论附件
        /// </summary>
        [Description("评论")]
        ProductComment = 60003,
        /// <summary>
        /// 产品分类的
        /// </summary>
        [Description("产品分类")]
        ProductSubType = 60004,
        /// <summary>
        /// 产品推荐
        /// </summary>
        [Description("产品推荐")]
        ProductRecommend = 60005,
        /// <summary>
        /// 产品认购
        /// </summary>
        [Description("认购产品")]
        ProductChip = 60006,
    }
}
