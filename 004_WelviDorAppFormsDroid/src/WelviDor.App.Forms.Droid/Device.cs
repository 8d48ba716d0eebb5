/*
 * Reports screen size in density-independent units to shared code, using the window manager that
 * MainActivity stores in the static field.
 */
using Android.Content;
using Android.Util;
using Utilities;
using Xamarin.Forms;
using WelviDor.App.Core;
using WelviDor.App.Forms.Droid;
using Android.Runtime;
using Android.Views;

[assembly: Xamarin.Forms.Dependency(typeof(WelviDor.App.Forms.Droid.Device))]
namespace WelviDor.App.Forms.Droid
{

    public class Device: Java.Lang.Object, WelviDor.App.Core.IDevice
    {
        public static IWindowManager WindowManager;

        private static Xamarin.Forms.Size size;
        public Xamarin.Forms.Size ScreenSize
        {
            get {

                // A zero width means the size has not been measured yet. While WindowManager is
                // null, the getter returns an empty size and retries on the next read. For
                // example, 1080 by 1920 pixels at scaled density 3 gives 360 by 640.
                if (size.Width == 0 && WindowManager != null)
                {
                    DisplayMetrics metrics = new DisplayMetrics();
                    WindowManager.DefaultDisplay.GetMetrics(metrics);
                    size = new Xamarin.Forms.Size(metrics.WidthPixels / metrics.ScaledDensity, metrics.HeightPixels / metrics.ScaledDensity);
                }

                return size;
            }
        }
    }
}
