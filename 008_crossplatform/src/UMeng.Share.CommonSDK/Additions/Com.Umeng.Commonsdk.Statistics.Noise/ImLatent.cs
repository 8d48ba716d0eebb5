/*
 * Adds a static GetService to the ImLatent binding that takes a Context and a StatTracer, passes
 * both Java handles to the static getService method and wraps the result as a managed ImLatent.
 */
using System;
using Android.Runtime;
using Android.Content;
using Java.Interop;
using Java.Lang;

namespace Com.Umeng.Commonsdk.Statistics.Noise
{
    public partial class ImLatent
    {
        [Register(
            "getService",
            "(Landroid/content/Context;Lcom/umeng/commonsdk/statistics/internal/StatTracer;)Lcom/umeng/commonsdk/statistics/noise/ImLatent;",
            "")]
        public static unsafe ImLatent GetService(global::Android.Content.Context p0, global::Com.Umeng.Commonsdk.Statistics.Internal.StatTracer p1)
        {
            const string __id = "getService.(Landroid/content/Context;Lcom/umeng/commonsdk/statistics/internal/StatTracer;)Lcom/umeng/commonsdk/statistics/noise/ImLatent;";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                // Either argument may be null; each becomes a zero handle rather than reading
                // Handle on null.
                __args[1] = new JniArgumentValue((p1 == null) ? global::System.IntPtr.Zero : p1.Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                // The returned local reference is handed to the wrapper with TransferLocalRef, so
                // no delete follows.
                return global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.ImLatent>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
            }
        }
    }
}
