namespace WelviDor.Data.Model
{
    /// <summary>
    /// Filters by qualification, chip, chip detail and product id. These are plain ints, so an
    /// omitted id arrives as 0.
    /// </summary>
    public class ChipQualificationQuery : QueryBase
    {
        /// <summary>
        /// ChipQualificationId
        /// </summary>
        public int ChipQualificationId { get; set; }
        /// <summary>
        /// 比赛Id
        /// </summary>
        public int ChipId { get; set; }
        /// <summary>
        /// ChipDetailId
        /// </summary>
        public int ChipDetailId { get; set; }
        /// <summary>
        /// Product
        /// </summary>
        public int ProductId { get; set; }
        /// <summary>
        /// 搜索内容
        /// </summary>
        public string SearchKey { get; set; }
    }
}
