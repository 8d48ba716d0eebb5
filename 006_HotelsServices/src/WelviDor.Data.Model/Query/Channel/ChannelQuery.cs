namespace WelviDor.Data.Model
{
    /// <summary>
    /// Status is nullable, so null is a separate state from StatusEnum.All.
    /// </summary>
    public class ChannelQuery : QueryBase
    {
        /// <summary>
        /// ChannelId
        /// </summary>
        public int ChannelId { get; set; }
        /// <summary>
        /// 搜索内容
        /// </summary>
        public string SearchKey { get; set; }
        /// <summary>
        /// 状态 
        /// StatusEnum.All 全部数据
        /// </summary>
        public StatusEnum? Status { get; set; }
    }
}
