/*
 * A popup view model that asks for a payment password and reports the outcome to the page beneath
 * it. The pay type arrives as a numeric string under "Data" when the popup opens. On confirm, a
 * logged-in user's password is posted to the account check endpoint. Result codes "0" and "-3"
 * close every popup and pass a DataPayModel back under "DataPayPassword". Other error codes only
 * show an alert and leave the popup open. Without a logged-in account, the command opens the login
 * page instead.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class PayPasswordPopupViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        private string payPassword;
        public string PayPassword
        {
            get { return payPassword; }
            set
            {
                SetProperty(ref payPassword, value);
            }
        }

        private PayType payType;
        public PayType Type
        {
            get { return payType; }
            set
            {
                SetProperty(ref payType, value);
            }
        }

        public PayPasswordPopupViewModel(
            INavigationService navigationService
            )
        {
            _navigationService = navigationService;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters != null && parameters.ContainsKey("Data"))
            {
                string data = parameters["Data"] as string;

                // int.Parse throws if the value is missing or not numeric; for example "2" becomes
                // (PayType)2.
                Type = (PayType)int.Parse(data);
            }
        }

        private ICommand confirmCommand;
        public ICommand ConfirmCommand
        {
            get
            {
                // The command is built on first access and then reused, so the same instance is
                // bound each time.
                return confirmCommand ??
                    (confirmCommand = new Command(async () =>
                    {
                        //是否登录
                        var resultData = new DataPayModel() { Type = this.Type};
                        // A user counts as logged in only when UserInfo exists and AccountId is
                        // positive.
                        if (UserInfo != null && UserInfo.AccountId > 0)
                        {
                            ServiceResult<int> result = null;

                            var api = $"{apiUrl}/Account/CheckPayPassword";

                            // A null password is sent as an empty string, so the server always
                            // receives a value.
                            result = await ApiPostAsync<int>(api, new AccountCheckPayPasswordPost { PayPassword = this.PayPassword ?? string.Empty });

                            // A null result shows a network error alert, and the popup stays open
                            // so the user can retry.
                            if (result == null)
                            {
                                //错误
                                _userDialogs.Alert("网络异常", "提示");
                            }
                            else
                            {
                                if (result.Code != "0")
                                {
                                    // Unlike other error codes, this one closes the popups and
                                    // hands the code back, so the caller learns the account can no
                                    // longer pay.
                                    if (result.Code == "-3")//密码错误次数过多账户被冻结
                                    {
                                        resultData.Code = result.Code;
                                        await _userDialogs.AlertAsync(result == null ? "网络异常" : string.Join(",", result.Message), "提示");

                                        await _navigationService.ClearPopupStackAsync(new NavigationParameters
                                        {
                                            { "DataPayPassword",resultData }
                                        });
                                        return;
                                    }
                                    //错误
                                    _userDialogs.Alert(result == null ? "网络异常" : string.Join(",", result.Message), "提示");
                                    return;
                                }
                                else
                                {
                                    resultData.Code = result.Code;
                                    // On success, code "0" and the pay type are returned together
                                    // to the caller.
                                    await _navigationService.ClearPopupStackAsync(new NavigationParameters
                                    {
                                        { "DataPayPassword",resultData }
                                    }
                                    );
                                }
                            }
                        }
                        else
                        {
                            await _navigationService.NavigateAsync("LoginPage");
                        }
                    }));
            }
        }

        private ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand ??
                    (cancelCommand = new Command(async () =>
                    {
                        // Cancelling clears the popups without parameters, so the caller receives
                        // no "DataPayPassword" entry.
                        await _navigationService.ClearPopupStackAsync();
                    }));
            }
        }
    }

    /// <summary>
    /// Carries the pay type from the popup together with the server's result code.
    /// </summary>
    public class DataPayModel
    {
        public PayType Type { get; set; }

        public string Code { get; set; }
    }
}
