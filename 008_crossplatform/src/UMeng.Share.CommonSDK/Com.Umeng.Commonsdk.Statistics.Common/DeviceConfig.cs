/*
 * Lets managed code call a Java class that reports device, app and network details. Each static
 * member packs its arguments into JNI argument values and calls the matching static Java method
 * through the shared _members table, looked up by a "name.signature" key. It then turns the
 * returned reference or primitive into a managed string, string array, int array, int or bool. The
 * only managed state is _members, which each property, static method and the public constructor
 * route through; all other data lives on the Java side. A null Context or GL argument is passed to
 * Java as a null reference rather than rejected here.
 */
using System;
using Android.Runtime;

namespace Com.Umeng.Commonsdk.Statistics.Common {
	/// <summary>
	///  Managed binding for the Java class <c>com.umeng.commonsdk.statistics.common.DeviceConfig</c>.
	/// </summary>
	/// <java-name>com/umeng/commonsdk/statistics/common/DeviceConfig</java-name>
	[global::Android.Runtime.RegisterAttribute ("com/umeng/commonsdk/statistics/common/DeviceConfig", DoNotGenerateAcw=true)]
	public class DeviceConfig : global::Java.Lang.Object {
		/// <java-name>DEFAULT_TIMEZONE</java-name>
		[global::Android.Runtime.RegisterAttribute ("DEFAULT_TIMEZONE")]
		
		public const int DefaultTimezone = (int) 8;
		/// <java-name>MOBILE_NETWORK</java-name>
		[global::Android.Runtime.RegisterAttribute ("MOBILE_NETWORK")]
		
		public const string MobileNetwork = (string) "2G/3G";
		/// <java-name>UNKNOW</java-name>
		[global::Android.Runtime.RegisterAttribute ("UNKNOW")]
		
		public const string Unknow = (string) "";
		/// <java-name>WIFI</java-name>
		[global::Android.Runtime.RegisterAttribute ("WIFI")]
		
