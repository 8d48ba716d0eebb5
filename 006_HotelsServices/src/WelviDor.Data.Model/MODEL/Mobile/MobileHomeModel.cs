using System.Collections.Generic;

namespace WelviDor.Data.Model
{
    /// <summary>
    /// The navigation, banner and news lists share the BannerSimpleView shape. The brand and
    /// recommend lists use RecommendView.
    /// </summary>
    public class MobileHomeModel : InfoBase
    {
        /// <summary>
        /// 导航
        /// </summary>
        public List<BannerSimpleView> NavigationList { get; set; }
        /// <summary>
        /// 轮播
        /// </summary>
        public List<BannerSimpleView> BannerList { get; set; }
        /// <summary>
        /// 公告列表
        /// </summary>
        public List<BannerSimpleView> NewsList { get; set; }
        /// <summary>
        /// 品牌 直供
        /// </summary>
        public List<RecommendView> BrandDirectSupplyList { get; set; }
        /// <summary>
        /// 推荐列表
        /// </summary>
        public List<RecommendView> RecommendList { get; set; }
    }
}
