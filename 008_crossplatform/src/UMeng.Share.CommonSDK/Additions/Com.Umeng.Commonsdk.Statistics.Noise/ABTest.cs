/*
 * Adds static entry points to the ABTest binding, each calling a static Java method through the
 * class's _members table. GetService passes a Context handle and wraps the returned Java reference
 * as a managed ABTest. Validate copies a string into a temporary Java string, calls the static
 * boolean method and returns its result.
 */
using System;
using Android.Runtime;
using Android.Content;
using Java.Interop;
using Java.Lang;

namespace Com.Umeng.Commonsdk.Statistics.Noise
{
    public partial class ABTest
    {
        [Register(
         "getService",
         "(Landroid/content/Context;)Lcom/umeng/commonsdk/statistics/noise/ABTest;",
         "")]
        public static unsafe ABTest GetService(Context p0)
        {
            const string __id = "getService.(Landroid/content/Context;)Lcom/umeng/commonsdk/statistics/noise/ABTest;";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null Context is passed as a zero handle, which the Java method receives as
                // null.
                __args[0] = new JniArgumentValue((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                return global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.ABTest>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
            }
        }

        [Register(
         "validate",
         "(Ljava/lang/String;)Z",
         "")]
        public static unsafe bool Validate(string p0)
        {
            const string __id = "validate.(Ljava/lang/String;)Z";
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                var __rm = _members.StaticMethods.InvokeBooleanMethod(__id, __args);
                return __rm;
            }
            finally
            {
                // The temporary Java string is freed in finally, so its local reference is
                // released even if the call throws.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }
    }
}
