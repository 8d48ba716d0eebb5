/*
 * Shares an image to WeChat, WeChat Moments or QQ through the Umeng share SDK. Share stores the
 * caller's command in a static field, requests runtime permissions, and builds the image with a
 * fixed thumbnail. It then sends the image with a UMengShareListener, which reports back through
 * that field. Because the field is static, only the most recent Share caller is notified.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Widget;
using Com.Alipay.Sdk.App;
using Com.Umeng.Commonsdk;
using Com.Umeng.Socialize;
using Com.Umeng.Socialize.Bean;
using Com.Umeng.Socialize.Media;
using Newtonsoft.Json;
using Plugin.CurrentActivity;
using Plugin.Permissions;
using WelviDor.App.CoreBase;
using System;
using System.Windows.Input;

[assembly: Xamarin.Forms.Dependency(typeof(WelviDor.App.Forms.Droid.ShareManager))]
namespace WelviDor.App.Forms.Droid
{
    public class ShareManager : IShareManager
    {
        public static ICommand ShareResultCommand;

        public ShareManager()
        {
        }
        /// <summary>
        /// 分享到第三方平台
        /// </summary>
        /// <param name="type">分享的数据类型（图片、链接等）</param>
        /// <param name="Platform">分享的平台（QQ、微信）</param>
        /// <param name="obj">分享的数据，URL路径、图片路径等</param>
        public void Share(ShareType type, SharePlatform Platform, object obj, ICommand resultCommand = null)
        {
            // The command is replaced on every call, including with null; when it is null, the
            // listener reports nothing.
            ShareResultCommand = resultCommand;
            // The permission request does not wait for an answer, so sharing continues straight
            // away whatever the user chooses.
            InitPermission();
            // obj is turned into text for the image source below, so a null obj throws before
            // anything is shared.
            Activity activity = CrossCurrentActivity.Current.Activity;
            //根据社交平台创建分享对象
            UMImage image = new UMImage(activity, obj.ToString());
            //缩略图
            UMImage thumb = new UMImage(activity, Resource.Drawable.img_default_goodimg);
            image.SetThumb(thumb);

            //创建分享监听对象
            UMengShareListener listener = new UMengShareListener();

            //分享平台
            Com.Umeng.Socialize.Bean.SHARE_MEDIA medai = SHARE_MEDIA.Weixin;

            // Unlisted platforms keep the Weixin default, so they share to a WeChat chat.
            switch (Platform)
            {
                case SharePlatform.WeChat:
                    medai = SHARE_MEDIA.Weixin;
                    break;
                case SharePlatform.WeChatPY:
                    medai = SHARE_MEDIA.WeixinCircle;
                    break;
                case SharePlatform.QQ:
                    medai = SHARE_MEDIA.Qq;
                    break;
                default:
                    break;
            };
            new ShareAction(activity).SetPlatform(medai).WithMedias(image).SetCallback(listener).Share();
        }
        void InitPermission()
        {
            Activity activity = CrossCurrentActivity.Current.Activity;
            // Runtime permission requests exist only from Android 6.0 (API 23); earlier versions
            // grant permissions at install time.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                String[] mPermissionList =new String[]{Android.Manifest.Permission.WriteExternalStorage,Android.Manifest.Permission.ReadExternalStorage, 
                Android.Manifest.Permission.AccessFineLocation,Android.Manifest.Permission.CallPhone,Android.Manifest.Permission.ReadCallLog,Android.Manifest.Permission.ReadPhoneState,
                Android.Manifest.Permission.SetDebugApp,Android.Manifest.Permission.SystemAlertWindow,Android.Manifest.Permission.GetAccounts,Android.Manifest.Permission.WriteApnSettings,
                Android.Manifest.Permission.MountUnmountFilesystems};
                // Request code 123 comes back through the activity's OnRequestPermissionsResult.
                ActivityCompat.RequestPermissions(activity, mPermissionList, 123);
            }
	    }

    }

    /// <summary>
    /// Turns Umeng callbacks into results for ShareManager.ShareResultCommand. An empty string
    /// means success, a non-empty string is the error message, and cancel or start send nothing.
    /// </summary>
    public class UMengShareListener : Java.Lang.Object, IUMShareListener
    {
        public void OnCancel(SHARE_MEDIA p0)
        {
            
        }

        public void OnError(SHARE_MEDIA p0, Java.Lang.Throwable p1)
        {
            if (ShareManager.ShareResultCommand != null)
            {
                ShareManager.ShareResultCommand.Execute(p1.Message);
            }
            
        }

        public void OnResult(SHARE_MEDIA p0)
        {
            if (ShareManager.ShareResultCommand != null)
            {
                ShareManager.ShareResultCommand.Execute("");
            }
        }

        public void OnStart(SHARE_MEDIA p0)
        {
            
        }
    }
}
