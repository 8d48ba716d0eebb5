namespace WelviDor.Data.Model
{
    /// <summary>
    /// Its fields match ChipDetailQuery and ChipDetailTodayQuery exactly. Status is nullable, so
    /// null differs from any status.
    /// </summary>
    public class ChipDetailHistoryQuery : QueryBase
    {
        /// <summary>
        /// ChipDetailId
        /// </summary>
        public int ChipDetailId { get; set; }
        /// <summary>
        /// 比赛Id
        /// </summary>
        public int ChipId { get; set; }
        /// <summary>
        /// 搜索内容
        /// </summary>
        public string SearchKey { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public StatusEnum? Status { get; set; }
    }
}
