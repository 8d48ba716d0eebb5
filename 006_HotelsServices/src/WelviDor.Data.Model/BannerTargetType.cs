using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    /// <summary>
    /// None (0) carries the news-detail description, so an unset target shows as 新闻详情; NoLink (4)
    /// is the member meaning no navigation.
    /// </summary>
    [Flags]
    public enum BannerTargetType {
        /// <summary>
        /// 新闻详情
        /// </summary>
        [Description("新闻详情")]
        None = 0,
        /// <summary>
        /// 搜索产品
        /// </summary>
        [Description("产品搜索")]
        ProductSearch = 1,
        /// <summary>
        /// 产品详情
        /// </summary>
        [Description("产品详情")]
        ProductDetail = 2,
        /// <summary>
        /// 网页链接
        /// </summary>
        [Description("网页地址")]
        WebLink = 3,
        /// <summary>
        /// 无需跳转
        /// </summary>
        [Description("无需跳转")]
        NoLink = 4,
        [Description("认购列表")]
        ChipProduct = 5,
    }
}
