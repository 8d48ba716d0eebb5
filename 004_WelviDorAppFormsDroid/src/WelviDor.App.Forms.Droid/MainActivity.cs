/*
 * Starts the Android app. It sets the tab and toolbar layouts, initialises Forms and the UI
 * plugins, and loads the shared App with AndroidInitializer. It then fills the static fields other
 * classes read, Device.WindowManager and PayManager.wxApi, and configures Umeng and the WeChat and
 * QQ share platforms. Permission results are forwarded to the Permissions plugin.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.OS;
using Plugin.CurrentActivity;
using Xamarin.Forms.Platform.Android;
using Com.Umeng.Commonsdk;
using Com.Umeng.Socialize;
using Android.Content;
using UltimateXF.Droid;
using SQLite;
using Android.Views;
using WelviDor.App.CoreBase;
using Com.Tencent.MM.Opensdk.Openapi;
using Lottie.Forms.Droid;
using OxyPlot.Xamarin.Forms.Platform.Android;
using FFImageLoading.Forms.Platform;
using CarouselView.FormsPlugin.Android;
using WelviDor.App.CoreUI;
using Prism;
using Prism.Ioc;

namespace WelviDor.App.Forms.Droid
{
    [Activity(Label = "海贝优购", Icon = "@drawable/icon", Theme = "@style/MainTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait,LaunchMode = LaunchMode.SingleTop)]

    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // These layout resources are set ahead of base.OnCreate and LoadApplication, which use
            // them for the tab bar and toolbar.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);


            //必须放在Forms初始化之前
            Rg.Plugins.Popup.Popup.Init(this, bundle);

            global::Xamarin.Forms.Forms.Init(this, bundle);


            //对话框初始化
            Acr.UserDialogs.UserDialogs.Init(this);           

            //lottie动画初始化
            AnimationViewRenderer.Init();

            //oxyplot初始化
            PlotViewRenderer.Init();

            CachedImageRenderer.Init(true);
            CarouselViewRenderer.Init();


            LoadApplication(new WelviDor.App.CoreUI.App(new AndroidInitializer()));
            CrossCurrentActivity.Current.Init(this, bundle);
            UltimateXFSettup.Initialize(this);
            // This is set after LoadApplication, so any Device.ScreenSize read during App startup
            // sees a null manager and gets an empty size.
            Device.WindowManager = Android.Runtime.Extensions.JavaCast<IWindowManager>(Application.BaseContext.GetSystemService(Context.WindowService));


            //微信
            PayManager.wxApi = WXAPIFactory.CreateWXAPI(this, null);
            // 将该app注册到微信
            PayManager.wxApi.RegisterApp("WECHAT_APP_ID");



            // Umeng is initialised before the WeChat and QQ keys are configured; ShareManager's
            // ShareAction relies on those keys.
            UMConfigure.Init(this,"UMENG_APP_KEY","umeng",UMConfigure.DeviceTypePhone,"");
            PlatformConfig.SetWeixin("WECHAT_APP_ID", "WECHAT_APP_SECRET");
            PlatformConfig.SetQQZone("QQ_APP_ID", "QQ_APP_KEY");

        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }


	    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // Results for all requests, including ShareManager's request code 123, go to the
            // Permissions plugin.
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
