// Stand-in for Mono.Android's Android.App / Android.Content / Android.Content.PM / Android.OS / Android.Util /
// Android.Views / Android.Manifest / Android.Support.V4 members that part 004 calls. ActivityThread plays the part of
// Android's activity manager on the console device: it launches activities, keeps their back stack and runs posted
// work on the main thread (which Xamarin.Forms.Forms.Init wires to the Forms UI thread).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string CallPhone = "android.permission.CALL_PHONE";
            public const string GetAccounts = "android.permission.GET_ACCOUNTS";
            public const string MountUnmountFilesystems = "android.permission.MOUNT_UNMOUNT_FILESYSTEMS";
            public const string ReadCallLog = "android.permission.READ_CALL_LOG";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
            public const string SetDebugApp = "android.permission.SET_DEBUG_APP";
            public const string SystemAlertWindow = "android.permission.SYSTEM_ALERT_WINDOW";
            public const string WriteApnSettings = "android.permission.WRITE_APN_SETTINGS";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        M = 23,
        P = 28,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Always reports API 28 (P) in this stub. On Android this is the device's actual API
            /// level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    [Register("android/os/Bundle", DoNotGenerateAcw = true)]
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        internal Bundle(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public void PutInt(string key, int value) => values[key] = value;
        public void PutString(string key, string value) => values[key] = value;
        public int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public string GetString(string key) => values.TryGetValue(key, out var v) ? v as string : null;
    }
}

namespace Android.Content
{
    [Register("android/content/Context", DoNotGenerateAcw = true)]
    public abstract class Context : Java.Lang.Object
    {
        public const string WindowService = "window";

        public virtual string PackageName => App.ActivityThread.PackageName;

        public virtual PackageManager PackageManager => PackageManager.Instance;

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            // Only "window" gives a service here, and every other name gives null. Android also
            // returns its other system services by name.
            return name == WindowService ? WindowManagerImpl.Instance : null;
        }

        public virtual void StartActivity(Intent intent)
        {
            App.ActivityThread.StartActivity(intent);
        }
    }

    [Register("android/content/ContextWrapper", DoNotGenerateAcw = true)]
    public class ContextWrapper : Context
    {
        public Context BaseContext { get; internal set; }

        public override Java.Lang.Object GetSystemService(string name) => BaseContext != null ? BaseContext.GetSystemService(name) : base.GetSystemService(name);
    }

    // The process's base context behind the application and its activities.
    internal sealed class ContextImpl : Context
    {
        internal static readonly ContextImpl Instance = new ContextImpl();
    }

    [Register("android/content/Intent", DoNotGenerateAcw = true)]
    public class Intent : Java.Lang.Object
    {
        public Intent()
        {
        }

        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        internal Type ComponentType { get; private set; }
        internal string ClassName { get; private set; }
        public Bundle Extras { get; } = new Bundle();

        public Intent SetClassName(string packageName, string className)
        {
            ClassName = className;
            return this;
        }

        public Intent PutExtra(string name, int value) { Extras.PutInt(name, value); return this; }
        public Intent PutExtra(string name, string value) { Extras.PutString(name, value); return this; }
        public int GetIntExtra(string name, int defaultValue) => Extras.GetInt(name, defaultValue);
        public string GetStringExtra(string name) => Extras.GetString(name);
    }

    [Register("android/content/ActivityNotFoundException", DoNotGenerateAcw = true)]
    public class ActivityNotFoundException : Java.Lang.Throwable
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    [Flags]
    public enum PackageInfoFlags
    {
    }

    [Register("android/content/pm/PackageInfo", DoNotGenerateAcw = true)]
    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
    }

    [Register("android/content/pm/PackageManager", DoNotGenerateAcw = true)]
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        // Only this app is installed on the device.
        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // This stub knows only the app's own package. Android answers for any installed
            // package and throws NameNotFoundException only when that package is absent.
            if (packageName != App.ActivityThread.PackageName)
                throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = App.ActivityThread.VersionName };
        }

        public class NameNotFoundException : Java.Lang.Throwable
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}

namespace Android.Util
{
    [Register("android/util/DisplayMetrics", DoNotGenerateAcw = true)]
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
    }
}

namespace Android.Views
{
    [Register("android/view/WindowManager", "", "")]
    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    [Register("android/view/Display", DoNotGenerateAcw = true)]
    public class Display : Java.Lang.Object
    {
        public void GetMetrics(DisplayMetrics outMetrics)
        {
            // Fills from fixed, settable values, 1080x1920 at density 3 by default. Android reads
            // the real display, and its ScaledDensity also follows the user's font scale.
            outMetrics.WidthPixels = App.ActivityThread.ScreenWidthPixels;
            outMetrics.HeightPixels = App.ActivityThread.ScreenHeightPixels;
            outMetrics.Density = App.ActivityThread.ScreenDensity;
            outMetrics.ScaledDensity = App.ActivityThread.ScreenDensity;
        }
    }

    internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        internal static readonly WindowManagerImpl Instance = new WindowManagerImpl();

        public Display DefaultDisplay { get; } = new Display();
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool Exported { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    [Register("android/app/Application", DoNotGenerateAcw = true)]
    public class Application : ContextWrapper
    {
        public static Context Context => ActivityThread.Application;
    }

    [Register("android/app/Activity", DoNotGenerateAcw = true)]
    public class Activity : ContextWrapper
    {
        public Intent Intent { get; set; }

        public Application Application => ActivityThread.Application;

        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public virtual void Finish()
        {
            if (IsFinishing)
                return;
            IsFinishing = true;
            ActivityThread.Post(() => ActivityThread.Destroy(this));
        }

        internal void PerformCreate(Bundle state) => OnCreate(state);
        internal void PerformResume() => OnResume();
        internal void PerformDestroy() => OnDestroy();
    }

    // The device's activity manager: one app process, one back stack.
    public static class ActivityThread
    {
        static readonly List<Activity> stack = new List<Activity>();
        static string packageName;

        public static Application Application { get; } = new Application { BaseContext = ContextImpl.Instance };

        // The manifest package and version (settable by the host); by default the launching program's name.
        public static string PackageName
        {
            get => packageName ?? (packageName = (Assembly.GetEntryAssembly()?.GetName().Name ?? "app").ToLowerInvariant());
            set => packageName = value;
        }

        public static string VersionName { get; set; } = "1.0";
        public static int ScreenWidthPixels { get; set; } = 1080;
        public static int ScreenHeightPixels { get; set; } = 1920;
        public static float ScreenDensity { get; set; } = 3f;

        // How work reaches the main thread; until Forms.Init wires the UI thread it runs on the thread pool.
        public static Action<Action> MainThread { get; set; }

        public static event Action<Activity> ActivityResumed;

        public static Activity Current
        {
            get { lock (stack) return stack.LastOrDefault(); }
        }

        public static void Post(Action action)
        {
            (MainThread ?? (a => Task.Run(a)))(action);
        }

        // Creates and resumes an activity on the calling (main) thread, as the launcher would.
        public static Activity Launch(Type activityType, Intent intent = null)
        {
            if (!typeof(Activity).IsAssignableFrom(activityType))
                throw new ArgumentException($"{activityType} is not an Activity.");
            var activity = (Activity)Activator.CreateInstance(activityType);
            activity.BaseContext = ContextImpl.Instance;
            activity.Intent = intent ?? new Intent(Application, activityType);
            lock (stack)
                stack.Add(activity);
            activity.PerformCreate(null);
            if (!activity.IsFinishing)
            {
                activity.PerformResume();
                ActivityResumed?.Invoke(activity);
            }
            return activity;
        }

        public static void StartActivity(Intent intent)
        {
            var type = intent.ComponentType ?? FindActivity(intent.ClassName)
                ?? throw new ActivityNotFoundException($"Unable to find explicit activity class {intent.ClassName}; have you declared this activity in your AndroidManifest.xml?");
            Post(() => Launch(type, intent));
        }

        // The app's activity declared under the given Java class name ([Activity(Name = ...)]).
        public static Type FindActivity(string className)
        {
            return string.IsNullOrEmpty(className) ? null : FindActivity(name => name == className);
        }

        internal static Type FindActivity(Func<string, bool> nameMatches)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(SafeTypes)
                .FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.Name is string n && nameMatches(n));
        }

        static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        internal static void Destroy(Activity activity)
        {
            Activity top;
            lock (stack)
            {
                if (!stack.Remove(activity))
                    return;
                top = stack.LastOrDefault();
            }
            activity.PerformDestroy();
            if (top != null)
            {
                top.PerformResume();
                ActivityResumed?.Invoke(top);
            }
        }

        // The permission dialog: the device's user allows what the app asks for.
        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            // Every permission is granted at once without any dialog in this stub. On Android the
            // user decides, and results can be Denied.
            var results = permissions.Select(_ => Permission.Granted).ToArray();
            Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            if (activity == null)
                throw new ArgumentNullException(nameof(activity));
            Android.App.ActivityThread.RequestPermissions(activity, permissions, requestCode);
        }
    }
}

// Namespaces that part 004 imports without using a type from them.
namespace Android.Support.V4.Content
{
    /// <summary>
    /// ContextCompat, Toast and Color are all empty here. Android's versions have members such as
    /// ContextCompat.CheckSelfPermission and Toast.MakeText.
    /// </summary>
    public static class ContextCompat
    {
    }
}

namespace Android.Widget
{
    public static class Toast
    {
    }
}

namespace Android.Graphics
{
    public static class Color
    {
    }
}
