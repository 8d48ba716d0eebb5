/*
 * Shows one news item. On navigation it reads the BannerSimpleView passed under "Data", which
 * NewsPageViewModel sends when a banner is chosen. It then fetches the full BannerView by that id
 * and exposes it through News. After a successful fetch it also calls the banner read-number
 * endpoint for the same id.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using WelviDor.Data.Model;
using Acr.UserDialogs;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class NewsDetailPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        public NewsDetailPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public ICommand ProductCommand { get; set; }

        private BannerView _News;
        public BannerView News
        {
            get { return _News; }
            set { SetProperty(ref _News, value); }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters != null && parameters.ContainsKey("Data"))
            {
                try
                {
                    _userDialogs.ShowLoading("正在加载");
                    // The as cast yields null for an object of another type, and the BannerId
                    // access then throws. The catch takes that exception, and finally still hides
                    // the loading dialog.
                    BannerSimpleView bannerInfo = parameters["Data"] as BannerSimpleView;
                    GetNews(bannerInfo.BannerId);
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    _userDialogs.HideLoading();
                }
            }
        }

        public void GetNews(int bannerId)
        {
            var url = $"{apiUrl}/Banner/Get";
            var query = new BannerQuery { BannerId = bannerId };
            base.ApiPostAsync<List<BannerView>>(url, query, postResult =>
            {
                if (postResult != null)
                {
                    // Any code other than "0" leaves News unchanged.
                    if (postResult.Code != "0")
                    {
                        return;
                    }
                    if (postResult.Data != null)
                    {
                        // Only the first element of the returned list is shown, and then the
                        // ReadNumber endpoint is called with the same banner id.
                        News = postResult.Data[0];
                        base.ApiGet<int>($"{apiUrl}/Banner/ReadNumber?id={bannerId}");
                    }
                }
            });
        }

    }
}
