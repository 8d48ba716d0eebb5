/*
 * Backs a recommended-product search page. It loads search-key banners and a head banner from the
 * Banner API, then pages through products from the Recommend API using a search key, a PageInfo
 * and a list of sort rules. Navigation, refresh, load-more, sort and key commands all go through
 * RefreshSearchParms and SearchProductAsync, which share the mutable _searchKey, _page and _sorts
 * fields. RefreshSearchParms runs before each new search so the page returns to 1 and the sort
 * flags are cleared before one of them is set again. Results arrive in callbacks passed to
 * ApiPostAsync, which rewrite image URLs and shorten names before binding them to ProductList.
 */
using WelviDor.App.CoreBase;
using Prism.Navigation;
using WelviDor.Data.Model;
using WelviDor.Data;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using WelviDor.App.CoreUI.Views;
using WelviDor.App.Core;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class RecommendedSalePageViewModel : BaseViewModel
    {
        /// <summary>
        /// Used by HeadImgCommand, through BannerDomain, and by ItemClickCommand to leave this
        /// page.
        /// </summary>
        private readonly INavigationService _navigationService;

        public RecommendedSalePageViewModel(INavigationService navigationService)        {
            _navigationService = navigationService;
        }

        /// <summary>
        /// The search text sent with every product query. It is set from the "Data" navigation
        /// parameter or from a tapped key banner's Target, and is kept across sorts, refresh and
        /// load-more.
        /// </summary>
        string _searchKey = string.Empty;

        /// <summary>
        /// Shared paging state that is changed in place. Load-more raises Page by one (1, 2, 3...)
        /// and RefreshSearchParms puts it back to 1, while Size stays at 6 items per request.
        /// </summary>
        PageInfo _page = new PageInfo { Page = 1, Size = 6 };

        /// <summary>
        /// Starting sort order, the same list DefaultSortCommand rebuilds: newest first, then most
        /// sold, then highest quantity, then lowest price.
        /// </summary>
        List<SortInfo> _sorts = new List<SortInfo>{
                                                new SortInfo{
                                                    Key ="CreateDate",
                                                    Sort = SortEnum.DESC
                                                },
                                                new SortInfo{
                                                    Key="SalesCount",
                                                    Sort = SortEnum.DESC
                                                },
                                                new SortInfo{
                                                    Key="Qty",
                                                    Sort = SortEnum.DESC
                                                },
                                                new SortInfo{
                                                    Key="Price",
                                                    Sort = SortEnum.ASC
                                                } };


        bool isBusy;
        /// <summary>
        /// Hides the base IsBusy with its own backing field. The refresh and load-more commands
        /// check it to avoid starting a second request, and the search callback clears it.
        /// </summary>
        public new bool IsBusy
        {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }

        public string title = "产品搜索";
        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        /// <summary>
        /// Set when a search returns an empty list. LoadMoreCommand then asks for no further pages
        /// until RefreshSearchParms clears it.
        /// </summary>
        bool isNoMore;
        public bool IsNoMore
        {
            get => isNoMore;
            set => SetProperty(ref isNoMore, value);
        }

        ObservableCollection<BannerSimpleView> searchKeyList;

        public ObservableCollection<BannerSimpleView> SearchKeyList
        {
            get => searchKeyList;
            set => SetProperty(ref searchKeyList, value);
        }

        #region  搜索排序命令

        /// <summary>
        /// The IsSort flags mark which sort tab is active. RefreshSearchParms clears four of them
        /// and each sort or key command then sets its own.
        /// </summary>
        bool isSortDefault = true;

        public bool IsSortDefault
        {
            get => isSortDefault;
            set => SetProperty(ref isSortDefault, value);
        }

        bool isSortPrice;

        public bool IsSortPrice
        {
            get => isSortPrice;
            set => SetProperty(ref isSortPrice, value);
        }

        /// <summary>
        /// RefreshSearchParms does not clear this flag, so it keeps its value between presses of
        /// the price tab and drives the ascending/descending toggle.
        /// </summary>
        bool isSortPriceAsc;

        public bool IsSortPriceAsc
        {
            get => isSortPriceAsc;
            set => SetProperty(ref isSortPriceAsc, value);
        }

        bool isSortSale;

        public bool IsSortSale
        {
            get => isSortSale;
            set => SetProperty(ref isSortSale, value);
        }

        bool isSortKey;

        public bool IsSortKey
        {
            get => isSortKey;
            set => SetProperty(ref isSortKey, value);
        }



        #endregion

        ObservableCollection<RecommendView> productList;

        public ObservableCollection<RecommendView> ProductList
        {
            get => productList;
            set => SetProperty(ref productList, value);
        }

        /// <summary>
        /// 头图
        /// </summary>
        BannerSimpleView _bannerModel = null;
        public BannerSimpleView BannerModel
        {
            get => _bannerModel;
            set => SetProperty(ref _bannerModel, value);
        }



        #region Command

        /// <summary>
        /// Backing fields for the lazily created commands. Each property builds its Command on
        /// first access and returns that same instance afterwards.
        /// </summary>
        ICommand refreshCommand;
        ICommand loadMoreCommand;
        ICommand defaultSortCommand;
        ICommand priceSortCommand;
        ICommand saleSortCommand;
        ICommand keyCommand;
        ICommand keySearchCommand;
        ICommand itemClickCommand;

        #endregion

        /// <summary>
        /// Fills SearchKeyList with the key banners of the "ProductSearch" channel. The list is
        /// only replaced when the reply has code "0" and at least one item, and any exception
        /// raised by the call is swallowed.
        /// </summary>
        protected override void Loading()
        {
            try
            {
                var url = $"{apiUrl}/Banner/GetBannerModel";

                ApiPostAsync<List<BannerSimpleView>>(url,
                    new BannerModelQuery
                    {
                        ChannelKey = "ProductSearch",
                        PositionKey = "Keys"
                    },
                    async (postResult) =>
                    {
                        if (postResult != null && postResult.Code == "0" && postResult.Data != null && postResult.Data.Count > 0)
                        {
                            SearchKeyList = new ObservableCollection<BannerSimpleView>(postResult.Data);
                        }
                    });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resets paging and sort flags, takes the search key from "Data" if present, loads the
        /// head banner and then runs the first search. Because RefreshSearchParms sets _sorts to
        /// null, this first search is sent with no sort list.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            RefreshSearchParms();

            if (parameters != null && parameters.ContainsKey("Data"))
            {
                // If "Data" is absent, the previous _searchKey is kept, which starts as an empty
                // string.
                _searchKey = parameters["Data"].ToString();
            }

            await GetNewChipProductHeadAsync();

            await SearchProductAsync(_searchKey, _page, _sorts);
        }

        /// <summary>
        /// Asks for the default-display head banner of the "Recommend" channel. It uses only the
        /// first item, and only when that item's Url is non-empty.
        /// </summary>
        public async Task GetNewChipProductHeadAsync()
        {
            try
            {
                var url = $"{apiUrl}/Banner/GetBannerModel";

                ApiPostAsync<List<BannerSimpleView>>(url,
                    new BannerModelQuery
                    {
                        ChannelKey = "Recommend",
                        PositionKey = "RecommendHead",
                        IsDefaultDisplay = DefaultDisplay.Yes
                    },
                    async (postResult) =>
                    {
                        if (postResult != null && postResult.Code == "0" && postResult.Data != null && postResult.Data.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(postResult.Data[0].Url))
                            {
                                // With a FileUrl value P and a Url of "a.jpg", the result is P
                                // followed by "a.jpg?imageView2/1/w/1500/h/760". When FileUrl is
                                // empty, the local image name "image_default_01" is used instead.
                                postResult.Data[0].Url = string.IsNullOrEmpty(WelviDor.App.Core.ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : $"{WelviDor.App.Core.ConfigDomain.GetConfig("FileUrl")}{postResult.Data[0].Url}?imageView2/1/w/1500/h/760";

                                BannerModel = postResult.Data[0];
                            }
                        }
                    });
            }
            catch (Exception e)
            {

                // Shows the message of an exception thrown by the request call in an alert through
                // _userDialogs.
                _userDialogs.Alert($"网络异常：{e.Message}", "提示");
            }
        }

        ICommand headImgCommand;
        /// <summary>
        /// Passes the tapped banner to BannerDomain.Navigation together with this page's navigation
        /// service.
        /// </summary>
        public ICommand HeadImgCommand => headImgCommand ??
                (headImgCommand = new Command<BannerSimpleView>(async (banner) =>
                {
                    BannerDomain.Navigation(_navigationService, banner);
                }));

        /// <summary>
        /// The reset runs before the busy check, so page and sort state are reset even when a
        /// request is already running and the refresh itself is skipped.
        /// </summary>
        public ICommand RefreshCommand => refreshCommand ??
                (refreshCommand = new Command(async () =>
                 {
                     RefreshSearchParms();

                     if (IsBusy == true) return;

                     IsBusy = true;

                     await SearchProductAsync(_searchKey, _page, _sorts);

                 }));

        public ICommand LoadMoreCommand => loadMoreCommand ??
                (loadMoreCommand = new Command(async () =>
                {
                    // Does nothing when the last search returned an empty list or when a request
                    // is still in flight.
                    if (isNoMore == true || IsBusy == true) return;

                    IsBusy = true;
                    // The page is advanced before the request, for example from 1 to 2 on the
                    // first load-more. The search runs with isMore set, so results are appended
                    // instead of replacing the list.
                    _page.Page += 1;

                    await SearchProductAsync(_searchKey, _page, _sorts, true);

                }));

        #region 命令

        /// <summary>
        /// Default
        /// </summary>
        public ICommand DefaultSortCommand => defaultSortCommand ??
                (defaultSortCommand = new Command(async () =>
                {
                    RefreshSearchParms();

                    IsSortDefault = true;

                    // Rebuilds the four-key default order after the reset has set _sorts to null.
                    _sorts = new List<SortInfo>{
                        new SortInfo{
                            Key ="CreateDate",
                            Sort = SortEnum.DESC
                        },
                        new SortInfo{
                            Key="SalesCount",
                            Sort = SortEnum.DESC
                        },
                        new SortInfo{
                            Key="Qty",
                            Sort = SortEnum.DESC
                        },
                        new SortInfo{
                            Key="Price",
                            Sort = SortEnum.ASC
                        }};

                    IsBusy = false;

                    await SearchProductAsync(_searchKey, _page, _sorts);

                }));

        /// <summary>
        /// Price
        /// </summary>
        public ICommand PriceSortCommand => priceSortCommand ??
                (priceSortCommand = new Command(async () =>
                {
                    RefreshSearchParms();

                    IsSortPrice = true;

                    // Flips the direction on each press. Starting from false, the first press
                    // gives true and sorts Price ascending, and the second gives false and sorts
                    // descending.
                    IsSortPriceAsc = !IsSortPriceAsc;

                    var sortAsc = SortEnum.ASC;

                    if (IsSortPriceAsc == false) sortAsc = SortEnum.DESC;

                    _sorts = new List<SortInfo>{
                        new SortInfo{
                            Key="Price",
                            Sort = sortAsc
                        }};

                    await SearchProductAsync(_searchKey, _page, _sorts);

                }));

        /// <summary>
        /// SaleSort
        /// </summary>
        public ICommand SaleSortCommand => saleSortCommand ??
                (saleSortCommand = new Command(async () =>
                {
                    RefreshSearchParms();

                    IsSortSale = true;

                    // Sorts by SalesCount only, highest first, starting again from page 1.
                    _sorts = new List<SortInfo>{
                        new SortInfo{
                            Key = "SalesCount",
                            Sort = SortEnum.DESC
                        }};

                    await SearchProductAsync(_searchKey, _page, _sorts);

                }));

        /// <summary>
        /// KeyCommand
        /// </summary>
        public ICommand KeyCommand => keyCommand ??
                (keyCommand = new Command(() =>
                {
                    // Only marks the key tab as active after the reset; no search is run here.
                    RefreshSearchParms();

                    IsSortKey = true;
                }));

        public ICommand KeySearchCommand => keySearchCommand ??
                (keySearchCommand = new Command<BannerSimpleView>(async (banner) =>
                {
                    RefreshSearchParms();

                    IsSortKey = true;

                    // Uses the tapped banner's Target as the new search key. The reset has just
                    // set _sorts to null, so this search carries no sort list.
                    _searchKey = banner.Target;


                    await SearchProductAsync(_searchKey, _page, _sorts);
                }));

        public ICommand ItemClickCommand => itemClickCommand ??
                (itemClickCommand = new Command<RecommendView>(async (item) =>
                {
                    // Opens the product detail page and passes the tapped item's ProductId under
                    // "Data".
                    await _navigationService.NavigateAsync("ProductDetailPage", new NavigationParameters { { "Data", item.ProductId } });

                }));

        #endregion


        /// <summary>
        /// Returns the search to its first state: it clears the no-more flag and four tab flags,
        /// sets Page to 1 and drops the sort list. Callers that want a sort must assign _sorts
        /// after calling this.
        /// </summary>
        void RefreshSearchParms()
        {
            IsNoMore = false;

            IsSortDefault = false;
            IsSortPrice = false;
            IsSortSale = false;
            IsSortKey = false;

            _page.Page = 1;
            _sorts = null;

        }

        /// <summary>
        /// Posts a query for the "RecommendedSale" position with the given key, page and sorts. The
        /// isMore flag decides whether results are appended to ProductList or replace it.
        /// </summary>
        async Task SearchProductAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            var url = $"{apiUrl}/Recommend/GetRecommendModel";

            // 调用Rpc
            ApiPostAsync<List<RecommendView>>(url,
                new RecommendModelQuery
                {
                    ChannelKey = "Recommend",
                    PositionKey = "RecommendedSale",
                    IsDefaultDisplay = DefaultDisplay.No,
                    SearchKey = key,
                    Page = page,
                    Sorts = sorts
                },
                async (postResult) =>
                {
                    // Cleared as soon as any reply arrives, including empty or null ones, so the
                    // busy guards in the refresh and load-more commands let requests through
                    // again.
                    IsBusy = false;

                    List<RecommendView> Products = null;

                    // A null reply or null Data leaves Products null and does not set IsNoMore. An
                    // empty list sets IsNoMore instead.
                    if (postResult != null && postResult.Data != null)
                    {
                        if (postResult.Data.Count > 0)
                        {
                            postResult.Data.ForEach(i =>
                            {
                                // Each image gets the FileUrl prefix and the
                                // "?imageView2/1/w/640/h/640" suffix, or becomes
                                // "image_default_01" when no FileUrl is configured.
                                i.Img = string.IsNullOrEmpty(WelviDor.App.Core.ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : $"{WelviDor.App.Core.ConfigDomain.GetConfig("FileUrl")}{i.Img}?imageView2/1/w/640/h/640";

                                // Names and titles longer than 20 characters are cut to their
                                // first 20 characters plus "...", so a 25-character name is shown
                                // as 23 characters.
                                i.ProductName = i.ProductName.Length > 20 ? $"{i.ProductName.Substring(0, 20)}..." : i.ProductName;

                                i.Title = i.Title.Length > 20 ? $"{i.Title.Substring(0, 20)}..." : i.Title;
                            });

                            Products = postResult.Data;
                        }
                        else
                        {
                            IsNoMore = true;
                        }
                    }

                    if (Products != null)
                    {
                        // On load-more, new items are added to the existing collection so the
                        // bound list grows in place. For a new search, or when no list exists yet,
                        // a fresh collection replaces it, and a new search with no results shows
                        // an empty list.
                        if (isMore == true && ProductList != null)
                            Products.ForEach(i => ProductList.Add(i));
                        else
                            ProductList = new ObservableCollection<RecommendView>(Products);
                    }
                    else if (!isMore)
                        ProductList = new ObservableCollection<RecommendView>();
                });
        }
    }
}
