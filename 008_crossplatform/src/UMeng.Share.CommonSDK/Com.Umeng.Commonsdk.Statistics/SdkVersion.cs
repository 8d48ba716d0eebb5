/*
 * Binds a small Java class that carries an SDK type number as a writable static int field and a
 * version string as a managed const. SdkType reads and writes the Java field on each access, so
 * Java code sees values written here. The default constructor creates a backing Java object only
 * when no peer handle is attached yet.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Commonsdk.Statistics
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='SdkVersion']"
	[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/SdkVersion", DoNotGenerateAcw=true)]
	public class SdkVersion : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='SdkVersion']/field[@name='SDK_TYPE']"
		[Register ("SDK_TYPE")]
		public static int SdkType {
			get {
				int __ret = _members.StaticFields.GetInt32Value ("SDK_TYPE.I");
				return __ret;
			}
			set {
				try {
					// Writes straight into the Java static field. Every later read, managed or
					// Java, sees the new value.
					_members.StaticFields.SetValue ("SDK_TYPE.I", value);
				} finally {
				}
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='SdkVersion']/field[@name='SDK_VERSION']"
		[Register ("SDK_VERSION")]
		public const string VersionInformation = (string) "1.5.4";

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

		protected SdkVersion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Per-class member table keyed by the JNI class name. It resolves the SDK_TYPE field ID
		/// and the constructor used below.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/SdkVersion", typeof (SdkVersion));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='SdkVersion']/constructor[@name='SdkVersion' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SdkVersion () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creating a Java object when a peer handle is already attached.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The handle must be set before FinishCreateInstance, because that call runs the
				// Java constructor on this object.
				var __h = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__h.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}
