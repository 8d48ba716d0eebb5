namespace WelviDor.Data.Model
{
    /// <summary>
    /// Status is nullable, so null is a separate state from StatusEnum.All.
    /// </summary>
    public class LogisticsQuery : QueryBase
    {
        /// <summary>
        /// LogisticsId
        /// </summary>
        public int LogisticsId { get; set; }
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
