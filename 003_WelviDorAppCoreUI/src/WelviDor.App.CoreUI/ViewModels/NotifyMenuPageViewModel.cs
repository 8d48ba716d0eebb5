/*
 * Backs a menu page whose two commands navigate to NotifyPage and AccountWalletPage, using the
 * view class names as navigation keys. Each command is created on first access and reused
 * afterwards.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class NotifyMenuPageViewModel: BaseViewModel
    {
        private readonly INavigationService _navigationService;

        public NotifyMenuPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
           
        }

        private ICommand notifyCommand;
        public ICommand NotifyCommand =>
                notifyCommand ?? (notifyCommand = new Command(async () =>
                {
                    // nameof keeps the navigation key in step with the view class name.
                    await _navigationService.NavigateAsync(nameof(Views.NotifyPage));
                }));

        private ICommand accountWalletCommand;
        public ICommand AccountWalletCommand =>
                accountWalletCommand ?? (accountWalletCommand = new Command(async () =>
                {
                    await _navigationService.NavigateAsync(nameof(Views.AccountWalletPage));
                }));
    }
}
