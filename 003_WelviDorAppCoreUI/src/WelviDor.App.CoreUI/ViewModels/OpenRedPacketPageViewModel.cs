/*
 * Drives the page where a red packet is opened. On arrival it sends users without an account to
 * the login page, copies the packet type and account passed under "Data", or goes back when
 * nothing was passed. OpenCommand posts that pair to RedPacket/Save. A Login packet then moves to
 * the opened-packet page with the amount the server returned, and any other type returns to the
 * previous page. DetailCommand opens the detail page for the same packet type.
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
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using static WelviDor.App.CoreBase.BaseViewModel;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class OpenRedPacketPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        OpenRedPacketModel openRedPacketModel;
        public OpenRedPacketModel OpenRedPacket
        {
            get { return openRedPacketModel; }
            set
            {
                SetProperty(ref openRedPacketModel, value);
            }
        }
        public OpenRedPacketPageViewModel(INavigationService navigationService) : base()
        {
            _navigationService = navigationService;
        }
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // A null UserInfo or an AccountId of zero or less counts as not signed in; returning
            // here leaves OpenRedPacket null.
            if (this.UserInfo == null || this.UserInfo.AccountId <= 0)
            {
                await _navigationService.NavigateAsync($"LoginPage");
                return;
            }
            // A "Data" value that is not an OpenRedPacketModel falls through with OpenRedPacket
            // unchanged; only null parameters or a missing key lead back.
            if (parameters != null && parameters.ContainsKey("Data"))
            {
                OpenRedPacketModel data = parameters["Data"] as OpenRedPacketModel;
                if (data != null)
                {
                    // A fresh copy is stored, so later changes the caller makes to the passed
                    // object do not reach this page's state.
                    OpenRedPacket = new OpenRedPacketModel
                    {
                        RedPacketType = data.RedPacketType,
                        AccountId = data.AccountId,
                    };
                }
            }
            else
            {
                await _navigationService.GoBackAsync();
            }
        }
        ICommand detailCommand;
        public ICommand DetailCommand
        {
            get
            {
                // The command is built on first read and cached in the field, so bindings get the
                // same instance each time.
                return detailCommand ??
                    (detailCommand = new Command(async () =>
                    {
                        // Only the type is passed; Amount keeps its default of 0.
                        OpenedRedPacketModel data = new OpenedRedPacketModel
                        {
                            RedPacketType = OpenRedPacket.RedPacketType,
                        };
                        await _navigationService.NavigateAsync($"RedPacketDetailPage", new NavigationParameters { { "Data", data } });
                    }));
            }
        }
        ICommand openCommand;
        public ICommand OpenCommand
        {
            get
            {
                return openCommand ??
                    (openCommand = new Command(async () =>
                    {
                        await OpenRedPacketAsync();
                    }));
            }
        }

        /// <summary>
        /// Does nothing when OpenRedPacket was never set, for example after the login redirect or a
        /// non-matching Data value.
        /// </summary>
        private async Task OpenRedPacketAsync()
        {
            if (OpenRedPacket != null)
            {
                var postUrl = $"{StaticData.APIUrl}RedPacket/Save";
                var query = new RedPacketPost
                {
                    AccountId = OpenRedPacket.AccountId,
                    RedPacketType = OpenRedPacket.RedPacketType
                };
                // The response is handled in a callback, where Data is read as a decimal amount.
                ApiPostAsync<decimal>(postUrl, query, async (postResult) =>
                {
                    if (postResult != null)
                    {
                        // Any code other than "0" counts as failure; its Message is shown in an
                        // alert and no navigation happens.
                        if (postResult.Code != "0")
                        {
                            _userDialogs.Alert(string.Join(",", postResult.Message));
                            return;
                        }
                        // Only a Login packet moves on to show its amount; for example, a Login
                        // save returning 1.50 opens the opened-packet page with Amount 1.50 and
                        // type Login.
                        if (OpenRedPacket.RedPacketType == RedPacketType.Login)
                        {
                            OpenedRedPacketModel data = new OpenedRedPacketModel
                            {
                                Amount = postResult.Data,
                                RedPacketType = RedPacketType.Login
                            };
                            await _navigationService.NavigateAsync($"OpenedRedPacketPage", new NavigationParameters { { "Data", data } });
                        }
                        else
                        {
                            // Other types, such as a Recommend packet opened from the recommend
                            // list, return to the page that opened this one.
                            await _navigationService.GoBackAsync();
                        }
                    }
                }
                );
            }
        }
    }
}
