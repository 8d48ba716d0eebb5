/*
 * Drives a paged, tab-filtered list of chip orders. StatusLineCommand (first run from
 * OnNavigatingTo), RefreshCommand and LoadMoreCommand reset or advance the shared paging state and
 * then call GetMyOrderAsync. That method posts the query and, in its callback, maps each returned
 * order into OrderChipDataModel rows with status text, progress and per-item commands. IsBusy and
 * IsNoMore gate overlapping and exhausted loads, and the response callback is where IsBusy is
 * cleared. A single one-second timer, started on the first successful load, keeps rewriting each
 * item's remaining-time text from its end date.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Commands;
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.App.Core.Common;
using WelviDor.Data;
using WelviDor.Data.Model;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// View model behind the chip order list page; IsBusy, SetProperty, _userDialogs, apiUrl and
    /// ApiPostAsync are not declared in this class and come from BaseViewModel.
    /// </summary>
    public class OrderChipListPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Prism navigation service used for every page change here, including the redirect on a
        /// 401 response.
        /// </summary>
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Name of the page that navigated here, read from the "PrePage" parameter in
        /// OnNavigatingTo; only the value "OrderListPage" changes behaviour.
        /// </summary>
        public string PrePage = string.Empty;
        /// <summary>
        /// Search key sent with every query; nothing in this class sets it to anything but empty.
        /// </summary>
        private string _searchKey = string.Empty;
        /// <summary>
        /// Paging state shared by all loads: page size 6, Page starts at 1, LoadMoreCommand
        /// increments it and RefreshSearchParms resets it to 1. The same instance is placed in each
        /// query object.
        /// </summary>
        private PageInfo _page = new PageInfo
        {
            Page = 1,
            Size = 6
        };
        /// <summary>
        /// Default sort, newest CreateDate first. RefreshSearchParms replaces it with null, and the
        /// StatusLineCommand run from OnNavigatingTo calls that before its first load, so queries
        /// after that send a null sort list.
        /// </summary>
        private List<SortInfo> _sorts = new List<SortInfo>()
        {
            new SortInfo
            {
                Key="CreateDate",
                Sort=SortEnum.Desc
            }
        };

        /// <summary>
        /// Wires OrderClick to JumpOrderItem; the other commands are built lazily in their getters
        /// or in OnNavigatingTo.
        /// </summary>
        public OrderChipListPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            OrderClick = new Command<OrderChipDataModel>(JumpOrderItem);
        }

        /// <summary>
        /// Currently selected tab as a string: "-1" all, "0" failed, "1" succeeded; null until
        /// StatusLineCommand first runs.
        /// </summary>
        private string isChipSuccess;

        public string IsChipSuccess
        {
            get { return isChipSuccess; }
            set { SetProperty(ref isChipSuccess, value); }
        }

        /// <summary>
        /// Rows shown in the list; replaced on a fresh load, appended to when loading more, and set
        /// to null when a fresh load gets no data.
        /// </summary>
        private ObservableCollection<OrderChipDataModel> _corderModel;
        public ObservableCollection<OrderChipDataModel> OrderModelList
        {
            get { return _corderModel; }
            set { SetProperty(ref _corderModel, value); }
        }

        private decimal _productTotalPrice;
        public decimal ProductTotalPrice
        {
            get { return _productTotalPrice; }
            set
            {
                SetProperty(ref _productTotalPrice, value);
            }
        }

        private decimal _totalPrice;
        public decimal TotalPrice
        {
            get { return _totalPrice; }
            set
            {
                SetProperty(ref _totalPrice, value);
            }
        }

        /// <summary>
        /// Set true when a response carries no data; LoadMoreCommand then does nothing until
        /// RefreshSearchParms clears it.
        /// </summary>
        private bool isNoMore;
        public bool IsNoMore
        {
            get { return isNoMore; }
            set { SetProperty(ref isNoMore, value); }
        }

        /// <summary>
        /// Assigned in OnNavigatingTo according to the page the user came from.
        /// </summary>
        private ICommand orderListCommand;
        public ICommand OrderListCommand
        {
            get { return orderListCommand; }
            set { SetProperty(ref orderListCommand, value); }
        }

        public ICommand CommentCommand { get; set; }

        /// <summary>
        /// Text and underline colours for the four tab headers; StatusLineCommand assigns a new
        /// instance, so the bindings refresh as a whole.
        /// </summary>
        private ChipStatuslineModel statusline;

        public ChipStatuslineModel Statusline
        {
            get { return statusline; }
            set { SetProperty(ref statusline, value); }
        }
        /// <summary>
        /// Runs the tab command with "-1" first; on a new instance IsChipSuccess is still null, so
        /// that resets paging and triggers the first load. It then builds OrderListCommand:
        /// arriving from OrderListPage makes it go back, while any other origin, or no parameters
        /// at all, makes it push OrderListPage with PrePage set to this page's name.
        /// </summary>
        public override void OnNavigatingTo(INavigationParameters parameters)
        {
            StatusLineCommand.Execute("-1");
            if (parameters != null && parameters.ContainsKey("PrePage"))
            {
                PrePage = parameters["PrePage"].ToString();
                if (PrePage == "OrderListPage")
                {
                    OrderListCommand = new Command(async () =>
                    {
                        await _navigationService.GoBackAsync();
                    });
                }
                else if (PrePage != "OrderListPage")
                {
                    OrderListCommand = new Command(async () =>
                    {
                        await _navigationService.NavigateAsync("OrderListPage", new NavigationParameters { { "PrePage", "OrderChipListPage" } });
                    });
                }
            }
            else
            {
                OrderListCommand = new Command(async () =>
                {
                    await _navigationService.NavigateAsync("OrderListPage", new NavigationParameters
                    {
                        { "PrePage", "OrderChipListPage" }
                    });
                });
            }
        }

        /// <summary>
        /// 评论
        /// </summary>
        private async Task CommentOrderAsync(OrderChipItemModel selectedItem)
        {
            // Builds a comment payload for the one selected item, taking ProductId from ChipDetail
            // and the order ids from OrderDetail, and opens OrderCommentPage with it under "Data".
            // Any exception, including one from a missing Item, ChipDetail or OrderDetail, is
            // caught and shown as an alert.
            try
            {
                var item = new ProductCommentModel
                {
                    IsUpload = true,
                    ProductCommentList = new List<ProductComment>()
                        {
                            new ProductComment
                            {
                                ProductId=selectedItem.Item.ChipDetail.ProductId,
                                OrderItemId = selectedItem.Item.OrderDetail.OrderItemId
                            }
                        },
                    OrderId = selectedItem.Item.OrderDetail.OrderId
                };
                await _navigationService.NavigateAsync("OrderCommentPage", new NavigationParameters {
                    {"Data",item }
                });
            }
            catch (Exception ex)
            {
                // The alert shows the exception message after a fixed network-error label, under a
                // fixed title.
                _userDialogs.Alert("网络异常：" + ex.Message, "提示");
            }
        }

        #region 命令
        private ICommand refreshCommand;
        public ICommand RefreshCommand
        {
            get
            {
                // Pull-to-refresh: resets key, page and sort, marks busy, and reloads the current
                // tab from page 1, replacing the list. IsBusy is cleared in GetMyOrderAsync's
                // response callback, not here.
                return refreshCommand ?? (refreshCommand = new Command(async () =>
                {
                    RefreshSearchParms();
                    IsBusy = true;
                    await GetMyOrderAsync(_searchKey, _page, _sorts, false, IsChipSuccess);
                }));
            }
        }

        private ICommand loadMoreCommand;
        public ICommand LoadMoreCommand
        {
            get
            {
                // Does nothing when all pages are loaded or a load is in flight. Otherwise it
                // advances _page before the call, so the first load-more after a reset asks for
                // page 2 with size 6 and appends the result.
                return loadMoreCommand ?? (loadMoreCommand = new Command(async () =>
                {
                    if (isNoMore || IsBusy) return;
                    IsBusy = true;
                    _page.Page += 1;
                    await GetMyOrderAsync(_searchKey, _page, _sorts, true, IsChipSuccess);
                }));
            }
        }

        public ICommand OrderClick { get; set; }

        private ICommand statusLineCommand;

        public ICommand StatusLineCommand
        {
            get
            {
                // Tapping the tab that is already selected does nothing. Otherwise the command
                // resets paging, records the tab and recolours the headers: the selected header
                // gets highlight text and underline, and the others get black text with a white
                // underline. An unrecognised tab keeps the previous Statusline, but it is still
                // stored and loaded, and GetMyOrderAsync treats it as no filter.
                return statusLineCommand ?? (statusLineCommand = new Command<string>(async (tab) =>
                {
                    if (IsChipSuccess == tab)
                        return;

                    RefreshSearchParms();
                    IsChipSuccess = tab;

                    switch (tab)
                    {
                        case "-1":
                            Statusline = new ChipStatuslineModel
                            {
                                AllTextColor = "#FF4546",
                                AllLineColor = "#FF4546",
                                PreLotteryTextColor = "#000",
                                PreLotteryLineColor = "#FFF",
                                ChipSuccessTextColor = "#000",
                                ChipSuccessLineColor = "#FFF",
                                ChipFailTextColor = "#000",
                                ChipFailLineColor = "#FFF"
                            };
                            break;
                        case "0":
                            Statusline = new ChipStatuslineModel
                            {
                                AllTextColor = "#000",
                                AllLineColor = "#FFF",
                                PreLotteryTextColor = "#000",
                                PreLotteryLineColor = "#FFF",
                                ChipSuccessTextColor = "#000",
                                ChipSuccessLineColor = "#FFF",
                                ChipFailTextColor = "#FF4546",
                                ChipFailLineColor = "#FF4546"
                            };
                            break;
                        case "1":
                            Statusline = new ChipStatuslineModel
                            {
                                AllTextColor = "#000",
                                AllLineColor = "#FFF",
                                PreLotteryTextColor = "#000",
                                PreLotteryLineColor = "#FFF",
                                ChipSuccessTextColor = "#FF4546",
                                ChipSuccessLineColor = "#FF4546",
                                ChipFailTextColor = "#000",
                                ChipFailLineColor = "#FFF"
                            };
                            break;
                    }

                    if (IsBusy) return;
                    IsBusy = true;

                    await GetMyOrderAsync(_searchKey, _page, _sorts,false, IsChipSuccess);
                    // Clears IsBusy once GetMyOrderAsync returns; the response callback clears it
                    // as well.
                    IsBusy = false;

                }));
            }
        }
        #endregion

        /// <summary>
        /// Opens OrderInfoPage with the order id, but only for rows whose id is positive. The
        /// navigation task is not awaited, so the handler returns right away.
        /// </summary>
        public void JumpOrderItem(OrderChipDataModel selectedItem)
        {
            if (selectedItem.Order.OrderId > 0)
                _navigationService.NavigateAsync("OrderInfoPage", new NavigationParameters {
                   { "Data",selectedItem.Order.OrderId }
                });
         }

        #region 私有方法
        /// <summary>
        /// 加载我的订单列表
        /// </summary>
        private async Task GetMyOrderAsync(string key, PageInfo page, List<SortInfo> sorts,bool isMore = false, string isSuccess = "-1")
        {
            // Maps the tab string to the query filter: "0" gives false and "1" gives true. Any
            // other value, "-1" included, gives null, meaning no success filter.
            bool? isChipSuccess = null;
            switch (isSuccess)
            {
                case "0":
                    isChipSuccess = false;
                    break;
                case "1":
                    isChipSuccess = true;
                    break;
            }

            // ApiPostAsync is not awaited here, so this method can finish before the response
            // arrives; every list update happens in the callback.
            ApiPostAsync<List<OrderChipModel>>($"{apiUrl}/Order/OrderChip", new OrderChipQuery
            {
                IsChipSuccess = isChipSuccess,
                SearchKey = key,
                Page = page,
                Sorts = sorts
            }, async (postResult) =>
            {
                // Busy is cleared first, so every response path, including the 401 redirect and
                // empty data, lets loading start again.
                IsBusy = false;
                // A 401 code sends the user to LoginPage and leaves the list unchanged.
                if (postResult != null && postResult.Code == "401")
                {
                    await _navigationService.NavigateAsync("LoginPage");
                }
                else if (postResult == null || postResult.Data == null)
                {
                    // On a fresh load, missing data clears the list; when loading more, the rows
                    // already shown stay. Either way, further paging stops.
                    if (!isMore) OrderModelList = null;
                    IsNoMore = true;
                }
                else
                {
                    postResult.Data.ForEach(i =>
                    {
                        i.ItemList.ForEach(o =>
                        {
                            // Rewrites each item's icon in place. With no FileUrl config the
                            // default image name is used; otherwise the config prefix, the stored
                            // icon path and a fixed resize query are joined.
                            o.OrderDetail.Icon = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + o.OrderDetail.Icon + "?imageView2/1/w/1500/h/644";

                        });
                    });

                    List<OrderChipModel> items = null;
                    // Orders that have no items are dropped before rows are built.
                    items = postResult.Data.Where(o => o.ItemList.Count() > 0).ToList();

                    if (items != null)
                    {
                        // Load-more path: builds rows one by one and appends each to the existing
                        // collection, so its observers see every addition.
                        if (isMore)
                        {
                            items.ForEach(item =>
                            {
                                // For each item, StatusImage and IsVisibleStatus follow the
                                // order's IsChipSuccess. Successful orders show the trade status
                                // text; failed ones show refund text chosen by PayStatus, where
                                // RequestSuccessed gives the fully refunded text and any other
                                // value the refunding text. The view command is visible only for
                                // successful orders that have been received. Progress is
                                // ChipSuccessCount / ChipCount, and the ratio is that percentage
                                // truncated to an int: 3 of 8 gives 0.375 and 37, and a zero
                                // ChipCount gives 0 for both.
                                OrderChipDataModel order = new OrderChipDataModel
                                {
                                    Order = item.Order,
                                    ItemCount = item.ItemList.Sum(i => i.OrderDetail.Qty),
                                    ItemList = new List<OrderChipItemModel>(item.ItemList.Select(i => new OrderChipItemModel
                                    {
                                        Item = i,
                                        StatusImage = item.Order.IsChipSuccess ? "order_label_successful" : "order_label_failed",
                                        StatusDesc = item.Order.IsChipSuccess ? SetOrderStatus(item.Order.TradeStatus) : item.Order.PayStatus == PayStatus.UnRequest ? "正在退款" : item.Order.PayStatus == PayStatus.RequestSuccessed ? "已全额退款" : "正在退款",
                                        IsVisibleStatus = item.Order.IsChipSuccess,
                                        IsVisibleLookCommand = (item.Order.IsChipSuccess && item.Order.TradeStatus == OrderTradeStatus.HadReceive) ? true : false,
                                        ChipProgress = i.ChipDetail.ChipCount == 0 ? 0.0 : (double)i.ChipDetail.ChipSuccessCount / i.ChipDetail.ChipCount,
                                        ChipRatio = i.ChipDetail.ChipCount == 0 ? 0 : (int)(i.ChipDetail.ChipSuccessCount * 100 / i.ChipDetail.ChipCount),
                                        LookCommentCommand = new Command<OrderChipItemModel>(async (model) =>
                                        {
                                            await LookCommentAsync(model);
                                        }),
                                        CommentCommand = new Command<OrderChipItemModel>(async (model) =>
                                        {
                                            await CommentOrderAsync(model);
                                        })
                                    })),
                                    OrderAddress = item.OrderAddress
                                };
                                // Only the first call in the view model's life starts the timer,
                                // even though this line runs once per appended row. The callback
                                // returns true, so it repeats every second, and it reads
                                // OrderModelList afresh on each tick, which covers collections
                                // that replace the current one later.
                                if (TryStartCountdown()) Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                                {
                                    if (OrderModelList != null)
                                    {
                                        foreach (var dataItem in OrderModelList)
                                        {
                                            if (dataItem.ItemList != null)
                                            {
                                                dataItem.ItemList.ForEach(i =>
                                                {
                                                    // An end date that is now or already past gets the
                                                    // ended text and is forced to full progress and 100,
                                                    // overriding the ratio computed at load. Otherwise
                                                    // the remaining time is shown as total hours,
                                                    // minutes and seconds: 26h 5m 3s left shows 26, 5
                                                    // and 3, because TotalHours is not capped at 24.
                                                    if (i.Item.ChipDetail.EndDate <= DateTime.Now)
                                                    {
                                                        i.ChipTime = "认购结束";
                                                        i.ChipProgress = 1.0;
                                                        i.ChipRatio = 100;
                                                    }
                                                    else
                                                    {
                                                        TimeSpan ts = i.Item.ChipDetail.EndDate - DateTime.Now;
                                                        i.ChipTime = string.Format("{0}时{1}分{2}秒", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
                                                    }
                                                });
                                            }
                                        }
                                    }
                                    return true;
                                });
                                OrderModelList.Add(order);
                            });
                        }
                        else
                        {
                            // Fresh-load path: replaces the whole collection, using the same
                            // per-item mapping as the load-more path.
                            OrderModelList = new ObservableCollection<OrderChipDataModel>(items.Select(item => new OrderChipDataModel
                            {
                                Order = item.Order,
                                ItemCount = item.ItemList.Sum(i => i.OrderDetail.Qty),
                                ItemList = new List<OrderChipItemModel>(item.ItemList.Select(i => new OrderChipItemModel
                                {
                                    Item = i,
                                    StatusImage = item.Order.IsChipSuccess ? "order_label_successful" : "order_label_failed",
                                    StatusDesc = item.Order.IsChipSuccess ? SetOrderStatus(item.Order.TradeStatus) : item.Order.PayStatus == PayStatus.UnRequest ? "正在退款" : item.Order.PayStatus == PayStatus.RequestSuccessed ? "已全额退款" : "正在退款",
                                    IsVisibleStatus = item.Order.IsChipSuccess,
                                    IsVisibleLookCommand  = (item.Order.IsChipSuccess && item.Order.TradeStatus == OrderTradeStatus.HadReceive) ? true : false,
                                    ChipProgress = i.ChipDetail.ChipCount == 0 ? 0.0 : (double)i.ChipDetail.ChipSuccessCount / i.ChipDetail.ChipCount,
                                    ChipRatio = i.ChipDetail.ChipCount == 0 ? 0 : (int)(i.ChipDetail.ChipSuccessCount * 100 / i.ChipDetail.ChipCount),
                                    LookCommentCommand = new Command<OrderChipItemModel>(async (model) =>
                                    {
                                        await LookCommentAsync(model);
                                    }),
                                    CommentCommand = new Command<OrderChipItemModel>(async (model) =>
                                    {
                                        await CommentOrderAsync(model);
                                    })
                                })),
                                OrderAddress = item.OrderAddress
                            }));
                            // The same guarded timer as in the load-more path; whichever path runs
                            // first starts the single timer.
                            if (TryStartCountdown()) Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                            {
                                if (OrderModelList != null)
                                {
                                    foreach (var item in OrderModelList)
                                    {
                                        if (item.ItemList != null)
                                        {
                                            item.ItemList.ForEach(i =>
                                            {
                                                if (i.Item.ChipDetail.EndDate <= DateTime.Now)
                                                {
                                                    i.ChipTime = "认购结束";
                                                    i.ChipProgress = 1.0;
                                                    i.ChipRatio = 100;
                                                }
                                                else
                                                {
                                                    TimeSpan ts = i.Item.ChipDetail.EndDate - DateTime.Now;
                                                    i.ChipTime = string.Format("{0}时{1}分{2}秒", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
                                                }
                                            });
                                        }
                                    }
                                }
                                return true;
                            });
                        }
                    }
                }
            }
            );
        }
        /// <summary>
        /// 查看
        /// </summary>
        private async Task LookCommentAsync(OrderChipItemModel selectedItem)
        {
            try
            {
                // Opens the product page using the order detail's ProductId, unlike the comment
                // flow, which uses ChipDetail's. Any exception is shown as an alert.
                await _navigationService.NavigateAsync("ProductDetailPage",
                    new NavigationParameters
                    {
                        { "Data",selectedItem.Item.OrderDetail.ProductId}
                    });
            }
            catch (Exception ex)
            {
                _userDialogs.Alert("网络异常：" + ex.Message, "提示");
            }
        }
        /// <summary>
        /// 订单状态
        /// </summary>
        private string SetOrderStatus(OrderTradeStatus parameters)
        {
            // Maps a trade status to display text. UnHandle gets a fixed literal, the other listed
            // values get their enum description through GetDescription, and any unlisted value
            // gets an empty string.
            string orderStatus = "";
            switch (parameters)
            {
                case OrderTradeStatus.UnHandle:
                    orderStatus = "待付款";
                    break;
                case OrderTradeStatus.HadPay:
                    orderStatus = OrderTradeStatus.HadPay.GetDescription();
                    break;
                case OrderTradeStatus.HadConfirm:
                    orderStatus = OrderTradeStatus.HadConfirm.GetDescription();
                    break;
                case OrderTradeStatus.HadDelivery:
                    orderStatus = OrderTradeStatus.HadDelivery.GetDescription();
                    break;
                case OrderTradeStatus.HadReceive:
                    orderStatus = OrderTradeStatus.HadReceive.GetDescription();
                    break;
                case OrderTradeStatus.HadFinish:
                    orderStatus = OrderTradeStatus.HadFinish.GetDescription();
                    break;
                case OrderTradeStatus.HadTimeout:
                    orderStatus = OrderTradeStatus.HadTimeout.GetDescription();
                    break;
                case OrderTradeStatus.HadTrash:
                    orderStatus = OrderTradeStatus.HadTrash.GetDescription();
                    break;
            }
            return orderStatus;

        }
        /// <summary>
        /// 重置查询条件
        /// </summary>
        private void RefreshSearchParms()
        {
            // Prepares a fresh load: clears the no-more flag, the search key and the sort list,
            // and returns to page 1. Only StatusLineCommand and RefreshCommand call it.
            IsNoMore = false;
            _searchKey = string.Empty;
            _page.Page = 1;
            _sorts = null;
        }

        /// <summary>
        /// Set once the countdown timer has started and never reset, so each view model instance
        /// runs at most one timer.
        /// </summary>
        private bool _countdownStarted;
        /// <summary>
        /// Returns true on the first call only, so callers start the timer exactly once.
        /// </summary>
        private bool TryStartCountdown()
        {
            if (_countdownStarted) return false;
            _countdownStarted = true;
            return true;
        }
        #endregion
    }

}
