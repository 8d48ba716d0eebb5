/*
 * Maps a ServiceStack OrmLite row of the ChipDetail table, with product, count, date-range and
 * status columns plus the TeamId and CreateAccountId inherited from TeamInfoBase.
 */
namespace WelviDor.Data.Model
{
    using ServiceStack.DataAnnotations;
    using System;


    [Alias("ChipDetail")]
    public class ChipDetailInfo : TeamInfoBase
    {
        /// <summary>
        /// The database generates this key on insert, so callers leave it unset when adding a row.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public int ChipDetailId { get; set; }

        public int ProductId { get; set; }

        public string Img { get; set; }

        public int ChipId { get; set; }

        public int ChipCount { get; set; }

        public int ChipSuccessCount { get; set; }

        public int ChipUserCount { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
        /// <summary>
        /// 获奖者可领取的奖励
        /// </summary>
        public string Reward { get; set; }

        public string Remark { get; set; }

        public StatusEnum Status { get; set; }

        public ChipDetailStatus ChipDetailStatus { get; set; }

        public ChipAccountType ChipAccountType { get; set; }
    }
}
