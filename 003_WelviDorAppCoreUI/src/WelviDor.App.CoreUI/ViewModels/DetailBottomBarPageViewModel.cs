/*
 * Backs the main tab page: MessageCommand and SearchCommand open their pages. When the page is
 * navigated to with a "ToPage" parameter, it forwards straight to that page name and passes "Data"
 * along if present.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// 主页签
    /// </summary>
    public class DetailBottomBarPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        public DetailBottomBarPageViewModel(INavigationService navigationService)
        {
            this._navigationService = navigationService;
        }




        #region 页面状态

        protected override void Appearing()
        {
        }
        #endregion

        /// <summary>
        /// 跳转动作执行之前执行
        /// </summary>
        /// <param name="parameters">参数</param>
        public override void OnNavigatingTo(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// 跳转完成调用
        /// </summary>
        /// <param name="parameters">参数</param>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            //跳转子页面  Start
            //是否详情页面进入
            if (parameters != null && parameters.ContainsKey("ToPage"))
            {
                // The target is read through ToString(), so any value whose string form is a
                // registered page name works.
                var data = parameters["ToPage"];
                if (parameters.ContainsKey("Data"))
                {
                    // The forwarded navigation is not awaited; OnNavigatedTo returns without
                    // waiting for it.
                    _navigationService.NavigateAsync(data.ToString(), new NavigationParameters
                    {
                        { "Data",parameters["Data"] }
                    });
                }
                else
                {
                    // Without "Data", the target page receives no parameters.
                    _navigationService.NavigateAsync(data.ToString());
                }
            
            }
           //跳转子页面   END
        }



        #region 命令
        /// <summary>
        /// 消息
        /// </summary>
        private ICommand messageCommand;
        public ICommand MessageCommand
        {
            get
            {
                return messageCommand ?? (messageCommand = new Command(
                async () =>
                {
                    // Both commands navigate by page name relative to the current page.
                    await _navigationService.NavigateAsync("NotifyMenuPage");
                }));
            }
        }


        /// <summary>
        /// 搜索
        /// </summary>
        private ICommand searchCommand;
        public ICommand SearchCommand
        {
            get
            {
                return searchCommand ?? (searchCommand = new Command(
                async () =>
                {
                    await _navigationService.NavigateAsync("SearchPage");
                }));
            }
        }
        #endregion
    }
}
