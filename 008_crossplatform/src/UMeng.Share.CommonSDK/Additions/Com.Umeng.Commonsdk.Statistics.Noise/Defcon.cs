/*
 * Adds a static GetService to the Defcon binding: it passes the Context's Java handle to the
 * static getService method and wraps the returned reference as a managed Defcon.
 */
using Android.Runtime;
using Android.Content;
using Java.Interop;
using Java.Lang;

namespace Com.Umeng.Commonsdk.Statistics.Noise
{
    public partial class Defcon
    {
        [Register(
            "getService",
            "(Landroid/content/Context;)Lcom/umeng/commonsdk/statistics/noise/Defcon;",
            "")]
        public static unsafe Defcon GetService(Context p0)
        {
            const string __id = "getService.(Landroid/content/Context;)Lcom/umeng/commonsdk/statistics/noise/Defcon;";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null Context becomes a zero handle, so Java receives null.
                __args[0] = new JniArgumentValue((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                // TransferLocalRef gives the wrapper ownership of the returned local reference, so
                // it is not freed here.
                return global::Java.Lang.Object.GetObject<Defcon>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
            }
        }
    }
}
