/*
 * Binds a Java interface with three callbacks: one taking an object to remove, one returning a
 * JSON object for a long value, and one taking an object with an int. The invoker type named in
 * each registration lets C# call Java implementations.
 */
using System;
using Android.Runtime;

namespace Com.Umeng.Commonsdk.Framework
{
    [Android.Runtime.RegisterAttribute("com/umeng/commonsdk/framework/UMLogDataProtocol", "", "Com.Umeng.Commonsdk.Framework.IUMLogDataProtocolInvoker")]
    public interface IUMLogDataProtocol : IJavaObject
    {
        [Register("removeCacheData", "(Ljava/lang/Object;)V", "GetRemoveCacheData_Ljava_lang_Object_Handler:Com.Umeng.Commonsdk.Framework.IUMLogDataProtocolInvoker, UMeng.Share.CommonSDK")]
        unsafe void RemoveCacheData(global::Java.Lang.Object p0);

        /// <summary>
        /// J in the signature is a Java long, mapped to a C# long.
        /// </summary>
        [Register("setupReportData", "(J)Lorg/json/JSONObject;", "GetSetupReportData_JHandler:Com.Umeng.Commonsdk.Framework.IUMLogDataProtocolInvoker, UMeng.Share.CommonSDK")]
        unsafe global::Org.Json.JSONObject SetupReportData(long p0);

        [Register("workEvent", "(Ljava/lang/Object;I)V", "GetWorkEvent_Ljava_lang_Object_IHandler:Com.Umeng.Commonsdk.Framework.IUMLogDataProtocolInvoker, UMeng.Share.CommonSDK")]
        unsafe void WorkEvent(global::Java.Lang.Object p0, int p1);
    }
}
