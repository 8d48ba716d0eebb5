/*
 * Row shape of the v_chipdetail database view. It has the same fields as ChipDetailInfo except
 * ChipAccountType, plus product fields such as name, price, type name, code, image, quantity,
 * status, deletion flag and sort.
 */
using ServiceStack.DataAnnotations;
using System;

namespace WelviDor.Data.Model
{
    [Alias("v_chipdetail")]
    public class ChipDetailView : TeamInfoBase
    {
        public int ChipDetailId { get; set; }

        public int ProductId { get; set; }

        public string Img { get; set; }

        public int ChipId { get; set; }

        public int ChipCount { get; set; }

        public int ChipSuccessCount { get; set; }

        public int ChipUserCount { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Remark { get; set; }
        /// <summary>
        /// 获奖者可领取的奖励
        /// </summary>
        public string Reward { get; set; }

        public StatusEnum Status { get; set; }

        public ChipDetailStatus ChipDetailStatus { get; set; }

        public string ProductName { get; set; }

        public decimal Price { get; set; }

        public string ProductTypeName { get; set; }

        public string Code { get; set; }

        /// <summary>
        /// ProductImg is kept apart from Img, which is the detail row's own image.
        /// </summary>
        public string ProductImg { get; set; }

        public int Qty { get; set; }

        public ProductType Type { get; set; }

        /// <summary>
        /// ProductStatus belongs to the product and is distinct from Status, which belongs to the
        /// detail row.
        /// </summary>
        public StatusEnum ProductStatus { get; set; }

        public bool ProductIsDelete { get; set; }

        public int Sort { get; set; }
    }
}
