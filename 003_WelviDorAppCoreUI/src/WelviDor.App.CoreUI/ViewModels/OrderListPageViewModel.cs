/*
 * Lists the user's orders under an all tab and four status tabs, six at a time. On arrival,
 * OnNavigatedTo turns an optional numeric tab into a tab name and runs StatusLineCommand. That
 * command recolours the tab strip, resets the paging state through RefreshSearchParms and loads
 * the first page through GetMyOrderAsync. GetMyOrderAsync posts an OrderQuery and, in its result
 * callback, either replaces OrderModelList or appends to it, wrapping each order with per-row
 * commands and button visibility flags. The search key, page, sorts, Status and the no-more flag
 * are shared by the refresh, tab and load-more paths, so each fresh load resets them before
 * fetching.
 */
using Acr.UserDialogs;
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using WelviDor.Data.Service;
using WelviDor.DSService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class OrderListPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        private string _searchKey = string.Empty;
        /// <summary>
        /// Paging cursor shared by every fetch. LoadMoreCommand bumps Page in place and
        /// RefreshSearchParms sets it back to 1, while Size stays at 6 orders per request.
        /// </summary>
        private PageInfo _page = new PageInfo() { Page = 1, Size = 6 };
        /// <summary>
        /// Starting sort, newest CreateDate first; RefreshSearchParms overwrites this field with
        /// null.
        /// </summary>
        private List<SortInfo> _sorts = new List<SortInfo>{
                new SortInfo(){Key="CreateDate", Sort=SortEnum.Descending}
        };
        /// <summary>
        /// Backing value for the selected tab's trade status, with -1 meaning the all tab.
        /// StatusLineCommand compares against it to skip reloading the tab already shown.
        /// </summary>
        private int _status;
        private ObservableCollection<OrderDataModel> _corderModel;
        private decimal _productTotalPrice;
        private decimal _totalPrice;
        //翻页
        bool isNoMore;
        /// <summary>
        /// Colours for the tab strip, rebuilt on every tab selection.
        /// </summary>
        StatuslineModel statusline;
        public int Status
        {
            get { return _status; }
            set { SetProperty(ref _status, value); }
        }

        /// <summary>
        /// Rows bound to the list; a fresh load that returns no data sets this to null.
        /// </summary>
        public ObservableCollection<OrderDataModel> OrderModelList
        {
            get { return _corderModel; }
            set { SetProperty(ref _corderModel, value); }
        }

        public decimal ProductTotalPrice
        {
            get { return _productTotalPrice; }
            set { SetProperty(ref _productTotalPrice, value); }
        }

        public decimal TotalPrice
        {
            get { return _totalPrice; }
            set { SetProperty(ref _totalPrice, value); }
        }

        public bool IsNoMore
        {
            get { return isNoMore; }
            set { SetProperty(ref isNoMore, value); }
        }

        public StatuslineModel Statusline
        {
            get { return statusline; }
            set { SetProperty(ref statusline, value); }
        }

        /// <summary>
        /// Name of the page that navigated here, read from the PrePage parameter in OnNavigatedTo.
        /// </summary>
        public string PrePage=string.Empty;
        public OrderListPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            OrderClick = new Command<OrderDataModel>(JumpOrderItem);
        }
        
        /// <summary>
        /// Chooses the initial tab from the numeric Data parameter, then decides from the PrePage
        /// parameter how the chip list button navigates.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if(parameters != null && parameters.ContainsKey("Data") )
            {
                int tab = parameters["Data"].ToInt();
                // Each tab name is parsed as an OrderTradeStatus and its number compared with tab,
                // and the first match is executed. When none matches, "-1" selects the all tab.
                // For example, a Data value equal to the number of PrePay selects "PrePay".
                StatusLineCommand.Execute(new[] { "PrePay", "Send", "Finish", "Cancel" }.FirstOrDefault(n => (int)Enum.Parse(typeof(OrderTradeStatus), n) == tab) ?? "-1");
            }
            else
            {
                // Without a Data parameter the all tab is shown.
                StatusLineCommand.Execute("-1");
            }

            if(parameters != null && parameters.ContainsKey("PrePage"))
            {
                PrePage = parameters["PrePage"].ToString();
                // When this page was opened from the chip list page, the button goes back to it
                // instead of pushing another copy, so the two pages don't pile up on the
                // navigation stack.
                if(PrePage=="OrderChipListPage")
                {
                    OrderChipListCommand=new Command(async()=> await _navigationService.GoBackAsync());
                    return;
                }
            }
            // Any other origin pushes the chip list page and passes this page's name as PrePage.
            OrderChipListCommand=new Command(async()=> await _navigationService.NavigateAsync("OrderChipListPage",new NavigationParameters{{"PrePage","OrderListPage"}}));
        }

        public ICommand OrderChipListCommand
        {
            get { return orderChipListCommand; }
            set { SetProperty(ref orderChipListCommand, value); }
        }
        /// <summary>
        /// Pull-to-refresh resets paging and sorting, then reloads page 1 of the current tab.
        /// IsBusy is cleared both by the result callback and again here after the await.
        /// </summary>
        public ICommand RefreshCommand =>
            refreshCommand ?? (refreshCommand = new Command(async () =>
            {
                RefreshSearchParms();
                IsBusy = true;
                await GetMyOrderAsync(_searchKey, _page, _sorts, status: Status);
                IsBusy = false;
            }));

        public ICommand LoadMoreCommand =>
            loadMoreCommand ??
            (loadMoreCommand = new Command(async () =>
            {
                // Blocks overlapping loads and requests past the end. IsBusy is cleared by the
                // result callback in GetMyOrderAsync, not here.
                if (isNoMore || IsBusy)
                    return;
                IsBusy = true;
                // The shared page object advances before the request, so the query asks for the
                // next six orders, e.g. page 2 after the first load.
                _page.Page += 1;
                // isMore makes the callback append to the existing OrderModelList instead of
                // replacing it.
                await GetMyOrderAsync(_searchKey, _page, _sorts,isMore: true, status: Status);

            }));
        /// <summary>
        /// Row tap command, bound to JumpOrderItem in the constructor.
        /// </summary>
        public ICommand OrderClick { get; set; }
        ICommand orderChipListCommand;
        ICommand refreshCommand;
        ICommand loadMoreCommand;
        ICommand statusLineCommand;
        /// <summary>
        /// On tab selection, highlights the chosen tab, maps it to a trade status and reloads from
        /// page 1 when that status differs from the current one.
        /// </summary>
        public ICommand StatusLineCommand =>
            statusLineCommand ??
            (statusLineCommand = new Command<string>(async (tab) =>
            {
                int i = 0;
                // Each case paints its own tab's text and underline in "#FF4546" and leaves the
                // others as "#000" text over a "#FFF" line. Any other name, including "-1", falls
                // to the all tab.
                switch (tab)
                {
                    case "PrePay":
                        Statusline=new StatuslineModel {AllTextColor= "#000",AllLineColor="#FFF",
                        PayTextColor="#FF4546",PayLineColor="#FF4546",
                        SendTextColor= "#000",SendLineColor = "#FFF",
                        FinishTextColor= "#000",FinishLineColor = "#FFF",
                        CancelTextColor= "#000",CancelLineColor = "#FFF" };
                        i = OrderTradeStatus.PrePay.ToInt();
                        break;
                    case "Send":
                        Statusline = new StatuslineModel
                        {
                            AllTextColor = "#000",
                            AllLineColor = "#FFF",
                            PayTextColor = "#000",
                            PayLineColor = "#FFF",
                            SendTextColor = "#FF4546",
                            SendLineColor = "#FF4546",
                            FinishTextColor = "#000",
                            FinishLineColor = "#FFF",
                            CancelTextColor = "#000",
                            CancelLineColor = "#FFF"
                        };
                        i = OrderTradeStatus.Sent.ToInt();
                        break;
                    case "Finish":
                        Statusline = new StatuslineModel
                        {
                            AllTextColor = "#000",
                            AllLineColor = "#FFF",
                            PayTextColor = "#000",
                            PayLineColor = "#FFF",
                            SendTextColor = "#000",
                            SendLineColor = "#FFF",
                            FinishTextColor = "#FF4546",
                            FinishLineColor = "#FF4546",
                            CancelTextColor = "#000",
                            CancelLineColor = "#FFF"
                        };
                        i = OrderTradeStatus.Completed.ToInt();
                        break;
                    case "Cancel":
                        Statusline = new StatuslineModel
                        {
                            AllTextColor = "#000",
                            AllLineColor = "#FFF",
                            PayTextColor = "#000",
                            PayLineColor = "#FFF",
                            SendTextColor = "#000",
                            SendLineColor = "#FFF",
                            FinishTextColor = "#000",
                            FinishLineColor = "#FFF",
                            CancelTextColor = "#FF4546",
                            CancelLineColor = "#FF4546"
                        };
                        i = OrderTradeStatus.Cancelled.ToInt();
                        break;
                    default:
                        Statusline = new StatuslineModel
                        {
                            AllTextColor = "#FF4546",
                            AllLineColor = "#FF4546",
                            PayTextColor = "#000",
                            PayLineColor = "#FFF",
                            SendTextColor = "#000",
                            SendLineColor = "#FFF",
                            FinishTextColor = "#000",
                            FinishLineColor = "#FFF",
                            CancelTextColor = "#000",
                            CancelLineColor = "#FFF"
                        };
                        // -1 stands for all statuses and goes into the query unchanged.
                        i = -1;
                        break;

                }
                // Re-selecting the tab already shown stops here after recolouring, so no request
                // is made.
                if (Status == i)
                    return;
                // Paging is reset before Status changes, so the new tab starts at page 1 with no
                // search key.
                RefreshSearchParms();
                    Status = i;
                    await GetMyOrderAsync(_searchKey, _page, _sorts, status: Status);
                
            }));
        
        /// <summary>
        /// Opens the order detail page with the order id. Rows whose OrderId is zero or negative do
        /// nothing.
        /// </summary>
        public void JumpOrderItem(OrderDataModel selectedItem)
        {
            if (selectedItem.Order.OrderId > 0)
            {
                _navigationService.NavigateAsync("OrderInfoPage", new NavigationParameters { { "Data",selectedItem.Order.OrderId} });
            }
        }

        /// <summary>
        /// Builds the order query from the current search state and hands it to ApiPostAsync; the
        /// callback shapes the rows. isMore chooses append over replace, and status is cast
        /// directly to OrderTradeStatus, so -1 is sent as is for the all tab.
        /// </summary>
        private async Task GetMyOrderAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false, int status = -1)
        {
            List<OrderModel> dataList = null;
            OrderQuery parm = new OrderQuery() { TradeStatus = (OrderTradeStatus)status, SearchKey = key, Page = page, Sorts = sorts };
            var url = $"{apiUrl}/Order/Order";
            ApiPostAsync(url, parm, async (ServiceResult<List<OrderModel>> postResult) =>
                {
                    // The callback clears the busy flag first, which is what lets LoadMoreCommand
                    // run again.
                    IsBusy = false;
                    // Null Data without a 401 is the only end-of-list signal here. Further paging
                    // stops, a fresh load empties the list, and a load-more keeps the rows already
                    // shown.
                    if (postResult.Data == null && postResult.Code != "401")
                    {
                        isNoMore = true;
                        if (!isMore)
                            OrderModelList = null;
                        return;
                    }
                    // A 401 code sends the user to the login page and leaves the list as it was.
                    if (postResult.Code == "401")
                    {
                        await _navigationService.NavigateAsync("LoginPage");
                        return;
                    }
                    // Rewrites every item icon into a full image address. With FileUrl configured
                    // as F, an Icon of "a.jpg" becomes "Fa.jpg?imageView2/1/w/300/h/300"; with
                    // FileUrl empty, every icon becomes the local "image_default_01".
                    postResult.Data.ForEach(i => i.ItemList.ForEach(o => o.Icon = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + o.Icon + "?imageView2/1/w/300/h/300"));
                    
                    dataList = postResult.Data;
                    if (dataList != null)
                    {
                        // The append and replace branches build rows with identical code, so any
                        // change to the row mapping must be made in both.
                        if (isMore)
                        {
                            // Appending needs OrderModelList to already hold an earlier page.
                            dataList.ForEach(item => {
                                OrderDataModel x = new OrderDataModel { Order = item.Order, OrderStatusDesc = SetOrderStatus(item.Order.TradeStatus) };
                                // ItemCount is the total quantity across the order's items; e.g.
                                // two lines with Qty 2 and 3 give 5.
                                x.ItemCount = item.ItemList.Sum(i => i.Qty);
                                x.ItemList = item.ItemList;
                                x.OrderAddress = item.OrderAddress;
                                x.CancelCommand =new Command<OrderDataModel>(async (model) => await CancelOrder(model));
                                x.PayCommand =new Command<OrderDataModel>(PayOrder);
                                x.HomeCommand = new Command<OrderDataModel>(HomeOrder);
                                x.ConfirmReceiptCommand =new Command<OrderDataModel>(async (model) => await ConfirmReceiptOrderAsync (model));
                                x.CommentCommand =new Command<OrderDataModel>(async (model) => await CommentOrderAsync(model));
                                x.LookCommentCommand =new Command<OrderDataModel>(async (model)=> await LookCommentOrderAsync(model));
                                // Button visibility follows the enum order of TradeStatus. Cancel
                                // shows at or below PrePay, pay only at PrePay, home at or after
                                // Sent, confirm receipt only at Sent, comment only at Finished and
                                // view comment only at Completed.
                                x.IsVisibleCancel = item.Order.TradeStatus <= OrderTradeStatus.PrePay?true:false;
                                x.IsVisiblePay = item.Order.TradeStatus == OrderTradeStatus.PrePay ? true : false;
                                x.IsVisibleHome = item.Order.TradeStatus >= OrderTradeStatus.Sent ? true : false;
                                x.IsVisibleConfirmReceipt = item.Order.TradeStatus == OrderTradeStatus.Sent ? true : false;
                                x.IsVisibleComment = item.Order.TradeStatus == OrderTradeStatus.Finished ? true : false;
                                x.IsVisibleLookComment = item.Order.TradeStatus == OrderTradeStatus.Completed ? true : false;
                                OrderModelList.Add(x);
                            });
                        }
                        else
                        {
                            // A fresh load assigns a new collection, which raises the property
                            // change so the bound list is swapped as a whole.
                            OrderModelList = new ObservableCollection<OrderDataModel>(
                                 dataList.Select(item =>{
                                     OrderDataModel x = new OrderDataModel { Order = item.Order, OrderStatusDesc = SetOrderStatus(item.Order.TradeStatus) };
                                     x.ItemCount = item.ItemList.Sum(i => i.Qty);
                                     x.ItemList = item.ItemList;
                                     x.OrderAddress = item.OrderAddress;
                                     x.CancelCommand =new Command<OrderDataModel>(async (model) => await CancelOrder(model));
                                     x.PayCommand =new Command<OrderDataModel>(PayOrder);
                                     x.HomeCommand = new Command<OrderDataModel>(HomeOrder);
                                     x.ConfirmReceiptCommand =new Command<OrderDataModel>(async (model) =>await ConfirmReceiptOrderAsync (model));
                                     x.CommentCommand =new Command<OrderDataModel>(async (model)=> await CommentOrderAsync(model));
                                     x.LookCommentCommand =new Command<OrderDataModel>(async (model)=> await LookCommentOrderAsync(model));
                                     x.IsVisibleCancel = item.Order.TradeStatus <= OrderTradeStatus.PrePay?true:false;
                                     x.IsVisiblePay = item.Order.TradeStatus == OrderTradeStatus.PrePay ? true : false;
                                     x.IsVisibleHome = item.Order.TradeStatus >= OrderTradeStatus.Sent ? true : false;
                                     x.IsVisibleConfirmReceipt = item.Order.TradeStatus == OrderTradeStatus.Sent ? true : false;
                                     x.IsVisibleComment = item.Order.TradeStatus == OrderTradeStatus.Finished ? true : false;
                                     x.IsVisibleLookComment = item.Order.TradeStatus == OrderTradeStatus.Completed ? true : false;
                                     return x;
                                     }));
                        }
                    }
                });
        }

        /// <summary>
        /// Calls the delete endpoint for the order. On code "0" it confirms with an alert and drops
        /// the row locally without reloading the list.
        /// </summary>
        private async Task CancelOrder(OrderDataModel selectedItem)
        {
            if (selectedItem.Order.OrderId > 0)
            {
                var cancelUrl = $"{apiUrl}/Order/Delete?id={selectedItem.Order.OrderId}";
                ServiceResult<int> cancelResult = await ApiGetAsync<int>(cancelUrl);

                // On 401 the user goes to login and the row stays.
                if (cancelResult.Code == "401")
                {
                    await _navigationService.NavigateAsync("LoginPage");
                    return;
                }
                // Any other non-"0" code shows the server message and keeps the row.
                if (cancelResult.Code != "0")
                {
                    _userDialogs.Alert(string.Join(",", cancelResult.Message), null, null);
                    return;
                }
                // The success alert is titled "Result" and reads "Order cancelled"; the row is
                // then removed from OrderModelList.
                _userDialogs.Alert(new AlertConfig { Title = "结果", Message = "订单已取消", OkText = "确定" });
                OrderModelList.Remove(selectedItem);
            }
        }

        /// <summary>
        /// The payment page is keyed by OrderCode, while the detail page receives OrderId.
        /// </summary>
        private void PayOrder(OrderDataModel selectedItem)
        {
            _navigationService.NavigateAsync("PayPage", new NavigationParameters { { "Data", selectedItem.Order.OrderCode } });
        }

        /// <summary>
        /// Returns to the root page and selects its first tab.
        /// </summary>
        private void HomeOrder(OrderDataModel selectedItem)
        {
            _navigationService.GoBackToRootAsync();
            // Requires MainPage to be a NavigationPage whose root is a TabbedPage; otherwise the
            // as casts yield null and the next line throws. GoBackToRootAsync is not awaited, so
            // the tab switch runs without waiting for it.
            var tabs = (WelviDorApp.Current.MainPage as NavigationPage).RootPage as TabbedPage;
            tabs.CurrentPage = tabs.Children[0];
        }
        /// <summary>
        /// Follows the same flow as CancelOrder against the ConfirmReceipt endpoint. On success the
        /// alert reads "Order signed for" and the row leaves the current list.
        /// </summary>
        private async Task ConfirmReceiptOrderAsync(OrderDataModel selectedItem)
        {
            if (selectedItem.Order.OrderId > 0)
            {
                var confirmReceiptUrl = $"{apiUrl}/Order/ConfirmReceipt?id={selectedItem.Order.OrderId}";
                ServiceResult<int> confirmReceiptResult = await ApiGetAsync<int>(confirmReceiptUrl);

                if (confirmReceiptResult.Code == "401")
                {
                    await _navigationService.NavigateAsync("LoginPage");
                    return;
                }
                if (confirmReceiptResult.Code != "0")
                {
                    _userDialogs.Alert(string.Join(",", confirmReceiptResult.Message), null, null);
                    return;
                }
                _userDialogs.Alert(new AlertConfig { Title = "结果", Message = "订单已签收", OkText = "确定" });
                OrderModelList.Remove(selectedItem);
            }
        }
        /// <summary>
        /// Turns a trade status into display text. Error gets the fixed text "异常", the other listed
        /// statuses use their GetDescription text, and any unlisted value such as -1 yields an
        /// empty string.
        /// </summary>
        private string SetOrderStatus(OrderTradeStatus parameters)
        {
            string statusDesc = "";
            switch (parameters)
            {
                case OrderTradeStatus.Error:
                    statusDesc = "异常";
                    break;
                case OrderTradeStatus.PrePay:
                    statusDesc = OrderTradeStatus.PrePay.GetDescription();
                    break;
                case OrderTradeStatus.Paid:
                    statusDesc = OrderTradeStatus.Paid.GetDescription();
                    break;
                case OrderTradeStatus.Sent:
                    statusDesc = OrderTradeStatus.Sent.GetDescription();
                    break;
                case OrderTradeStatus.Finished:
                    statusDesc = OrderTradeStatus.Finished.GetDescription();
                    break;
                case OrderTradeStatus.Commented:
                    statusDesc = OrderTradeStatus.Commented.GetDescription();
                    break;
                case OrderTradeStatus.Completed:
                    statusDesc = OrderTradeStatus.Completed.GetDescription();
                    break;
                case OrderTradeStatus.Cancelled:
                    statusDesc = OrderTradeStatus.Cancelled.GetDescription();
                    break;
            }
            return statusDesc;
        }


        /// <summary>
        /// Opens the comment page in upload mode with one ProductComment per order item, each
        /// carrying its ProductId and OrderItemId.
        /// </summary>
        private async Task CommentOrderAsync(OrderDataModel selectedItem)
        {
            try
            {
                ProductCommentModel productCommentModel = new ProductCommentModel();
                productCommentModel.IsUpload = true;
                List<ProductComment> productList = new List<ProductComment>();
                selectedItem.ItemList.ForEach(i => { productList.Add(new ProductComment() { ProductId = i.ProductId, OrderItemId = i.OrderItemId }); });
                productCommentModel.OrderId = selectedItem.Order.OrderId;
                productCommentModel.ProductCommentList = productList;
                await _navigationService.NavigateAsync("OrderCommentPage", new NavigationParameters { { "Data", productCommentModel } });
            }
            catch (Exception e)
            {
                // Any exception from building the model or navigating is shown as an alert titled
                // "提示", prefixed "网络异常：", instead of propagating.
                _userDialogs.Alert("网络异常：" + e.Message, "提示", null);
            }
        }
        /// <summary>
        /// Opens the same comment page with IsUpload false and only the order id, for viewing
        /// existing comments.
        /// </summary>
        private async Task LookCommentOrderAsync(OrderDataModel selectedItem)
        {
            try
            {
                ProductCommentModel productCommentModel = new ProductCommentModel();
                productCommentModel.IsUpload = false;
                productCommentModel.OrderId = selectedItem.Order.OrderId;
                await _navigationService.NavigateAsync("OrderCommentPage", new NavigationParameters { { "Data", productCommentModel } });
            }
            catch (Exception e)
            {
                _userDialogs.Alert("网络异常：" + e.Message, "提示", null);
            }
        }
        /// <summary>
        /// Puts the search state back to a first-page request: no key, page 1 and sorts cleared to
        /// null. IsNoMore is set to false through the property so bindings see the change.
        /// </summary>
        private void RefreshSearchParms()
        {
            IsNoMore = false;
            _searchKey = string.Empty;
            _page.Page = 1;
            _sorts = null;
        }
    }
}
