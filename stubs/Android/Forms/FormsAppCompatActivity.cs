// Stand-in for Xamarin.Forms.Platform.Android (FormsAppCompatActivity, Forms.Init). Nothing is drawn: the activity
// keeps the loaded Xamarin.Forms application as the running one, and Forms.Init makes the Forms UI thread the
// Android main thread.
using System;
using Android.Content;
using Android.OS;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        protected void LoadApplication(global::Xamarin.Forms.Application application)
        {
            if (application == null)
                throw new ArgumentNullException(nameof(application));
            global::Xamarin.Forms.Application.Current = application;
        }
    }
}

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity ?? throw new ArgumentNullException(nameof(activity));
            global::Android.App.ActivityThread.MainThread = Device.BeginInvokeOnMainThread;
            IsInitialized = true;
        }
    }
}
