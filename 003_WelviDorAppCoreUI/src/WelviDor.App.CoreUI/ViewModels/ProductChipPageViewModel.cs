/*
 * Runs a page built from three requests: a head banner, today's chip items with live countdowns,
 * and a paged history list sorted by EndDate, newest first. Loading and RefreshCommand reset the
 * paging state and start all three requests, while LoadMoreCommand advances the page and appends
 * history results. The refresh and load-more commands set IsBusy, and only the history response
 * callback clears it, so both commands stay blocked until a history response is handled. Taps on
 * the banner, on an item or on a buy button navigate through the injected navigation service,
 * passing the product and chip detail ids.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.App.Core;
using WelviDor.Data;
using WelviDor.Data.Model;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class ProductChipPageViewModel : WelviDor.App.CoreBase.BaseViewModel
    {
        private readonly INavigationService _navigationService;
        /// <summary>
        /// 是否更多标识（用于查询分页数据时）
        /// </summary>
        private bool isNoMore;

        /// <summary>
        /// 获取/设置是否更多
        /// </summary>
        public bool IsNoMore
        {
            get
            {
                return isNoMore;
            }
            set
            {
                // Becomes true once a history page comes back empty; LoadMoreCommand then stops
                // requesting pages until RefreshSearchParms clears it.
                SetProperty(ref isNoMore, value);
            }
        }

        /// <summary>
        /// 今日助力
        /// </summary>
        private ObservableCollection<ChipDetailModel> _chipDetailTodayList;
        /// <summary>
        /// 往期助力
        /// </summary>
        private ObservableCollection<ChipDetailModel> _chipDetailHistoryList;
        /// <summary>
        /// 今日助力倒计时已开始
        /// </summary>
        private bool isCountdownStarted;

        /// <summary>
        /// 头图
        /// </summary>
        private BannerSimpleView _bannerModel;
        /// <summary>
        /// 获取/设置今日助力项
        /// </summary>
        public ObservableCollection<ChipDetailModel> ChipDetailTodayList
        {
            get
            {
                return _chipDetailTodayList;
            }
            set
            {
                SetProperty(ref _chipDetailTodayList, value);
            }
        }
        /// <summary>
        /// 获取/设置往期助力项
        /// </summary>
        public ObservableCollection<ChipDetailModel> ChipDetailHistoryList
        {
            get
            {
                return _chipDetailHistoryList;
            }
            set
            {
                SetProperty(ref _chipDetailHistoryList, value);
            }
        }

        /// <summary>
        /// 获取/设置头图
        /// </summary>
        public BannerSimpleView BannerModel
        {
            get
            {
                return _bannerModel;
            }
            set
            {
                SetProperty(ref _bannerModel, value);
            }
        }

        /// <summary>
        /// Only ever assigned an empty string in this class; it is sent as SearchKey with every
        /// history query.
        /// </summary>
        string _searchKey = string.Empty;
        /// <summary>
        /// Shared paging state, changed in place: load-more increments Page and a refresh resets it
        /// to 1; each history request asks for 6 items.
        /// </summary>
        PageInfo _page = new PageInfo()
        {
            Page = 1,
            Size = 6
        };
        /// <summary>
        /// History is requested sorted by EndDate descending.
        /// </summary>
        List<SortInfo> _sorts = new List<SortInfo>()
        {
            new SortInfo()
            {
                Key = "EndDate",
                Sort = Data.SortEnum.Desc
            }
        };

        #region 下拉刷新&加载更多
        private ICommand refreshCommand;
        private ICommand loadMoreCommand;

        public ICommand RefreshCommand
        {
            get => refreshCommand ??
                (refreshCommand = new Command(async () =>
                {
                    // Paging is reset before the busy check, so a refresh made while busy still
                    // rewinds Page to 1 and clears IsNoMore, even though no request is sent.
                    RefreshSearchParms();
                    if (IsBusy)
                        return;
                    IsBusy = true;
                    await GetNewChipProductHeadAsync();
                    await GetChipDetailToday();
                    await SearchChipDetailHistoryAsync(_searchKey, _page, _sorts);
                }));
        }

        public ICommand LoadMoreCommand
        {
            get => loadMoreCommand ??
                (loadMoreCommand = new Command(async () =>
                {
                    // IsNoMore stops paging past the end, and IsBusy stays set until the previous
                    // history callback clears it, so pages are requested one at a time.
                    if (IsNoMore || IsBusy)
                    {
                        return;
                    }
                    IsBusy = true;
                    // After a load Page is 1, so the first load-more requests page 2 and appends
                    // its items.
                    _page.Page++;
                    await SearchChipDetailHistoryAsync(_searchKey, _page, _sorts, true);
                }));
        }
        #endregion

        public ProductChipPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        /// <summary>
        /// Unlike the commands, this hook does not set IsBusy, and any exception from the three
        /// helpers is caught and ignored here.
        /// </summary>
        protected async override void Loading()
        {
            RefreshSearchParms();
            try
            {
                await GetNewChipProductHeadAsync();
                await GetChipDetailToday();
                await SearchChipDetailHistoryAsync(_searchKey, _page, _sorts);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rewinds to page 1 and clears IsNoMore; the sort list is left unchanged.
        /// </summary>
        private void RefreshSearchParms()
        {
            IsNoMore = false;

            _searchKey = string.Empty;
            _page.Page = 1;
        }

        private ICommand headImgCommand { get; set; }

        /// <summary>
        /// 点击头图
        /// </summary>
        public ICommand HeadImgCommand
        {
            get => headImgCommand ??
                (headImgCommand = new Command<BannerSimpleView>(async banner =>
                {
                    // The target page is chosen by BannerDomain.Navigation from the tapped banner.
                    BannerDomain.Navigation(_navigationService, banner);
                }));
        }

        private ICommand productDetailCommand { get; set; }

        /// <summary>
        /// 打开产品明细事件
        /// </summary>
        public ICommand ProductDetailCommand
        {
            get => productDetailCommand ??
                (productDetailCommand = new Command<ChipDetailModel>(async item =>
                {
                    // ProductId is passed under Data and ChipDetailId under DataChipDetailId.
                    await _navigationService.NavigateAsync("ProductDetailPage", new Prism.Navigation.NavigationParameters { { "Data", item.ChipDetail.ProductId }, { "DataChipDetailId", item.ChipDetail.ChipDetailId } });
                }));
        }

        /// <summary>
        /// Used as the BuyCommand of each of today's items; it navigates the same way as
        /// ProductDetailCommand, but the task is not awaited.
        /// </summary>
        private void BuyChip(ChipDetailModel selectedItem)
        {
            _navigationService.NavigateAsync("ProductDetailPage", new Prism.Navigation.NavigationParameters { { "Data", selectedItem.ChipDetail.ProductId }, { "DataChipDetailId", selectedItem.ChipDetail.ChipDetailId } });
        }

        /// <summary>
        /// Builds a SelfOrder cart holding the chosen chip product, quantity 1, at the chip price,
        /// and opens OrderPage with it as Data.
        /// </summary>
        private void ToSaveOrder(ChipDetailModel selectedItem)
        {
            CartModel cart = new CartModel();
            List<CartGoodsModel> goodsList = new List<CartGoodsModel>();

            decimal cartAmt = 0;

            //下单模式
            cart.OrderType = OrderType.SelfOrder;
            //添加购物项
            CartGoodsModel goods = new CartGoodsModel()
            {
                ProductId = selectedItem.ChipDetail.ProductId,
                Img = selectedItem.ChipDetail.Img,
                Qty = 1,
                Price = selectedItem.ChipDetail.Price,
                Name = selectedItem.ChipDetail.ProductName,
                Code = selectedItem.ChipDetail.Code,
                ProductType = selectedItem.ChipDetail.Type,
                ChipDetailId = selectedItem.ChipDetail.ChipDetailId
            };
            // With quantity 1 the total equals the item price; a price of 59.00 gives a TotalPrice
            // of 59.00.
            cartAmt = selectedItem.ChipDetail.Price;
            goodsList.Add(goods);

            cart.GoodsList = goodsList;
            cart.TotalPrice = cartAmt;
            // The list holds the one item added above, so this branch runs.
            if (cart.GoodsList.Count > 0)
            {
                _navigationService.NavigateAsync("OrderPage", new Prism.Navigation.NavigationParameters { { "Data", cart } });
            }
        }

        public async Task GetNewChipProductHeadAsync()
        {
            string banner_url = $"{apiUrl}/Banner/GetBannerModel";

            try
            {
                ApiPostAsync<List<BannerSimpleView>>(banner_url,
                                new BannerModelQuery
                                {
                                    ChannelKey = "NewChipProduct",
                                    PositionKey = "NewChipProductHead",
                                    IsDefaultDisplay = DefaultDisplay.True
                                },
                                async (postResult) =>
                                {
                                    // The banner is used only when Code is "0", the list is
                                    // non-empty and the first entry has a Url; entries after the
                                    // first are ignored.
                                    if (postResult != null && postResult.Code == "0" && postResult.Data != null && postResult.Data.Count > 0 && !string.IsNullOrEmpty(postResult.Data[0].Url))
                                    {
                                        // Url becomes FileUrl + path + a 1500x760 size query, or a
                                        // placeholder name when FileUrl is not configured.
                                        postResult.Data[0].Url = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + postResult.Data[0].Url + "?imageView2/1/w/1500/h/760";
                                        BannerModel = postResult.Data[0];
                                    }
                                });
            }
            catch (Exception ex)
            {
                // Shows the exception message in an alert whose text starts with the network-error
                // prefix.
                _userDialogs.Alert("网络异常：" + ex.Message, "提示");
            }
        }

        private async Task GetChipDetailToday()
        {
            string url = $"{apiUrl}/ChipDetail/GetTodayChipModel";

            ApiPostAsync<List<ChipDetailView>>(url,
                new ChipDetailTodayQuery(),
                async (postResult) =>
                {
                    if (postResult != null && postResult.Code == "0" && postResult.Data != null && postResult.Data.Count > 0)
                    {
                        postResult.Data.ForEach(i => i.Img = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + i.Img + "?imageView2/1/w/1500/h/644");
                        // ChipProgress is a 0–1 fraction and ChipRatio a whole percent truncated
                        // by integer division: 7 of 30 gives about 0.2333 and 23. A ChipCount of 0
                        // yields 0 for both instead of dividing by zero.
                        ChipDetailTodayList = new ObservableCollection<ChipDetailModel>(postResult.Data.Select(item => new ChipDetailModel
                        {
                            ChipDetail = item,
                            ChipProgress = item.ChipCount == 0 ? 0 : Convert.ToDouble(item.ChipSuccessCount) / Convert.ToDouble(item.ChipCount),
                            ChipRatio = item.ChipCount == 0 ? 0 : item.ChipSuccessCount * 100 / item.ChipCount,
                            BuyCommand = new Command<ChipDetailModel>(BuyChip)
                        }));
                        // The timer starts once per view model and keeps running because the
                        // callback returns true. It reads _chipDetailTodayList on each tick, so a
                        // list replaced by a later refresh gets countdowns without a second timer.
                        if (!isCountdownStarted) Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                        {
                            foreach (var item in _chipDetailTodayList)
                            {
                                var time = item.ChipDetail.EndDate - DateTime.Now;
                                // TotalHours keeps durations longer than a day in hours, so 26h 5m
                                // 9s left prints 26时5分9秒; after EndDate the parts become negative.
                                item.ChipTime = $"{(int)time.TotalHours}时{time.Minutes}分{time.Seconds}秒";
                            }
                            return true;
                        });
                        isCountdownStarted = true;
                    }
                });
        }

        private async Task SearchChipDetailHistoryAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            string url = $"{apiUrl}/ChipDetail/GetHistoryChipModel";

            ApiPostAsync<List<ChipDetailView>>(url,
                new ProductSimpleQuery
                {
                    SearchKey = key,
                    Page = page,
                    Sorts = sorts
                },
                async (postResult) =>
                {
                    // IsBusy is cleared before any result checks, so a failed or empty response
                    // still unblocks refresh and load-more.
                    IsBusy = false;

                    List<ChipDetailView> dataList = null;
                    if (postResult != null && postResult.Data != null)
                    {
                        if (postResult.Data.Count > 0)
                        {
                            if (postResult.Data != null && postResult.Data.Count > 0)
                            {
                                postResult.Data.ForEach(i => i.Img = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + i.Img + "?imageView2/1/w/300/h/300");
                            }
                            dataList = postResult.Data;
                        }
                        else
                        {
                            // An empty page marks the end; on a non-append call an empty result
                            // also leaves the existing history list untouched.
                            IsNoMore = true;
                        }
                    }

                    if (dataList != null && dataList.Count > 0)
                    {
                        // Load-more appends to the existing collection, while other calls replace
                        // it. History wrappers carry only ChipDetail, so ChipProgress, ChipRatio
                        // and BuyCommand keep their defaults.
                        if (isMore)
                        {
                            dataList.ForEach(i => ChipDetailHistoryList.Add(new ChipDetailModel { ChipDetail = i }));
                        }
                        else
                        {
                            ChipDetailHistoryList = new ObservableCollection<ChipDetailModel>(postResult.Data.Select(item => new ChipDetailModel { ChipDetail = item }));
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Display wrapper for one chip detail. Only ChipTime raises change notifications, so the other
    /// values must be set before the item is bound.
    /// </summary>
    public class ChipDetailModel : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// 助力详情
        /// </summary>
        public ChipDetailView ChipDetail { get; set; }
        /// <summary>
        /// 设置进度
        /// </summary>
        public double ChipProgress { get; set; }
        /// <summary>
        /// 设置百分比
        /// </summary>
        public int ChipRatio { get; set; }
        /// <summary>
        /// 剩余时间
        /// </summary>
        private string chipTime;

        /// <summary>
        /// 获取/设置剩余时间
        /// </summary>
        public string ChipTime
        {
            get
            {
                return chipTime;
            }

            set
            {
                SetProperty(ref chipTime, value);
            }
        }
        /// <summary>
        /// 购买事件
        /// </summary>
        public ICommand BuyCommand { get; set; }
    }
}
