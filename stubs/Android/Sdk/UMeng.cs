// Stand-in for the UMeng common/share SDK bindings that nothing in part 008 defines: UMConfigure, PlatformConfig,
// ShareAction, UMImage, SHARE_MEDIA, IUMShareListener, StatTracer. A share is checked from its input (SDK initialised,
// platform chosen and configured, media given, image reachable: an http(s) URL that downloads, an existing file or
// a drawable id) and the listener hears OnStart, then OnResult or OnError, on the main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using Com.Umeng.Socialize.Bean;
using Com.Umeng.Socialize.Media;

namespace Com.Umeng.Commonsdk
{
    [Register("com/umeng/commonsdk/UMConfigure", DoNotGenerateAcw = true)]
    public class UMConfigure : Java.Lang.Object
    {
        [Register("DEVICE_TYPE_PHONE")]
        public const int DeviceTypePhone = 1;

        internal static string AppKey { get; private set; }

        /// <summary>
        /// The channel, device type and push secret are ignored; only the app key is kept, and only
        /// as the mark that Share checks to see whether the SDK was initialised.
        /// </summary>
        public static void Init(Context context, string appkey, string channel, int deviceType, string pushSecret)
        {
            if (context == null || string.IsNullOrEmpty(appkey))
            {
                Console.WriteLine("[umeng] UMConfigure.init: context or appkey missing");
                return;
            }
            AppKey = appkey;
        }
    }
}

namespace Com.Umeng.Commonsdk.Statistics.Internal
{
    [Register("com/umeng/commonsdk/statistics/internal/StatTracer", DoNotGenerateAcw = true)]
    public class StatTracer : Java.Lang.Object
    {
        protected StatTracer(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}

namespace Com.Umeng.Socialize.Bean
{
    [Register("com/umeng/socialize/bean/SHARE_MEDIA", DoNotGenerateAcw = true)]
    public sealed class SHARE_MEDIA : Java.Lang.Enum
    {
        readonly string name;

        /// <summary>
        /// These values wrap a null handle with no Java enum behind them, unlike the binding's
        /// SHARE_MEDIA fields, so they cannot be handed to real Java code.
        /// </summary>
        SHARE_MEDIA(string name, string configKey)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            this.name = name;
            ConfigKey = configKey;
        }

        public static SHARE_MEDIA Qq { get; } = new SHARE_MEDIA("QQ", "QQ");
        public static SHARE_MEDIA Weixin { get; } = new SHARE_MEDIA("WEIXIN", "WEIXIN");
        public static SHARE_MEDIA WeixinCircle { get; } = new SHARE_MEDIA("WEIXIN_CIRCLE", "WEIXIN");

        // The PlatformConfig entry the platform shares with (moments use the WeChat app id).
        internal string ConfigKey { get; }

        public override string ToString() => name;
    }
}

namespace Com.Umeng.Socialize.Media
{
    [Register("com/umeng/socialize/media/UMImage", DoNotGenerateAcw = true)]
    public class UMImage : Java.Lang.Object
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        readonly string source;
        readonly int resourceId;
        UMImage thumb;

        public UMImage(Context context, string url)
        {
            source = url;
        }

        public UMImage(Context context, int resId)
        {
            resourceId = resId;
        }

        public void SetThumb(UMImage thumb)
        {
            this.thumb = thumb;
        }

        // Null when the image (and its thumbnail) can be loaded, else why not.
        internal async Task<string> LoadErrorAsync()
        {
            string error = null;
            if (source == null)
                error = resourceId != 0 ? null : "图片资源不存在";
            else if (source.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || source.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    var bytes = await http.GetByteArrayAsync(source);
                    error = bytes.Length > 0 ? null : "图片为空：" + source;
                }
                catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException)
                {
                    error = "图片下载失败：" + source;
                }
            }
            else if (!File.Exists(source))
                error = "图片不存在：" + source;
            return error ?? (thumb == null ? null : await thumb.LoadErrorAsync());
        }
    }
}

namespace Com.Umeng.Socialize
{
    [Register("com/umeng/socialize/UMShareListener", "", "")]
    public interface IUMShareListener : IJavaObject
    {
        void OnCancel(SHARE_MEDIA p0);
        void OnError(SHARE_MEDIA p0, Java.Lang.Throwable p1);
        void OnResult(SHARE_MEDIA p0);
        void OnStart(SHARE_MEDIA p0);
    }

    [Register("com/umeng/socialize/PlatformConfig", DoNotGenerateAcw = true)]
    public class PlatformConfig : Java.Lang.Object
    {
        static readonly Dictionary<string, string> appIds = new Dictionary<string, string>();

        public static void SetWeixin(string appId, string appSecret) => Configure("WEIXIN", appId, appSecret);

        public static void SetQQZone(string appId, string appKey) => Configure("QQ", appId, appKey);

        static void Configure(string platform, string appId, string secret)
        {
            lock (appIds)
            {
                if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(secret))
                    appIds.Remove(platform);
                else
                    appIds[platform] = appId;
            }
        }

        internal static bool IsConfigured(SHARE_MEDIA platform)
        {
            lock (appIds)
                return appIds.ContainsKey(platform.ConfigKey);
        }
    }

    [Register("com/umeng/socialize/ShareAction", DoNotGenerateAcw = true)]
    public class ShareAction : Java.Lang.Object
    {
        readonly Activity activity;
        readonly List<UMImage> medias = new List<UMImage>();
        SHARE_MEDIA platform;
        IUMShareListener callback;

        public ShareAction(Activity activity)
        {
            this.activity = activity;
        }

        public ShareAction SetPlatform(SHARE_MEDIA platform)
        {
            this.platform = platform;
            return this;
        }

        public ShareAction WithMedias(params UMImage[] images)
        {
            medias.AddRange(images.Where(i => i != null));
            return this;
        }

        public ShareAction SetCallback(IUMShareListener listener)
        {
            callback = listener;
            return this;
        }

        /// <summary>
        /// No platform app opens: the outcome comes only from the checks below, run on a worker
        /// task, so the listener never hears OnCancel, which the SDK sends when the user backs out
        /// of the platform's share screen.
        /// </summary>
        public void Share()
        {
            var listener = callback;
            var target = platform;
            var images = medias.ToArray();
            Task.Run(async () =>
            {
                string error = null;
                if (activity == null)
                    error = "错误码：2003 错误信息：分享失败----没有Activity";
                else if (Commonsdk.UMConfigure.AppKey == null)
                    error = "错误码：2003 错误信息：分享失败----UMConfigure没有初始化";
                else if (target == null)
                    error = "错误码：2003 错误信息：分享失败----没有设置分享平台";
                else if (!PlatformConfig.IsConfigured(target))
                    error = $"错误码：2003 错误信息：分享失败----{target}没有配置appkey";
                else if (images.Length == 0)
                    error = "错误码：2004 错误信息：分享内容为空";
                else
                {
                    foreach (var image in images)
                        if ((error = await image.LoadErrorAsync()) != null)
                        {
                            error = "错误码：2004 错误信息：" + error;
                            break;
                        }
                }
                Console.WriteLine($"[umeng] share to {target}: {error ?? "done"}");
                if (listener == null)
                    return;
                ActivityThread.Post(() =>
                {
                    listener.OnStart(target);
                    if (error == null)
                        listener.OnResult(target);
                    else
                        listener.OnError(target, new Java.Lang.Throwable(error));
                });
            });
        }
    }
}
