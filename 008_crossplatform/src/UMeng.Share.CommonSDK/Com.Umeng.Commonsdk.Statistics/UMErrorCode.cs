/*
 * Exposes a set of integer status codes as C# consts, with EUmBeOk as 0 and each failure code a
 * distinct non-zero value, plus the usual JNI peer members. Because the codes are consts, they are
 * copied into calling code at build time, and comparing a status against them needs no JNI call.
 * The class can also be instantiated, which creates a backing Java object through its default
 * constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Commonsdk.Statistics
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='UMErrorCode']"
	[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/UMErrorCode", DoNotGenerateAcw=true)]
	public class UMErrorCode : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='UMErrorCode']/field[@name='E_UM_BE_CREATE_FAILED']"
		[Register ("E_UM_BE_CREATE_FAILED")]
		public const int EUmBeCreateFailed = (int) 111;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='UMErrorCode']/field[@name='E_UM_BE_DEFLATE_FAILED']"
		[Register ("E_UM_BE_DEFLATE_FAILED")]
		public const int EUmBeDeflateFailed = (int) 112;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='UMErrorCode']/field[@name='E_UM_BE_FILE_OVERSIZE']"
		[Register ("E_UM_BE_FILE_OVERSIZE")]
		public const int EUmBeFileOversize = (int) 114;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='UMErrorCode']/field[@name='E_UM_BE_JSON_FAILED']"
		[Register ("E_UM_BE_JSON_FAILED")]
		public const int EUmBeJsonFailed = (int) 110;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='UMErrorCode']/field[@name='E_UM_BE_OK']"
		[Register ("E_UM_BE_OK")]
		public const int EUmBeOk = (int) 0;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='UMErrorCode']/field[@name='E_UM_BE_RAW_OVERSIZE']"
		[Register ("E_UM_BE_RAW_OVERSIZE")]
		public const int EUmBeRawOversize = (int) 113;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='UMErrorCode']/field[@name='E_UM_BE_SAVE_FAILED']"
		[Register ("E_UM_BE_SAVE_FAILED")]
		public const int EUmBeSaveFailed = (int) 101;

		/// <summary>
		/// Raw JNI class handle borrowed from _members. It must not be deleted by callers.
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
		/// Tells the runtime which Java class this binding wraps, so it can tell calls on this
		/// exact type from calls on managed subclasses.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java reference. The transfer argument says
		/// whether the wrapper takes over that reference or leaves it with the caller.
		/// </summary>
		protected UMErrorCode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Member table keyed by the JNI class name. Here it only serves the constructor and the
		/// peer properties, since the codes themselves need no lookup.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/UMErrorCode", typeof (UMErrorCode));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics']/class[@name='UMErrorCode']/constructor[@name='UMErrorCode' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe UMErrorCode () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means the object already wraps a Java instance, so construction
			// stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Creates the Java object for the actual managed type. The handle is stored before
				// FinishCreateInstance runs the Java constructor against it.
				var __h = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__h.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}
