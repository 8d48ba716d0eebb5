using System;

namespace WelviDor.Data.Model
{
    /// <summary>
    /// Channel and position can be given by id or by key. Unset StartDate and EndDate arrive as
    /// DateTime.MinValue. TargetType is nullable, so null differs from every target type.
    /// </summary>
    public class BannerQuery : QueryBase
    {
        /// <summary>
        /// Banner Id
        /// </summary>
        public int BannerId { get; set; }
        /// <summary>
        /// 频道Id
        /// </summary>
        public int ChannelId { get; set; }
        /// <summary>
        /// 频道key
        /// </summary>
        public string ChannelKey { get; set; }
        /// <summary>
        /// PositionId
        /// </summary>
        public int PositionId { get; set; }
        /// <summary>
        /// 位置key
        /// </summary>
        public string PositionKey { get; set; }
        /// <summary>
        /// 搜索内容
        /// </summary>
        public string SearchKey { get; set; }
        /// <summary>
        /// 展示时间
        /// </summary>
        public DateTime StartDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndDate { get; set; }
        /// <summary>
        /// 状态 
        /// StatusEnum.All 全部数据
        /// </summary>
        public StatusEnum Status { get; set; }
        /// <summary>
        /// 站内，站外
        /// </summary>
        public BannerTargetType? TargetType { get; set; }
    }
}