		public const string Wifi = (string) "Wi-Fi";
		/// <summary>
		/// Reads the Java static field on each access through its "name.type" key, with no managed
		/// cache. The returned local reference goes to GetString with TransferLocalRef, so it is
		/// released once the text has been copied.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("LOG_TAG")]
		protected static string LogTag {
			get {
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticFields.GetObjectValue ("LOG_TAG.Ljava/lang/String;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}
		
		/// <summary>
		/// Hides the inherited class_ref with this type's JNI class handle, taken from _members.
		/// Code asking for the class reference of this binding therefore gets the bound Java class
		/// and not the base class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning the shared _members makes inherited Java.Lang.Object operations resolve
		/// members against this Java class instead of the base class's table.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and managed type this binding
		/// stands for. Both are read from _members, so the two cannot drift apart.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists, given by its handle, and creates no new Java
		/// object. transfer tells the base class whether it takes over the given reference or
		/// leaves it with the caller.
		/// </summary>
		protected DeviceConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creates a new Java instance through the no-argument Java constructor. The base call
		/// starts with a null handle and no ownership, so a handle can be attached in the steps
		/// below.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe DeviceConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already attached. Making a second one would
			// leave the first unreferenced, so construction stops here.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Passing the runtime type rather than typeof(DeviceConfig) lets a managed
				// subclass get a peer of its own type. The result is a local reference to the new
				// object, whose Java constructor has not yet run.
				global::Java.Interop.JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// Attaches the new object to this managed instance before the Java constructor
				// runs. TransferLocalRef hands the local reference over to the base class.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java ()V constructor on the object allocated above. Swapping this with
				// SetHandle would run it before the managed peer holds the handle.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
		
		/// <summary>
		/// A read-only static property over a Java static getter. Each read calls into Java again,
		/// so a caller that reads it in a loop should keep the value itself.
		/// </summary>
		public static unsafe string CPU {
			[global::Android.Runtime.RegisterAttribute ("getCPU", "()Ljava/lang/String;", "GetGetCPUHandler")]
			get  {
				// The key is the Java method name and its JNI signature joined by a dot. It must
				// match the Java method exactly, or the lookup fails at run time rather than at
				// compile time.
				const string __id = "getCPU.()Ljava/lang/String;";
				try {
					// The Java method takes no arguments, so the argument pointer is null.
					global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// Converts the returned Java string to a managed string. TransferLocalRef
					// makes GetString release the local reference, so no separate DeleteLocalRef
					// is needed.
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Same shape as CPU, but reads the Java getSerial getter. What comes back when no serial
		/// can be read is decided on the Java side, and the managed result mirrors it.
		/// </summary>
		public static unsafe string Serial {
			[global::Android.Runtime.RegisterAttribute ("getSerial", "()Ljava/lang/String;", "GetGetSerialHandler")]
			get  {
				const string __id = "getSerial.()Ljava/lang/String;";
				try {
					global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='checkPermission' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.RegisterAttribute ("checkPermission", "(Landroid/content/Context;Ljava/lang/String;)Z", "")]
		public static unsafe bool CheckPermission (global::Android.Content.Context p0, string p1)
		{
			// Copies the managed string into a new Java string whose local reference is freed in
			// the finally block below. Creating it before the try means finally never deletes a
			// reference that was not made.
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				// Two JNI argument slots on the stack, one per Java parameter, in Java parameter
				// order. The buffer lives only for this call, which is why the method is unsafe.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// A null Context becomes a null Java reference, so the Java method decides what
				// null means instead of this wrapper throwing.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				const string __id = "checkPermission.(Landroid/content/Context;Ljava/lang/String;)Z";
				// The Z return letter in the signature is why InvokeBooleanMethod is used. A
				// different return letter needs the matching Invoke variant.
				bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				// Frees the Java string even when the Java call throws, so repeated permission
				// checks do not fill the JNI local reference table.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getAndroidId' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getAndroidId", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetAndroidId (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The context is passed by its existing handle and no new reference is created.
				// Unlike CheckPermission, there is nothing to delete afterwards.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				const string __id = "getAndroidId.(Landroid/content/Context;)Ljava/lang/String;";
				// The result is a local reference to the Java string the method returned. A Java
				// exception thrown by the method surfaces from this Invoke call as a managed
				// exception.
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getAppHashKey' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getAppHashKey", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetAppHashKey (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Each Context-taking getter uses this layout: one argument slot, a
				// "name.(Landroid/content/Context;)…" key, one static call and one conversion.
				// Only the key and the conversion step differ between them.
				const string __id = "getAppHashKey.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getAppMD5Signature' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getAppMD5Signature", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetAppMD5Signature (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The key repeats the Java name and signature from the Register attribute above.
				// If one is changed, both must change together.
				const string __id = "getAppMD5Signature.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getAppName' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getAppName", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetAppName (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// This calls the Java static method with the context as its argument. It does not
				// read any property of the managed Context itself.
				const string __id = "getAppName.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getAppSHA1Key' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getAppSHA1Key", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetAppSHA1Key (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The returned text is whatever the Java method builds. This wrapper does not
				// trim, validate or reformat it.
				const string __id = "getAppSHA1Key.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getAppVersionCode' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getAppVersionCode", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetAppVersionCode (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Although the name suggests a number, the signature returns a Java String, so the
				// managed result is a string and any parsing is left to callers.
				const string __id = "getAppVersionCode.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getAppVersionName' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getAppVersionName", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetAppVersionName (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Like the version-code getter, the Java method runs again on each call, and the
				// wrapper keeps no copy of earlier results.
				const string __id = "getAppVersionName.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getApplicationLable' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getApplicationLable", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetApplicationLable (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The key spelling, including case, must match the Java method name exactly. The
				// managed name keeps the Java spelling so the two are easy to compare.
				const string __id = "getApplicationLable.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getDBencryptID' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getDBencryptID", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetDBencryptID (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Follows the same single-argument layout. The Java method is resolved through
				// _members on first use, and the lookup uses this exact key.
				const string __id = "getDBencryptID.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getDeviceId' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getDeviceId", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetDeviceId (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// One of several Java identifier methods bound separately here. None of their
				// results is derived from another in managed code.
				const string __id = "getDeviceId.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getDeviceIdForBox' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getDeviceIdForBox", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetDeviceIdForBox (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Bound independently of GetDeviceId. The wrapper makes no choice between the two
				// and passes through only what the Java method returns.
				const string __id = "getDeviceIdForBox.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getDeviceIdForGeneral' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getDeviceIdForGeneral", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetDeviceIdForGeneral (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Same pattern again. A null Context is forwarded to Java as a null reference and
				// is not checked here.
				const string __id = "getDeviceIdForGeneral.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getDeviceIdUmengMD5' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getDeviceIdUmengMD5", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetDeviceIdUmengMD5 (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Returns the Java string unchanged. Any encoding or hashing happens on the Java
				// side, not in this wrapper.
				const string __id = "getDeviceIdUmengMD5.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getDeviceType' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getDeviceType", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetDeviceType (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The managed call blocks until the Java method returns, on the calling thread.
				const string __id = "getDeviceType.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getDisplayResolution' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getDisplayResolution", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetDisplayResolution (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Returns the string the Java method builds. Unlike GetResolutionArray, which
				// returns the values as an int array, splitting this text into numbers is left to
				// the caller.
				const string __id = "getDisplayResolution.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getGPU' and count(parameter)=1 and parameter[1][@type='javax.microedition.khronos.opengles.GL10']]"
		[global::Android.Runtime.RegisterAttribute ("getGPU", "(Ljavax/microedition/khronos/opengles/GL10;)[Ljava/lang/String;", "")]
		public static unsafe string[] GetGPU (global::Javax.Microedition.Khronos.Opengles.IGL10 p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The GL10 interface object is cast to Java.Lang.Object to get its handle, and the
				// cast throws InvalidCastException if the IGL10 implementation is not one. A null
				// argument becomes a null Java reference.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				const string __id = "getGPU.(Ljavax/microedition/khronos/opengles/GL10;)[Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetArray copies the Java String[] into a new managed string[] and releases the
				// local reference. The cast is needed because GetArray returns Array.
				return (string[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getImei' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getImei", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetImei (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Follows the Context getter pattern. The Java method decides what is returned
				// when the value cannot be read, and the wrapper passes it on as is.
				const string __id = "getImei.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getImeiNew' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getImeiNew", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetImeiNew (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// A separate Java method from getImei. The two are bound independently, and this
				// wrapper neither combines nor compares their results.
				const string __id = "getImeiNew.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getImsi' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getImsi", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetImsi (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Same single-argument call. Exceptions from Java surface from the Invoke call,
				// and the empty finally block adds no cleanup.
				const string __id = "getImsi.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getLocaleInfo' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getLocaleInfo", "(Landroid/content/Context;)[Ljava/lang/String;", "")]
		public static unsafe string[] GetLocaleInfo (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The [Ljava/lang/String; return in the key is why the result goes through
				// GetArray rather than GetString below.
				const string __id = "getLocaleInfo.(Landroid/content/Context;)[Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The array's length and element order come from the Java method, and this copy
				// keeps them unchanged. Index meanings must therefore be checked against the Java
				// side.
				return (string[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getMCCMNC' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getMCCMNC", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetMCCMNC (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The managed name keeps the Java capitalisation, so the key and the method name
				// line up letter for letter.
				const string __id = "getMCCMNC.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getMac' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getMac", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetMac (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Returns the Java string as given. No formatting or normalisation of the value is
				// done here.
				const string __id = "getMac.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getNetworkAccessMode' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getNetworkAccessMode", "(Landroid/content/Context;)[Ljava/lang/String;", "")]
		public static unsafe string[] GetNetworkAccessMode (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Unlike the plain string getters, this signature returns a Java String[].
				const string __id = "getNetworkAccessMode.(Landroid/content/Context;)[Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Copies the array into a managed string[]. This wrapper does not inspect or map
				// its entries.
				return (string[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getNetworkOperatorName' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getNetworkOperatorName", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetNetworkOperatorName (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				const string __id = "getNetworkOperatorName.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getPackageName' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getPackageName", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetPackageName (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Calls the Java class's static getPackageName with the context as its argument,
				// not Context.PackageName on the managed side.
				const string __id = "getPackageName.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getRegisteredOperator' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getRegisteredOperator", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetRegisteredOperator (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Same single-argument pattern. The Java side alone decides whether this value
				// differs from GetNetworkOperatorName.
				const string __id = "getRegisteredOperator.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getResolutionArray' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getResolutionArray", "(Landroid/content/Context;)[I", "")]
		public static unsafe int[] GetResolutionArray (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				const string __id = "getResolutionArray.(Landroid/content/Context;)[I";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return (int[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getSubOSName' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getSubOSName", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetSubOSName (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Converted with GetString like the other string getters, and the local reference
				// is released by TransferLocalRef.
				const string __id = "getSubOSName.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getSubOSVersion' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getSubOSVersion", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetSubOSVersion (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Same layout as GetSubOSName but with its own key. Neither result is derived from
				// the other in managed code.
				const string __id = "getSubOSVersion.(Landroid/content/Context;)Ljava/lang/String;";
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='getTimeZone' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("getTimeZone", "(Landroid/content/Context;)I", "")]
		public static unsafe int GetTimeZone (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				const string __id = "getTimeZone.(Landroid/content/Context;)I";
				int __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
				return __rm;
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='isChineseAera' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("isChineseAera", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool IsChineseAera (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				const string __id = "isChineseAera.(Landroid/content/Context;)Z";
				// A boolean result like CheckPermission, but this method takes only the context,
				// so no Java string has to be created or freed.
				bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='isOnline' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("isOnline", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool IsOnline (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				const string __id = "isOnline.(Landroid/content/Context;)Z";
				// Reports what the Java method computes at call time. The wrapper caches nothing,
				// so each call checks again on the Java side.
				bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.common']/class[@name='DeviceConfig']/method[@name='isWiFiAvailable' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.RegisterAttribute ("isWiFiAvailable", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool IsWiFiAvailable (global::Android.Content.Context p0)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				const string __id = "isWiFiAvailable.(Landroid/content/Context;)Z";
				// Same boolean pattern as IsOnline. The two are separate Java calls and are not
				// combined here.
				bool __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
			}
		}
		
		/// <summary>
		/// Holds the Java class name and managed type, and resolves the field and method IDs looked
		/// up by the "name.signature" keys above. The class path string must match the bound Java
		/// class exactly, or every lookup through it fails.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members =
			new XAPeerMembers ("com/umeng/commonsdk/statistics/common/DeviceConfig", typeof (DeviceConfig));
	}
}
