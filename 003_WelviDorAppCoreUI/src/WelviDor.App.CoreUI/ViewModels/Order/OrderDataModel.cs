/*
 * Plain data holders for an order view. OrderDataModel bundles one order with its status text,
 * item count, address, item list and six action commands, each paired with a boolean that says
 * whether its button is shown. StatuslineModel holds a text color and a line color, as strings,
 * for five status entries. Neither type raises change notifications, so later changes to their
 * properties are not pushed to a bound view.
 */
using WelviDor.Data.Model;
using System.Collections.Generic;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class OrderDataModel
    {
        /// <summary>
        /// 订单对象
        /// </summary>
        public OrderInfo Order { get; set; }

        /// <summary>
        /// 状态描述
        /// </summary>
        public string OrderStatusDesc { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        public int ItemCount { get; set; }

        /// <summary>
        /// 订单地址
        /// </summary>
        public OrderAddressView OrderAddress { get; set; }

        /// <summary>
        /// 订单商品列表
        /// </summary>
        public List<OrderItemInfo> ItemList { get; set; }

        /// <summary>
        /// Each command here has a matching visibility flag further down with the same stem, for
        /// example PayCommand with IsVisiblePay and CommentCommand with IsVisibleComment.
        /// </summary>
        public System.Windows.Input.ICommand CancelCommand { get; set; }
        
        public System.Windows.Input.ICommand PayCommand { get; set; }

        public System.Windows.Input.ICommand HomeCommand { get; set; }

        public System.Windows.Input.ICommand ConfirmReceiptCommand { get; set; }

        public System.Windows.Input.ICommand CommentCommand { get; set; }

        public System.Windows.Input.ICommand LookCommentCommand { get; set; }
       
        /// <summary>
        /// 取消按钮显示
        /// </summary>
        public bool IsVisibleCancel { get; set; }

        /// <summary>
        /// 支付按钮显示
        /// </summary>
        public bool IsVisiblePay { get; set; }

        /// <summary>
        /// 申请供货按钮显示
        /// </summary>
        public bool IsVisibleHome { get; set; }

        /// <summary>
        /// 确认收货按钮
        /// </summary>
        public bool IsVisibleConfirmReceipt { get; set; }

        /// <summary>
        /// 评论按钮
        /// </summary>
        public bool IsVisibleComment { get; set; }

        /// <summary>
        /// 查看评论按钮
        /// </summary>
        public bool IsVisibleLookComment { get; set; }
    }

    /// <summary>
    /// One text color and one line color for each of the All, Pay, Send, Finish and Cancel entries,
    /// stored as plain strings rather than parsed colors.
    /// </summary>
    public class StatuslineModel
    {
        public string AllTextColor { get; set; }

        public string AllLineColor { get; set; }

        public string PayTextColor { get; set; }

        public string PayLineColor { get; set; }

        public string SendTextColor { get; set; }

        public string SendLineColor { get; set; }

        public string FinishTextColor { get; set; }

        public string FinishLineColor { get; set; }

        public string CancelTextColor { get; set; }

        public string CancelLineColor { get; set; }
    }


}
