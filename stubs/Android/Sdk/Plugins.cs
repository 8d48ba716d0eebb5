// Stand-in for Plugin.CurrentActivity (CrossCurrentActivity), Plugin.Permissions (PermissionsImplementation) and the
// Android renderer Init calls of Lottie.Forms, OxyPlot.Xamarin.Forms, FFImageLoading.Forms, CarouselView.FormsPlugin
// and UltimateXF. Nothing is drawn on the console device, so the renderers have nothing to register.
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }

        void Init(Activity activity, Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();
    }

    // Follows the resumed activity, as the plugin does through the application's lifecycle callbacks.
    internal sealed class CurrentActivityImplementation : ICurrentActivity
    {
        bool tracking;

        public Activity Activity { get; set; }

        public void Init(Activity activity, Bundle bundle)
        {
            Activity = activity;
            if (tracking)
                return;
            tracking = true;
            ActivityThread.ActivityResumed += a => Activity = a;
        }
    }
}

namespace Plugin.Permissions
{
    public class PermissionsImplementation
    {
        readonly Dictionary<string, Android.Content.PM.Permission> results = new Dictionary<string, Android.Content.PM.Permission>();

        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        /// <summary>
        /// Only records each grant by permission name, pairing the two arrays up to the shorter
        /// one; the plugin's own method also completes the permission request that awaits this
        /// result, and nothing here makes such a request.
        /// </summary>
        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            lock (results)
                for (int i = 0; i < permissions.Length && i < grantResults.Length; i++)
                    results[permissions[i]] = grantResults[i];
        }
    }
}

namespace Lottie.Forms.Droid
{
    public class AnimationViewRenderer
    {
        public static void Init()
        {
        }
    }
}

namespace OxyPlot.Xamarin.Forms.Platform.Android
{
    public class PlotViewRenderer
    {
        public static void Init()
        {
        }
    }
}

namespace FFImageLoading.Forms.Platform
{
    public class CachedImageRenderer
    {
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}

namespace CarouselView.FormsPlugin.Android
{
    public class CarouselViewRenderer
    {
        public static void Init()
        {
        }
    }
}

namespace UltimateXF.Droid
{
    public static class UltimateXFSettup
    {
        public static void Initialize(global::Android.Content.Context context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
        }
    }
}
