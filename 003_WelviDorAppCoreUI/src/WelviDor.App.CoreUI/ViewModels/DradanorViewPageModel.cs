/*
 * Keeps the injected navigation service and exposes a string collection for banner content.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using System.Collections.ObjectModel;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class DradanorViewPageModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        //Banner
        public ObservableCollection<string> BannerData
        {
            // Bindings are not told when the whole collection is replaced, but adding or removing
            // items is reported through the collection's own events.
            get;
            set;
        }

        public DradanorViewPageModel(
            INavigationService navigationService
            )
        {
            _navigationService = navigationService;
        }

    }
}
