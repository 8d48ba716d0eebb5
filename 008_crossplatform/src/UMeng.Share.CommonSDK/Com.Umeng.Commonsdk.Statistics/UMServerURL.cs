/*
 * Binds four Java static string fields holding server URLs: a default and a secondary one, each in
 * a regular and an oversea variant. Every getter reads the field again and converts the Java
 * string to a managed one. Every setter converts the managed string to a Java string, stores it
 * and releases the temporary reference. Since nothing is cached on the managed side, a value
 * written here is what Java code reads next, and the reverse also holds.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Commonsdk.Statistics
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='UMServerURL']"
	[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/UMServerURL", DoNotGenerateAcw=true)]
	public class UMServerURL : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='UMServerURL']/field[@name='DEFAULT_URL']"
		[Register ("DEFAULT_URL")]
		public static string DefaultUrl {
			get {
				// GetString with TransferLocalRef copies the characters into a managed string and
				// releases the local reference returned by the field read.
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticFields.GetObjectValue ("DEFAULT_URL.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// NewString makes a local reference that the finally block deletes even if
				// SetValue throws. The static field holds its own reference, so the stored string
				// stays valid.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("DEFAULT_URL.Ljava/lang/String;", new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='UMServerURL']/field[@name='OVERSEA_DEFAULT_URL']"
		[Register ("OVERSEA_DEFAULT_URL")]
		public static string OverseaDefaultUrl {
			get {
				// Same read-and-convert path as DefaultUrl, for the oversea default field.
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticFields.GetObjectValue ("OVERSEA_DEFAULT_URL.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("OVERSEA_DEFAULT_URL.Ljava/lang/String;", new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='UMServerURL']/field[@name='OVERSEA_SECONDARY_URL']"
		[Register ("OVERSEA_SECONDARY_URL")]
		public static string OverseaSecondaryUrl {
			get {
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticFields.GetObjectValue ("OVERSEA_SECONDARY_URL.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Each write allocates a new Java string, so writing the same text twice still
				// creates two Java objects.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("OVERSEA_SECONDARY_URL.Ljava/lang/String;", new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='UMServerURL']/field[@name='SECONDARY_URL']"
		[Register ("SECONDARY_URL")]
		public static string SecondaryUrl {
			get {
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticFields.GetObjectValue ("SECONDARY_URL.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("SECONDARY_URL.Ljava/lang/String;", new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Raw JNI class handle owned by _members, borrowed by internal callers.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let the runtime tell calls on this exact type from
		/// calls on managed subclasses.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Runtime entry point for wrapping an existing Java reference without running the Java
		/// constructor.
		/// </summary>
		protected UMServerURL (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Member table keyed by the JNI class name. It caches the four field IDs found through the
		/// id strings above.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/UMServerURL", typeof (UMServerURL));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='UMServerURL']/constructor[@name='UMServerURL' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe UMServerURL () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java peer is already attached, so only one Java object backs
			// each managed instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Uses GetType() so a subclass gets its own Java class. The handle is set before
				// FinishCreateInstance runs the Java constructor on it.
				var __h = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__h.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}
