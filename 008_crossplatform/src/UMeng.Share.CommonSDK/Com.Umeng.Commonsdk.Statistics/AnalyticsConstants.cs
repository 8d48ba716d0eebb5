/*
 * Mirrors a Java holder of analytics settings. The static properties read or write Java static
 * fields on every access, DeviceType calls a Java static getter and setter, and the string
 * constants are fixed in managed code. Nothing is cached on the managed side, so a write through a
 * setter changes the value Java code sees next.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Commonsdk.Statistics
{
	[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/AnalyticsConstants", DoNotGenerateAcw=true)]
	public class AnalyticsConstants : global::Java.Lang.Object {
		[global::Android.Runtime.Register ("APPLOG_URL_LIST")]
	public static global::System.Collections.Generic.IList<string> ApplogUrlList {
			get {
				return global::Android.Runtime.JavaArray<string>.FromJniHandle (_members.StaticFields.GetObjectValue ("APPLOG_URL_LIST.[Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Builds a new Java string array as a local reference and stores it in the static
				// field. The finally block then deletes the local reference. The field keeps its
				// own reference, so the stored array survives.
				IntPtr native_value = global::Android.Runtime.JavaArray<string>.ToLocalJniHandle (value);
				try {
					_members.StaticFields.SetValue ("APPLOG_URL_LIST.[Ljava/lang/String;", new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		[global::Android.Runtime.Register ("CHECK_DEVICE")]
	public static bool CheckDevice {
			get {
				// The Z descriptor marks a Java boolean field. Each read asks the JVM again, so
				// changes made by Java code show up at once.
				bool __ret = _members.StaticFields.GetBooleanValue ("CHECK_DEVICE.Z");
				return __ret;
			}
			set {
				try {
					_members.StaticFields.SetValue ("CHECK_DEVICE.Z", value);
				} finally {
				}
			}
		}
		[global::Android.Runtime.Register ("LOG_TAG")]
	public const string LogTag = (string) "MobclickAgent";
		[global::Android.Runtime.Register ("OS")]
	public const string Os = (string) "Android";
		[global::Android.Runtime.Register ("SDK_TYPE")]
	public const string SdkType = (string) "Android";
		[global::Android.Runtime.Register ("UM_DEBUG")]
	public static bool UmDebug {
			get {
				bool __ret = _members.StaticFields.GetBooleanValue ("UM_DEBUG.Z");
				return __ret;
			}
		}

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected AnalyticsConstants (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/AnalyticsConstants", typeof (AnalyticsConstants));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='AnalyticsConstants']/constructor[@name='AnalyticsConstants' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AnalyticsConstants () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java peer is already attached, for example when the
			// runtime builds this object for an existing Java instance. In that case no second
			// Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() lets a managed subclass get an instance of its matching Java class.
				// SetHandle must run before FinishCreateInstance, which runs the Java constructor
				// on the object the handle names.
				var __h = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__h.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// DeviceType goes through Java static methods rather than a field, so any logic in
		/// getDeviceType or setDeviceType runs on every access.
		/// </summary>
		public static unsafe int DeviceType {
			[Register ("getDeviceType", "()I", "GetGetDeviceTypeHandler")] get {
				const string __id = "getDeviceType.()I";
				try {
					int __rm = _members.StaticMethods.InvokeInt32Method (__id, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setDeviceType", "(I)V", "GetSetDeviceType_IHandler")] set {
				const string __id = "setDeviceType.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
				}
			}
		}
	}
}
