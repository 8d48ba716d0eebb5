/*
 * Turns a tapped banner into a Prism navigation. The banner's TargetType picks the page. What goes
 * under the "Data" parameter depends on that type: the banner itself, a product id parsed from
 * Target, the raw Target string, or a new BannerView that wraps Target in an iframe.
 */
using Prism.Navigation;
using WelviDor.Data.Model;

namespace WelviDor.App.CoreUI
{
    /// <summary>
    /// banner点击跳转
    /// </summary>
    public static class BannerDomain
    {
        /// <summary>
        /// Declared async void, so callers cannot await it, and nothing it throws is handed back to
        /// the caller as a Task. A null banner returns without navigating.
        /// </summary>
        public static async void Navigation(INavigationService navigationService, BannerSimpleView banner)
        {
            if (banner == null)
                return;

            // A TargetType with no case below falls through the switch and nothing happens.
            switch (banner.TargetType)
            {
                case BannerTargetType.None:
                    await navigationService.NavigateAsync("NewsDetailPage", new NavigationParameters { { "Data", banner } });
                    break;
                case BannerTargetType.ProductDetail:
                    // Target must hold an integer product id. int.Parse throws on text such as
                    // "abc" or on null.
                    await navigationService.NavigateAsync("ProductDetailPage", new NavigationParameters { { "Data", int.Parse(banner.Target) } });
                    break;
                case BannerTargetType.ProductSearch:
                    await navigationService.NavigateAsync("SearchPage", new NavigationParameters { { "Data", banner.Target } });
                    break;
                case BannerTargetType.WebLink:
                    // A web link is shown as HTML: its URL becomes the src of a full-size
                    // borderless iframe in Content, which BannerContentPage receives as its data.
                    var content = new BannerView
                    {
                        BannerId = banner.BannerId,
                        Title = banner.Title,
                        Target = banner.Target,
                        Content = $"<iframe src=\"{banner.Target}\" width=\"100%\" height=\"100%\" frameborder=\"0\"></iframe>"
                    };
                    await navigationService.NavigateAsync("BannerContentPage", new NavigationParameters { { "Data", content } });
                    break;
                case BannerTargetType.ChipProduct:
                    await navigationService.NavigateAsync("ProductChipPage");
                    break;
            }
        }
    }
}
