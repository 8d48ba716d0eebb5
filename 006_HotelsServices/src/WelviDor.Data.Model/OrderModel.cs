/*
 * Maps orders and order items to their tables and views through ServiceStack OrmLite attributes.
 * Two further views list accounts alongside orders or order counts. OrderInfo and OrderView each
 * compute IsPayable from status, payment state and the inherited CreateDate. Both this property
 * and OrderItemInfo.IsExistParam are marked Ignore, so they are evaluated on every read of the
 * object and are never stored.
 */
using System;
using System.Collections.Generic;
using ServiceStack.DataAnnotations;

namespace WelviDor.Data.Model
{
    /// <summary>
    /// Besides its columns, OrderInfo carries ChipDetailId and AddressId as ignored properties,
    /// which travel with the object in memory but are not saved to the Order table.
    /// </summary>
    [Alias("Order")]
    public class OrderInfo : TeamInfoBase
    {
        [AutoIncrement]
        [PrimaryKey]
        public int OrderId { get; set; }
        public string SysCode { get; set; }
        public string OrderCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        /// <summary>
        /// 订单总金额
        /// </summary>
        public decimal TotalFee { get; set; }
        public string Params { get; set; }
        public string Tag { get; set; }
        /// <summary>
        /// 来源类型
        /// </summary>
        public OrderType Type { get; set; }
        public string TripCode { get; set; }
        /// <summary>
        /// 快递公司编码
        /// </summary>
        public string ExpressCompany { get; set; }
        public int RelationId { get; set; }
        public PayType PayType { get; set; }
        public PayStatus PayStatus { get; set; }
        public DateTime PayDate { get; set; }
        public string Icon { get; set; }
        public string OrderFrom { get; set; }
        /// <summary>
        /// 第三方支付返回中必传的参数
        /// </summary>
        public string PrepayId { get; set; }
        public string Remark { get; set; }
        public OrderStatus Status { get; set; }
        public OrderTradeStatus TradeStatus { get; set; }
        /// <summary>
        /// 迎宾毯抢购状态
        /// </summary>
        public OrderChipStatus OrderChipStatus { get; set; }
        /// <summary>
        /// 合伙人佣金结算状态
        /// </summary>
        public OrderCommisionStatus CommisionStatus { get; set; }
        /// <summary>
        /// 抢购是否成功
        /// </summary>
        public bool IsChipSuccess { get; set; }
        /// <summary>
        /// An order is payable only while all three checks hold: Status is at or below Unpaid by
        /// underlying enum value, PayStatus is Waiting, and less than 14 days have passed since
        /// CreateDate. For example, an order created at 10:00 on day 0 is still payable at 09:59 on
        /// day 14 but not at 10:00, because the comparison is strict. The comparison uses local
        /// DateTime.Now.
        /// </summary>
        [Ignore]
        public bool IsPayable
        {
            get 
            {
                return Status <= OrderStatus.Unpaid
                    && PayStatus == PayStatus.Waiting
                    && this.CreateDate.AddDays(14) > DateTime.Now;
            }
            
        }
		/// <summary>
        /// 逻辑ID
        /// </summary>
        [Ignore]
        public int ChipDetailId { get; set; }
        /// <summary>
        /// 逻辑ID 收货地址
        /// </summary>
        [Ignore]
        public int AddressId { get; set; }
    }

    /// <summary>
    /// Adds AccountName and Picture to the order columns and declares no primary key attribute.
    /// </summary>
    [Alias("v_Order")]
    public class OrderView : TeamInfoBase
    {
        public int OrderId { get; set; }
        public string SysCode { get; set; }
        public string OrderCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public decimal TotalFee { get; set; }
        public string Params { get; set; }
        public string Tag { get; set; }
        public OrderType Type { get; set; }
         public string TripCode { get; set; }
        public string ExpressCompany { get; set; }
        public int RelationId { get; set; }
        public PayType PayType { get; set; }
        public PayStatus PayStatus { get; set; }
        public DateTime PayDate { get; set; }
        public string Icon { get; set; }
        public string OrderFrom { get; set; }
        /// <summary>
        /// 第三方支付返回中必传的参数
        /// </summary>
        public string PrepayId { get; set; }
        public string Remark { get; set; }
        public OrderStatus Status { get; set; }
        public OrderTradeStatus TradeStatus { get; set; }
        /// <summary>
        /// 迎宾毯抢购状态
        /// </summary>
        public OrderChipStatus OrderChipStatus { get; set; }
        /// <summary>
        /// 合伙人佣金结算状态
        /// </summary>
        public OrderCommisionStatus CommisionStatus { get; set; }
        public string AccountName { get; set; }
        public string Picture { get; set; }
        /// <summary>
        /// 抢购是否成功
        /// </summary>
        public bool IsChipSuccess { get; set; }
        /// <summary>
        /// Same rule as OrderInfo.IsPayable, so both properties must be changed together to give
        /// the same answer.
        /// </summary>
        [Ignore]
        public bool IsPayable
        {
            get
            {
                return Status <= OrderStatus.Unpaid
                    && PayStatus == PayStatus.Waiting
                    && this.CreateDate.AddDays(14) > DateTime.Now;
            }

        }
    }

