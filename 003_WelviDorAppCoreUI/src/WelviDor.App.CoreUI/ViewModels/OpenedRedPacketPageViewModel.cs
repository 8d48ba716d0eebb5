/*
 * Backs the page shown after a red packet is opened. After the sign-in check it copies the type
 * and amount passed under "Data". It then loads the account profile and fills TotalAmount with the
 * account's total for that packet type. DetailCommand forwards the type and this total to the
 * detail page.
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
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using static WelviDor.App.CoreBase.BaseViewModel;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class OpenedRedPacketPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        OpenedRedPacketModel openedRedPacketModel;
        /// <summary>
        /// Account-wide total for the shown packet type, kept apart from the single packet's
        /// Amount.
        /// </summary>
        decimal totalAmount;
        AccountProfileInfo _profileInfo;
        public OpenedRedPacketModel OpenedRedPacket
        {
            get { return openedRedPacketModel; }
            set
            {
                SetProperty(ref openedRedPacketModel, value);
            }
        }
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                SetProperty(ref totalAmount, value);
            }
        }

        public AccountProfileInfo AccountProfileInfo
        {
            get { return _profileInfo; }
            set
            {
                SetProperty(ref _profileInfo, value);
            }
        }

        public OpenedRedPacketPageViewModel(INavigationService navigationService) : base()
        {
            _navigationService = navigationService;
        }
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            if (this.UserInfo == null || this.UserInfo.AccountId <= 0)
            {
                await _navigationService.NavigateAsync($"LoginPage");
                return;
            }
            if (parameters != null && parameters.ContainsKey("Data"))
            {
                OpenedRedPacketModel data = parameters["Data"] as OpenedRedPacketModel;
                if (data != null)
                {
                    OpenedRedPacket = new OpenedRedPacketModel { RedPacketType = data.RedPacketType, Amount = data.Amount };
                    // The profile is fetched only after OpenedRedPacket is set, because
                    // GetAccountAsync reads its type.
                    await GetAccountAsync();
                }
            }
        }
        public async Task GetAccountAsync()
        {
            var postUrl = $"{StaticData.APIUrl}Account/GetProfile";
            var profileResult = await ApiGetAsync<AccountProfileInfo>(postUrl);
            // IsBusy is cleared as soon as the response arrives, before any branch can return.
            IsBusy = false;
            // A "401" code is tested before the general non-"0" test, so it leads to login instead
            // of an alert.
            if (profileResult.Code == "401")
            {
                await _navigationService.NavigateAsync($"LoginPage");
                return;
            }
            if (profileResult.Code != "0")
            {
                _userDialogs.Alert(string.Join(",", profileResult.Message));
                return;
            }
            // A success code with no profile data is also treated as signed out.
            if (profileResult.Data == null)
            {
                await _navigationService.NavigateAsync($"LoginPage");
                return;
            }
            // The profile holds separate totals: a Login packet shows SignRedPacket, and every
            // other type shows RecommendRedPacket.
            this.TotalAmount = this.OpenedRedPacket.RedPacketType == RedPacketType.Login ? profileResult.Data.SignRedPacket : profileResult.Data.RecommendRedPacket;
        }
        ICommand detailCommand;
        public ICommand DetailCommand
        {
            get
            {
                return detailCommand ??
                    (detailCommand = new Command(async () =>
                    {
                        // The detail page receives the account total in Amount, not the single
                        // packet's amount.
                        OpenedRedPacketModel data = new OpenedRedPacketModel
                        {
                            RedPacketType = OpenedRedPacket.RedPacketType,
                            Amount = this.TotalAmount
                        };
                        await _navigationService.NavigateAsync($"RedPacketDetailPage", new NavigationParameters { { "Data", data } });
                    }));
            }
        }
    }
}
