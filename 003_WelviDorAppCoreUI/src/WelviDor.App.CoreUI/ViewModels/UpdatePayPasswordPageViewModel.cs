/*
 * Reuses the reset-password form to set a pay password. It requires login, posts its own request
 * type to the account pay-password endpoint and shows a different success text. The validation and
 * the code countdown come from the base class.
 */
using Prism.Navigation;
using WelviDor.Data;
using WelviDor.Data.Model;

namespace WelviDor.App.CoreUI.ViewModels
{
    /// <summary>
    /// 设置支付密码: 与忘记密码同样的手机号、验证码、两次密码, 需登录;
    /// 设置后返回设置/支付/提现页面，由用户再次输入支付密码
    /// </summary>
    public class UpdatePayPasswordPageViewModel : LostPasswordPageViewModel
    {
        public UpdatePayPasswordPageViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        protected override bool NeedLogin => true;
        protected override string SubmitUrl => $"{apiUrl}/Account/UpdatePayPassword";
        protected override string SuccessMessage => "设置成功！";
        protected override QueryBase SubmitPost() => new AccountUpdatePayPasswordPost { Mobile = Mobile, Password = Password, NewPassword = NewPassword, VerificationCode = VerificationCode };
    }
}
