namespace WelviDor.Data.Model
{
    /// <summary>
    /// Selects banners by channel and position keys, not ids. IsDefaultDisplay is non-nullable, so
    /// it always holds a value.
    /// </summary>
    public class BannerModelQuery : QueryBase
    {
        /// <summary>
        /// 频道key
        /// </summary>
        public string ChannelKey { get; set; }
        /// <summary>
        /// 位置key
        /// </summary>
        public string PositionKey { get; set; }
        /// <summary>
        /// 是否默认展示 NoDefaultDisplay 非默认展示 DefaultDisplay 默认展示
        /// </summary>
        public DefaultDisplay IsDefaultDisplay { get; set; }
    }
}
