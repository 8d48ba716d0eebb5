/*
 * ServiceStack OrmLite mapping of a banner record read from v_banner. It holds the channel and
 * position ids and keys, the HTML content, the jump target and type, and the display window with
 * sort order and status.
 */
using System;
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    /// <summary>
    /// Alias maps this class to the database object named v_banner instead of the class name.
    /// </summary>
    [Alias("v_banner")]
    public class BannerView : TeamInfoBase
    {
        /// <summary>
        /// Marked auto-increment, so the database assigns the id on insert.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public int BannerId { get; set; }

        public int ChannelId { get; set; }

        public string ChannelKey { get; set; }

        public int PositionId { get; set; }

        public string PositionKey { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 内容（HTML）
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 跳转目标
        /// </summary>
        public string Target { get; set; }

        public BannerTargetType TargetType { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public int ReadNumber { get; set; }

        public int Sort { get; set; }

        public StatusEnum Status { get; set; }
    }
}
