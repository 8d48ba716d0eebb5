/*
 * Binds a Java callback interface with one method receiving two strings; the registered invoker
 * and handler names let calls cross between Java and C# implementations.
 */
using System;
using Android.Runtime;

namespace Com.Umeng.Commonsdk.Statistics.Internal
{
    [Android.Runtime.RegisterAttribute("com/umeng/commonsdk/statistics/internal/UMImprintChangeCallback", "", "Com.Umeng.Commonsdk.Statistics.Internal.IUMImprintChangeCallbackInvoker")]
    public interface IUMImprintChangeCallback : IJavaObject
    {
        [Register("onImprintValueChanged", "(Ljava/lang/String;Ljava/lang/String;)V", "GetOnImprintValueChanged_Ljava_lang_String_Ljava_lang_String_Handler:Com.Umeng.Commonsdk.Statistics.Internal.IUMImprintChangeCallbackInvoker, UMeng.Share.CommonSDK")]
        unsafe void OnImprintValueChanged(string p0, string p1);
    }
}
