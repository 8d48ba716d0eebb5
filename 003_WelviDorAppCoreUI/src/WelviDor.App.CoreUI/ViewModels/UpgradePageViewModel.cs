/*
 * At construction, loads the first banner for the "BannerUpgrade" position and builds the upgrade
 * link from its target and the current account id. When there is no banner it shows an empty one
 * and leaves the link empty.
 */
using System.Collections.Generic;
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class UpgradePageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        public UpgradePageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            // Runs as a blocking ApiPost inside the constructor, so Banner and UpgradeLink are set
            // before the view model is handed out.
            GetBannerAsync("BannerUpgrade");
        }

        private string upgradeLink = "";

        /// <summary>
        /// 链接
        /// </summary>
        public string UpgradeLink { get => upgradeLink; set => SetProperty(ref upgradeLink, value); }


        private BannerView _banner;

        /// <summary>
        /// 广告
        /// </summary>
        public BannerView Banner { get => _banner; set => SetProperty(ref _banner, value); }

        /// <summary>
        /// 获取广告
        /// </summary>
        public void GetBannerAsync(string Position)
        {
            string url = $"{apiUrl}/Banner/Get";
            var postResult = ApiPost<List<BannerView>>(url, new BannerQuery
            {
                ChannelKey = "Banner",
                PositionKey = Position
            });
            // When the list has several banners, only the first is used.
            if (postResult.Data != null && postResult.Data.Count > 0)
            {
                Banner = postResult.Data[0];
                // With Target "t" and AccountId 42 the link is "t/42"; if UserInfo is null the id
                // part is empty and the link ends with "/".
                UpgradeLink = Banner.Target + "/" + UserInfo?.AccountId;
            }
            else
            {
                // The placeholder keeps Banner non-null for bindings, and UpgradeLink stays "".
                Banner = new BannerView();
            }
        }
    }
}
