/*
 * Exposes a Java class's static logging methods to C#, along with the tag constant it defines.
 * Each public method passes its two strings, unchanged and in order, to InvokeStaticLog, and the
 * methods differ only in the JNI method id they pass. That id is the Java method name, a dot, and
 * the signature for two strings returning void. No instance is created from C#: the only
 * constructor wraps an existing Java reference.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Umeng.Commonsdk.Debug
{
	[Register("com/umeng/commonsdk/debug/UMRTLog", DoNotGenerateAcw = true)]
	public class UMRTLog : global::Java.Lang.Object
	{
		/// <summary>
		/// A compile-time copy of the Java field, so reading it needs no JNI call.
		/// </summary>
		[Register("RTLOG_TAG")]
		public const string RtlogTag = "MobclickRT";

		/// <summary>
		/// Resolves the Java class once for this type; all static calls below go through its
		/// StaticMethods.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers("com/umeng/commonsdk/debug/UMRTLog", typeof(UMRTLog));

		internal static IntPtr class_ref
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		protected UMRTLog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Converts both strings to JNI local references, packs them into a two-slot stack argument
		/// array in parameter order, and calls the static void method named by methodId.
		/// </summary>
		static unsafe void InvokeStaticLog(string methodId, string p0, string p1)
		{
			IntPtr native_p0 = JNIEnv.NewString(p0);
			IntPtr native_p1 = JNIEnv.NewString(p1);
			try
			{
				JniArgumentValue* args = stackalloc JniArgumentValue[2];
				args[0] = new JniArgumentValue(native_p0);
				args[1] = new JniArgumentValue(native_p1);
				_members.StaticMethods.InvokeVoidMethod(methodId, args);
			}
			finally
			{
				// Freed in finally so a Java exception from the call still releases both local
				// references.
				JNIEnv.DeleteLocalRef(native_p0);
				JNIEnv.DeleteLocalRef(native_p1);
			}
		}

		/// <summary>
		/// Each wrapper from here down differs only in the method id it passes, which must match
		/// its Register attribute's name and signature.
		/// </summary>
		[Register("d", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void LogDebug(string p0, string p1)
		{
			InvokeStaticLog("d.(Ljava/lang/String;Ljava/lang/String;)V", p0, p1);
		}

		[Register("e", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void LogError(string p0, string p1)
		{
			InvokeStaticLog("e.(Ljava/lang/String;Ljava/lang/String;)V", p0, p1);
		}

		[Register("i", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void LogInfo(string p0, string p1)
		{
			InvokeStaticLog("i.(Ljava/lang/String;Ljava/lang/String;)V", p0, p1);
		}

		[Register("sd", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void SecureDebug(string p0, string p1)
		{
			InvokeStaticLog("sd.(Ljava/lang/String;Ljava/lang/String;)V", p0, p1);
		}

		[Register("se", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void SecureError(string p0, string p1)
		{
			InvokeStaticLog("se.(Ljava/lang/String;Ljava/lang/String;)V", p0, p1);
		}

		[Register("si", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void SecureInfo(string p0, string p1)
		{
			InvokeStaticLog("si.(Ljava/lang/String;Ljava/lang/String;)V", p0, p1);
		}

		[Register("sv", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void SecureVerbose(string p0, string p1)
		{
			InvokeStaticLog("sv.(Ljava/lang/String;Ljava/lang/String;)V", p0, p1);
		}

		[Register("sw", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void SecureWarning(string p0, string p1)
		{
			InvokeStaticLog("sw.(Ljava/lang/String;Ljava/lang/String;)V", p0, p1);
		}

		[Register("v", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void LogVerbose(string p0, string p1)
		{
			InvokeStaticLog("v.(Ljava/lang/String;Ljava/lang/String;)V", p0, p1);
		}

		[Register("w", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static void LogWarning(string p0, string p1)
		{
			InvokeStaticLog("w.(Ljava/lang/String;Ljava/lang/String;)V", p0, p1);
		}
	}
}
