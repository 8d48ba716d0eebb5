/*
 * Returns the app's user-visible version name, read from its own package info through the current
 * activity; flags 0 asks for no extra package details.
 */
using System;
using Android.Content.PM;
using Plugin.CurrentActivity;
using WelviDor.App.Core;

[assembly: Xamarin.Forms.Dependency(typeof(WelviDor.App.Forms.Droid.VersionManager))]
namespace WelviDor.App.Forms.Droid
{
    public class VersionManager : Java.Lang.Object, IVersionManager
    {
        public string GetVersion()
        {
            var currentActivity = CrossCurrentActivity.Current.Activity;
            var pacManager = currentActivity.PackageManager.GetPackageInfo(currentActivity.PackageName, 0);
            return pacManager.VersionName;
        }
    }
}