    /// <summary>
    /// Combines item columns with order-level payment fields such as OrderCode, PayType and
    /// PayStatus, plus account display fields.
    /// </summary>
    [Alias("v_orderItem")]
    public class OrderItemView : TeamInfoBase
    {
        public int OrderItemId { get; set; }  
        public int OrderId { get; set; }
        public int RelationId { get; set; }
        public string TripCode { get; set; }
        public Decimal Price { get; set; }
		public int ProductId { get; set; }
		public string ProductName { get; set; }
        public string ProductParam { get; set; }
        public OrderType Type { get; set; }
        public OrderItemStatus Status { get; set; }

        public string OrderCode { get; set; }
        public string SysCode { get; set; }
        public PayType PayType { get; set; }
        public DateTime PayDate { get; set; }
        public PayStatus PayStatus { get; set; }
        public string Picture { get; set; }
        public string AccountName { get; set; }
    }
	
	/// <summary>
	/// Price and Qty are stored separately, and no line total is stored on the item.
	/// </summary>
	[Alias("OrderItem")]
    public class OrderItemInfo : TeamInfoBase
    {
        [AutoIncrement]
        [PrimaryKey]
        public int OrderItemId { get; set; }
        public int OrderId { get; set; }
        public string OrderCode { get; set; }
        public int ProductId { get; set; }
        public int Qty { get; set; }
		public string ProductName { get; set; }
        public string Icon { get; set; }
        /// <summary>
        /// 来源类型
        /// </summary>
        public OrderType Type { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// 抢购资格ID
        /// </summary>
        public int ChipQualificationId { get; set; }
        public string Remark { get; set; }
        public OrderItemStatus Status { get; set; }
        /// <summary>
        /// 送达编码
        /// </summary>
        public string TripCode { get; set; }
        /// <summary>
        /// 关联ID
        /// </summary>
        public int RelationId { get; set; }
        /// <summary>
        /// 产品附件
        /// </summary>
        public string ProductParam { get; set; }
        /// <summary>
        /// Returns true for any non-empty ProductParam, including whitespace-only text; it returns
        /// false only for null or an empty string.
        /// </summary>
        [Ignore]
        public bool IsExistParam
        {
            get
            {
                if (string.IsNullOrEmpty(ProductParam))
                {
                    return false;
                }
                return true;
            }
        }
    }

    /// <summary>
    /// AccountId carries the key attributes even though the row also holds an OrderId and SysCode.
    /// </summary>
    [Alias("v_order_notexits_accountamountlog")]
    public class OrderNotExitsAccountAmountView : TeamInfoBase
    {
        [AutoIncrement]
        [PrimaryKey]
        public int AccountId { get; set; }
        public string AccountName { get; set; }
        public int OrderId { get; set; }
        public int SysCode { get; set; }
    }

    /// <summary>
    /// ParentId together with ChildList lets these rows be arranged as a tree of accounts, each
    /// carrying an OrderCount.
    /// </summary>
    [Alias("v_account_notexits_accountamountlogcount")]
    public class accountNotExitsAccountAmountlogcountView : TeamInfoBase
    {
        [AutoIncrement]
        [PrimaryKey]
        public int AccountId { get; set; }
        public int ParentId { get; set; }
        public string AccountName { get; set; }
        public int OrderCount { get; set; }

        /// <summary>
        /// Ignored by OrmLite, so reading the view leaves it null; any nesting has to be built in
        /// code after the rows are loaded.
        /// </summary>
        [Ignore]
        public List<accountNotExitsAccountAmountlogcountView> ChildList { get; set; }
    }

}
