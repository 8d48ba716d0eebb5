/*
 * Row type for recommendation entries, mapped by ServiceStack OrmLite to the Recommend table
 * through its Alias attribute. RecommendId is an auto-incremented primary key that the database
 * assigns on insert.
 */
using System;
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model {
    [Alias("Recommend")]
    public class RecommendInfo : TeamInfoBase {

        [AutoIncrement]
        [PrimaryKey]
        public Int32 RecommendId { get; set; }


        public Int32 ChannelId { get; set; }


        public Int32 PositionId { get; set; }


        public Int32 ProductId { get; set; }


        public String Name { get; set; }


        public String Title { get; set; }


        public String Img { get; set; }


        public String Target { get; set; }


        /// <summary>
        /// This field and EndDate are non-nullable, so a row with no date set holds
        /// DateTime.MinValue.
        /// </summary>
        public DateTime StartDate { get; set; }


        public DateTime EndDate { get; set; }


        public String Remark { get; set; }


        public Int32 Sort { get; set; }


        public StatusEnum Status { get; set; }


        public DefaultDisplay IsDefaultDisplay { get; set; }


    }
}
