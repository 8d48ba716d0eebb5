using System;

namespace WelviDor.Data.Model
{
    /// <summary>
    /// PayType and PayStatus are nullable while Type and TradeStatus are not, so only the first two
    /// can be left as null. Omitted StartDate and EndDate arrive as DateTime.MinValue.
    /// </summary>
    public class OrderQuery : QueryBase
    {
        /// <summary>
        /// OrderId
        /// </summary>
        public int OrderId { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderCode { get; set; }

        /// <summary>
        /// 搜索内容
        /// </summary>
        public string SearchKey { get; set; }
        /// <summary>
        /// 订单类型 1 开员购、2 月购、3 市购
        /// </summary>
        public OrderType Type { get; set; }
        /// <summary>
        /// 支付方式
        /// </summary>
        public PayType? PayType { get; set; }
        /// <summary>
        /// 支付状态 0
        /// </summary>
        public PayStatus? PayStatus { get; set; }
        /// <summary>
        /// 订单交易状态
        /// </summary>
        public OrderTradeStatus TradeStatus { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndDate { get; set; }

    }
}
