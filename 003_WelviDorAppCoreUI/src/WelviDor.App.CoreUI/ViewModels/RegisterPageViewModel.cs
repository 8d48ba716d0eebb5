/*
 * Drives a sign-up screen where the user enters a nickname, phone, SMS code and a password twice,
 * and two commands post to the AccountDefault endpoints through the base class's ApiPostAsync with
 * a result callback. VerificationCodeCommand and a one-second timer share lastSendTime, which
 * limits code requests to one per minute and drives the countdown text on the code button.
 * RegisterCommand checks every field in order and stops at the first failure with an alert. On a
 * result code of "0" it returns to LoginPage with IsRegister set.
 */
using Prism.AppModel;
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data.Model;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    public class RegisterPageViewModel : BaseViewModel
    {
        private readonly INavigationService _navigationService;
        public RegisterPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            // Initial button text; the timer below leaves it unchanged until a code has been sent
            // once.
            BtnGetCode = "获取验证码";

            // Returning true from the callback keeps this timer firing every second; nothing in
            // this class stops it.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                // DateTime.MinValue is the default value of lastSendTime and means no code has
                // been sent yet.
                if (lastSendTime == DateTime.MinValue)
                {
                    return true;
                }

                // While less than a minute has passed, the button shows the whole seconds left. A
                // code sent 45.3 seconds ago leaves 14.7 seconds, shown as "14". Once the minute
                // is up the text switches to the resend label.
                if (lastSendTime.AddMinutes(1) > DateTime.Now)
                {
                    BtnGetCode = (lastSendTime.AddMinutes(1) - DateTime.Now).Seconds.ToString();
                }
                else
                {
                    BtnGetCode = "重新发送";
                }

                return true;
            });
        }


        string _userName;
        public string UserName { get => _userName; set => SetProperty(ref _userName, value); }//昵称

        string _phone;
        public string Phone { get => _phone; set => SetProperty(ref _phone, value); }//手机号

        string _verificationCode;
        public string VerificationCode { get => _verificationCode; set => SetProperty(ref _verificationCode, value); }
        string _btnGetCode;//获取验证码或发送按钮
        public string BtnGetCode { get => _btnGetCode; set => SetProperty(ref _btnGetCode, value); }

        /// <summary>
        /// Set only when the server accepts a code request, so a failed request does not start the
        /// one-minute wait.
        /// </summary>
        DateTime lastSendTime;//上次发送时间

        string _password;
        public string Password { get => _password; set => SetProperty(ref _password, value); }
        string _NewPassword;
        public string NewPassword { get => _NewPassword; set => SetProperty(ref _NewPassword, value); }
        string _message;
        public string Message { get => _message; set => SetProperty(ref _message, value); }

        ICommand registerCommand;
        /// <summary>
        /// 注册
        /// </summary>
        public ICommand RegisterCommand =>
            registerCommand ?? (registerCommand = new Command(async () =>
            {
                //校验昵称
                if (string.IsNullOrEmpty(UserName))
                {
                    _userDialogs.Alert("昵称不能为空", "提示");
                    return;
                }

                //校验手机号
                if (string.IsNullOrEmpty(Phone) || !Phone.IsMobilePhone())
                {
                    _userDialogs.Alert("手机号格式不正确", "提示");
                    return;
                }

                //校验验证码
                if (string.IsNullOrEmpty(VerificationCode))
                {
                    _userDialogs.Alert("验证码不能为空", "提示");
                    return;
                }

                //校验密码
                if (string.IsNullOrEmpty(Password))
                {
                    _userDialogs.Alert("密码不能为空", "提示");
                    return;
                }

                if (string.IsNullOrEmpty(NewPassword))
                {
                    _userDialogs.Alert("确认密码不能为空", "提示");
                    return;
                }

                // Ordinal string equality, so a difference in case or trailing spaces counts as a
                // mismatch.
                if (Password != NewPassword)
                {
                    _userDialogs.Alert("两次密码输入不一致", "提示");
                    return;
                }

                var url = $"{apiUrl}/AccountDefault/Register";

                // The command does not await this call; the lambda receives the server result, and
                // a Code of "0" means success.
                ApiPostAsync<SSCustomer>(url, new AccountRegisterPost { UserName = UserName, Phone = Phone, Password = Password, NewPassword = NewPassword, VerificationCode = VerificationCode }, async (postResult) =>
                 {
                     if (postResult.Code != "0")
                     {
                         _userDialogs.Alert(string.Join(",", postResult.Message), null);
                         return;
                     }

                     await _userDialogs.AlertAsync("注冊成功！", "提示");

                     // Waits one second after the success alert closes before navigating.
                     await Task.Delay(1000);

                     await _navigationService.NavigateAsync("LoginPage", new NavigationParameters { { "IsRegister", true } });
                 });
            }));

        ICommand verificationCodeCommand;
        /// <summary>
        /// 获取验证码
        /// </summary>
        public ICommand VerificationCodeCommand =>
            verificationCodeCommand ?? (verificationCodeCommand = new Command(async () =>
            {
                //校验手机号
                if (string.IsNullOrEmpty(Phone) || !Phone.IsMobilePhone())
                {
                    _userDialogs.Alert("手机号格式不正确", "提示");
                    return;
                }

                // Inside the one-minute window a second tap does nothing and shows no alert.
                if (lastSendTime.AddMinutes(1) > DateTime.Now)
                {
                    return;
                }

                var url = $"{apiUrl}/AccountDefault/VerificationCode";
                ApiPostAsync<string>(url, new VerificationCodePost { Mobile = Phone }, async (postResult) =>
                {
                    if (postResult.Code != "0")
                    {
                        await _userDialogs.AlertAsync(string.Join(",", postResult.Message), "提示");
                        return;
                    }
                    lastSendTime = DateTime.Now;
                });
            }));
    }
}
