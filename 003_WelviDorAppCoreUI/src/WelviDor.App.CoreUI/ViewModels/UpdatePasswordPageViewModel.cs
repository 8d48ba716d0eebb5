/*
 * Checks the old, new and confirmation passwords on the page, then, if a local Customer row with
 * Status set exists, posts the old and new password to the account service. The result code
 * decides what follows: "401" and success both end on the login page, and any other code shows the
 * server messages.
 */
using Prism.Navigation;
using System;
using Xamarin.Forms;
using WelviDor.App.CoreBase;
using System.Windows.Input;
using WelviDor.Data.Model;
using System.Threading.Tasks;
using System.Linq;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class UpdatePasswordPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;

        /// <summary>
        /// 确认密码
        /// </summary>
        private string _confirmPassword;
        /// <summary>
        /// 确认密码
        /// </summary>
        public string ConfirmPassword
        {
            get => _confirmPassword;
            set => SetProperty(ref _confirmPassword, value);
        }

        /// <summary>
        /// 密码
        /// </summary>
        private string _password;
        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        /// <summary>
        /// 新密码
        /// </summary>
        private string _NewPassword;
        /// <summary>
        /// 新密码
        /// </summary>
        public string NewPassword
        {
            get => _NewPassword;
            set => SetProperty(ref _NewPassword, value);
        }

        /// <summary>
        /// 消息提示
        /// </summary>
        private string _message;
        /// <summary>
        /// 消息提示
        /// </summary>
        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        /// <summary>
        /// 修改密码 updatePasswordCommand
        /// </summary>
        public ICommand updatePasswordCommand;

        public UpdatePasswordPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        /// <summary>
        /// UpdatePasswordCommand
        /// </summary>
        public ICommand UpdatePasswordCommand
        {
            get
            {
                return updatePasswordCommand ?? (updatePasswordCommand = new Command(async () =>
                {
                    // The checks run in a fixed order and stop at the first failure, so Message
                    // always shows a single reason; an empty old password is reported even when
                    // the other fields are also empty.
                    if (string.IsNullOrEmpty(Password))
                    {
                        Message = "原密码不能为空";
                        return;
                    }
                    else if (string.IsNullOrEmpty(NewPassword))
                    {
                        Message = "新密码不能为空";
                        return;
                    }
                    else if (string.IsNullOrEmpty(ConfirmPassword))
                    {
                        Message = "确认密码不能为空";
                        return;
                    }
                    else if (!NewPassword.Equals(ConfirmPassword))
                    {
                        // string.Equals is an ordinal, case-sensitive comparison, so "Abc" and
                        // "abc" count as different.
                        Message = "确认密码与新密码不一致";
                        return;
                    }

                    // The local Customer lookup is used only to make sure a row with Status set
                    // exists; with none, no request is sent and the user goes to login.
                    DbBaseSqlit<Customer> db = new DbBaseSqlit<Customer>();
                    var currentAccount = db.Single(i => i.Status);
                    if (currentAccount == null)
                    {
                        await _navigationService.NavigateAsync("LoginPage");
                        return;
                    }

                    string url = $"{apiUrl}/Account/UpdatePassword";
                    this.ApiPostAsync<int>(url, new AccountUpdatePasswordPost
                    {
                        Password = Password,
                        NewPassword = NewPassword
                    }, async (postResult) =>
                    {
                        // The result handler clears IsBusy before it looks at the code.
                        IsBusy = false;
                        if (postResult.Code == "401")
                        {
                            await _navigationService.NavigateAsync("LoginPage");
                        }
                        else if (postResult.Code != "0")
                        {
                            _userDialogs.Alert(string.Join(",", postResult.Message));
                        }
                        else
                        {
                            // After a success the user must close the alert, and then three more
                            // seconds pass before the app moves to login with "IsRegister" set to
                            // true.
                            await _userDialogs.AlertAsync("修改成功！", "提示");
                            await Task.Delay(3000);
                            await _navigationService.NavigateAsync("LoginPage", new NavigationParameters() {
                                {"IsRegister",true }
                            });
                        }
                    });
                }));
            }
        }
    }
}
