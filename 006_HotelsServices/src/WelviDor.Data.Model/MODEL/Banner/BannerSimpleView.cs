namespace WelviDor.Data.Model
{
    /// <summary>
    /// Banner 简要信息（首页导航、轮播、公告）
    /// </summary>
    public class BannerSimpleView : TeamInfoBase
    {
        public int BannerId { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 跳转目标
        /// </summary>
        public string Target { get; set; }

        public BannerTargetType TargetType { get; set; }

        /// <summary>
        /// 阅读数
        /// </summary>
        public int ReadNumber { get; set; }
    }
}
