/*
 * Builds and shares a personal invite. The constructor forms an invite link from the configured
 * prefix and the current account id. The poster and invite commands both run BuildPosterAsync,
 * which asks the server for a poster image for that account. On success the poster path goes into
 * PosterImg and IsShare is raised, which the page can use to show its share options. The WeChat,
 * QQ and PengYouQuan commands then hand PosterImg to the platform share service, and
 * CancelInviteCommand clears IsShare. A missing user or a 401 reply sends the user to LoginPage.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class InvitePageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        public InvitePageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            // When UserInfo is null, the ?. yields null and string concatenation treats it as
            // empty, so the link is just the configured prefix.
            InviteLink = ConfigDomain.GetConfig("InviteLink") + base.UserInfo?.AccountId;
            // MainDisplayInfo.Width is in pixels, and dividing by Density converts it to
            // device-independent units, so the QR code sits 1.05 screen widths down. Example:
            // width 1080 and density 3 give 1080 * 1.05 / 3 = 378 as the top margin, and the int
            // cast drops any fraction.
            QRcodeMargin = new Thickness(0, (int)(DeviceDisplay.MainDisplayInfo.Width * 1.05 / DeviceDisplay.MainDisplayInfo.Density), 0, 0);
        }

        private string inviteLink = "";

        public string InviteLink
        {
            get { return inviteLink; }
            set { SetProperty(ref inviteLink, value); }
        }

        private string posterImg = "";

        public string PosterImg
        {
            get { return posterImg; }
            set { SetProperty(ref posterImg, value); }
        }

        private bool isShare;

        public bool IsShare
        {
            get { return isShare; }
            set { SetProperty(ref isShare, value); }
        }

        private Thickness qrcodeMargin;

        public Thickness QRcodeMargin
        {
            get { return qrcodeMargin; }
            set { SetProperty(ref qrcodeMargin, value); }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {

        }

        //页面关闭
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            // Restores a white navigation bar when leaving the page, but only if the app's main
            // page is a NavigationPage.
            if (WelviDorApp.Current.MainPage is NavigationPage page)
            {
                page.BarBackgroundColor = Color.White;
            }
        }

        public ICommand ProductCommand { get; set; }

        private ICommand posterCommand;

        /// <summary>
        /// Each command is created on first read and cached in its backing field, so the view
        /// always binds to the same instance.
        /// </summary>
        public ICommand PosterCommand=>
                posterCommand ?? (posterCommand = new Command(async () =>
                {
                    await BuildPosterAsync();
                }));

        private ICommand inviteCommand;
        /// <summary>
        /// Does the same as PosterCommand, so both entry points lead to BuildPosterAsync.
        /// </summary>
        public ICommand InviteCommand =>
                inviteCommand ?? (inviteCommand = new Command(async () =>
                {
                    await BuildPosterAsync();
                }));

        private ICommand copyCommand;
        public ICommand CopyCommand =>
                copyCommand ?? (copyCommand = new Command(async () =>
                {
                    // Copies the full invite link, including the account id, and then confirms
                    // with a dialog.
                    await Clipboard.SetTextAsync(InviteLink);
                    _userDialogs.Alert("复制成功", "提示");
                }));

        private ICommand cancelInviteCommand;
        public ICommand CancelInviteCommand =>
                cancelInviteCommand ?? (cancelInviteCommand = new Command(async () =>
                {
                    // Only hides the share options. PosterImg keeps its value until the next
                    // successful build overwrites it.
                    IsShare = false;
                }));

        private ICommand shareWeiXinCommand;
        public ICommand ShareWeiXinCommand =>
                shareWeiXinCommand ?? (shareWeiXinCommand = new Command(() =>
                {
                    // Shares the poster as a picture through the platform IShareManager. The
                    // callback command gets a result object and shows it in an alert only when its
                    // text is non-empty, so a null or blank result stays silent.
                    DependencyService.Get<IShareManager>().Share(ShareType.Picture, SharePlatform.WeiXin, PosterImg,
                        new Command<object>(obj =>
                        {
                            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                            {
                                _userDialogs.Alert(obj.ToString(), "提示");
                            }

                        }));
                }));

        private ICommand shareQQCommand;
        public ICommand ShareQQCommand =>
                shareQQCommand ?? (shareQQCommand = new Command(() =>
                {
                    // Same flow as the WeChat share, sent to the QQ platform.
                    DependencyService.Get<IShareManager>().Share(ShareType.Picture, SharePlatform.QQ, PosterImg,
                        new Command<object>(obj =>
                        {
                            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                            {
                                _userDialogs.Alert(obj.ToString(), "提示");
                            }
                        }));
                }));

        private ICommand sharePengYouQuanCommand;
        public ICommand SharePengYouQuanCommand =>
                sharePengYouQuanCommand ?? (sharePengYouQuanCommand = new Command(() =>
                {
                    // Same flow as the WeChat share, sent to the PengYouQuan platform.
                    DependencyService.Get<IShareManager>().Share(ShareType.Picture, SharePlatform.PengYouQuan, PosterImg,
                        new Command<object>(obj =>
                        {
                            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                            {
                                _userDialogs.Alert(obj.ToString(), "提示");
                            }
                        }));
                }));

        async private Task BuildPosterAsync()
        {
            // Without a logged-in user there is no account id for the poster, so the user goes to
            // LoginPage instead.
            if (base.UserInfo == null)
            {
                await _navigationService.NavigateAsync("LoginPage");
                return;
            }

            ServiceResult<string> postResult = null;
            _userDialogs.ShowLoading("正在生成海报");
            // The blocking ApiGet runs on a background task. HideLoading in finally runs whether
            // the call returns or throws. An exception leaves postResult null, and then none of
            // the branches below do anything.
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    if (base.UserInfo != null)
                    {
                        var accountId = base.UserInfo.AccountId;
                        var url = $"{apiUrl}/Account/GetPoster?content={accountId}";
                        postResult = base.ApiGet<string>(url);
                    }
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    _userDialogs.HideLoading();
                }
            });

            if (postResult != null)
            {
                // Code "401" is treated as an expired login and redirects to LoginPage before any
                // poster handling.
                if (postResult.Code == "401")
                {
                    await _navigationService.NavigateAsync("LoginPage");
                    return;
                }
            }

            if (postResult != null && postResult.Code == "0")
            {
                // Code "0" means success, and Data is appended to the FileUrl config value. If
                // FileUrl is empty, the local image_default_01 is used instead. Setting IsShare
                // afterwards shows the share options with the new poster.
                PosterImg = string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + postResult.Data;
                IsShare = true;
            }
            else if (postResult != null)
            {
                // Any other code shows the server message in a dialog and leaves PosterImg and
                // IsShare unchanged.
                _userDialogs.Alert(string.Join(",", postResult.Message), "提示");
            }
        }
    }
}
