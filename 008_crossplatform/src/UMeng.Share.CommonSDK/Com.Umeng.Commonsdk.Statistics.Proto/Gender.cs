/*
 * Exposes a Java enum with three registered constants to managed code by reading its static fields
 * and calling its instance and static methods through JNI. Every member goes through the shared
 * _members table, which looks up fields and methods by name plus JNI type signature, so each id
 * string must match the Java declaration exactly. Each returned Java reference is a local
 * reference whose ownership passes to the wrapping call, so callers get a managed peer and release
 * nothing themselves.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Commonsdk.Statistics.Proto
{
	[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/proto/Gender", DoNotGenerateAcw=true)]
	public sealed class Gender : global::Java.Lang.Enum {
		[global::Android.Runtime.Register ("FEMALE")]
	public static global::Com.Umeng.Commonsdk.Statistics.Proto.Gender Female {
			get {
				// The field is read on every access, not cached. The id joins the field name with
				// its JNI type descriptor. TransferLocalRef hands the returned local reference to
				// GetObject, which binds a managed peer and takes over releasing that reference.
				return global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Gender> (_members.StaticFields.GetObjectValue ("FEMALE.Lcom/umeng/commonsdk/statistics/proto/Gender;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("MALE")]
	public static global::Com.Umeng.Commonsdk.Statistics.Proto.Gender Male {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Gender> (_members.StaticFields.GetObjectValue ("MALE.Lcom/umeng/commonsdk/statistics/proto/Gender;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("UNKNOWN")]
	public static global::Com.Umeng.Commonsdk.Statistics.Proto.Gender Unknown {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Gender> (_members.StaticFields.GetObjectValue ("UNKNOWN.Lcom/umeng/commonsdk/statistics/proto/Gender;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Raw JNI class handle owned by _members. Callers borrow it and must not delete it.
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
		/// ThresholdClass and ThresholdType name the Java class and managed type this binding
		/// covers. The runtime uses them to choose between the Java implementation and a managed
		/// override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Because this constructor is internal, managed code can only get instances wrapped from
		/// existing Java references. It can never create new constants.
		/// </summary>
		internal Gender (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// One member table per class, built from the JNI class name. It caches the field and
		/// method IDs found through the id strings used below.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/proto/Gender", typeof (Gender));

		public unsafe int Value {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Gender']/method[@name='getValue' and count(parameter)=0]"
			[Register ("getValue", "()I", "GetGetValueHandler")]
			get {
				const string __id = "getValue.()I";
				try {
					// Calls the Java getValue on this instance. The number comes from the Java
					// enum, not from any managed table.
					int __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Gender']/method[@name='findByValue' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("findByValue", "(I)Lcom/umeng/commonsdk/statistics/proto/Gender;", "")]
		public static unsafe global::Com.Umeng.Commonsdk.Statistics.Proto.Gender FindByValue (int p0)
		{
			const string __id = "findByValue.(I)Lcom/umeng/commonsdk/statistics/proto/Gender;";
			try {
				// The one-slot argument buffer lives on the stack, which is why the method is
				// unsafe. It is valid only until the method returns, which is enough because the
				// JNI call is synchronous.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The Java result is wrapped as it is returned, so which constant matches a given
				// int is decided entirely on the Java side.
				return global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Gender> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Gender']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/umeng/commonsdk/statistics/proto/Gender;", "")]
		public static unsafe global::Com.Umeng.Commonsdk.Statistics.Proto.Gender ValueOf (string p0)
		{
			// The managed string is copied into a new Java string local reference before the call.
			// The finally block deletes it whether the call returns or throws, so repeated calls
			// do not fill the JNI local reference table.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/umeng/commonsdk/statistics/proto/Gender;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// A Java enum's valueOf matches constant names exactly and case-sensitively, so
				// "MALE" resolves while "Male" does not.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Gender> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Gender']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/umeng/commonsdk/statistics/proto/Gender;", "")]
		public static unsafe global::Com.Umeng.Commonsdk.Statistics.Proto.Gender[] Values ()
		{
			const string __id = "values.()[Lcom/umeng/commonsdk/statistics/proto/Gender;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray takes over the returned array reference and builds a managed Gender
				// array, wrapping each element as a peer.
				return (global::Com.Umeng.Commonsdk.Statistics.Proto.Gender[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Umeng.Commonsdk.Statistics.Proto.Gender));
			} finally {
			}
		}
	}
}
