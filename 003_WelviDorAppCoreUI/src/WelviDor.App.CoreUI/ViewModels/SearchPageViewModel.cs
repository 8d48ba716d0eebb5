/*
 * Drives a product search page. A key comes from the "Data" navigation parameter, the search box
 * or a tag, and each search posts that key, a shared page object and a sort list to the
 * Product/GetSimple endpoint. Every new search or sort change first calls RefreshSearchParms,
 * which clears the sort flags, returns to page 1 and sets the sort list to null, so callers must
 * set flags and sorts after that call. The post callback rewrites image paths and titles, then
 * either replaces ProductList or appends to it, clears IsBusy, and loads product type names into
 * SearchKeyList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class SearchPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Shared paging state. Commands change Page in place, with LoadMore adding 1 and
        /// RefreshSearchParms setting 1, and this same instance goes into every query; Size stays
        /// 6.
        /// </summary>
        PageInfo _page = new PageInfo { Page = 1, Size = 6 };
        /// <summary>
        /// The default three-key order is sales count descending, then Qty descending, then price
        /// ascending. RefreshSearchParms sets this to null, so a search issued right after it with
        /// no new assignment sends no sorts.
        /// </summary>
        List<SortInfo> _sorts = new List<SortInfo> { new SortInfo { Key = "SalesCount",Sort = SortEnum.DESC }, new SortInfo { Key = "Qty", Sort = SortEnum.DESC }, new SortInfo { Key = "Price", Sort = SortEnum.ASC } };
        private readonly INavigationService _navigationService;
        /// <summary>
        /// This is the key used by later searches, paging and the type lookup. It is kept apart
        /// from SearchKeyWord and only gets a copy of it on navigation, search-key or tag input.
        /// </summary>
        private string _searchKey;

        #region 属性
        private string searchKeyWord;
        public string SearchKeyWord
        {
            get => searchKeyWord;
            set => SetProperty(ref searchKeyWord, value);
        }
        public string title = "产品搜索";
        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }
        private bool isNoMore;
        public bool IsNoMore
        {
            get => isNoMore;
            set => SetProperty(ref isNoMore, value);
        }
        private bool isSortDefault = true;
        /// <summary>
        /// RefreshSearchParms clears IsSortDefault, IsSortPrice, IsSortSale and IsSortKey together,
        /// and each command sets at most one of them afterwards, so at most one is true once a
        /// command finishes.
        /// </summary>
        public bool IsSortDefault
        {
            get => isSortDefault;
            set => SetProperty(ref isSortDefault, value);
        }
        private bool isSortPrice;
        public bool IsSortPrice
        {
            get => isSortPrice;
            set => SetProperty(ref isSortPrice, value);
        }

        /// <summary>
        /// RefreshSearchParms does not reset this flag, so it carries over between price presses
        /// and lets PriceSortCommand alternate direction.
        /// </summary>
        private bool isSortPriceAsc;
        public bool IsSortPriceAsc
        {
            get => isSortPriceAsc;
            set => SetProperty(ref isSortPriceAsc, value);
        }
        private bool isSortSale;
        public bool IsSortSale
        {
            get => isSortSale;
            set => SetProperty(ref isSortSale, value);
        }

        private bool isSortKey;
        public bool IsSortKey
        {
            get => isSortKey;
            set => SetProperty(ref isSortKey, value);
        }


        /// <summary>
        /// This list is filled from the ProductType/Get names after each search and is left
        /// unchanged when that call returns no items.
        /// </summary>
        private ObservableCollection<string> searchKeyList;
        public ObservableCollection<string> SearchKeyList
        {
            get => searchKeyList;
            set => SetProperty(ref searchKeyList, value);
        }

        private ObservableCollection<ProductSimpleView> productList;
        public ObservableCollection<ProductSimpleView> ProductList
        {
            get => productList;
            set => SetProperty(ref productList, value);
        }

        ICommand refreshCommand;
        ICommand loadMoreCommand;
        ICommand carCommand;
        ICommand searchKeyCommand;
        ICommand defaultSortCommand;
        ICommand priceSortCommand;
        ICommand saleSortCommand;
        ICommand keyCommand;
        ICommand keySearchCommand;
        ICommand itemClickCommand;
        #endregion

        #region 构造
        public SearchPageViewModel(INavigationService navigationService)
        {
            this._navigationService = navigationService;


        }

        #endregion

        #region 页面生命周期
        public async override void OnNavigatingTo(INavigationParameters parameters)
        {
            // Keeps a second navigation from starting another search while one is running; the
            // search callback sets IsBusy back to false.
            if (IsBusy) return;

            IsBusy = true;
            RefreshSearchParms();

            // With no Data parameter, _searchKey keeps its current value (null on the first
            // visit), and the search runs with that key.
            if (parameters != null && parameters.ContainsKey("Data"))
            {
                _searchKey = parameters["Data"].ToString();
                SearchKeyWord = this._searchKey;

            }

            // This is set after RefreshSearchParms has cleared every flag and set _sorts to null,
            // so the three-key default list is rebuilt here before searching.
            this.IsSortSale = true;
            _sorts = new List<SortInfo> { new SortInfo { Key = "SalesCount", Sort = SortEnum.DESC }, new SortInfo { Key = "Qty", Sort = SortEnum.DESC }, new SortInfo { Key = "Price", Sort = SortEnum.ASC } };


            await SearchProductAsync(_searchKey, _page, _sorts);
            IsBusy = false;
        }
        #endregion

        #region 命令
        /// <summary>
        /// 刷新命令
        /// </summary>
        public ICommand RefreshCommand => refreshCommand ?? (refreshCommand = new Command(async () =>
        {
            // The reset runs before the busy check and leaves _sorts null, so a refresh searches
            // page 1 with no sort list; the callback clears IsBusy.
            RefreshSearchParms();
            if (IsBusy) return; IsBusy = true;

            await SearchProductAsync(_searchKey, _page, _sorts);
        }));

        /// <summary>
        /// 加载更多命令
        /// </summary>
        public ICommand LoadMoreCommand => loadMoreCommand ?? (loadMoreCommand = new Command(async () =>
        {
            // Paging stops once a response has come back with an empty list, or while another
            // request is still running.
            if (isNoMore || IsBusy)
                return;

            IsBusy = true;
            // For example, after the first page this sets Page to 2, and the results are appended
            // to ProductList rather than replacing it.
            _page.Page += 1;

            await SearchProductAsync(_searchKey, _page, _sorts, true);
        }));

        /// <summary>
        /// 搜索框按键命令
        /// </summary>
        public ICommand SearchKeyCommand => searchKeyCommand ?? (searchKeyCommand = new Command(async () =>
        {
            RefreshSearchParms();

            this.IsSortKey = false;
            this.IsSortSale = true;
            // Copies the typed text into the key that paging and refresh use; _sorts is still null
            // from the reset.
            _searchKey = this.SearchKeyWord;

            await SearchProductAsync(_searchKey, _page, _sorts);
        }));

        /// <summary>
        /// 智能排序命令
        /// </summary>
        public ICommand DefaultSortCommand => defaultSortCommand ?? (defaultSortCommand = new Command(async () =>
        {
            if (IsBusy) return; IsBusy = true;

            RefreshSearchParms();

            this.IsSortDefault = true;
            _sorts = new List<SortInfo> { new SortInfo { Key = "SalesCount", Sort = SortEnum.DESC }, new SortInfo { Key = "Qty", Sort = SortEnum.DESC }, new SortInfo { Key = "Price", Sort = SortEnum.ASC } };
            await SearchProductAsync(_searchKey, _page, _sorts);

            IsBusy = false;
        }));
        /// <summary>
        /// 价格排序命令
        /// </summary>
        public ICommand PriceSortCommand => priceSortCommand ?? (priceSortCommand = new Command(async () =>
        {
            if (IsBusy) return; IsBusy = true;

            RefreshSearchParms();

            this.IsSortPrice = true;
            // The first press after loading turns false into true and sorts ascending, the next
            // press sorts descending, and so on.
            this.IsSortPriceAsc = !this.IsSortPriceAsc;
            SortEnum sort = SortEnum.ASC;
            if (!this.IsSortPriceAsc) sort = SortEnum.DESC;

            _sorts = new List<SortInfo> { new SortInfo { Key = "Price", Sort = sort } };
            await SearchProductAsync(_searchKey, _page, _sorts);

            IsBusy = false;
        }));
        /// <summary>
        /// 销量排序命令
        /// </summary>
        public ICommand SaleSortCommand => saleSortCommand ?? (saleSortCommand = new Command(async () =>
        {
            RefreshSearchParms();

            this.IsSortSale = true;
            // Sorts by sales count descending only, unlike the three-key default.
            _sorts = new List<SortInfo> { new SortInfo { Key = "SalesCount", Sort = SortEnum.DESC } };
            await SearchProductAsync(_searchKey, _page, _sorts);
        }));
        /// <summary>
        /// 标签命令
        /// </summary>
        public ICommand KeyCommand => keyCommand ?? (keyCommand = new Command(async () =>
        {
            // A second press only clears IsSortKey and does not search. A first press clears the
            // other flags and sets IsSortKey, also without searching.
            if (this.IsSortKey)
            {
                this.IsSortKey = false;
                return;
            }

            RefreshSearchParms();

            this.IsSortKey = true;

        }));
        /// <summary>
        /// 标签搜索命令
        /// </summary>
        public ICommand KeySearchCommand => keySearchCommand ?? (keySearchCommand = new Command<string>(async (banner) =>
        {
            RefreshSearchParms();

            this.IsSortKey = false;
            // With a null tag, the search uses the current SearchKeyWord while _searchKey keeps
            // its old value.
            if (banner != null)
            {
                _searchKey = banner;
                this.SearchKeyWord = this._searchKey;
            }

            await SearchProductAsync(this.SearchKeyWord, _page, _sorts);
        }));
        /// <summary>
        /// 产品点击命令
        /// </summary>
        public ICommand ItemClickCommand => itemClickCommand ?? (itemClickCommand = new Command<ProductSimpleView>(async (item) =>
        {
            // Passes the product's ProductId as the Data parameter.
            await _navigationService.NavigateAsync("ProductDetailPage", new NavigationParameters { { "Data", item.ProductId } });

        }));
        /// <summary>
        /// 跳转购物车命令
        /// </summary>
        public ICommand CarCommand => carCommand ?? (carCommand = new Command(async () =>
        {
            await _navigationService.NavigateAsync("CartPage");
        }));
        #endregion


        #region 方法
        /// <summary>
        /// 重设搜索参数
        /// </summary>
        private void RefreshSearchParms()
        {
            this.IsNoMore = false;
            this.IsSortDefault = false; this.IsSortPrice = false; this.IsSortSale = false; this.IsSortKey = false;
            _page.Page = 1;//重新开始分页
            // Callers that want sorting must assign _sorts after this call; otherwise the next
            // query sends null Sorts.
            _sorts = null;
        }

        private async Task SearchProductAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            // Results are handled in the callback given to ApiPostAsync, and isMore decides
            // whether they are appended or replace the list.
            ApiPostAsync<List<ProductSimpleView>>($"{apiUrl}/Product/GetSimple"
            , new ProductSimpleQuery { SearchKey = key, Page = page, Sorts = sorts }
            , async (postResult) =>
           {
               IsBusy = false;

               // A fresh search clears the list first, so an empty or null response leaves
               // ProductList null instead of showing old results.
               if (!isMore) this.ProductList = null;

               List<ProductSimpleView> dataList = null;
               if (postResult != null && postResult.Data != null)
               {
                   if (postResult.Data.Count > 0)
                   {
                       postResult.Data.ForEach(i =>
                       {
                           // With no FileUrl configured, every item gets image_default_01.
                           // Otherwise Img is prefixed with FileUrl and gets a fixed query suffix.
                           i.Img = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + i.Img + "?imageView2/1/w/640/h/640";

                           // For example, a 25-character title becomes its first 20 characters
                           // plus "...", 23 characters in all; titles of 20 characters or fewer
                           // stay as they are.
                           i.Title = i.Title.Length > 20 ?
                               string.Format(format: "{0}...", i.Title.Substring(0, 20))
                               : i.Title;

                       });
                       dataList = postResult.Data;
                   }
                   else
                   {
                       // Only an empty list sets IsNoMore. A null result or null Data leaves it
                       // unchanged, so LoadMore can still run.
                       this.IsNoMore = true;
                   }
               }

               if (dataList != null && dataList.Count > 0)
               {
                   // When appending, items go into the existing collection one at a time after a
                   // 300 ms delay. Otherwise a new collection replaces it.
                   if (isMore && this.ProductList != null)
                   {
                       await Task.Delay(300);
                       dataList.ForEach(item => this.ProductList.Add(item));
                   }
                   else
                       this.ProductList = new ObservableCollection<ProductSimpleView>(dataList);
               }

               string getTypeUrl = $"{apiUrl}/ProductType/Get";
               var getTypeData = new ProductTypeQuery { IsByParentName = true, SearchKey = _searchKey };
               // With no key, the type lookup asks for ParentId 0 instead of matching by parent
               // name. It reads _searchKey rather than the key argument.
               if (string.IsNullOrEmpty(_searchKey))
               {
                   getTypeData.IsByParentName = false;
                   getTypeData.ParentId = 0;
               }

               var typeResult = await ApiPostAsync<List<ProductTypeInfo>>(getTypeUrl, getTypeData);
               if (typeResult != null && typeResult.Data != null && typeResult.Data.Count > 0)
               {
                   this.SearchKeyList = new ObservableCollection<string>
                   (typeResult.Data.Select(i => i.Name));
               }

           });
        }


        #endregion
    }
}
