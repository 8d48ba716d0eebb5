/*
 * Drives the red packet menu. The sign-in entry asks RedPacket/CheckReceive whether the login
 * packet has been received. It then routes to the opened-packet page with the returned amount or
 * to the open-packet page. The recommend entry opens the recommend list. The rule entry loads the
 * rule banner and shows its content page only when a banner with an id and content came back.
 */
using Prism.Mvvm;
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
using Xamarin.Forms;
using static WelviDor.App.CoreBase.BaseViewModel;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class RedPacketMenuPageViewModel : BaseViewModel
    {
        BannerView _banner;
        public BannerView Banner
        {
            get { return _banner; }
            set { SetProperty(ref _banner, value); }
        }
        private readonly INavigationService _navigationService;
        public RedPacketMenuPageViewModel(INavigationService navigationService) : base()
        {
            _navigationService = navigationService;
        }
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
        }
        ICommand signInRedPackCommand;
        public ICommand SignInRedPackCommand
        {
            get
            {
                return signInRedPackCommand ??
                    (signInRedPackCommand = new Command(async () =>
                    {
                        // The route is decided by the server's answer at tap time, not by any
                        // state held in this view model.
                        await CheckReceiveAsync();
                    }));
            }
        }
        ICommand recommendRedPacketCommand;
        public ICommand RecommendRedPacketCommand
        {
            get
            {
                return recommendRedPacketCommand ??
                    (recommendRedPacketCommand = new Command(async () =>
                    {
                        // Navigates without parameters; the recommend page loads its own list on
                        // arrival.
                        await _navigationService.NavigateAsync($"RecommendRedPacketPage");
                    }));
            }
        }
        ICommand ruleCommand;
        public ICommand RuleCommand
        {
            get
            {
                return ruleCommand ??
                    (ruleCommand = new Command(async () =>
                    {
                        // GetBannerAsync awaits the response here, so Banner already holds this
                        // call's result when the check below runs.
                        await GetBannerAsync("BannerRedPackRule");
                        // Navigation happens only for a positive BannerId with non-empty Content;
                        // otherwise the tap does nothing.
                        if (Banner != null && Banner.BannerId > 0 && !string.IsNullOrEmpty(Banner.Content))
                        {
                            await _navigationService.NavigateAsync($"BannerContentPage", new NavigationParameters { { "Data", Banner } });
                        }
                    }));
            }
        }
        /// <summary>
        /// Stores the first banner for the position, or a new empty BannerView when the result is
        /// null, the code is not "0" or no banner came back.
        /// </summary>
        public async Task GetBannerAsync(string Position)
        {
            var postUrl = $"{StaticData.APIUrl}Banner/Get";
            var query = new BannerQuery { ChannelKey = "Banner", PositionKey = Position };
            // The result is awaited directly, so Banner is updated before this method's task
            // completes.
            var postResult = await ApiPostAsync<List<BannerView>>(postUrl, query);
            {
                IsBusy = false;
                if (postResult != null && postResult.Code == "0")
                {
                    if (postResult.Data.Count > 0)
                    {
                        this.Banner = postResult.Data[0];
                    }
                    else
                    {
                        this.Banner = new BannerView();
                    }
                }
                else
                {
                    this.Banner = new BannerView();
                }
            }
        }
        /// <summary>
        /// Asks whether the login packet was received and opens the matching page; a "401" code is
        /// handled first, so only other codes reach the received branch.
        /// </summary>
        public async Task CheckReceiveAsync()
        {
            var postUrl = $"{StaticData.APIUrl}RedPacket/CheckReceive";
            var profileResult = await ApiGetAsync<decimal>(postUrl);
            if (profileResult.Code == "401")
            {
                await _navigationService.NavigateAsync($"LoginPage");
                return;
            }
            if (profileResult.Code != "0")//已经领取过，返回金额
            {
                // For a received packet, the response Data is shown as the amount, with the type
                // fixed to Login.
                OpenedRedPacketModel signInData = new OpenedRedPacketModel
                {
                    RedPacketType = RedPacketType.Login,
                    Amount = profileResult.Data,
                };
                await _navigationService.NavigateAsync($"OpenedRedPacketPage", new NavigationParameters { { "Data", signInData } });
            }
            else//未领取
            {
                // No AccountId is set, so the open page posts the default of 0 together with the
                // Login type.
                OpenRedPacketModel data = new OpenRedPacketModel
                {
                    RedPacketType = RedPacketType.Login,
                };
                await _navigationService.NavigateAsync($"OpenRedPacketPage", new NavigationParameters { { "Data", data } });
            }
        }
    }
}
