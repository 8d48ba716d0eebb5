namespace WelviDor.Data.Model
{
    /// <summary>
    /// Mirrors the editable fields of LogisticsInfo without the team fields. LogisticsId is a plain
    /// int, so an omitted id arrives as 0.
    /// </summary>
    public class LogisticsPost : QueryBase
    {
        /// <summary>
        /// LogisticsId
        /// </summary>
        public int LogisticsId { get; set; }
        /// <summary>
        /// 物流名称
        /// </summary>
        public string LogisticsName { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Subject { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int Sort { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public StatusEnum Status { get; set; }
    }
}
