/*
 * Drives the account centre. It shows the signed-in user's profile, level text and avatar, decides
 * which sections are visible on the current platform, and navigates to related pages.
 * SetPositionState loads the visibility map and GetAccountAsync loads the profile. Loading and
 * OnNavigatedTo call both in that order, while RefreshCommand reloads only the profile. The banner
 * commands load one banner into the shared Banner property and open it only when it has content.
 * IsBusy guards Appearing and RefreshCommand and is cleared inside GetAccountAsync and
 * GetBannerAsync.
 */
using Prism.Navigation;
using Prism.Services;
using WelviDor.App.Core;
using WelviDor.App.CoreBase;
using WelviDor.App.CoreUI.Views;
using WelviDor.Data;
using WelviDor.Data.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class AccountPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        private Thickness quanyiMargin;

        #region Propertys
        private AccountProfileInfo _profileInfo;
        private string _accountLevel;
        public Thickness QuanyiMargin { get => quanyiMargin; set => SetProperty(ref quanyiMargin, value); }
        public AccountProfileInfo AccountProfileInfo { get => _profileInfo; set => SetProperty(ref _profileInfo, value); }
        public string AccountLevel { get => _accountLevel; set => SetProperty(ref _accountLevel, value); }

        private BannerView _banner;
        public BannerView Banner { get => _banner; set => SetProperty(ref _banner, value); }

        /// <summary>
        /// Starts visible. GetAccountAsync only ever sets it to false, so once hidden it stays
        /// hidden for the lifetime of this view model.
        /// </summary>
        bool isVisibleParentAccountName = true;
        public bool IsVisibleParentAccountName
        {
            get => isVisibleParentAccountName;
            set => SetProperty(ref isVisibleParentAccountName, value);
        }

        #endregion

        public AccountPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
             // The top margin scales with the screen width in device-independent units. Example: a
             // 1080-pixel-wide screen at density 3 gives 1080 / 3 / 6.8 = 52.9, truncated to 52.
             QuanyiMargin = new Thickness(0, ((int)(DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density/ 6.8)), 0, 0);
        }

        protected override async void Loading()
        {
            // With no account nothing is loaded, and unlike Appearing this path does not redirect
            // to login.
            if (UserInfo == null || UserInfo.AccountId<= 0)
            {
                return;
            }
        
            // Visibility is loaded before the profile, and the second request starts only after
            // the first completes.
            await SetPositionState();
            await GetAccountAsync();
        }

        protected override async void Appearing()
        {
            // IsBusy makes overlapping calls return early and is reset on both exit paths below.
            if (IsBusy) return;
            IsBusy = true;

            if (UserInfo == null || UserInfo.AccountId <= 0)
            {
                await _navigationService.NavigateAsync("LoginPage");
                IsBusy = false;
                return;
            }

            // The title bar belongs to the hosting page. Only when the main navigation page is
            // showing a BottomBarPage does it get an account title view, whose two commands open
            // the notification menu and settings.
            var navigationPage = WelviDorApp.Current.MainPage as NavigationPage;
            if (navigationPage.CurrentPage is BottomBarPage)
            {
                NavigationPage.SetTitleView(navigationPage.CurrentPage, new AccountTitleView(
                    new Command(async () => { await _navigationService.NavigateAsync("NotifyMenuPage"); }),
                    new Command(async () => { await _navigationService.NavigateAsync("SettingPage"); })));
            }

            IsBusy = false;
        }

        public async override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Reloads when no profile is loaded yet or when the loaded profile's AccountId differs
            // from the current user's, for example after signing in as someone else.
            if (AccountProfileInfo == null || AccountProfileInfo.AccountId != UserInfo?.AccountId)
            {
                await SetPositionState();
                await GetAccountAsync();
            }
        }

        //刷新命令
        public ICommand RefreshCommand => refreshCommand ?? (refreshCommand = new Command(async () =>
        {

            // The busy flag set here is cleared by GetAccountAsync once its request returns.
            if (IsBusy) return;
            IsBusy = true;

            await GetAccountAsync();
        }));

        private ICommand refreshCommand;

        public ICommand UpgradeCommand => upgradeCommand ?? (upgradeCommand = new Command(() =>
        {
            _navigationService.NavigateAsync("UpgradePage");
        }));
        private ICommand upgradeCommand;

        public ICommand WalletCommand => walletCommand ?? (walletCommand = new Command(async () =>
        {
            await _navigationService.NavigateAsync("AccountWalletPage");
        }));
        private ICommand walletCommand;

        public ICommand BannerMembershipInterestsCommand => bannerMembershipInterestsCommand ?? (bannerMembershipInterestsCommand = new Command(async () =>
        {
            // Each banner command fetches by its own position key into the shared Banner property.
            // It navigates only when the result has a positive id and non-empty content; the other
            // two banner commands follow the same pattern.
            await GetBannerAsync("BannerMembershipInterests");

            if (Banner != null && Banner.BannerId > 0 && !string.IsNullOrEmpty(Banner.Content))
            {
                await _navigationService.NavigateAsync("BannerContentPage", new NavigationParameters { { "Data", Banner } });
            }
        }));
        private ICommand bannerMembershipInterestsCommand;

        public ICommand BannerCustomerServiceCommand => bannerCustomerServiceCommand ?? (bannerCustomerServiceCommand = new Command(async () =>
        {
            await GetBannerAsync("BannerCustomerService");

            if (Banner != null && Banner.BannerId > 0 && !string.IsNullOrEmpty(Banner.Content))
            {
                await _navigationService.NavigateAsync("BannerContentPage", new NavigationParameters { { "Data", Banner } });
            }
        }));
        private ICommand bannerCustomerServiceCommand;

        public ICommand BannerEvaluationCommand => bannerEvaluationCommand ?? (bannerEvaluationCommand = new Command(async () =>
        {
            await GetBannerAsync("BannerEvaluation");

            if (Banner != null && Banner.BannerId > 0 && !string.IsNullOrEmpty(Banner.Content))
            {
                await _navigationService.NavigateAsync("BannerContentPage", new NavigationParameters { { "Data", Banner } });
            }
        }));
        private ICommand bannerEvaluationCommand;

        //团队
        public ICommand TeamCommand => teamCommand ?? (teamCommand = new Command(async () =>
        {
           // Needs a loaded profile because the team page receives its TeamUserCount.
           if (AccountProfileInfo == null) return;
           await _navigationService.NavigateAsync("TeamPage", new NavigationParameters { { "Data", AccountProfileInfo.TeamUserCount } });
        }));
        private ICommand teamCommand;

        //订单
        public ICommand OrderListCommand => orderListCommand ?? (orderListCommand = new Command<string>(async (string status) =>
        {
            // The status string bound in the view is forwarded as "Data", so one command serves
            // several order statuses.
            await _navigationService.NavigateAsync("OrderListPage", new NavigationParameters { { "Data", status } });
        }));
        private ICommand orderListCommand;

        //报单
        public ICommand OrderChipListCommand => orderChipListCommand ?? (orderChipListCommand = new Command<string>(async (string status) =>
        {
            await _navigationService.NavigateAsync("OrderChipListPage", new NavigationParameters { { "Data", status } });
        }));
        private ICommand orderChipListCommand;

        //我的设置
        public ICommand SetingCommand => setingCommand ?? (setingCommand = new Command(async () =>
        {
            await _navigationService.NavigateAsync("SettingPage");
        }));
        private ICommand setingCommand;


        //我的地址
        public ICommand AddressCommand => addressCommand ?? (addressCommand = new Command(async () =>
        {
            await _navigationService.NavigateAsync("AddressPage");
        }));
        private ICommand addressCommand;

        //我的支付宝
        public ICommand AliPayCommand => aliPayCommand ?? (aliPayCommand = new Command(async () =>
        {
            await _navigationService.NavigateAsync("AlipayPage");
        }));
        private ICommand aliPayCommand;

        //我的银行卡
        public ICommand AccountBankCommand => accountBankCommand ?? (accountBankCommand = new Command(async () =>
        {
            await _navigationService.NavigateAsync("AccountBankPage");
        }));
        private ICommand accountBankCommand;

        //推客邀请
        public ICommand InviteCommand => inviteCommand ?? (inviteCommand = new Command(async () =>
        {
            await _navigationService.NavigateAsync("InvitePage");
        }));
        private ICommand inviteCommand;

        public async Task SetPositionState()
        {
            string positionGetUrl = $"{webApiDomain}WelviDor/Position/Get";
            // Requests the positions of the "AccountCenter" channel; each returned item carries a
            // key and a platform status.
            ServiceResult<List<PositionView>> positionReault = await ApiPostAsync<List<PositionView>>(positionGetUrl, new PositionQuery { ChannelKey = "AccountCenter" });
            // Code "401" sends the user to login. Any other code that is not "0" shows the
            // messages joined with commas and leaves PositionState as it was.
            if (positionReault.Code == "401")
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }
            if (positionReault.Code != "0")
            {
                _userDialogs.Alert(string.Join<string>(",", positionReault.Message));
                return;
            }
            // Rebuilt from scratch on each successful call, so no key from an earlier call
            // survives.
            PositionState = new Dictionary<string, bool>();
            if (positionReault.Data != null && positionReault.Data.Count > 0)
            {
                positionReault.Data.ForEach(item =>
                {
                    // Example: on Android, an item whose status is Android or AndroidAndIOS maps
                    // to true and any other status maps to false. On platforms other than Android
                    // and iOS no key is added. Dictionary.Add throws if two items share a key.
                    switch (Device.RuntimePlatform)
                    {
                        case Device.Android:
                            if (item.Status == StatusEnum.Android || item.Status == StatusEnum.AndroidAndIOS)
                            {
                                PositionState.Add(item.Key, true);
                            }
                            else
                            {
                                PositionState.Add(item.Key, false);
                            }
                            break;
                        case Device.iOS:
                            if (item.Status == StatusEnum.IOS || item.Status == StatusEnum.AndroidAndIOS)
                            {
                                PositionState.Add(item.Key, true);
                            }
                            else
                            {
                                PositionState.Add(item.Key, false);
                            }
                            break;
                        default:
                            break;
                    }

                });
            }
            // The map is filled after its first assignment; assigning a copy gives the property a
            // new reference that holds the finished entries.
            PositionState = new Dictionary<string, bool>(PositionState);
        }

        public async Task GetAccountAsync()
        {
            string pageUrl = $"{webApiDomain}WelviDor/Account/GetProfile";

            //发送地址到服务器

            ServiceResult<AccountProfileInfo> pageResult = await ApiGetAsync<AccountProfileInfo>(pageUrl);
            // Cleared right after the request, so RefreshCommand's busy state ends even on the
            // early returns below.
            IsBusy = false;

            if (pageResult != null && pageResult.Code == "401")
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }
            // Any code other than "0" and 401 shows the joined messages and keeps the previously
            // loaded profile.
            if (pageResult != null && pageResult.Code != "0")
            {
                _userDialogs.Alert(string.Join<string>(",", pageResult.Message));
                return;
            }

            // A successful response with no data is handled the same way as a 401 and sends the
            // user to login.
            if (pageResult.Data == null)
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }
            var profile = pageResult.Data;

            // Example: an empty Picture becomes the default head image. Otherwise, if the FileUrl
            // setting is empty a default image is used; if it is set, the picture becomes FileUrl
            // + Picture followed by a query requesting a 160 by 160 image.
            profile.Picture = profile.Picture = string.IsNullOrEmpty(profile.Picture)? "profile_image_head_def": 
                                                string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" :
                                                string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" :
                                                ConfigDomain.GetConfig("FileUrl") + profile.Picture + "?imageView2/1/w/160/h/160";

            AccountProfileInfo = profile;
            // Only the five listed levels set AccountLevel from the enum's description; any other
            // level leaves the previous text in place.
            switch (profile.Level)
            {
                case Data.Model.AccountLevel.Buyer:
                    AccountLevel = Data.Model.AccountLevel.Buyer.GetDescription();
                    break;
                case Data.Model.AccountLevel.SupplyChainPlatformVIP:
                    AccountLevel = Data.Model.AccountLevel.SupplyChainPlatformVIP.GetDescription();
                    break;
                case Data.Model.AccountLevel.SupplyChainPlatformSVIP:
                    AccountLevel = Data.Model.AccountLevel.SupplyChainPlatformSVIP.GetDescription();
                    break;
                case Data.Model.AccountLevel.PartnerInternal:
                    AccountLevel = Data.Model.AccountLevel.PartnerInternal.GetDescription();
                    break;
                case Data.Model.AccountLevel.PartnerShare:
                    AccountLevel = Data.Model.AccountLevel.PartnerShare.GetDescription();
                    break;
                default:
                    break;
            }

            if (string.IsNullOrEmpty(profile.ParentAccountName))
                IsVisibleParentAccountName = false;
        }

        //获取广告条幅
        public async Task GetBannerAsync(string Position)
        {
            //搜索条件
            string pageGetUrl = $"{webApiDomain}WelviDor/Banner/Get";
            // Requests the "Banner" channel for the given position key; only the first returned
            // banner is used.
            var postResult = await ApiPostAsync<List<BannerView>>(pageGetUrl, new BannerQuery { ChannelKey = "Banner", PositionKey = Position });
                {
                    IsBusy = false;

                    // An empty list or a failed request replaces Banner with an empty BannerView,
                    // so a banner loaded for another position is not reopened by the next command.
                    if (postResult != null && postResult.Code == "0")
                    {
                        if (postResult.Data.Count > 0)
                        {
                            Banner = postResult.Data[0];
                        }
                        else
                        {
                            Banner = new BannerView();
                        }
                    }
                    else
                    {
                        Banner = new BannerView();
                    }

                }
        }
    }


}
