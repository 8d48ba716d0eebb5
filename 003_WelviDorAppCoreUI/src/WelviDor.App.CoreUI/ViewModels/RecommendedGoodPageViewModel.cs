/*
 * Drives a recommended-goods list page. On load it fetches one head banner and then the first page
 * of recommended products; its commands refresh the list, load further pages, open a banner target
 * or open a product detail page. Both fetches go through ApiPostAsync with a callback, and the
 * results are applied inside those callbacks, which set BannerModel, ProductList and IsNoMore and
 * clear IsBusy. The search key, the page object and the sort list are fields shared by every
 * search call, so refresh resets them and load-more changes the page number in place before
 * calling SearchProductAsync again.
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
    public class RecommendedGoodPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Used by the banner and item commands to move to other pages.
        /// </summary>
        private readonly INavigationService _navigationService;

        public RecommendedGoodPageViewModel(INavigationService navigationService)        {
            _navigationService = navigationService;
        }

        string _searchKey = string.Empty;

        /// <summary>
        /// One PageInfo instance is reused and passed into every query, so incrementing or
        /// resetting Page here changes what the next request asks for; with Size 6, page 2 asks for
        /// the second block of six.
        /// </summary>
        PageInfo _page = new PageInfo { Page = 1, Size = 6 };

        /// <summary>
        /// Newest first by CreateDate; this list is never replaced in this class, so every search
        /// sends this single sort.
        /// </summary>
        List<SortInfo> _sorts = new List<SortInfo>{
                                                new SortInfo{
                                                    Key ="CreateDate",
                                                    Sort = SortEnum.DESC
                                                } };


        /// <summary>
        /// Set when a search returns an empty page; LoadMoreCommand stops paging until
        /// RefreshSearchParms clears it.
        /// </summary>
        bool isNoMore;
        public bool IsNoMore
        {
            get => isNoMore;
            set => SetProperty(ref isNoMore, value);
        }

        ObservableCollection<RecommendView> productList;

        public ObservableCollection<RecommendView> ProductList
        {
            get => productList;
            set => SetProperty(ref productList, value);
        }


        BannerSimpleView _bannerModel = null;
        public BannerSimpleView BannerModel
        {
            get => _bannerModel;
            set => SetProperty(ref _bannerModel, value);
        }

        public ICommand GoodRecommendCommand { get; }

        ICommand refreshCommand;
        ICommand loadMoreCommand;
        ICommand itemClickCommand;

        /// <summary>
        /// Runs with the shared fields as they stand at load: empty key, page 1 and the CreateDate
        /// sort. Loading does not set IsBusy before searching.
        /// </summary>
        protected override async void Loading()
        {
            await GetNewChipProductHeadAsync();
            await SearchProductAsync(_searchKey, _page, _sorts);
        }

        protected override void Appearing()
        {
            // Skips the title update while IsBusy is set. Nothing here is asynchronous, so IsBusy
            // is released again at the end.
            if (IsBusy == true) return;

            IsBusy = true;

            // Assumes MainPage is a NavigationPage; the next line reads CurrentPage from the
            // result of this cast.
            var navigation = WelviDor.App.CoreBase.WelviDorApp.Current.MainPage as NavigationPage;

            // The title view is replaced only when the current page on the navigation stack is a
            // BottomBarPage.
            if (navigation.CurrentPage is BottomBarPage)
            {
                NavigationPage.SetTitleView(navigation.CurrentPage, new SharedTitleView("优选推荐"));
            }

            IsBusy = false;
        }

        public async Task GetNewChipProductHeadAsync()
        {
            var url = $"{apiUrl}/Banner/GetBannerModel";

            // Asks for the default-display banner of this channel and position; this method
            // returns nothing itself, and the banner is applied in the callback.
            ApiPostAsync<List<BannerSimpleView>>(url,
                new BannerModelQuery
                {
                    ChannelKey = "RecommendedGood",
                    PositionKey = "RecommendedGoodHead",
                    IsDefaultDisplay = DefaultDisplay.Yes
                },
                async (postResult) =>
                {
                    // Requires success code "0" and at least one banner. Only the first banner is
                    // used, and only if it has a URL; otherwise BannerModel keeps its previous
                    // value.
                    if (postResult != null && postResult.Code == "0" && postResult.Data != null && postResult.Data.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(postResult.Data[0].Url))
                        {
                            // A relative path becomes the FileUrl config prefix, then the path,
                            // then a 1500x760 resize query: prefix P and path "a.jpg" give
                            // "Pa.jpg?imageView2/1/w/1500/h/760". When FileUrl is empty, the local
                            // "image_default_01" is used instead.
                            postResult.Data[0].Url = string.IsNullOrEmpty(WelviDor.App.Core.ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : $"{WelviDor.App.Core.ConfigDomain.GetConfig("FileUrl")}{postResult.Data[0].Url}?imageView2/1/w/1500/h/760";

                            BannerModel = postResult.Data[0];
                        }
                    }
                });
        }

        ICommand headImgCommand;
        public ICommand HeadImgCommand => headImgCommand ??
                (headImgCommand = new Command<BannerSimpleView>(async (banner) =>
                {
                    BannerDomain.Navigation(_navigationService, banner);
                }));


        public ICommand RefreshCommand => refreshCommand ??
                (refreshCommand = new Command(async () =>
                 {
                     // Parameters are reset before the busy check, so even a refresh skipped for
                     // being busy puts the page back to 1 and clears IsNoMore.
                     RefreshSearchParms();

                     if (IsBusy == true) return;

                     IsBusy = true;

                     // Refresh reloads the head banner as well as the list. The IsBusy set above
                     // is cleared only in the product search callback.
                     await GetNewChipProductHeadAsync();

                     await SearchProductAsync(_searchKey, _page, _sorts);

                 }));

        public ICommand LoadMoreCommand => loadMoreCommand ??
                (loadMoreCommand = new Command(async () =>
                {
                    // isNoMore blocks paging after an empty page, and IsBusy blocks a second load
                    // while one is in flight.
                    if (isNoMore == true || IsBusy == true) return;

                    IsBusy = true;
                    // Advances the shared page, for example from 1 to 2, before the request;
                    // isMore true makes the callback append rather than replace.
                    _page.Page += 1;

                    await SearchProductAsync(_searchKey, _page, _sorts, true);

                }));

        private void RefreshSearchParms()
        {
            IsNoMore = false;

            _searchKey = string.Empty;
            _page.Page = 1;

        }

        /// <summary>
        /// Posts the recommend query and does all list handling in the callback: it clears IsBusy,
        /// rewrites image URLs, truncates text, then replaces or appends to ProductList. The reply
        /// Code is not checked here, unlike in the banner call.
        /// </summary>
        async Task SearchProductAsync(string key, PageInfo page, List<SortInfo> sorts, bool isMore = false)
        {
            var url = $"{apiUrl}/Recommend/GetRecommendModel";

            // 调用Rpc
            ApiPostAsync<List<RecommendView>>(url,
                new RecommendModelQuery
                {
                    ChannelKey = "AppHome",
                    PositionKey = "AppHomeGoodRecommend",
                    IsDefaultDisplay = DefaultDisplay.No,
                    SearchKey = key,
                    Page = page,
                    Sorts = sorts
                },
                async (postResult) =>
                {
                    IsBusy = false;

                    List<RecommendView> Products = null;

                    if (postResult != null && postResult.Data != null)
                    {
                        if (postResult.Data.Count > 0)
                        {
                            postResult.Data.ForEach(i =>
                            {
                                // Both images use the same FileUrl prefix and 1500x760 resize
                                // query as the banner, falling back to "image_default_01" when
                                // FileUrl is empty.
                                i.RecommendImg = string.IsNullOrEmpty(WelviDor.App.Core.ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : $"{WelviDor.App.Core.ConfigDomain.GetConfig("FileUrl")}{i.RecommendImg}?imageView2/1/w/1500/h/760";

                                i.Img = string.IsNullOrEmpty(WelviDor.App.Core.ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : $"{WelviDor.App.Core.ConfigDomain.GetConfig("FileUrl")}{i.Img}?imageView2/1/w/1500/h/760";

                                // Text over 20 characters is cut to 20 and gets "...", so a
                                // 25-character name becomes 23 characters; ProductName and Title
                                // must be non-null here.
                                i.ProductName = i.ProductName.Length > 20 ? $"{i.ProductName.Substring(0, 20)}..." : i.ProductName;

                                i.Title = i.Title.Length > 20 ? $"{i.Title.Substring(0, 20)}..." : i.Title;
                            });

                            Products = postResult.Data;
                        }
                        else
                        {
                            // An empty page marks the end of the list; Products stays null, so
                            // ProductList keeps its current items.
                            IsNoMore = true;
                        }
                    }

                    if (Products != null)
                    {
                        // Appends only for load-more into an existing list. A first load, a
                        // refresh, or load-more with no list yet replaces ProductList with a new
                        // collection.
                        if (isMore == true && ProductList != null)
                        {
                            await Task.Delay(100);
                            Products.ForEach(i => ProductList.Add(i));
                        }
                        else
                            ProductList = new ObservableCollection<RecommendView>(Products);
                    }
                });
        }

        public ICommand ItemClickCommand => itemClickCommand ??
                (itemClickCommand = new Command<RecommendView>(async (item) =>
                {
                    // Only the ProductId is passed to ProductDetailPage, under the key "Data".
                    await _navigationService.NavigateAsync("ProductDetailPage", new NavigationParameters { { "Data", item.ProductId } });

                }));
    }
}
