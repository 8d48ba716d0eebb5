/*
 * Holds the chip result for a popup page. On arrival it takes the value passed under the "Data"
 * key and exposes it through ChipResult, which raises change notifications via SetProperty.
 */
using Acr.UserDialogs;
using Plugin.Media;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using WelviDor.App.Core;
using WelviDor.App.CoreBase;
using WelviDor.App.Models;
using WelviDor.Data;
using WelviDor.Data.Model;
using Xamarin.Forms;
using static WelviDor.App.CoreBase.BaseViewModel;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class ChipResultPopupViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        ChipResultModel chipResult;
        public ChipResultModel ChipResult
        {
            get { return chipResult; }
            set
            {
                SetProperty(ref chipResult, value);
            }
        }
        public ChipResultPopupViewModel(INavigationService navigationService) : base()
        {
            _navigationService = navigationService;
        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters != null && parameters.ContainsKey("Data"))
            {
                // The as cast leaves ChipResult null when the passed value is not a
                // ChipResultModel, and a missing key keeps the previous value.
                ChipResult = parameters["Data"] as ChipResultModel;
            }
        }
    }
}
