/*
 * End-to-end tests of the account and security pages. Each test passes shop.Device a script of
 * commands, one per line (tap, type, back, pull, wait, ok, scroll and screen), and checks the
 * returned output for alerts and the screen dumps that Shop.Screens cuts from it. Users come from
 * shop.NewUser and log in with secret1, and shop.Sms reads the code sent to a phone. shop.Post
 * checks the outcome on the server directly. When two Device runs are given the same Home folder,
 * the second run picks up where the first left off.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace WelviDor.Tests
{
    // Account and security jobs, run from the device.
    [Collection("Shop")]
    public class AccountJobsTests
    {
        /// <summary>
        /// Counts the phone numbers made for registration. It is static so that it keeps counting
        /// across the new instance xUnit builds for each test.
        /// </summary>
        static int phones;
        /// <summary>
        /// The one Shop shared by every class in the "Shop" collection. xUnit does not run tests of
        /// a collection in parallel with each other.
        /// </summary>
        readonly Shop shop;

        public AccountJobsTests(Shop shop)
        {
            this.shop = shop;
        }

        /// <summary>
        /// Each call makes a new empty folder under the temp path, named with a hyphen-free GUID. A
        /// test passes the same folder to two runs when the second must carry on from the first.
        /// </summary>
        static string Home() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "welvidor-phone-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// Opens the settings page from the profile. The Logout test shows that settings needs a
        /// logged-in user, so tests put Shop.Login in front of it.
        /// </summary>
        const string Setting = "tap img_RrightImg\n";

        [Fact]
        public void Login_ChecksEmptyFieldsAndPassword_ThenShowsMyProfile()
        {
            var phone = shop.NewUser("登录用户");
            // Each tap of 登录 meets the next check. Both fields empty gives the user-name alert,
            // and a name alone gives the password alert. wrong99 gives the wrong-credentials
            // alert, and secret1 logs in.
            var output = shop.Device($"tap 我的\nscreen\ntap 登录\ntype UserName {phone}\ntap 登录\ntype Password wrong99\ntap 登录\ntype Password secret1\ntap 登录\nscreen");
            var s = Shop.Screens(output);

            // Tapping 我的 with no user shows the login page.
            Assert.Contains("LoginPage \"登录\"", s[0]);
            Assert.Contains("[alert] 用户名不能为空", output);
            Assert.Contains("[alert] 密码不能为空", output);
            Assert.Contains("[alert] 用户名或密码错误", output);
            Assert.Contains("AccountPage #AccountPage \"我的\"", s[1]);
            Assert.Contains("Label \"登录用户\"", s[1]);
            Assert.Contains($"Label \"ID:{phone}\"", s[1]);
        }

        [Fact]
        public void UserAgreement_OpensOnTheFirstTap()
        {
            // back returns to the login page that the agreement was opened from.
            var s = Shop.Screens(shop.Device("tap 我的\ntap 用户协议\nscreen\nback\nscreen"));

            Assert.Contains("BannerContentPage \"用户协议\"", s[0]);
            Assert.Contains("WebView \"用户协议注册即表示同意本协议。", s[0]);
            Assert.Contains("LoginPage \"登录\"", s[1]);
        }

        [Fact]
        public void Register_WithTheSmsCode_RefusesAWrongCodeAndUnequalPasswords()
        {
            // Builds an unregistered 11-digit number. For example, process id 4321 and a first
            // count of 1 give 20000000 + 321·10000 + 1 = 23210001, so the phone is "13723210001".
            // The process id spaces runs 10000 apart.
            var phone = "137" + (20000000 + Environment.ProcessId % 1000 * 10000 + Interlocked.Increment(ref phones));
            // Both runs fill the whole form, because each one starts on a fresh register page.
            var form = $"tap 我的\ntap 注册\ntype 请填写昵称 新会员\ntype Phone {phone}\ntype Password abc123\ntype NewPassword abc123\n";
            var home = Home();
            // Requesting the code is what gives shop.Sms a code to read later. 000000 is then
            // refused.
            var first = shop.Device(form + "tap 获取验证码\nscreen\ntype VerificationCode 000000\ntap 注册", home);
            // Shares home with the first run. It is refused once for abc124 not matching, and then
            // registers with the texted code. After wait 2 the first dump is the login page, and
            // logging in shows the new nickname.
            var second = shop.Device(form + $"type VerificationCode {shop.Sms(phone)}\ntype NewPassword abc124\ntap 注册\ntype NewPassword abc123\ntap 注册\nwait 2\nscreen\n"
                + $"type UserName {phone}\ntype Password abc123\ntap 登录\nscreen", home);
            var s = Shop.Screens(second);

            // Once a code is requested, the code button's text is only digits.
            Assert.Matches("Button \"[0-9]+\" cmd=VerificationCodeCommand", Shop.Screens(first)[0]);
            Assert.Contains("[alert] 验证码错误", first);
            Assert.Contains("[alert] 提示: 两次密码输入不一致", second);
            Assert.Contains("[alert] 提示: 注冊成功！", second);
            Assert.Contains("LoginPage \"登录\"", s[0]);
            Assert.Contains("Label \"新会员\"", s[1]);
            Assert.Contains($"Label \"ID:{phone}\"", s[1]);
        }

        [Fact]
        public void LostPassword_ResetsItWithTheSmsCode()
        {
            var lostUser = shop.NewUser();
            var form = $"type Phone {lostUser}\ntype Password found1\ntype NewPassword found1\n";
            var home = Home();
            // Tapping 确定 on the empty form gives the phone-format alert before anything else is
            // checked.
            var first = shop.Device("tap 我的\ntap 忘记密码\ntap 确定\n" + form + "tap 获取验证码\ntype VerificationCode 000000\ntap 确定", home);
            var second = shop.Device("tap 我的\ntap 忘记密码\n" + form + $"type VerificationCode {shop.Sms(lostUser)}\ntap 确定\nscreen\ntype UserName {lostUser}\ntype Password found1\ntap 登录\nscreen", home);
            var s = Shop.Screens(second);

            Assert.Contains("[alert] 提示: 手机号格式不正确", first);
            Assert.Contains("[alert] 提示: 验证码错误", first);
            Assert.Contains("[alert] 提示: 修改成功！", second);
            Assert.Contains("LoginPage \"登录\"", s[0]);
            Assert.Contains($"Label \"ID:{lostUser}\"", s[1]);
            // A Code of "0" from Account/Login marks success. The new password works on the
            // server, and the old secret1 no longer does.
            Assert.Equal("0", (string)shop.Post("Account/Login", new { Name = lostUser, Password = "found1" })["Code"]);
            Assert.NotEqual("0", (string)shop.Post("Account/Login", new { Name = lostUser, Password = "secret1" })["Code"]);
        }

        [Fact]
        public void Logout_ForgetsTheUser_SoTheNextLoginShowsTheNewOne()
        {
            var first = shop.NewUser("甲用户");
            var second = shop.NewUser("乙用户");
            // The dumps are: s[0] after logging out, s[1] after back, s[2] after the second user
            // logs in, and s[3] after one more back.
            var s = Shop.Screens(shop.Device(Shop.Login(first) + Setting + "tap 退出登录\nscreen\nback\nscreen\n"
                + $"type UserName {second}\ntype Password secret1\ntap 登录\nscreen\nback\nscreen"));

            Assert.Contains("LoginPage \"登录\"", s[0]);
            Assert.Contains("LoginPage \"登录\"", s[1]); // back to 设置, which wants a user: the login page again
            Assert.Contains("SettingPage \"设置\"", s[2]);
            Assert.Contains("Label \"乙用户\"", s[2]);
            Assert.Contains("Label \"乙用户\"", s[3]);
            Assert.DoesNotContain("甲用户", s[3]);
        }

        [Fact]
        public void Avatar_FromTheGallery_IsUploadedAndShown()
        {
            var home = Home();
            Directory.CreateDirectory(Path.Combine(home, "gallery"));
            // A small file named me.png in the gallery folder of this run's home. The 头像 tap
            // uploads this file.
            File.WriteAllBytes(Path.Combine(home, "gallery", "me.png"), new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 1, 2, 3, 4 });
            // Right after the upload, settings shows the local StreamImageSource. Only after back
            // and pull does the profile show the server URL, with a numbered folder and a hex file
            // name.
            var output = shop.Device(Shop.Login(shop.NewUser()) + Setting + "tap 头像\nscreen\nback\npull\nscreen", home);
            var s = Shop.Screens(output);

            Assert.Contains("[loading] 正在上传头像", output);
            Assert.Contains("Image src=StreamImageSource", s[0]);
            Assert.Matches("CircleImage src=http://localhost:[0-9]+/Files/avatar/[0-9]+/[0-9a-f]+\\.png", s[1]);
        }

        [Fact]
        public void Nickname_EmptyIsRefused_ANewOneShowsInSettings()
        {
            // "type Name " with nothing after the space leaves the field empty. That is refused
            // with a label on the page, not an alert. The final Setting reopens settings to show
            // the new name kept.
            var s = Shop.Screens(shop.Device(Shop.Login(shop.NewUser("旧昵称")) + Setting
                + "tap 昵称\ntype Name \ntap 保存\nscreen\ntype Name 新昵称\ntap 保存\nscreen\nback\n" + Setting + "screen"));

            Assert.Contains("UpdateUserNamePage \"修改昵称\"", s[0]);
            Assert.Contains("Label \"昵称不能为空\"", s[0]);
            Assert.Contains("SettingPage \"设置\"", s[1]);
            Assert.Contains("Label \"新昵称\"", s[1]);
            Assert.Contains("Label \"新昵称\"", s[2]);
        }

        [Fact]
        public void LoginPassword_NeedsTheOldOne_ThenLogsInWithTheNew()
        {
            var phone = shop.NewUser();
            // The unequal confirmation is stopped on the page. The wrong old password is refused
            // by an alert. secret1 then succeeds, wait 4 reaches the login page, and newpw1 logs
            // in.
            var output = shop.Device(Shop.Login(phone) + Setting + "tap 修改密码\ntype Password wrong99\ntype NewPassword newpw1\ntype ConfirmPassword newpw2\ntap 确定\nscreen\n"
                + "type ConfirmPassword newpw1\ntap 确定\ntype Password secret1\ntap 确定\nwait 4\nscreen\n"
                + $"type UserName {phone}\ntype Password newpw1\ntap 登录\nscreen");
            var s = Shop.Screens(output);

            Assert.Contains("UpdatePasswordPage \"修改密码\"", s[0]); // unequal new passwords: not sent
            Assert.Contains("Label \"确认密码与新密码不一致\"", s[0]);
            Assert.Contains("[alert] 原密码错误", output);
            Assert.Contains("[alert] 提示: 修改成功！", output);
            Assert.Contains("LoginPage \"登录\"", s[1]);
            Assert.Contains($"Label \"ID:{phone}\"", s[2]);
            // The old password secret1 is refused on the server after the change.
            Assert.NotEqual("0", (string)shop.Post("Account/Login", new { Name = phone, Password = "secret1" })["Code"]);
        }

        [Fact]
        public void PayPassword_SetFromSettingsOrWhenWithdrawalAsksForIt_ThenAccepted()
        {
            var payUser = shop.NewUser();
            var home = Home();
            // The mismatched new passwords are refused. This run also requests the code that the
            // second run reads with shop.Sms.
            var first = shop.Device(Shop.Login(payUser) + Setting + $"tap 支付密码\nscreen\ntype Phone {payUser}\ntap 获取验证码\n"
                + "type VerificationCode 000000\ntype Password 123456\ntype NewPassword 123457\ntap 确定", home);
            // This script has no login step and relies on the session kept in home. Withdrawing
            // first leads to the pay-password page (s[0]). Setting the password returns to the
            // withdrawal page (s[1]), where the withdrawal is tried again.
            var output = shop.Device("tap 我的\ntap 我的钱包\ntap 我要提现\ntype WithdrawAmount 10\ntap 提现\ntype Password 123456\ntap 确定\nscreen\n"
                + $"type Phone {payUser}\ntype VerificationCode {shop.Sms(payUser)}\ntype Password 123456\ntype NewPassword 123456\ntap 确定\nscreen\n"
                + "tap 提现\ntype Password 123456\ntap 确定", home);
            var s = Shop.Screens(output);

            Assert.Contains("UpdatePayPasswordPage \"设置支付密码\"", Shop.Screens(first)[0]);
            Assert.Contains("[alert] 提示: 两次密码输入不一致", first);
            Assert.Contains("[alert] 提示: 请先设置支付密码", output);
            Assert.Contains("UpdatePayPasswordPage \"设置支付密码\"", s[0]);
            Assert.Contains("[alert] 提示: 设置成功！", output);
            Assert.Contains("WithdrawalPage \"提现\"", s[1]);
            Assert.DoesNotContain("[alert]", output.Split("设置成功！")[1].Split("> screen")[0]); // back, not withdrawing: the pay password is asked again
            Assert.Contains("[alert] 请选择需要提现的账号", output); // the new pay password was accepted
        }

        [Fact]
        public void AboutUsFeedbackAndFaq_ShowTheirPages()
        {
            var s = Shop.Screens(shop.Device(Shop.Login(shop.NewUser()) + Setting + "tap 关于我们\nscreen\nback\ntap 意见反馈\nscreen\nback\ntap 常见问题\nscreen"));

            Assert.Contains("WebView \"示例购物：精选好物，产地直发。\"", s[0]);
            Assert.Contains("BannerContentPage \"意见反馈\"", s[1]);
            Assert.Contains("BannerContentPage \"常见问题\"", s[2]);
            Assert.Contains("WebView \"问：如何提现？", s[2]);
        }

        [Fact]
        public void MyProfile_ShowsTheAccount_AndPullRefreshesIt()
        {
            var phone = shop.NewUser("资料用户");
            // Renaming and going back leaves the profile unchanged (s[1]). Only pull shows the new
            // name (s[2]).
            var s = Shop.Screens(shop.Device(Shop.Login(phone) + "screen\n" + Setting + "tap 昵称\ntype Name 刷新后\ntap 保存\nback\nscreen\npull\nscreen"));

            Assert.Contains("Label \"资料用户\"", s[0]);
            Assert.Contains($"Label \"ID:{phone}\"", s[0]);
            Assert.Contains("Label \"¥200.00\"", s[0]);
            Assert.Contains("Label \"升级\"", s[0]);
            Assert.Contains("Label \"资料用户\"", s[1]);
            Assert.Contains("Label \"刷新后\"", s[2]);
        }

        [Fact]
        public void MemberBenefitsAndCustomerService_EachOpenTheirOwnPage()
        {
            // A tap can name a command as well as a visible text.
            var s = Shop.Screens(shop.Device(Shop.Login(shop.NewUser()) + "tap 专属客服\nscreen\nback\ntap BannerMembershipInterestsCommand\nscreen"));

            Assert.Contains("BannerContentPage \"客服中心\"", s[0]);
            Assert.Contains("WebView \"客服时间：", s[0]);
            Assert.Contains("BannerContentPage \"会员权益\"", s[1]);
            Assert.Contains("WebView \"首次购物后升级为普通会员", s[1]);
        }

        [Fact]
        public void Upgrade_OpensTheUpgradeLinkOfTheAccount()
        {
            var phone = shop.NewUser();
            var output = shop.Device(Shop.Login(phone) + "tap 升级\nscreen");
            // The account id comes from Data.AccountId in the server's login reply.
            var id = (string)shop.Post("Account/Login", new { Name = phone, Password = "secret1" })["Data"]["AccountId"];

            Assert.Contains("UpgradePage \"升级\"", Shop.Screens(output)[0]);
            Assert.Contains($"WebView \"{shop.ApiUrl.Replace("/WelviDor", "")}/Invite/{id}\"", Shop.Screens(output)[0]);
        }

        [Fact]
        public void PagesThatNeedAUser_SendToLogin_AndBackAfterwards()
        {
            var phone = shop.NewUser();
            var login = $"type UserName {phone}\ntype Password secret1\ntap 登录\nscreen\n";
            // Neither run is given a home, and both start with no user. A protected action shows
            // the login page, and logging in returns to the page that asked for it.
            var orders = Shop.Screens(shop.Device("tap 我的订单\nscreen\n" + login));
            var product = Shop.Screens(shop.Device("tap wlayoutBrandDirectSupply 1\ntap 加入购物车\nscreen\n" + login + "tap 加入购物车\nscreen"));

            Assert.Contains("LoginPage \"登录\"", orders[0]);
            Assert.Contains("OrderListPage \"我的订单\"", orders[1]);
            Assert.Contains("LoginPage \"登录\"", product[0]);
            Assert.Contains("ProductDetailPage \"产品明细\"", product[1]);
            Assert.Contains("ParamPopupView", product[2]); // logged in now: adding to the cart goes on to the options
        }
    }
}
