/*
 * Shows one BannerView received under the "Data" navigation key, wrapping its HTML Content in a
 * zero-margin body element before exposing it through Banner.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data.Model;
using System;

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// banner详情内容
    /// </summary>
    public class BannerContentPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        public BannerContentPageViewModel(INavigationService navigationService)
        {
            this._navigationService = navigationService;
        }

        /// <summary>
        /// 加载数据之前执行
        /// </summary>
        protected override void Loading()
        {

        }
        /// <summary>
        /// 跳转动作执行之前执行
        /// </summary>
        /// <param name="parameters">参数</param>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // With null parameters the page goes back. With parameters that lack "Data", Banner
            // stays unset.
            if (parameters != null)
            {
                if (parameters.ContainsKey("Data"))
                {
                    var data = parameters["Data"] as BannerView;

                    //排版
                    data.Content = string.Format("<body style=\"margin: 0;\">{0}</body>", data.Content);

                    this.Banner = data;
                }
            }
            else
            {
                await _navigationService.GoBackAsync();
            }
        }


        #region 属性
        private BannerView _banner;
        public BannerView Banner
        {
            get { return _banner; }
            set { SetProperty(ref _banner, value); }
        }
        #endregion
    }
}
