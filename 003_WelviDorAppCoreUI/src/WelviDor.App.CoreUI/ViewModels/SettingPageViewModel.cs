/*
 * Backs a settings screen for the signed-in user: it shows the nickname and avatar, uploads a
 * newly picked avatar, opens the name and password pages, fetches content banners for the about,
 * feedback and FAQ entries, and signs out. OnNavigatedTo sends users without an account to
 * LoginPage and otherwise fills UserName and Photo from UserInfo. The three banner commands share
 * GetBannerAsync, which writes the Banner property they then read to decide whether to open
 * BannerContentPage. Signing out clears the cached customer rows in the local store and the
 * in-memory user.
 */
using Prism.Navigation;
using Xamarin.Forms;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using WelviDor.App.CoreBase;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using WelviDor.Data;
using WelviDor.Data.Model;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class SettingPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        public SettingPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            // These navigation commands call NavigateAsync without awaiting it.
            UserNameCommand = new Command((() =>
            {
                _navigationService.NavigateAsync("UpdateUserNamePage");
            }));

            UpdatePasswordCommand = new Command((() =>
            {
                _navigationService.NavigateAsync("UpdatePasswordPage");
            }));

            PayPasswordCommand = new Command((() =>
            {
                _navigationService.NavigateAsync("UpdatePayPasswordPage");
            }));

            LoginCommand = new Command((() =>
            {
                CancelLogin();
            }));
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // An AccountId of zero or less counts as not signed in, the same as a null UserInfo.
            if (UserInfo == null || UserInfo.AccountId <= 0)
            {
                _navigationService.NavigateAsync("LoginPage");
                return;
            }

            UserName = UserInfo.NickName;
            // A "NickName" parameter from the navigating page takes precedence over the stored
            // nickname. A non-string value becomes null through the as cast.
            if (parameters != null && parameters.ContainsKey("NickName"))
            {
                UserName = parameters["NickName"] as string;
            }

            // There are three cases. With no stored picture Photo is the "setting_head" resource,
            // and with an empty FileUrl config it is "image_default_01". Otherwise it is FileUrl
            // plus the picture path plus a 160 by 160 image-view query. The string reaches Photo
            // through ImageSource's implicit conversion, which makes a URI source for an absolute
            // URI and a file source otherwise.
            Photo = string.IsNullOrEmpty(UserInfo.Picture) ? "setting_head" : string.IsNullOrEmpty(ConfigDomain.GetConfig("FileUrl")) ? "image_default_01" : ConfigDomain.GetConfig("FileUrl") + UserInfo.Picture + "?imageView2/1/w/160/h/160";
        }


        string _userName;
        public string UserName { get => _userName; set => SetProperty(ref _userName, value); }//用户昵称

        ImageSource _photo;
        public ImageSource Photo { get => _photo; set => SetProperty(ref _photo, value); }

        BannerView _banner;
        public BannerView Banner { get => _banner; set => SetProperty(ref _banner, value); }
        public ICommand UserNameCommand { get;set; }
        public ICommand UpdatePasswordCommand { get;set; }
        public ICommand LoginCommand { get; set; }
        public ICommand PayPasswordCommand { get; set; }
        ICommand headPortraitCommand;
        /// <summary>
        /// 头像
        /// </summary>
        public ICommand HeadPortraitCommand =>
            headPortraitCommand ?? (headPortraitCommand = new Command(async () =>
            {
                // Initialize must finish before IsPickPhotoSupported and PickPhotoAsync are used.
                await CrossMedia.Current.Initialize();

                if (!CrossMedia.Current.IsPickPhotoSupported)
                {
                    _userDialogs.Alert("没有照片可供选择", "提示");
                    return;
                }

                var photoOption = new PickMediaOptions { CompressionQuality = 50, PhotoSize = PhotoSize.Medium };
                MediaFile photo = await CrossMedia.Current.PickPhotoAsync(photoOption);
                // A null result means the user cancelled the picker.
                if (photo == null)
                {
                    return;
                }
                ServiceResult<string> postResult = null;
                _userDialogs.ShowLoading("正在上传头像");
                // The upload call returns its result directly, so it runs on a worker task to keep
                // the UI thread free. The loading indicator is hidden from inside that task once
                // the call returns.
                await Task.Factory.StartNew(() =>
                {
                    var fileContent = new StreamContent(photo.GetStream());
                    postResult = ApiHttpContentPost<string>($"{apiUrl}/Account/UploadPicture", fileContent);
                    _userDialogs.HideLoading();
                });

                if (postResult != null)
                {
                    // Only a Code of "0" updates anything. Data holds the stored picture path,
                    // which is written to UserInfo and to this account's local Customer row so the
                    // new avatar persists.
                    if (postResult.Code == "0")
                    {
                        UserInfo.Picture = postResult.Data;
                        DbBaseSqlit<Customer> db = new DbBaseSqlit<Customer>();
                        var customer = db.Single(i => i.AccountId == UserInfo.AccountId);
                        customer.Img = postResult.Data;
                        db.Update(customer);

                        // The preview reads the picked file again rather than the uploaded copy;
                        // the factory opens a fresh stream each time the image loads.
                        Photo = ImageSource.FromStream(() =>
                        {
                            return photo.GetStream();
                        });
                    }
                }
            }));


        ICommand aboutUsCommand;
        /// <summary>
        /// 关于我们
        /// </summary>
        public ICommand AboutUsCommand =>
            aboutUsCommand ?? (aboutUsCommand = new Command(async () =>
            {

                await GetBannerAsync("BannerAboutUs");
                // Navigation needs a real banner, with a positive BannerId and non-empty Content.
                // The empty BannerView that GetBannerAsync sets when no banner comes back fails
                // this check.
                if (Banner != null)
                    if (Banner.BannerId > 0 && !string.IsNullOrEmpty(Banner.Content))
                    {
                        await _navigationService.NavigateAsync("BannerContentPage", new NavigationParameters { { "Data", Banner } });
                    }
            }));

        ICommand feedbackCommand;
        /// <summary>
        /// 意见反馈
        /// </summary>
        public ICommand FeedbackCommand =>
            feedbackCommand ?? (feedbackCommand = new Command(async () =>
            {
                await GetBannerAsync("BannerFeedback");
                if (Banner != null)
                    if (Banner.BannerId > 0 && !string.IsNullOrEmpty(Banner.Content))
                    {
                        await _navigationService.NavigateAsync("BannerContentPage", new NavigationParameters { { "Data", Banner } });
                    }
            }));

        ICommand commonProblemsCommand;
        /// <summary>
        /// 常见问题
        /// </summary>
        public ICommand CommonProblemsCommand =>
            commonProblemsCommand ?? (commonProblemsCommand = new Command(async () =>
            {
                await GetBannerAsync("BannerCommonProblems");
                if (Banner != null)
                    if (Banner.BannerId > 0 && !string.IsNullOrEmpty(Banner.Content))
                    {
                        await _navigationService.NavigateAsync("BannerContentPage", new NavigationParameters { { "Data", Banner } });
                    }
            }));

        /// <summary>
        /// 退出登陆
        /// </summary>
        public void CancelLogin()
        {
            //清空缓存的登陆的信息
            DbBaseSqlit<Customer> db = new DbBaseSqlit<Customer>();
            // Removes every cached Customer row whose Status is true, so login checks that read
            // the store find no account.
            db.Delete(i => i.Status == true);
            _userInfo = null;
            _navigationService.NavigateAsync("LoginPage", new NavigationParameters { { "IsRegister", true } });
        }

        /// <summary>
        /// 获取实时广告
        /// </summary>
        /// <param name="Position"></param>
        /// <returns></returns>
        public async Task GetBannerAsync(string Position)
        {
            try
            {
                var url = $"{apiUrl}/Banner/Get";
                ServiceResult<System.Collections.Generic.List<BannerView>> postResult =
                    await ApiPostAsync<System.Collections.Generic.List<BannerView>>(url, new BannerQuery { ChannelKey = "Banner", PositionKey = Position });

                if (postResult != null && postResult.Code == "0")
                {
                    // Only the first banner returned for the position is kept.
                    if (postResult.Data.Count > 0)
                    {
                        Banner = postResult.Data[0];
                    }
                    else
                    {
                        Banner = new BannerView();
                    }
                }
                else
                {
                    // A null or non-"0" result also resets Banner to an empty BannerView.
                    Banner = new BannerView();
                }
            }
            catch (Exception ex)
            {
                // On an exception Banner keeps whatever value it had before this call.
                _userDialogs.Alert("网络异常：" + ex.Message, "提示");
            }
        }
    }
}
