using System;

namespace WelviDor.Data.Model
{
    /// <summary>
    /// Type, PayStatus and OrderChipStatus are non-nullable. IsChipSuccess is a nullable bool, so
    /// null, true and false are three separate states.
    /// </summary>
    public class OrderChipQuery : QueryBase
    {
        /// <summary>
        /// OrderId
        /// </summary>
        public int OrderId { get; set; }
        /// <summary>
        /// 搜索内容
        /// </summary>
        public string SearchKey { get; set; }
        /// <summary>
        /// 订单类型 1 开员购、2 月购、3 市购
        /// </summary>
        public OrderType Type { get; set; }
        /// <summary>
        /// 支付状态 0
        /// </summary>
        public PayStatus PayStatus { get; set; }
        /// <summary>
        /// 竞猜排队状态
        /// </summary>
        public OrderChipStatus OrderChipStatus { get; set; }
        /// <summary>
        /// 是否中奖
        /// </summary>
        public bool? IsChipSuccess { get; set; }

    }
}
