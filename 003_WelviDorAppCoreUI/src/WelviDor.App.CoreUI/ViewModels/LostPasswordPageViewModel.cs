/*
 * Drives the reset-password form. It checks the phone number, code and both password entries
 * locally, posts them, and goes back after a success alert. A one-second timer started in the
 * constructor turns the send-code button text into a countdown from the last successful code send,
 * and the same one-minute window blocks repeated sends. The virtual NeedLogin, SubmitUrl,
 * SuccessMessage and SubmitPost members let a subclass reuse the whole flow for another endpoint.
 */
using Prism.Navigation;
using WelviDor.App.CoreBase;
using WelviDor.Data;
using WelviDor.Data.Model;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// 忘记密码
    /// </summary>
    public class LostPasswordPageViewModel : BaseViewModel
    {
        protected readonly INavigationService _navigationService;
        public LostPasswordPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;

            BtnGetCode = "获取验证码";

            // The callback always returns true, so the timer keeps firing every second. Nothing in
            // this class stops it.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                // DateTime.MinValue means no code has been sent yet, so the initial button text is
                // left as it is.
                if (lastSendTime == DateTime.MinValue)
                {
                    return true;
                }

                if (lastSendTime.AddMinutes(1) > DateTime.Now)
                {
                    // Shows the seconds left. For example, a send at 10:00:00 and a tick at
                    // 10:00:35 give 25. The Seconds component is enough because the gap is always
                    // under one minute here.
                    BtnGetCode = (lastSendTime.AddMinutes(1) - DateTime.Now).Seconds.ToString();
                }
                else
                {
                    BtnGetCode = "重新发送";
                }

                return true;
            });
        }

        string _mobile;
        public string Mobile { get => _mobile; set => SetProperty(ref _mobile, value); }//手机号

        string _verificationCode;
        public string VerificationCode { get => _verificationCode; set => SetProperty(ref _verificationCode, value); }
        string _btnGetCode;//获取验证码或发送按钮
        public string BtnGetCode { get => _btnGetCode; set => SetProperty(ref _btnGetCode, value); }

        /// <summary>
        /// Stays DateTime.MinValue until a send succeeds. Both the timer and
        /// VerificationCodeCommand read it.
        /// </summary>
        DateTime lastSendTime;//上次发送时间

        string _password;
        public string Password { get => _password; set => SetProperty(ref _password, value); }
        string _NewPassword;
        public string NewPassword { get => _NewPassword; set => SetProperty(ref _NewPassword, value); }

        /// <summary>
        /// Subclasses override these four members to change the login requirement, endpoint,
        /// success text and request body. The checks in SubmitCommand stay the same.
        /// </summary>
        protected virtual bool NeedLogin => false;
        protected virtual string SubmitUrl => $"{apiUrl}/AccountDefault/LostPassword";
        protected virtual string SuccessMessage => "修改成功！";
        protected virtual QueryBase SubmitPost() => new AccountLostPasswordPost { Mobile = Mobile, Password = Password, NewPassword = NewPassword, VerificationCode = VerificationCode };

        ICommand submitCommand;
        /// <summary>
        /// 重置密码
        /// </summary>
        public ICommand SubmitCommand =>
            submitCommand ?? (submitCommand = new Command(async () =>
            {
                //是否登录
                if (NeedLogin && (UserInfo == null || UserInfo.AccountId <= 0))
                {
                    // Only when NeedLogin is true and there is no signed-in account (UserInfo null
                    // or AccountId 0 or below) does the user go to login instead of submitting.
                    await _navigationService.NavigateAsync("LoginPage");
                    return;
                }

                //校验手机号
                if (string.IsNullOrEmpty(Mobile) || !Mobile.IsMobilePhone())
                {
                    // The checks run in order and stop at the first failure, so the user sees one
                    // alert at a time.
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

                // An ordinal comparison, so "abc" and "abc " count as different and are rejected.
                if (Password != NewPassword)
                {
                    _userDialogs.Alert("两次密码输入不一致", "提示");
                    return;
                }

                // The callback handles three cases. Code "401" sends the user to log in. Any other
                // code except "0" shows the server messages joined by commas. "0" shows the
                // success text and then leaves the page.
                ApiPostAsync<int>(SubmitUrl, SubmitPost(), async (postResult) =>
                {
                    if (postResult.Code == "401")
                    {
                        await _navigationService.NavigateAsync("LoginPage");
                        return;
                    }

                    if (postResult.Code != "0")
                    {
                        _userDialogs.Alert(string.Join(",", postResult.Message), "提示");
                        return;
                    }

                    // Awaited, so GoBackAsync runs only after the alert is dismissed.
                    await _userDialogs.AlertAsync(SuccessMessage, "提示");

                    await _navigationService.GoBackAsync();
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
                if (string.IsNullOrEmpty(Mobile) || !Mobile.IsMobilePhone())
                {
                    _userDialogs.Alert("手机号格式不正确", "提示");
                    return;
                }

                // Within a minute of the last successful send, the tap is ignored without an
                // alert, because the button already shows the countdown.
                if (lastSendTime.AddMinutes(1) > DateTime.Now)
                {
                    return;
                }

                var url = $"{apiUrl}/AccountDefault/VerificationCode";
                ApiPostAsync<string>(url, new VerificationCodePost { Mobile = Mobile }, async (postResult) =>
                {
                    if (postResult.Code != "0")
                    {
                        await _userDialogs.AlertAsync(string.Join(",", postResult.Message), "提示");
                        return;
                    }
                    // Set only after a "0" response, so a failed send starts no countdown and the
                    // user can retry at once.
                    lastSendTime = DateTime.Now;
                });
            }));
    }
}
