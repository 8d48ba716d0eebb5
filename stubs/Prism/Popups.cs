// Stand-in for Prism.Plugin.Popups 7.x (not served here): navigation to a PopupPage shows it above the current page
// on Rg.Plugins.Popup's PopupNavigation stack; going back closes the top popup; ClearPopupStackAsync closes them all.
using System.Threading.Tasks;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Unity;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Prism.Plugin.Popups
{
    public static class PopupRegistrationExtensions
    {
        static bool watching;

        public static IContainerRegistry RegisterPopupNavigationService(this IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterInstance<IPopupNavigation>(PopupNavigation.Instance);
            containerRegistry.Register<INavigationService, PopupPageNavigationService>(PrismApplication.NavigationServiceName);
            if (!watching)
            {
                watching = true;
                // a popup closed by the system (the back button) tells the view models, as Prism.Plugin.Popups does
                PopupNavigation.Instance.Popped += (sender, e) =>
                {
                    if (PopupPageNavigationService.IsQuiet)
                        return;
                    var parameters = new NavigationParameters();
                    PopupPageNavigationService.Invoke<INavigatedAware>(e.Page, a => a.OnNavigatedFrom(parameters));
                    PopupPageNavigationService.Invoke<INavigatedAware>(PopupPageNavigationService.Top(), a => a.OnNavigatedTo(parameters));
                };
            }
            return containerRegistry;
        }
    }

    public class PopupPageNavigationService : PageNavigationService
    {
        public PopupPageNavigationService(IContainerProvider container) : base(container)
        {
        }

        static IPopupNavigation Popups => PopupNavigation.Instance;

        /// <summary>The top popup, else the shown page.</summary>
        internal static Page Top()
        {
            var stack = Popups.PopupStack;
            return stack.Count > 0 ? stack[stack.Count - 1] : TopPage();
        }

        protected override async Task<Page> Push(Page current, Page page, INavigationParameters parameters)
        {
            if (!(page is PopupPage popup))
                return await base.Push(current is PopupPage ? TopPage() : current, page, parameters);
            var covered = Top();
            Invoke<INavigatingAware>(popup, a => a.OnNavigatingTo(parameters));
            using (Quiet())
                await Popups.PushAsync(popup);
            Invoke<INavigatedAware>(covered, a => a.OnNavigatedFrom(parameters));
            Invoke<INavigatedAware>(popup, a => a.OnNavigatedTo(parameters));
            return popup;
        }

        protected override async Task<bool> GoBack(INavigationParameters parameters)
        {
            var stack = Popups.PopupStack;
            if (stack.Count == 0)
                return await base.GoBack(parameters);
            var popup = stack[stack.Count - 1];
            var revealed = stack.Count > 1 ? stack[stack.Count - 2] : TopPage();
            Invoke<INavigatingAware>(revealed, a => a.OnNavigatingTo(parameters));
            using (Quiet())
                await Popups.RemovePageAsync(popup);
            Invoke<INavigatedAware>(popup, a => a.OnNavigatedFrom(parameters));
            Invoke<INavigatedAware>(revealed, a => a.OnNavigatedTo(parameters));
            return true;
        }

        internal async Task<INavigationResult> ClearPopupStack(INavigationParameters parameters)
        {
            parameters = parameters ?? new NavigationParameters();
            var revealed = TopPage();
            Invoke<INavigatingAware>(revealed, a => a.OnNavigatingTo(parameters));
            while (Popups.PopupStack.Count > 0)
            {
                var popup = Popups.PopupStack[Popups.PopupStack.Count - 1];
                using (Quiet())
                    await Popups.RemovePageAsync(popup);
                Invoke<INavigatedAware>(popup, a => a.OnNavigatedFrom(parameters));
            }
            Invoke<INavigatedAware>(revealed, a => a.OnNavigatedTo(parameters));
            return new NavigationResult { Success = true };
        }
    }
}

namespace Prism.Navigation
{
    public static class PopupExtensions
    {
        /// <summary>
        /// The animated argument is ignored here; Prism.Plugin.Popups hands it on when it removes
        /// each popup, while this stub always removes them with RemovePageAsync's default
        /// animation.
        /// </summary>
        public static Task<INavigationResult> ClearPopupStackAsync(this INavigationService navigationService, INavigationParameters parameters = null, bool animated = true)
            => ((Prism.Plugin.Popups.PopupPageNavigationService)navigationService).ClearPopupStack(parameters);
    }
}
