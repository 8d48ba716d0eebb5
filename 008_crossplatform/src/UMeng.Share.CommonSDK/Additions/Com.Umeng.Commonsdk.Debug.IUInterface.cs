/*
 * Binds a Java interface with one void method taking two strings; the registration names an
 * invoker type the runtime uses to call Java implementations from C#.
 */
using System;
using Android.Runtime;

namespace Com.Umeng.Commonsdk.Debug
{
    [Android.Runtime.RegisterAttribute("com/umeng/commonsdk/debug/UInterface", "", "Com.Umeng.Commonsdk.Debug.IUInterfaceInvoker")]
    public interface IUInterface : IJavaObject
    {
        [Register("log", "(Ljava/lang/String;Ljava/lang/String;)V", "GetLog_Ljava_lang_String_Ljava_lang_String_Handler:Com.Umeng.Commonsdk.Debug.IUInterfaceInvoker, UMeng.Share.CommonSDK")]
        unsafe void Log(string p0, string p1);
    }
}
