using System;
using System.IO;
using Android.App;
using WelviDor.App.CoreBase;
using WelviDor.App.CoreBase.IDependencyService;
using WelviDor.App.CoreUI.Views;
using WelviDor.App.Forms.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace WelviDor.Tests
{
    // The app's UI thread is process-wide: these tests pump it alone.
    [CollectionDefinition("Android", DisableParallelization = true)]
    public class AndroidCollection
    {
    }

    [Collection("Android")]
    public class AndroidTests
    {
        /// <summary>
        /// Static, so MainActivity is launched once and shared by every test here; the "Android"
        /// collection keeps those tests from racing on it.
        /// </summary>
        static Activity activity;

        // MainActivity launched on the Android stand-in as the launcher does; the phone's storage (Personal) is a temp folder.
        static Activity Start()
        {
            if (activity == null)
            {
                // A GUID-named folder per run, so app storage never holds files from an earlier
                // run.
                var home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "welvidor-android-" + Guid.NewGuid().ToString("N"))).FullName;
                Environment.SetEnvironmentVariable("HOME", home);
                Directory.CreateDirectory(Path.Combine(home, "Documents"));
                // The launch is posted so it runs on the UI thread; RunUntil then pumps that
                // thread until activity is set or 10 s pass.
                Dispatcher.Post(() => activity = ActivityThread.Launch(typeof(MainActivity)));
                // If the launch times out, activity stays null, this Start returns null, and the
                // next Start launches again.
                Dispatcher.RunUntil(() => activity != null, TimeSpan.FromSeconds(10));
            }
            return activity;
        }

        [Fact]
        public void OnCreateStartsTheAppOnTheBottomBarPageWithThePlatformServices()
        {
            Assert.IsType<MainActivity>(Start());
            var app = Assert.IsType<WelviDor.App.CoreUI.App>(Xamarin.Forms.Application.Current);
            // MainPage reaches the bottom bar page after launch, so the check waits for it instead
            // of looking once.
            Assert.True(Dispatcher.RunUntil(() => (app.MainPage as NavigationPage)?.CurrentPage is DetailBottomBarPage, TimeSpan.FromSeconds(10)));
            Assert.IsType<PayManager>(DependencyService.Get<IPayManager>());
            Assert.IsType<ShareManager>(DependencyService.Get<IShareManager>());
            Assert.IsType<DatabaseConnection>(DependencyService.Get<IDatabaseConnection>());
        }

        [Fact]
        public void AlipayAndWeChatPayEndUnpaid()
        {
            Start();
            var pay = DependencyService.Get<IPayManager>();
            AliyPayResult cancelled = null, failed = null;
            object weChat = null;
            var biz = Uri.EscapeDataString("{\"out_trade_no\":\"T20190501\",\"total_amount\":\"9.90\"}");
            pay.AliPay($"app_id=2019050100000000&biz_content={biz}&sign_type=RSA2&sign=c2lnbg%3D%3D", true, r => cancelled = r);
            // PayPageViewModel passes the order string on even when asking for it failed (null)
            pay.AliPay(null, true, r => failed = r);
            pay.WeixinPay(new WxPayReq { PartnerId = "1900000109", PrepayId = "wx201905011200", Package = "Sign=WXPay", NonceStr = "n0nce", TimeStamp = "1556683200", Sign = "SIGN" },
                true, new Command<object>(code => weChat = code));

            // The three results come back through callbacks run on the dispatcher, so it has to be
            // pumped until all are set.
            Assert.True(Dispatcher.RunUntil(() => cancelled != null && failed != null && weChat != null, TimeSpan.FromSeconds(10)));
            // PayPageViewModel.AliPayResultEvent: anything but code 10000 is not paid
            Assert.NotEqual("10000", cancelled.alipay_trade_app_pay_response.code);
            Assert.NotEqual("10000", failed.alipay_trade_app_pay_response.code);
            // WeixinPay's result command: -2 is the user's cancel, which the view model leaves unpaid without an alert
            Assert.Equal("-2", weChat.ToString());
        }
    }
}
