/*
 * Backs the home screen. Loading and pull-to-refresh both start five independent banner and
 * recommendation requests, and each request's callback replaces one bound collection or item.
 * Image paths get the configured file host and a resize query prefixed, or a bundled default image
 * name when no host is configured. RefreshCommand sets IsBusy, and only the good-recommendation
 * callback clears it, so that callback decides when another refresh may start. The commands are
 * created lazily and navigate by page name, and banner taps go through BannerDomain.
 */
using Prism.Navigation;
using WelviDor.App.Core;
using WelviDor.App.CoreBase;
using WelviDor.App.CoreUI.Models;
using WelviDor.App.CoreUI.Views;
using WelviDor.Data;
using WelviDor.Data.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// 首页
    /// </summary>
    public class HomePageViewModel : BaseViewModel
    {
        /// <summary>
        /// The navigation service given to the constructor. Every navigation command below goes
        /// through it.
        /// </summary>
        private readonly INavigationService _navigationService;

        public HomePageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        #region 属性

        ObservableCollection<BannerSimpleView> navigationList;
        /// <summary>
        /// 导航
        /// </summary>
        public ObservableCollection<BannerSimpleView> NavigationList
        {
            get => navigationList;
            // SetProperty raises the change notification, so a callback that replaces a whole
            // collection refreshes its bound view at once.
            set => SetProperty(ref navigationList, value);
        }

        ObservableCollection<BannerModel> bannerList;
        /// <summary>
        /// 轮播
        /// </summary>
        public ObservableCollection<BannerModel> BannerList
        {
            get => bannerList;
            set => SetProperty(ref bannerList, value);
        }

        int bannerIndex;
        /// <summary>
        /// Position in the carousel. It is reset to 0 each time BannerList is replaced, so it does
        /// not point past the end of a shorter new list.
        /// </summary>
        public int BannerIndex
        {
            get => bannerIndex;
            set => SetProperty(ref bannerIndex, value);
        }

        BannerSimpleView newsCurrent;
        /// <summary>
        /// 公告
        /// </summary>
        public BannerSimpleView NewsCurrent
        {
            get => newsCurrent;
            set => SetProperty(ref newsCurrent, value);
        }

        ObservableCollection<RecommendView> brandDirectSupplyList;
        /// <summary>
        /// 品牌直供
        /// </summary>
        public ObservableCollection<RecommendView> BrandDirectSupplyList
        {
            get => brandDirectSupplyList;
            set => SetProperty(ref brandDirectSupplyList, value);
        }

        ObservableCollection<RecommendView> goodRecommendList;
        /// <summary>
        /// 好物推荐
        /// </summary>
        public ObservableCollection<RecommendView> GoodRecommendList
        {
            get => goodRecommendList;
            set => SetProperty(ref goodRecommendList, value);
        }

        #endregion

        /// <summary>
        /// Runs the same load as RefreshCommand, but without setting IsBusy first.
        /// </summary>
        protected override async void Loading()
        {
            await GetHomeAsync();
        }

        /// <summary>
        /// Each time the page appears, if the root navigation page is showing the bottom-tab page,
        /// that page's title bar is replaced with one wired to this view model's message and search
        /// commands.
        /// </summary>
        protected override void Appearing()
        {
            // The as cast gives null when MainPage is not a NavigationPage, and ?. then skips the
            // title update.
            var navigation = WelviDorApp.Current.MainPage as NavigationPage;

            if (navigation?.CurrentPage is BottomBarPage)
            {
                NavigationPage.SetTitleView(navigation.CurrentPage, new MainTitleView(MessageCommand, SearchCommand));
            }
        }

        /// <summary>
        /// The method contains no await. The ApiPostAsync calls are started one after another, and
        /// their results are applied in callbacks in whatever order they arrive.
        /// </summary>
        async Task GetHomeAsync()
        {
            // Read once and captured by every callback below. A null or empty FileUrl makes every
            // image use the "image_default_01" name instead of a remote path.
            var fileUrl = ConfigDomain.GetConfig("FileUrl");

            // apiUrl is inherited. The three banner queries share this endpoint and differ only in
            // PositionKey.
            var bannerUrl = $"{apiUrl}/Banner/GetBannerModel";

            ApiPostAsync<List<BannerSimpleView>>(bannerUrl,
                new BannerModelQuery
                {
                    ChannelKey = Constants.Channel_Home,
                    PositionKey = Constants.Position_Home_Text,
                    IsDefaultDisplay = DefaultDisplay.Yes
                },
                (postResult) =>
                {
                    // A missing result, a Code other than "0" or null Data leaves the previous
                    // collection in place rather than clearing it.
                    if (postResult != null && postResult.Code == "0" && postResult.Data != null)
                    {
                        NavigationList = new ObservableCollection<BannerSimpleView>(postResult.Data);
                    }
                });

            ApiPostAsync<List<BannerSimpleView>>(bannerUrl,
                new BannerModelQuery
                {
                    ChannelKey = Constants.Channel_Home,
                    PositionKey = Constants.Position_Home_Banner,
                    IsDefaultDisplay = DefaultDisplay.Yes
                },
                (postResult) =>
                {
                    if (postResult != null && postResult.Code == "0" && postResult.Data != null)
                    {
                        // Rewrites Url on the received items before they are wrapped, so each
                        // BannerModel.Data already holds the full image path.
                        postResult.Data.ForEach(i =>
                        {
                            // For example, fileUrl "F/" and Url "a.jpg" give
                            // "F/a.jpg?imageView2/1/w/1500/h/760".
                            i.Url = string.IsNullOrEmpty(fileUrl) ? "image_default_01" : $"{fileUrl}{i.Url}?imageView2/1/w/1500/h/760";
                        });

                        // Each carousel item is paired with the shared BannerCommand, so a tap can
                        // hand its banner to BannerDomain.
                        BannerList = new ObservableCollection<BannerModel>(postResult.Data.Select(i => new BannerModel { Data = i, BannerCommand = BannerCommand }));
                        BannerIndex = 0;
                    }
                });

            ApiPostAsync<List<BannerSimpleView>>(bannerUrl,
                new BannerModelQuery
                {
                    ChannelKey = Constants.Channel_Home,
                    PositionKey = Constants.Position_Home_TescoTimes,
                    IsDefaultDisplay = DefaultDisplay.Yes
                },
                (postResult) =>
                {
                    // Only the first returned item becomes the current notice. An empty list keeps
                    // the old one.
                    if (postResult != null && postResult.Code == "0" && postResult.Data != null && postResult.Data.Count > 0)
                    {
                        NewsCurrent = postResult.Data[0];
                    }
                });

            var recommendUrl = $"{apiUrl}/Recommend/GetRecommendModel";

            // Asks for the first page with a page size of six.
            ApiPostAsync<List<RecommendView>>(recommendUrl,
                new RecommendModelQuery
                {
                    ChannelKey = Constants.Channel_Home,
                    PositionKey = Constants.Position_Home_BrandDirectSupplyRecommend,
                    IsDefaultDisplay = DefaultDisplay.Yes,
                    Page = new PageInfo { Page = 1, Size = 6 }
                },
                (postResult) =>
                {
                    if (postResult != null && postResult.Code == "0" && postResult.Data != null)
                    {
                        postResult.Data.ForEach(i =>
                        {
                            // Brand items use the Img field with a square 640x640 resize.
                            i.Img = string.IsNullOrEmpty(fileUrl) ? "image_default_01" : $"{fileUrl}{i.Img}?imageView2/1/w/640/h/640";
                        });

                        BrandDirectSupplyList = new ObservableCollection<RecommendView>(postResult.Data);
                    }
                });

            ApiPostAsync<List<RecommendView>>(recommendUrl,
                new RecommendModelQuery
                {
                    ChannelKey = Constants.Channel_Home,
                    PositionKey = Constants.Position_Home_GoodRecommend,
                    IsDefaultDisplay = DefaultDisplay.Yes,
                    Page = new PageInfo { Page = 1, Size = 6 }
                },
                (postResult) =>
                {
                    // Cleared before the result check, so even a failed response re-enables
                    // RefreshCommand. The other four callbacks may still be pending at this point.
                    IsBusy = false;

                    if (postResult != null && postResult.Code == "0" && postResult.Data != null)
                    {
                        postResult.Data.ForEach(i =>
                        {
                            // Good-recommendation items use RecommendImg with the same 1500x760
                            // resize as the carousel banners.
                            i.RecommendImg = string.IsNullOrEmpty(fileUrl) ? "image_default_01" : $"{fileUrl}{i.RecommendImg}?imageView2/1/w/1500/h/760";
                        });

                        GoodRecommendList = new ObservableCollection<RecommendView>(postResult.Data);
                    }
                });
        }

        #region 命令

        ICommand refreshCommand;
        /// <summary>
        /// Created on first read and cached in the field, so every binding gets the same command
        /// instance.
        /// </summary>
        public ICommand RefreshCommand => refreshCommand ??
                (refreshCommand = new Command(async () =>
                {
                    // Ignores pulls while a refresh is running. IsBusy is set here and cleared in
                    // the last recommendation callback of GetHomeAsync.
                    if (IsBusy == true) return;

                    IsBusy = true;

                    await GetHomeAsync();
                }));

        ICommand messageCommand;
        /// <summary>
        /// 消息
        /// </summary>
        public ICommand MessageCommand => messageCommand ??
                (messageCommand = new Command(async () => await _navigationService.NavigateAsync("NotifyMenuPage")));

        ICommand searchCommand;
        /// <summary>
        /// 搜索
        /// </summary>
        public ICommand SearchCommand => searchCommand ??
                (searchCommand = new Command(async () => await _navigationService.NavigateAsync("SearchPage")));

        ICommand navCategoryPageCommand;
        /// <summary>
        /// 导航分类
        /// </summary>
        public ICommand NavCategoryPageCommand => navCategoryPageCommand ??
                (navCategoryPageCommand = new Command<BannerSimpleView>(async (item) =>
                {
                    // Opens search with the navigation banner's Target as its data, whatever its
                    // TargetType, unlike BannerCommand, which routes by type.
                    await _navigationService.NavigateAsync("SearchPage", new NavigationParameters { { "Data", item.Target } });
                }));

        ICommand categoryPageCommand;
        /// <summary>
        /// 全部分类
        /// </summary>
        public ICommand CategoryPageCommand => categoryPageCommand ??
                (categoryPageCommand = new Command(async () => await _navigationService.NavigateAsync("CategoryPage")));

        ICommand bannerCommand;
        /// <summary>
        /// 轮播图
        /// </summary>
        public ICommand BannerCommand => bannerCommand ??
                (bannerCommand = new Command<BannerSimpleView>((banner) =>
                {
                    // Not awaited: BannerDomain.Navigation is async void, so this command returns
                    // at once.
                    BannerDomain.Navigation(_navigationService, banner);
                }));

        ICommand chipCommand;
        /// <summary>
        /// 新品认购
        /// </summary>
        public ICommand ChipCommand => chipCommand ??
                (chipCommand = new Command(async () => await _navigationService.NavigateAsync("ProductChipPage")));

        ICommand redPacketCommand;
        /// <summary>
        /// 每日补给
        /// </summary>
        public ICommand RedPacketCommand => redPacketCommand ??
                (redPacketCommand = new Command(async () => await _navigationService.NavigateAsync("RedPacketMenuPage")));

        ICommand recommendedSaleCommand;
        /// <summary>
        /// 热卖推荐
        /// </summary>
        public ICommand RecommendedSaleCommand => recommendedSaleCommand ??
                (recommendedSaleCommand = new Command(async () => await _navigationService.NavigateAsync("RecommendedSalePage")));

        ICommand myOrderCommand;
        /// <summary>
        /// 我的订单
        /// </summary>
        public ICommand MyOrderCommand => myOrderCommand ??
                (myOrderCommand = new Command<string>(async (status) =>
                {
                    // status is the command parameter string from the view, passed unchanged to
                    // OrderListPage.
                    await _navigationService.NavigateAsync("OrderListPage", new NavigationParameters { { "Data", status } });
                }));

        ICommand newsCommand;
        /// <summary>
        /// 公告详情
        /// </summary>
        public ICommand NewsCommand => newsCommand ??
                (newsCommand = new Command<BannerSimpleView>(async (news) =>
                {
                    // Skips null notices and those with BannerId 0 or below, so a tap before
                    // NewsCurrent has loaded does nothing.
                    if (news != null && news.BannerId > 0)
                        await _navigationService.NavigateAsync("NewsDetailPage", new NavigationParameters { { "Data", news } });
                }));

        ICommand newsAllCommand;
        /// <summary>
        /// 公告更多
        /// </summary>
        public ICommand NewsAllCommand => newsAllCommand ??
                (newsAllCommand = new Command(async () => await _navigationService.NavigateAsync("NewsPage")));

        ICommand brandDirectSupplyAllCommand;
        /// <summary>
        /// 品牌直供更多
        /// </summary>
        public ICommand BrandDirectSupplyAllCommand => brandDirectSupplyAllCommand ??
                (brandDirectSupplyAllCommand = new Command(async () => await _navigationService.NavigateAsync("ProductBrandPage")));

        ICommand brandDirectSupplyCommand;
        public ICommand BrandDirectSupplyCommand => brandDirectSupplyCommand ??
                (brandDirectSupplyCommand = new Command<RecommendView>(async (item) =>
                {
                    // Only the product id is sent, so ProductDetailPage gets an int, just as
                    // BannerDomain sends for ProductDetail banners.
                    await _navigationService.NavigateAsync("ProductDetailPage", new NavigationParameters { { "Data", item.ProductId } });
                }));

        ICommand goodRecommendAllCommand;
        /// <summary>
        /// 好物推荐更多
        /// </summary>
        public ICommand GoodRecommendAllCommand => goodRecommendAllCommand ??
                (goodRecommendAllCommand = new Command(async () => await _navigationService.NavigateAsync("NewThisWeekPage")));

        ICommand goodRecommendCommand;
        /// <summary>
        /// Same navigation as BrandDirectSupplyCommand, for items in the good-recommendation list.
        /// </summary>
        public ICommand GoodRecommendCommand => goodRecommendCommand ??
                (goodRecommendCommand = new Command<RecommendView>(async (item) =>
                {
                    await _navigationService.NavigateAsync("ProductDetailPage", new NavigationParameters { { "Data", item.ProductId } });
                }));

        #endregion
    }
}
