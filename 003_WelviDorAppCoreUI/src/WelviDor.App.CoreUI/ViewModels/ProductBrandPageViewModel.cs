/*
 * Product search page logic: it loads keyword banners for the search screen and fetches
 * recommended products for a search key, with paging and sort options, through POST calls whose
 * callbacks update the bound collections. Navigation, the sort commands and keyword taps first
 * reset the shared page and sort state in RefreshSearchParms, then call SearchProductAsync, whose
 * callback either replaces or appends to ProductList. LoadMoreCommand advances the shared page
 * counter and appends. IsBusy is set by refresh and load-more, checked by them, and cleared in the
 * search callback.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class ProductBrandPageViewModel : BaseViewModel
    {
        #region INavigationService

        /// <summary>
        /// INavigationService
        /// </summary>
        private readonly INavigationService _navigationService;

        #endregion

        #region Properties

        public string Title
        {
            get => title;
            set { SetProperty(ref title, value); }
        }

        public bool IsNoMore
        {
            get => isNoMore;
            set { SetProperty(ref isNoMore, value); }
        }

        public bool IsSortDefault
        {
            get => isSortDefault;
            set { SetProperty(ref isSortDefault, value); }
        }
        public bool IsSortPrice
        {
            get => isSortPrice;
            set { SetProperty(ref isSortPrice, value); }
        }
        public bool IsSortPriceAsc
        {
            get => isSortPriceAsc;
            set { SetProperty(ref isSortPriceAsc, value); }
        }
        public bool IsSortSale
        {
            get => isSortSale;
            set { SetProperty(ref isSortSale, value); }
        }
        public bool IsSortKey
        {
            get => isSortKey;
            set { SetProperty(ref isSortKey, value); }
        }


        /// <summary>
        /// 搜索关键字
        /// </summary>
        public ObservableCollection<BannerSimpleView> SearchKeyList
        {
            get
            {
                return searchKeyList;
            }
            set
            {
                SetProperty(ref searchKeyList, value);
            }
        }

        public ObservableCollection<RecommendView> ProductList
        {
            get => productList;
            set { SetProperty(ref productList, value); }
        }

        #endregion

        #region Vars

        private string _searchKey = string.Empty; //搜索关键字
        /// <summary>
        /// The same PageInfo instance is reused for every query: load-more increments Page on it,
        /// and RefreshSearchParms sets it back to 1.
        /// </summary>
        PageInfo _page = new PageInfo() { Page = 1, Size = 6 };  //分页参数
        //排序参数
        List<SortInfo> _sorts = new List<SortInfo>{
            new SortInfo() {Key= "CreateDate",Sort= SortEnum.Desc },
            new SortInfo() {Key= "SalesCount",Sort= SortEnum.Desc },
            new SortInfo() {Key= "Qty",Sort= SortEnum.Desc },
            new SortInfo() {Key= "Price",Sort= SortEnum.Asc }
        };
        #endregion

        #region PublicVars

        /// <summary>
        /// Public backing field for Title; the Title property raises change notification, this
        /// field does not.
        /// </summary>
        public string title = "产品搜索";

        bool isNoMore = false;

        bool isSortDefault = true;
        bool isSortPrice = false;
        bool isSortPriceAsc = false;
        bool isSortSale = false;
        bool isSortKey = false;
        ObservableCollection<BannerSimpleView> searchKeyList;
        ObservableCollection<RecommendView> productList;

        #endregion

        #region Command

        ICommand refreshCommand;
        ICommand loadMoreCommand;
        ICommand defaultSortCommand;
        ICommand priceSortCommand;
        ICommand saleSortCommand;
        ICommand keyCommand;
        ICommand keySearchCommand;
        ICommand itemClickCommand;

        /// <summary>
        /// The reset runs before the busy check, so a refresh tapped during a running search still
        /// sets the page to 1 and clears the sort flags and sorts.
        /// </summary>
        public ICommand RefreshCommand => refreshCommand ?? (refreshCommand = new Command(async () =>
        {
            RefreshSearchParms();
            //加锁 防止重复收集
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await SearchProductAsync(_searchKey, _page, _sorts);
        }));

        /// <summary>
        /// 上拉加载
        /// </summary>
        public ICommand LoadMoreCommand => loadMoreCommand ?? (loadMoreCommand = new Command(async () =>
        {
            // IsNoMore is set when a page comes back empty. Example: with Size 6, page 2 returns 0
            // items, so later load-more taps stop here until a reset clears the flag.
            if (IsNoMore || IsBusy)
            {
                return;
            }
            IsBusy = true;
            // Mutates the shared PageInfo before the query, e.g. Page 1 becomes 2, and the
            // callback appends rather than replaces because isMore is true.
            _page.Page += 1;
            await SearchProductAsync(_searchKey, _page, _sorts, true);
        }));

        /// <summary>
        /// 默认排序
        /// </summary>
        public ICommand DefaultSortCommand => defaultSortCommand ?? (defaultSortCommand = new Command(async () =>
        {
            RefreshSearchParms();
            IsSortDefault = true;

            //排序参数
            _sorts = new List<SortInfo>{
                new SortInfo() {Key= "CreateDate",Sort= SortEnum.Desc },
                new SortInfo() {Key= "SalesCount",Sort= SortEnum.Desc },
                new SortInfo() {Key= "Qty",Sort= SortEnum.Desc },
                new SortInfo() {Key= "Price",Sort= SortEnum.Asc }
            };
            // Clears the busy flag before this search, so a refresh or load-more started during
            // this search is not blocked by an earlier one.
            IsBusy = false;
            await SearchProductAsync(_searchKey, _page, _sorts);
        }));

        /// <summary>
        /// 价格排序
        /// </summary>
        public ICommand PriceSortCommand => priceSortCommand ?? (priceSortCommand = new Command(async () =>
        {
            RefreshSearchParms();
            IsSortPrice = true;
            // IsSortPriceAsc is not cleared by RefreshSearchParms, so each tap flips direction:
            // the first tap gives true and Asc, the second false and Desc.
            IsSortPriceAsc = !IsSortPriceAsc;

            SortEnum sortEnum = SortEnum.Asc;
            if (!IsSortPriceAsc)
            {
                sortEnum = SortEnum.Desc;
            }

            //排序参数
            _sorts = new List<SortInfo>{
                new SortInfo() {Key= "Price",Sort= sortEnum }
            };
            await SearchProductAsync(_searchKey, _page, _sorts);
        }));

        /// <summary>
        /// 销量排序
        /// </summary>
        public ICommand SaleSortCommand => saleSortCommand ?? (saleSortCommand = new Command(async () =>
        {
            RefreshSearchParms();
            IsSortSale = true;

            //排序参数
            _sorts = new List<SortInfo>{
                new SortInfo() {Key= "SalesCount",Sort= SortEnum.Desc }
            };
            await SearchProductAsync(_searchKey, _page, _sorts);
        }));

        /// <summary>
        /// 关键字排序
        /// </summary>
        public ICommand KeyCommand => keyCommand ?? (keyCommand = new Command(() =>
        {
            // Only switches the view to keyword mode; no search is sent until a keyword is chosen
            // through KeySearchCommand.
            RefreshSearchParms();
            IsSortKey = true;
        }));

        /// <summary>
        /// 关键字排序
        /// </summary>
        public ICommand KeySearchCommand => keySearchCommand ?? (keySearchCommand = new Command<BannerSimpleView>(async (banner) =>
        {
            RefreshSearchParms();
            IsSortKey = true;

            // The banner's Target becomes the search key; after the reset _sorts is null, so this
            // search is sent without a sort list.
            _searchKey = banner.Target;
            await SearchProductAsync(_searchKey, _page, _sorts);
        }));

        public ICommand ItemClickCommand => itemClickCommand ?? (itemClickCommand = new Command<RecommendView>(async (item) =>
        {
            // Passes only the product id, under the "Data" key, to the detail page.
            await _navigationService.NavigateAsync("ProductDetailPage", new NavigationParameters { { "Data", item.ProductId } });
        }));


        #endregion

        #region Construction

        public ProductBrandPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        /// <summary>
        /// Requests the keyword banners for the search channel. SearchKeyList is replaced only when
        /// the result code is "0" and the data is non-empty; otherwise the current list is kept.
        /// </summary>
        protected override void Loading()
        {
            string url = $"{apiUrl}/Banner/GetBannerModel";
            ApiPostAsync<List<BannerSimpleView>>(url, new BannerModelQuery()
            {
                ChannelKey = "ProductSearch",
                PositionKey = "Keys"

            }, async (postResult) =>
            {
                if (postResult != null)
                {
                    if (postResult.Code == "0")
                    {
                        if (postResult.Data != null && postResult.Data.Count > 0)
                        {

                            SearchKeyList = new ObservableCollection<BannerSimpleView>(postResult.Data);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// A "Data" navigation parameter becomes the search key; without one the previous
        /// _searchKey, empty at first, is reused. The search then runs with page 1 and no sort
        /// list.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            RefreshSearchParms();
            if (parameters != null)
            {
                if (parameters.ContainsKey("Data"))
                {
                    _searchKey = parameters["Data"].ToString();
                }
            }

            await SearchProductAsync(_searchKey, _page, _sorts);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resets paging and every sort flag except IsSortPriceAsc, and sets _sorts to null;
        /// callers that want sorting rebuild _sorts after this call.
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
        /// 获取所有推荐数据
        /// </summary>
        /// <returns></returns>
        async Task SearchProductAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            string url = $"{apiUrl}/Recommend/GetRecommendModel";

            // The post is not awaited, so the task returned here does not wait for the response;
            // results are applied in the callback below.
            ApiPostAsync<List<RecommendView>>(url, new RecommendModelQuery()
            {
                ChannelKey = "AppHome",
                PositionKey = "AppHomeBrandDirectSupply",
                IsDefaultDisplay = DefaultDisplay.NoSet,
                SearchKey = key,
                Page = page,
                Sorts = sorts

            }, async (postResult) =>
            {
                // Cleared first, whatever the response, so a failed or empty result does not keep
                // refresh and load-more locked.
                IsBusy = false;

                List<RecommendView> result = null;
                if (postResult != null)
                {
                    if (postResult.Data != null)
                    {
                        if (postResult.Data.Count > 0)
                        {
                            postResult.Data.ForEach(i =>
                            {
                                // When the FileUrl config is empty, each item gets the local
                                // placeholder image name; otherwise the relative path is prefixed
                                // with FileUrl and suffixed with the fixed 640 by 640 image query.
                                i.Img = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + i.Img + "?imageView2/1/w/640/h/640";
                                // Names longer than 20 characters keep their first 20 plus "...",
                                // e.g. a 25-character name becomes 23 characters.
                                i.ProductName = i.ProductName.Length > 20 ? $"{i.ProductName.Substring(0, 20)}..." : i.ProductName;
                            });
                            result = postResult.Data;
                        }
                        else
                        {
                            // An empty page marks the end of results; a null response or null Data
                            // leaves IsNoMore unchanged.
                            IsNoMore = true;
                        }
                    }
                }

                if (result != null)
                {
                    // Appending adds items one by one to the existing collection; if ProductList
                    // is still null, a new collection is created instead.
                    if (isMore && ProductList != null)
                    {
                        result.ForEach(i => ProductList.Add(i));
                    }
                    else
                    {
                        ProductList = new ObservableCollection<RecommendView>(result);
                    }
                }
                else if (!isMore)
                {
                    // A first-page search with no results shows an empty list, while a load-more
                    // with no results leaves the current list as it is.
                    ProductList = new ObservableCollection<RecommendView>();
                }
            });
        }


        #endregion
    }
}
