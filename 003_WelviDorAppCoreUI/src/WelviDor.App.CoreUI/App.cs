/*
 * Prism application entry point. RegisterTypes runs the base registrations and then maps each page
 * and popup view to a navigation name. OnInitialized navigates to DefaultPage after the base setup
 * has run. DradanorPage is bound explicitly to DradanorViewPageModel; every other page gets its
 * view model by Prism's naming convention.
 */
using Prism;
using Prism.Ioc;
using WelviDor.App.CoreBase;
using WelviDor.App.CoreUI.ViewModels;
using WelviDor.App.CoreUI.Views;

namespace WelviDor.App.CoreUI
{
    public class App : WelviDorApp
    {
        /// <summary>
        /// The platform initializer from each platform project goes straight to the base, so its
        /// platform-specific registrations run as part of startup.
        /// </summary>
        public App(IPlatformInitializer initializer) : base(initializer) { }

        /// <summary>
        /// Declared async void because the override returns void; control goes back to the caller
        /// at the await while navigation finishes.
        /// </summary>
        protected override async void OnInitialized()
        {
            // Keep this before navigating so the inherited setup is complete first.
            base.OnInitialized();

            // DefaultPage must name a page registered in RegisterTypes, or navigation to it fails.
            await NavigationService.NavigateAsync(DefaultPage);
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Calling the base first keeps the inherited registrations before the page mappings
            // are added.
            base.RegisterTypes(containerRegistry);

            //主页签
            containerRegistry.RegisterForNavigation<DetailBottomBarPage>();
            // Each RegisterForNavigation<T>() call registers the page under its class name, so
            // navigating to "HomePage" creates HomePage. A page that is not in this list cannot be
            // reached by name.
            containerRegistry.RegisterForNavigation<HomePage>();
            containerRegistry.RegisterForNavigation<RecommendedGoodPage>();
            containerRegistry.RegisterForNavigation<CartPage>();
            containerRegistry.RegisterForNavigation<CategoryPage>();
            containerRegistry.RegisterForNavigation<AccountPage>();

            //账户
            containerRegistry.RegisterForNavigation<LoginPage>();
            containerRegistry.RegisterForNavigation<RegisterPage>();
            containerRegistry.RegisterForNavigation<LostPasswordPage>();
            containerRegistry.RegisterForNavigation<SettingPage>();
            containerRegistry.RegisterForNavigation<UpdateUserNamePage>();
            containerRegistry.RegisterForNavigation<UpdatePasswordPage>();
            containerRegistry.RegisterForNavigation<UpdatePayPasswordPage>();
            containerRegistry.RegisterForNavigation<UpgradePage>();
            containerRegistry.RegisterForNavigation<LevelPage>();
            containerRegistry.RegisterForNavigation<BannerContentPage>();

            //产品
            containerRegistry.RegisterForNavigation<SearchPage>();
            containerRegistry.RegisterForNavigation<ProductDetailPage>();
            containerRegistry.RegisterForNavigation<ProductChipPage>();
            containerRegistry.RegisterForNavigation<RecommendedSalePage>();
            containerRegistry.RegisterForNavigation<ProductBrandPage>();
            containerRegistry.RegisterForNavigation<NewThisWeekPage>();

            //订单、支付
            containerRegistry.RegisterForNavigation<OrderPage>();
            containerRegistry.RegisterForNavigation<PayPage>();
            containerRegistry.RegisterForNavigation<PaySuccessPage>();
            containerRegistry.RegisterForNavigation<PayFailedPage>();
            containerRegistry.RegisterForNavigation<OrderListPage>();
            containerRegistry.RegisterForNavigation<OrderChipListPage>();
            containerRegistry.RegisterForNavigation<OrderInfoPage>();
            containerRegistry.RegisterForNavigation<OrderCommentPage>();

            //地址、提现账户、钱包
            containerRegistry.RegisterForNavigation<AddressPage>();
            containerRegistry.RegisterForNavigation<AddressEditPage>();
            containerRegistry.RegisterForNavigation<ThirdCityPage>();
            containerRegistry.RegisterForNavigation<AlipayPage>();
            containerRegistry.RegisterForNavigation<AlipayEditPage>();
            containerRegistry.RegisterForNavigation<AccountBankPage>();
            containerRegistry.RegisterForNavigation<AccountBankEditPage>();
            containerRegistry.RegisterForNavigation<AccountWalletPage>();
            // Registered under its class name as written, so navigation has to use exactly
            // "AccountWalletRecordPag".
            containerRegistry.RegisterForNavigation<AccountWalletRecordPag>();
            containerRegistry.RegisterForNavigation<CommisionPage>();
            containerRegistry.RegisterForNavigation<WithdrawalPage>();
            containerRegistry.RegisterForNavigation<WithdrawalRecordPage>();

            //团队、邀请
            containerRegistry.RegisterForNavigation<TeamPage>();
            // TeamMfirstPage, TeamMsecondPage and TeamMthirdPage are separate types, each reached
            // by its own name.
            containerRegistry.RegisterForNavigation<TeamMfirstPage>();
            containerRegistry.RegisterForNavigation<TeamMsecondPage>();
            containerRegistry.RegisterForNavigation<TeamMthirdPage>();
            containerRegistry.RegisterForNavigation<InvitePage>();

            //消息、新闻、红包
            containerRegistry.RegisterForNavigation<NotifyMenuPage>();
            containerRegistry.RegisterForNavigation<NotifyPage>();
            containerRegistry.RegisterForNavigation<NewsPage>();
            containerRegistry.RegisterForNavigation<NewsDetailPage>();
            containerRegistry.RegisterForNavigation<RedPacketMenuPage>();
            containerRegistry.RegisterForNavigation<OpenRedPacketPage>();
            containerRegistry.RegisterForNavigation<OpenedRedPacketPage>();
            containerRegistry.RegisterForNavigation<RecommendRedPacketPage>();
            containerRegistry.RegisterForNavigation<RedPacketDetailPage>();

            //其他
            containerRegistry.RegisterForNavigation<DradanorPage, DradanorViewPageModel>();
            containerRegistry.RegisterForNavigation<MasterPage>();
            containerRegistry.RegisterForNavigation<Demo>();

            //弹窗
            containerRegistry.RegisterForNavigation<ParamPopupView>();
            // Popup views use the same name-based registration as the pages.
            containerRegistry.RegisterForNavigation<PayPasswordPopupView>();
            containerRegistry.RegisterForNavigation<ChipResultPopupView>();
        }
    }
}
