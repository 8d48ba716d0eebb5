/*
 * Handles sign-in. LoginCommand checks the entered user name and password, posts them to
 * Account/Login, and on success stores the returned account in the local Customer table as the
 * active customer. It then sets the in-memory _userInfo and navigates back, going to the root when
 * the page was reached with an "IsRegister" parameter. UserAgreementCommand loads the banner at
 * the BannerUserAgreement position and opens BannerContentPage with it when it has content.
 * RegisterCommand and LostPasswordCommand only navigate to their pages.
 */
using CarouselView.FormsPlugin.Abstractions;
using Prism.Navigation;
using SkiaSharp;
using WelviDor.Agent;
using WelviDor.App.CoreBase;
using WelviDor.App.CoreUI.Views;
using WelviDor.Data;
using WelviDor.Data.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class LoginPageViewModel : BaseViewModel
    {

        private readonly INavigationService _navigationService;

        /// <summary>
        /// Set once an IsRegister parameter is seen and never cleared in this class. It decides
        /// whether a successful login goes back to the root or to the previous page.
        /// </summary>
        private bool isToRoot;

        public LoginPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            // Created in the constructor, unlike the commands below, which are created on first
            // access.
            LoginCommand = new Command(async () => await LoginAsync());

        }


        private string _userName;
        public string UserName
        {
            get => _userName;
            set => SetProperty(ref _userName, value);
        }

        private string _password;
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        /// <summary>
        /// Holds the last validation message, which is also shown in an alert.
        /// </summary>
        private string _message;
        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        private BannerView _banner;
        public BannerView Banner
        {
            get => _banner;
            set => SetProperty(ref _banner, value);
        }

        /// <summary>
        /// Only the presence of the IsRegister key matters, not its value.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if(parameters!=null)
            {
                if(parameters.ContainsKey("IsRegister"))
                {
                    isToRoot = true;
                }
            }
        }


        private ICommand userAgreementCommand;
        public ICommand UserAgreementCommand=>
            userAgreementCommand ?? (userAgreementCommand = new Xamarin.Forms.Command(async () =>
            {

                await GetBannerAsync("BannerUserAgreement");
                // GetBannerAsync sets Banner on every path. Navigation happens only when the
                // banner has a positive BannerId and non-empty Content.
                if (Banner != null && Banner.BannerId > 0 && !string.IsNullOrEmpty(Banner.Content))
                    await _navigationService.NavigateAsync("BannerContentPage", new NavigationParameters { { "Data", Banner } });

            }));

        /// <summary>
        /// Fetches the banners for the given position key in the Banner channel and keeps the first
        /// one. An error result or an empty list leaves a new BannerView instead of null. This
        /// ApiPostAsync call is awaited and returns its result directly.
        /// </summary>
        public async Task GetBannerAsync(string Position)
        {
            string url_banner_info = $"{apiUrl}/Banner/Get";
            var query = new BannerQuery()
            {
                ChannelKey = "Banner",
                PositionKey = Position
            };

            var postResult = await ApiPostAsync<List<BannerView>>(url_banner_info, query);
            {

                if (postResult != null && postResult.Code == "0")
                {
                    if (postResult.Data.Count > 0)
                    {
                        // Only the first banner is used when several come back.
                        Banner = postResult.Data[0];
                    }
                    else
                    {
                        Banner = new BannerView();
                    }
                }
                else
                {
                    Banner = new BannerView();
                }
            }
        }

        public ICommand LoginCommand { get; set; }

        public async Task LoginAsync()
        {
            // Checking stops at the first empty field, so an empty name hides a missing password,
            // and nothing is sent to the server in either case.
            if (string.IsNullOrEmpty(UserName))
            {
                Message = "用户名不能为空";
                _userDialogs.Alert(string.Join(",", Message));
                return;
            }

            if (string.IsNullOrEmpty(Password))
            {
                Message = "密码不能为空";
                _userDialogs.Alert(string.Join(",", Message));
                return;
            }

            string requestUrl = $"{apiUrl}/Account/Login";
            // The SSCustomer result is handled in the callback. Any code other than 0 shows the
            // message in an alert and leaves local state untouched.
            ApiPostAsync<SSCustomer>(requestUrl, new LoginPost { Name = UserName, Password = Password }, async (postResult) =>
            {

                if (postResult.Code != "0")
                {
                    _userDialogs.Alert(string.Join(",", postResult.Message));
                    return;
                }

                // Every customer currently marked active is switched off before the logged-in one
                // is saved, so that afterwards the logged-in account is the one marked active.
                DbBaseSqlit<Customer> db = new DbBaseSqlit<Customer>();
                var oldCustomer = db.Select(i => i.Status);
                oldCustomer.ForEach(i =>
                {
                    i.Status = false;
                });
                db.UpdateAll(oldCustomer);

                // An existing row for the same AccountId is updated in place and keeps its other
                // columns. Otherwise a new row is built with Status true.
                var customer = db.Single(i => i.AccountId == postResult.Data.AccountId);
                if (customer == null)
                {
                    customer = new Customer()
                    {
                        Status = true,
                        AccountId = postResult.Data.AccountId,
                        Name = postResult.Data.Name,
                        NickName = postResult.Data.NickName,
                        Img = postResult.Data.Img,
                        Token = postResult.Data.Token,
                        TimeStamp = postResult.Data.TimeStamp,
                    };
                }
                else
                {
                    customer.Status = true;
                    customer.Name = postResult.Data.Name;
                    customer.NickName = postResult.Data.NickName;
                    customer.Img = postResult.Data.Img;
                    customer.Token = postResult.Data.Token;
                    customer.TimeStamp = postResult.Data.TimeStamp;
                }

                // The in-memory user is refreshed from the stored customer. A missing image falls
                // back to a default image name.
                _userInfo = new UserInfo()
                {
                    AccountId = customer.AccountId,
                    NickName = customer.NickName,
                    Picture = customer.Img ?? "profile_image_head_def"
                };

                // Saving comes after UpdateAll, so the active flag just set on this row is not
                // reset by the bulk deactivation.
                db.Save(customer);
                if (isToRoot)
                    await _navigationService.GoBackToRootAsync();
                else
                    await _navigationService.GoBackAsync();

            });
        }


        private ICommand registerCommand;
        public ICommand RegisterCommand =>
            registerCommand ?? (registerCommand = new Xamarin.Forms.Command(async () =>
             {
                 await _navigationService.NavigateAsync("RegisterPage");

             }));


        private ICommand lostPasswordCommand;
        public ICommand LostPasswordCommand =>
            lostPasswordCommand ?? (lostPasswordCommand = new Xamarin.Forms.Command(async () =>
            {
                await _navigationService.NavigateAsync("LostPasswordPage");

            }));


    }
}
