/*
 * Read model mapped through its Alias to v_recommend. It carries the RecommendInfo columns, with
 * the recommendation image named RecommendImg instead of Img. It also adds channel, position and
 * product columns such as ChannelKey, PositionName, ProductCode, Price and ProductStatus.
 */
using System;
using ServiceStack.DataAnnotations;
using ServiceStack;

namespace WelviDor.Data.Model {
    [Alias("v_recommend")]
    public class RecommendView : TeamInfoBase {

        [PrimaryKey]
        [AutoIncrement]
        public Int32 RecommendId { get; set; }


        public Int32 ChannelId { get; set; }


        public Int32 PositionId { get; set; }


        public Int32 ProductId { get; set; }


        public String Name { get; set; }


        public String Title { get; set; }


        public String RecommendImg { get; set; }


        public String Target { get; set; }


        public DateTime StartDate { get; set; }


        public DateTime EndDate { get; set; }


        public String Remark { get; set; }


        public Int32 Sort { get; set; }


        public StatusEnum Status { get; set; }


        public String ChannelKey { get; set; }


        public String ChannelName { get; set; }


        public String PositionKey { get; set; }


        public String PositionName { get; set; }


        public String ProductName { get; set; }


        public String ProductCode { get; set; }


        public DefaultDisplay IsDefaultDisplay { get; set; }

        public string Type { get; set; }

        /// <summary>
        /// Separate from RecommendImg; this class reads both columns.
        /// </summary>
        public string Img { get; set; }

        public decimal Price { get; set; }

        public decimal MarketPrice { get; set; }

        public int SalesCount { get; set; }

        public int Qty { get; set; }

        /// <summary>
        /// Distinct from Status, so the recommendation and its product each keep their own
        /// StatusEnum value.
        /// </summary>
        public StatusEnum ProductStatus { get; set; }

    }
}
