/*
 * Shows the signed-in account's wallet summary and routes to the commission, withdrawal and
 * withdrawal-record pages. Each OnNavigatedTo fetches the summary through
 * GetAccountSimpleInfoAsync into AccountSimple, and Appearing is overridden with an empty body.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using WelviDor.Agent;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using Prism.Navigation;
using Prism.Services;
using System;
using WelviDor.App.Core;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class AccountWalletPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        #region Propertys
        private AccountSimpleInfo _accountSimpleInfo;
        public AccountSimpleInfo AccountSimple { get => _accountSimpleInfo; set => SetProperty(ref _accountSimpleInfo, value); }
        #endregion

        public AccountWalletPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        protected override void Appearing()
        {

        }

        public async override void OnNavigatedTo(INavigationParameters parameters)
        {
            await GetAccountSimpleInfoAsync();
        }

        /// <summary>
        /// Receives the command parameter as an object and forwards it as "Data". ShopCommand does
        /// the same, so the two commands differ only in the parameter the view binds.
        /// </summary>
        public ICommand SubscribeCommand => subscribeCommand ?? (subscribeCommand = new Command(async (object status) =>
        {
            await _navigationService.NavigateAsync("CommisionPage",new NavigationParameters { { "Data", status } });
        }));
        private ICommand subscribeCommand;

        public ICommand ShopCommand => shopCommand ?? (shopCommand = new Command(async (object status) =>
        {
            await _navigationService.NavigateAsync("CommisionPage", new NavigationParameters { { "Data", status } });
        }));
        private ICommand shopCommand;

        public ICommand WithdrawCommand => withdrawCommand ?? (withdrawCommand = new Command(async () =>
        {
            await _navigationService.NavigateAsync("WithdrawalPage");
        }));
        private ICommand withdrawCommand;


        //查看提现记录
        public ICommand AccountWalletRecordCommand => accountWalletRecordCommand ?? (accountWalletRecordCommand = new Command(async () =>
        {
            await _navigationService.NavigateAsync("AccountWalletRecordPag");
        }));
        private ICommand accountWalletRecordCommand;

        public async Task GetAccountSimpleInfoAsync()
        {
            string pageUrl = $"{webApiDomain}WelviDor/Account/GetAccountInfo";

            //发送地址到服务器

            ServiceResult<AccountSimpleInfo> pageResult = await ApiGetAsync<AccountSimpleInfo>(pageUrl);


            // Code "401" goes to login, and any other code that is not "0" shows the messages
            // joined with commas; both paths leave AccountSimple unchanged.
            if (pageResult != null && pageResult.Code == "401")
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }
            if (pageResult != null && pageResult.Code != "0")
            {
                _userDialogs.Alert(string.Join<string>(",", pageResult.Message));
                return;
            }

            // Reached for code "0" or for a null result; a null result sets AccountSimple to null.
            AccountSimple = pageResult?.Data;
        }
    }
}
