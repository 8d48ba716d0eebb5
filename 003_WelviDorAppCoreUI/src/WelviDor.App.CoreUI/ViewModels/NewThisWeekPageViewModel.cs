/*
 * Backs a paged list of this week's new products, with a head banner and a list of search keys,
 * all filled by callbacks passed to ApiPostAsync that set the bound properties. Arrival by
 * navigation and every refresh, sort and key command first call RefreshSearchParms. That call
 * clears the sort flags, puts the shared page object back on page 1 and nulls the sort list, and
 * then a new search is posted. LoadMoreCommand alone skips that reset: it advances the page and
 * appends the results. The search key, page object and sort list are instance state shared by
 * every search, so a later LoadMore reuses whatever key and sort the last command left.
 */
using Prism.Commands;
using Prism.Navigation;
using WelviDor.App.Core.Configs;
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
    public class NewThisWeekPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        public NewThisWeekPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        #region Props
        private string _searchKey = string.Empty;
        /// <summary>
        /// Paging state that the commands change in place (back to 1, or plus one for LoadMore),
        /// and the same object goes into every product query. Size stays 6 throughout.
        /// </summary>
        private PageInfo _page = new PageInfo { Page = 1, Size = 6 };
        /// <summary>
        /// RefreshSearchParms sets this list to null before any search in this class runs, so the
        /// first search after navigation sends no sorts. DefaultSortCommand rebuilds these same
        /// four keys.
        /// </summary>
        private List<SortInfo> _sorts = new List<SortInfo>() {
            new SortInfo { Key = "CreateDate", Sort = SortEnum.Desc },
            new SortInfo { Key = "SalesCount", Sort = SortEnum.Desc },
            new SortInfo { Key = "Qty", Sort = SortEnum.Desc },
            new SortInfo { Key = "Price", Sort = SortEnum.Asc }
        };

        /// <summary>
        /// Public field behind Title; writing it directly skips SetProperty, so bound views get no
        /// change notice.
        /// </summary>
        public string title = "产品搜索";
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        /// <summary>
        /// Set only when a search reply holds an empty list, and cleared by RefreshSearchParms. A
        /// short page does not set it. With 14 products and size 6, pages 1 to 3 return 6, 6 and 2
        /// items, and only the request for page 4 sets this and stops LoadMore.
        /// </summary>
        private bool _isNoMore = false;
        public bool IsNoMore
        {
            get { return _isNoMore; }
            set { SetProperty(ref _isNoMore, value); }
        }

        /// <summary>
        /// 搜索关键字列表
        /// </summary>
        private ObservableCollection<BannerSimpleView> _searchKeyList;
        public ObservableCollection<BannerSimpleView> SearchKeyList
        {
            get { return _searchKeyList; }
            set { SetProperty(ref _searchKeyList, value); }
        }

        /// <summary>
        /// The four IsSort flags are cleared together by RefreshSearchParms, and each sort or key
        /// command then sets one, so at most one is true after any command. After navigation or a
        /// refresh, all four are false, despite this initial true.
        /// </summary>
        private bool _isSortDefault = true;
        public bool IsSortDefault
        {
            get { return _isSortDefault; }
            set { SetProperty(ref _isSortDefault, value); }
        }

        private bool _isSortPrice = false;
        public bool IsSortPrice
        {
            get { return _isSortPrice; }
            set { SetProperty(ref _isSortPrice, value); }
        }

        /// <summary>
        /// Not cleared by RefreshSearchParms, so the price direction survives switching to other
        /// sorts and back.
        /// </summary>
        private bool _isSortPriceAsc = false;
        public bool IsSortPriceAsc
        {
            get { return _isSortPriceAsc; }
            set { SetProperty(ref _isSortPriceAsc, value); }
        }

        private bool _isSortSale = false;
        public bool IsSortSale
        {
            get { return _isSortSale; }
            set { SetProperty(ref _isSortSale, value); }
        }

        private bool _isSortKey = false;
        public bool IsSortKey
        {
            get { return _isSortKey; }
            set { SetProperty(ref _isSortKey, value); }
        }

        /// <summary>
        /// 产品列表
        /// </summary>
        private ObservableCollection<ProductSimpleView> _productList;
        public ObservableCollection<ProductSimpleView> ProductList
        {
            get { return _productList; }
            set { SetProperty(ref _productList, value); }
        }

        /// <summary>
        /// Replaced only when the head banner reply's first item has a non-empty Url; otherwise the
        /// previous banner stays.
        /// </summary>
        private BannerSimpleView _bannerModel;
        public BannerSimpleView BannerModel
        {
            get { return _bannerModel; }
            set { SetProperty(ref _bannerModel, value); }

        }
        #endregion

        #region Commands
        /// <summary>
        /// Each command is built on first read of its property below and cached in these fields, so
        /// bindings always get the same instance.
        /// </summary>
        private ICommand refreshCommand;
        private ICommand loadMoreCommand;

        private ICommand defaultSortCommand;
        private ICommand priceSortCommand;
        private ICommand saleSortCommand;
        private ICommand keyCommand;
        private ICommand keySearchCommand;

        private ICommand itemClickCommand;
        #endregion

        #region Private Method

        /// <summary>
        /// Fills SearchKeyList only when the reply has Code "0" and at least one item; otherwise
        /// the previous list, null at first, stays.
        /// </summary>
        protected override void Loading()
        {
            try
            {
                var url = $"{apiUrl}/Banner/GetBannerModel";
                ApiPostAsync<List<BannerSimpleView>>(url, new BannerModelQuery()
                {
                    ChannelKey = "ProductSearch",
                    PositionKey = "Keys"
                }, async (postResult) =>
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
        /// The search key is not reset by RefreshSearchParms, so navigating here without a "Data"
        /// parameter keeps the key from the last visit. A "Data" entry whose value is null throws
        /// on ToString.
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
            // Neither method awaits ApiPostAsync, so these awaits do not order the banner and
            // product replies.
            await GetNewThisWeekHeadAsync();
            await SearchProductAsync(_searchKey, _page, _sorts);
        }

        public async Task GetNewThisWeekHeadAsync()
        {
            var url = $"{apiUrl}/Banner/GetBannerModel";
            ApiPostAsync<List<BannerSimpleView>>(url, new BannerModelQuery()
            {
                ChannelKey = "NewThisWeek",
                PositionKey = "NewThisWeekHead",
                IsDefaultDisplay = DefaultDisplay.Yes
            }, async (postResult) =>
            {
                // Only the first banner is used. With FileUrl set to "F/" and Url "a.jpg", Url
                // becomes "F/a.jpg" plus the fixed image query. With FileUrl empty, it becomes
                // "image_default_01" whatever Url was.
                if (postResult != null && postResult.Code == "0" && postResult.Data != null && postResult.Data.Count > 0 && !string.IsNullOrEmpty(postResult.Data[0].Url))
                {
                    postResult.Data[0].Url = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : $"{ConfigDomain.GetConfig("FileUrl")}{postResult.Data[0].Url}?imageView2/1/w/1500/h/760";
                    BannerModel = postResult.Data[0];
                }
            });
        }

        /// <summary>
        /// Private auto-property used only as the lazy cache for HeadImgCommand.
        /// </summary>
        private ICommand headImgCommand { get; set; }
        public ICommand HeadImgCommand
        {
            get
            {
                return headImgCommand ?? (headImgCommand = new Command<BannerSimpleView>(async (banner) =>
                {
                    BannerDomain.Navigation(_navigationService, banner);
                }));
            }
        }

        #endregion

        #region Props Commands
        /// <summary>
        /// Parameters are reset before the busy check, so a refresh ignored because a search is
        /// running still puts the page back to 1 and clears the sort list for later LoadMore calls.
        /// </summary>
        public ICommand RefreshCommand => refreshCommand ?? (refreshCommand = new Command(async () =>
        {
            RefreshSearchParms();
            if (IsBusy)
                return;

            IsBusy = true;

            await SearchProductAsync(_searchKey, _page, _sorts);

        }));
        /// <summary>
        /// No reset here: the key and sort from the last command carry over, and the page goes
        /// from, say, 1 to 2 before the request, with the reply appended.
        /// </summary>
        public ICommand LoadMoreCommand => loadMoreCommand ?? (loadMoreCommand = new Command(async () =>
        {
            if (IsNoMore || IsBusy)
                return;

            IsBusy = true;
            _page.Page += 1;

            await SearchProductAsync(_searchKey, _page, _sorts, true);

        }));
        public ICommand DefaultSortCommand => defaultSortCommand ?? (defaultSortCommand = new Command(async () =>
        {
            RefreshSearchParms();
            IsSortDefault = true;

            _sorts = new List<SortInfo>() {
                new SortInfo { Key = "CreateDate", Sort = SortEnum.Desc },
                new SortInfo { Key = "SalesCount", Sort = SortEnum.Desc },
                new SortInfo { Key = "Qty", Sort = SortEnum.Desc },
                new SortInfo { Key = "Price", Sort = SortEnum.Asc }
            };

            // Leaves IsBusy false while this search runs, unlike RefreshCommand and
            // LoadMoreCommand, which set it.
            IsBusy = false;

            await SearchProductAsync(_searchKey, _page, _sorts);

        }));
        public ICommand PriceSortCommand => priceSortCommand ?? (priceSortCommand = new Command(async () =>
        {
            RefreshSearchParms();
            IsSortPrice = true;
            // Flips on each press. The first press (false to true) sorts ascending and the second
            // descending. After price ascending, then sale, then price again, the result is
            // descending, because the flag kept its value.
            IsSortPriceAsc = !IsSortPriceAsc;
            var sort = SortEnum.Asc;
            if (!IsSortPriceAsc)
            {
                sort = SortEnum.Desc;
            }
            _sorts = new List<SortInfo> { new SortInfo { Key = "Price", Sort = sort } };

            await SearchProductAsync(_searchKey, _page, _sorts);
        }));
        public ICommand SaleSortCommand => saleSortCommand ?? (saleSortCommand = new Command(async () =>
        {
            RefreshSearchParms();
            IsSortSale = true;

            _sorts = new List<SortInfo> { new SortInfo { Key = "SalesCount", Sort = SortEnum.Desc } };

            await SearchProductAsync(_searchKey, _page, _sorts);

        }));
        /// <summary>
        /// Only resets state and raises IsSortKey; no search is posted.
        /// </summary>
        public ICommand KeyCommand => keyCommand ?? (keyCommand = new Command(() =>
        {
            RefreshSearchParms();
            IsSortKey = true;

        }));

        public ICommand KeySearchCommand => keySearchCommand ?? (keySearchCommand = new Command<BannerSimpleView>(async (banner) =>
        {
            RefreshSearchParms();
            IsSortKey = true;

            // The banner must not be null, since its Target is read directly. The reset left the
            // sort list null, so a key search sends no sorts.
            _searchKey = banner.Target;
            await SearchProductAsync(_searchKey, _page, _sorts);
        }));

        public ICommand ItemClickCommand => itemClickCommand ?? (itemClickCommand = new Command<ProductSimpleView>(async (item) =>
        {
            // The product id travels under "Data"; a null item throws here.
            await _navigationService.NavigateAsync("ProductDetailPage", new NavigationParameters()
            {
                { "Data", item.ProductId }
            });
        }));

        /// <summary>
        /// Leaves _searchKey and IsSortPriceAsc untouched; every other search input goes back to
        /// its start.
        /// </summary>
        private void RefreshSearchParms()
        {
            IsNoMore = false;
            IsSortDefault = false;
            IsSortPrice = false;
            IsSortSale = false;
            IsSortKey = false;

            _page.Page = 1;
            _sorts = null;
        }


        private async Task SearchProductAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            var url = $"{apiUrl}/Product/GetNewThisWeek";
            ApiPostAsync<List<ProductSimpleView>>(url, new ProductThisWeekQuery()
            {
                SearchKey = key,
                Page = page,
                Sorts = sorts
            }, async (postResult) =>
            {
                // Cleared on every reply, even a null one, so a failed request does not leave
                // LoadMore blocked.
                IsBusy = false;
                List<ProductSimpleView> data = null;
                // Unlike the banner calls, Code is not checked: any reply with non-null Data is
                // used.
                if (postResult != null && postResult.Data != null)
                {
                    if (postResult.Data.Count > 0)
                    {
                        postResult.Data.ForEach(i =>
                        {
                            i.Img = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : $"{ConfigDomain.GetConfig("FileUrl")}{i.Img}?imageView2/1/w/640/h/640";
                            // Titles over 20 characters keep their first 20 and gain "...", so a
                            // 25-character title shows as 23 characters. A null Title throws here.
                            i.Title = i.Title.Length > 20 ? $"{i.Title.Substring(0, 20)}..." : i.Title;

                        });

                        data = postResult.Data;
                    }
                    else
                    {
                        // An empty page marks the end; no data is set, so a LoadMore leaves the
                        // list as is.
                        IsNoMore = true;
                    }
                }

                if (data != null)
                {
                    // LoadMore appends to the existing collection. A first page, or a LoadMore
                    // while ProductList is still null, replaces it. A reply with no usable data
                    // empties the list for a new search but leaves it unchanged for a LoadMore.
                    if (isMore && ProductList != null)
                        data.ForEach(i =>
                        {
                            ProductList.Add(i);
                        });
                    else
                        ProductList = new ObservableCollection<ProductSimpleView>(data);
                }
                else if (!isMore)
                    ProductList = new ObservableCollection<ProductSimpleView>();
            });
        }
        #endregion
    }
}
