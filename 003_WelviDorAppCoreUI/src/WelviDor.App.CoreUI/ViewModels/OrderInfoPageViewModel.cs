/*
 * Loads one order's detail by id and turns it into display state for the order detail page. That
 * state covers the formatted address, phone, icons and tracking text, the totals, a status banner
 * in TradeModel, and flags that show or hide each action button. The actions that change the order
 * (cancel and confirm receipt) call the server and then reload through GetMyOrderAsync, so after a
 * successful call the flags and banner are rebuilt from fresh server data. Comment, LookComment
 * and PayOrder navigate to other pages, passing a ProductCommentModel or the order code as the
 * "Data" parameter. Every command except HomeCommand reads OrderData, so each assumes a successful
 * load has already happened.
 */
using Acr.UserDialogs;
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.App.CoreBase.EffectCode;
using WelviDor.Data;
using WelviDor.Data.Model;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class OrderInfoPageViewModel : BaseViewModel
    {
        public OrderInfoPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }
        private readonly INavigationService _navigationService;

        private OrderModel _corderData;
        public OrderModel OrderData
        {
            get { return _corderData; }
            set { SetProperty(ref _corderData, value); }
        }

        private decimal _productTotalPrice;
        public decimal ProductTotalPrice
        {
            get { return _productTotalPrice; }
            set { SetProperty(ref _productTotalPrice, value); }
        }

        public decimal TripPrice { get; set; }//运费

        private decimal _totalPrice;
        public decimal TotalPrice
        {
            get { return _totalPrice; }
            set { SetProperty(ref _totalPrice, value); }
        }

        private TradeModel _tradeModel;

        public TradeModel TradeModel
        {
            get { return _tradeModel; }
            set { SetProperty(ref _tradeModel, value); }
        }

        private bool isChipResult;

        public bool IsChipResult
        {
            get { return isChipResult; }
            set { SetProperty(ref isChipResult, value); }
        }

        private ChipResultModel chipResult;

        public ChipResultModel ChipResult
        {
            get { return chipResult; }
            set { SetProperty(ref chipResult, value); }
        }

        private bool _isPay;

        public bool IsPay
        {
            get { return _isPay; }
            set { SetProperty(ref _isPay, value); }
        }

        private string _payType;

        public string PayType
        {
            get { return _payType; }
            set { SetProperty(ref _payType, value); }
        }

        private bool _isVisibleConfirmReceipt;

        public bool IsVisibleConfirmReceipt
        {
            get { return _isVisibleConfirmReceipt; }
            set { SetProperty(ref _isVisibleConfirmReceipt, value); }
        }

        private bool _isVisibleHome;

        public bool IsVisibleHome
        {
            get { return _isVisibleHome; }
            set { SetProperty(ref _isVisibleHome, value); }
        }

        private bool _isVisibleComment;

        public bool IsVisibleComment
        {
            get { return _isVisibleComment; }
            set { SetProperty(ref _isVisibleComment, value); }
        }

        private bool _isVisibleLookComment;

        public bool IsVisibleLookComment
        {
            get { return _isVisibleLookComment; }
            set { SetProperty(ref _isVisibleLookComment, value); }
        }

        private bool _isVisibleCancel;

        public bool IsVisibleCancel
        {
            get { return _isVisibleCancel; }
            set { SetProperty(ref _isVisibleCancel, value); }
        }

        private bool _isVisiblePay;

        public bool IsVisiblePay
        {
            get { return _isVisiblePay; }
            set { SetProperty(ref _isVisiblePay, value); }
        }

        private ICommand commentCommand;

        /// <summary>
        /// Opens the comment page in write mode through Comment.
        /// </summary>
        public ICommand CommentCommand => commentCommand ?? (commentCommand = new Command(() =>
        {
            Comment();
        }));

        private ICommand lookCommentCommand;

        public ICommand LookCommentCommand => lookCommentCommand ?? (lookCommentCommand = new Command(() =>
        {
            LookComment();
        }));

        private ICommand homeCommand;

        public ICommand HomeCommand => homeCommand ?? (homeCommand = new Command(async () =>
        {
            // Pops back to the root page, then selects the first tab; the casts assume the app's
            // main page is a NavigationPage whose root is a TabbedPage.
            await _navigationService.GoBackToRootAsync();
            var tabs = (WelviDorApp.Current.MainPage as NavigationPage).RootPage as TabbedPage;
            tabs.CurrentPage = tabs.Children[0];

        }));

        private ICommand cancelCommand;

        /// <summary>
        /// Error handling for cancelling happens inside CancelOrder itself.
        /// </summary>
        public ICommand CancelCommand => cancelCommand ?? (cancelCommand = new Command(() =>
        {
            CancelOrder();
        }));

        private ICommand confirmReceiptCommand;

        public ICommand ConfirmReceiptCommand => confirmReceiptCommand ?? (confirmReceiptCommand = new Command(async () =>
        {
            await ConfirmReceiptOrderAsync();
        }));

        private ICommand payCommand;

        public ICommand PayCommand => payCommand ?? (payCommand = new Command(() =>
        {
            PayOrder();
        }));

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters != null && parameters.ContainsKey("Data"))
            {
                // The "Data" parameter is converted to an int order id; without that key nothing
                // is loaded and OrderData stays null.
                var id = parameters["Data"].ToInt();
                await GetMyOrderAsync(id);
            }
        }

        private void Comment()
        {
            try
            {
                // Write mode adds one ProductComment per order item, carrying its product and item
                // ids, so the comment page saves a comment against every product of the order.
                var model = new ProductCommentModel();
                model.IsUpload = true;
                var productList = new System.Collections.Generic.List<ProductComment>();
                OrderData.ItemList.ForEach(i =>
                {
                    productList.Add(new ProductComment
                    {
                        ProductId = i.ProductId,
                        OrderItemId = i.OrderItemId
                    });
                });

                model.OrderId = OrderData.Order.OrderId;
                model.ProductCommentList = productList;

                _navigationService.NavigateAsync("OrderCommentPage", new NavigationParameters()
                {
                    { "Data",model }
                });
            }
            catch(Exception ex)
            {
                // Any exception thrown while building the model or starting navigation is shown as
                // an alert.
                _userDialogs.Alert("网络异常：" + ex.Message, "提示", null);
                return;
            }
        }

        private void LookComment()
        {
            try
            {
                var model = new ProductCommentModel();
                // View mode needs only the order id; the comment page fetches the posted comments
                // itself.
                model.IsUpload = false;
                model.OrderId = OrderData.Order.OrderId;

                _navigationService.NavigateAsync("OrderCommentPage", new NavigationParameters()
                {
                    { "Data",model }
                });
            }
            catch (Exception ex)
            {
                _userDialogs.Alert("网络异常：" + ex.Message, "提示", null);
                return;
            }
        }

        /// <summary>
        /// Fetches the order by id and rebuilds all display state from it. A 401 code sends the
        /// user to LoginPage, and any other non-"0" code shows the server message; in both cases
        /// the previous state is left untouched.
        /// </summary>
        private async Task GetMyOrderAsync(int orderId)
        {

            var url = $"{apiUrl}/Order/GetDetail?id=" + orderId;

            var postResult = await ApiGetAsync<OrderModel>(url);
            if (postResult.Code == "401")
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }
            if (postResult.Code != "0")
            {
                _userDialogs.Alert(string.Join(",", postResult.Message), null, null);
                return;
            }
            // Phone masking keeps the first three characters and everything from index 7, so
            // "12345678901" becomes "123****8901". The full address string is built only inside
            // this branch, so when the phone is missing or 10 characters or fewer, DetailedAddress
            // stays without province, city and area.
            if (postResult.Data.OrderAddress != null
                && postResult.Data.OrderAddress.Phone != null
                && postResult.Data.OrderAddress.Phone.Length > 10)
            {
                postResult.Data.OrderAddress.Phone = postResult.Data.OrderAddress.Phone.Substring(0, 3) + "****" + postResult.Data.OrderAddress.Phone.Substring(7, postResult.Data.OrderAddress.Phone.Length - 7);
                postResult.Data.OrderAddress.DetailedAddress = string.Format("{0} {1} {2} {3}", postResult.Data.OrderAddress.Province, postResult.Data.OrderAddress.City, postResult.Data.OrderAddress.Area, postResult.Data.OrderAddress.DetailedAddress);
            }

            postResult.Data.ItemList.ForEach(o =>
            {
                // Each icon is prefixed with the FileUrl setting and a 1500 by 1500 size query, or
                // replaced by "image_default_01" when that setting is empty.
                o.Icon = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + o.Icon + "?imageView2/1/w/1500/h/1500";
            });

            // The courier name is put in front of the tracking code with a space, so company "X"
            // and code "123" give "X 123".
            postResult.Data.Order.TripCode = postResult.Data.Order.ExpressCompany + " " + postResult.Data.Order.TripCode;
            // OrderData must be assigned before SetOrderStatus runs, because SetOrderStatus reads
            // OrderData.Order.
            OrderData = postResult.Data;

            // The item subtotal is price times quantity summed over all items, so 2 × 10 plus 1 ×
            // 5 gives 25. TotalPrice comes from the server's TotalFee rather than being computed
            // here.
            ProductTotalPrice = postResult.Data.ItemList.Sum(i => i.Price * i.Qty);
            TotalPrice = postResult.Data.Order.TotalFee;

            
            SetOrderStatus(postResult.Data.Order.TradeStatus);



            // Each flag is derived only from the freshly loaded order, so the buttons follow the
            // server status after every reload.
            IsVisibleConfirmReceipt = postResult.Data.Order.TradeStatus == OrderTradeStatus.Delivery;
            IsVisibleHome = postResult.Data.Order.TradeStatus == OrderTradeStatus.Comment;
            // Writing a comment is offered only for chip orders whose chip status is Success and
            // whose trade status is Comment or Sign. Viewing comments needs the same two chip
            // conditions with status Completed.
            IsVisibleComment = postResult.Data.Order.Type == OrderType.Chip
            && postResult.Data.Order.OrderChipStatus == OrderChipStatus.Success
            && (postResult.Data.Order.TradeStatus == OrderTradeStatus.Comment || postResult.Data.Order.TradeStatus == OrderTradeStatus.Sign);
            // Relies on the numeric order of OrderTradeStatus: every status whose value is not
            // above NotPay shows Cancel, while Pay needs exactly NotPay.
            IsVisibleCancel = postResult.Data.Order.TradeStatus <= OrderTradeStatus.NotPay;
            IsVisiblePay = postResult.Data.Order.TradeStatus == OrderTradeStatus.NotPay;
            IsVisibleLookComment = postResult.Data.Order.Type == OrderType.Chip
            && postResult.Data.Order.OrderChipStatus == OrderChipStatus.Success
            && (postResult.Data.Order.TradeStatus == OrderTradeStatus.Completed);

            // The order counts as paid for any status at or above PaySucess except Cancel.
            IsPay = (postResult.Data.Order.TradeStatus >= OrderTradeStatus.PaySucess && postResult.Data.Order.TradeStatus != OrderTradeStatus.Cancel);
            PayType = postResult.Data.Order.PayType.GetDescription();
        }

        /// <summary>
        /// Builds the status banner shown at the top of the page. For chip orders the parameter is
        /// ignored and the banner depends only on IsChipSuccess; other orders pick their texts and
        /// image by trade status.
        /// </summary>
        private void SetOrderStatus(OrderTradeStatus parameters)
        {
            var trade = new TradeModel();
            if (OrderData.Order.Type == OrderType.Chip)
            {
                if (OrderData.Order.IsChipSuccess)
                {
                    trade.TradeStatus = "认购成功";
                    trade.TradeRemark = "小主，您参加新品认购活动已成功获得认购资格，请留意物流信息，期待您的再次参与";
                    trade.TradeImg = "order_icon_status_06";
                    trade.TradeContent = "认购成功";
                    // OperationDate is the device's current time when the banner is built, not a
                    // time taken from the order.
                    trade.OperationDate = System.DateTime.Now;
                }
                else
                {
                    trade.TradeStatus = "认购失败";
                    trade.TradeRemark = "小主，很遗憾您未成功获得新品认购活动的体验资格，佣金已发放到您的钱包，期待您的再次参与";
                    trade.TradeImg = "order_icon_status_06";
                    trade.TradeContent = "认购失败";
                    trade.OperationDate = System.DateTime.Now;
                }

                TradeModel = trade;
                return;

            }

            // A status matching none of the cases leaves the banner with null texts and a default
            // date, and that banner is still assigned below.
            switch (parameters)
            {
                case OrderTradeStatus.Err:
                    trade.TradeStatus = "异常";
                    trade.TradeRemark = "您的订单异常，请联系客服，协助解决";
                    trade.TradeImg = "order_icon_status_01";
                    trade.TradeContent = "订单异常，我们正在处理，请耐心等待";
                    trade.OperationDate = System.DateTime.Now;
                    break;
                case OrderTradeStatus.NotPay:
                    trade.TradeStatus = OrderTradeStatus.NotPay.GetDescription();
                    trade.TradeRemark = "小主，您的订单已提交，请您尽快完成支付";
                    trade.TradeImg = "order_icon_status_02";
                    trade.TradeContent = "包裹正在等待揽收";
                    trade.OperationDate = System.DateTime.Now;
                    break;
                case OrderTradeStatus.PaySucess:
                    trade.TradeStatus = OrderTradeStatus.PaySucess.GetDescription();
                    trade.TradeRemark = "小主，您的订单正在出库，请耐心等待";
                    trade.TradeImg = "order_icon_status_01";
                    trade.TradeContent = "包裹正在出库中";
                    trade.OperationDate = System.DateTime.Now;
                    break;
                case OrderTradeStatus.Delivery:
                    trade.TradeStatus = OrderTradeStatus.Delivery.GetDescription();
                    trade.TradeRemark = "您的订单正在路上，我们将尽快送达到您的手中。";
                    trade.TradeImg = "order_icon_status_03";
                    trade.TradeContent = "包裹正在路上";
                    trade.OperationDate = System.DateTime.Now;
                    break;
                case OrderTradeStatus.Sign:
                    trade.TradeStatus = OrderTradeStatus.Sign.GetDescription();
                    trade.TradeRemark = "您的订单已签收，请去评价吧～";
                    trade.TradeImg = "order_icon_status_05";
                    trade.TradeContent = "等待您的评价";
                    trade.OperationDate = System.DateTime.Now;
                    break;
                case OrderTradeStatus.Comment:
                    trade.TradeStatus = OrderTradeStatus.Comment.GetDescription();
                    trade.TradeRemark = "您的订单已签收，请去评价吧～";
                    trade.TradeImg = "order_icon_status_04";
                    trade.TradeContent = "等待您的评价";
                    trade.OperationDate = System.DateTime.Now;
                    break;
                case OrderTradeStatus.Completed:
                    trade.TradeStatus = OrderTradeStatus.Completed.GetDescription();
                    trade.TradeRemark = "小主，您的订单已完成，欢迎您再次购买";
                    trade.TradeImg = "order_icon_status_06";
                    trade.TradeContent = "等待您的已完成";
                    trade.OperationDate = System.DateTime.Now;
                    break;
                case OrderTradeStatus.Cancel:
                    trade.TradeStatus = OrderTradeStatus.Cancel.GetDescription();
                    trade.TradeRemark = "小主，您的订单已取消，欢迎您再次购买";
                    trade.TradeImg = "order_icon_status_06";
                    trade.TradeContent = "感谢您的购买";
                    trade.OperationDate = System.DateTime.Now;
                    break;
            }

            TradeModel = trade;
        }

        /// <summary>
        /// Does nothing when the order id is not positive. A non-"0" code returns silently; on
        /// success the method alerts and reloads, so the buttons and banner reflect the cancelled
        /// state. Exceptions are caught and shown here, unlike in ConfirmReceiptOrderAsync.
        /// </summary>
        private async Task CancelOrder()
        {
            try
            {
                if (OrderData.Order.OrderId > 0)
                {
                    // Cancelling sends a GET to the Order/Delete endpoint with the id in the query
                    // string.
                    var url = $"{apiUrl}/Order/Delete?id=" + OrderData.Order.OrderId;
                    var postResult = await ApiGetAsync<int>(url);
                    if (postResult != null)
                    {
                        if (postResult.Code != "0")
                        {
                            return;
                        }
                        _userDialogs.Alert(new AlertConfig { Title = "结果", Message = "订单已取消", OkText = "确定" });
                        await GetMyOrderAsync(OrderData.Order.OrderId);
                    }

                }
            }
            catch (Exception ex)
            {
                _userDialogs.Alert(new AlertConfig { Title = "异常结果", Message = ex.Message, OkText = "确定" });
            }
        }

        /// <summary>
        /// Follows the same request-and-reload pattern as CancelOrder, except that a 401 code goes
        /// to LoginPage, other failures show the server message, and exceptions are not caught
        /// here.
        /// </summary>
        private async Task ConfirmReceiptOrderAsync()
        {
            if (OrderData.Order.OrderId > 0)
            {
                var url = $"{apiUrl}/Order/ConfirmReceipt?id=" + OrderData.Order.OrderId;
                var postResult = await ApiGetAsync<int>(url);
                if (postResult.Code == "401")
                {
                    await _navigationService.NavigateAsync("LoginPage");
                    return;
                }
                if (postResult.Code != "0")
                {
                    _userDialogs.Alert(string.Join(",", postResult.Message), null, null);
                    return;
                }

                _userDialogs.Alert(new AlertConfig { Title = "结果", Message = "订单已签收", OkText = "确定" });
                await GetMyOrderAsync(OrderData.Order.OrderId);
            }
        }

        private void PayOrder()
        {
            // PayPage receives the order code, not the numeric order id.
            _navigationService.NavigateAsync("PayPage", new NavigationParameters
            {
                { "Data", OrderData.Order.OrderCode}
            });
        }
    }

    /// <summary>
    /// Plain holder for the banner fields filled by SetOrderStatus. It raises no change notices, so
    /// a new instance is assigned to TradeModel whenever the banner changes.
    /// </summary>
    public class TradeModel
    {
        public string TradeStatus { get; set; }

        public string TradeRemark { get; set; }

        public string TradeImg { get; set; }

        public string TradeContent { get; set; }

        public DateTime OperationDate { get; set; }
    }
}
