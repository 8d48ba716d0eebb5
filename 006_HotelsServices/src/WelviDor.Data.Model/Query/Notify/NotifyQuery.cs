namespace WelviDor.Data.Model
{
    /// <summary>
    /// AccountId is a plain int, so an omitted id arrives as 0. Status is nullable, unlike
    /// AccountId.
    /// </summary>
    public class NotifyQuery : QueryBase
    {
        /// <summary>
        /// NotifyId
        /// </summary>
        public int NotifyId { get; set; }
        /// <summary>
        /// 关联Id
        /// </summary>
        public int AccountId { get; set; }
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
