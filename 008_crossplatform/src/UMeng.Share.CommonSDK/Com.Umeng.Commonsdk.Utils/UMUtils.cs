/*
 * Exposes the static methods and the no-argument constructor of a Java utility class to managed
 * code through JNI. Each member turns its managed arguments into JNI values and calls the Java
 * method through the shared _members table, using a key that joins the method name and its JNI
 * signature with a dot. It then turns the returned reference or primitive back into a managed
 * value. Strings made for arguments are local references, and each method deletes its own in a
 * finally block. Context, File and GL10 arguments pass their existing handles, or IntPtr.Zero for
 * null, without creating references. Every member depends on _members, which its static field
 * initializer sets up before any member can run.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Commonsdk.Utils {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']"
	[global::Android.Runtime.Register ("com/umeng/commonsdk/utils/UMUtils", DoNotGenerateAcw=true)]
	public class UMUtils : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/field[@name='DEFAULT_TIMEZONE']"
		[Register ("DEFAULT_TIMEZONE")]
		public const int DefaultTimezone = (int) 8;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/field[@name='MOBILE_NETWORK']"
		[Register ("MOBILE_NETWORK")]
		public const string MobileNetwork = (string) "2G/3G";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/field[@name='UNKNOW']"
		[Register ("UNKNOW")]
		public const string Unknow = (string) "";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/field[@name='WIFI']"
		[Register ("WIFI")]
		public const string Wifi = (string) "Wi-Fi";
		/// <summary>
		/// The JNI class handle of the bound Java class, taken from the peer type that _members
		/// resolved from its JNI name; ThresholdClass returns it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				// The reference belongs to the peer type inside _members, so callers use the
				// handle without deleting it.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Giving the base Object this class's member table makes instance lookups, including the
		/// constructor calls below, resolve against the bound Java class rather than
		/// java.lang.Object.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base Object which Java class and which managed
		/// type this binding stands for, so the runtime can tell an instance of this class from one
		/// of a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// The managed type _members was built with, which is typeof(UMUtils).
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap a Java reference that already exists; transfer
		/// says whether the new wrapper takes over the reference or leaves it with the caller.
		/// </summary>
		protected UMUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/constructor[@name='UMUtils' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe UMUtils () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle can already be present when the Java object was created before this body
			// runs; returning keeps that object instead of creating and attaching a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() instead of typeof(UMUtils) lets a managed subclass create an
				// instance of its own Java type; "()V" selects the Java constructor with no
				// parameters.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The local reference from StartCreateInstance is handed to this wrapper, which
				// keeps it as its own; the handle has to be set before FinishCreateInstance,
				// because that call works on this.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same "()V" signature on the object now attached
				// to this wrapper, so the Java constructor runs against the instance this wrapper
				// owns.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getBuildProp' and count(parameter)=0]"
		public unsafe static global::Java.Util.Properties BuildProp {
			// The attribute on the getter maps it to the Java static getBuildProp, which takes no
			// parameters and returns java.util.Properties.
			[Register ("getBuildProp", "()Ljava/util/Properties;", "GetGetBuildPropHandler")]
			get {
				try {
					// Null is passed as the argument pointer because the signature has no
					// parameters; the key must match the Java name and signature exactly, or the
					// lookup in _members fails.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("getBuildProp.()Ljava/util/Properties;", null);
					// GetObject wraps the returned local reference in a managed Properties peer;
					// TransferLocalRef makes that conversion release the local reference, so
					// nothing is left for finally.
					return global::Java.Lang.Object.GetObject<global::Java.Util.Properties> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getCPU' and count(parameter)=0]"
		public unsafe static string CPU {
			// Maps the getter to the Java static getCPU, which takes no parameters and returns a
			// Java string.
			[Register ("getCPU", "()Ljava/lang/String;", "GetGetCPUHandler")]
			get {
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod ("getCPU.()Ljava/lang/String;", null);
					// GetString copies the characters of the Java string into a managed string
					// and, because of TransferLocalRef, frees the returned local reference.
					return Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='isSdCardWrittenable' and count(parameter)=0]"
		public unsafe static bool IsSdCardWrittenable {
			[Register ("isSdCardWrittenable", "()Z", "GetIsSdCardWrittenableHandler")]
			get {
				try {
					// A boolean comes back by value, so this call leaves no reference to release.
					bool __ret = _members.StaticMethods.InvokeBooleanMethod ("isSdCardWrittenable.()Z", null);
					return __ret;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='MD5' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("MD5", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public unsafe static string MD5 (string p0)
		{
			// NewString builds a Java string from p0 as a local reference that this method owns;
			// deleting it in finally frees it even when the Java call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// stackalloc reserves one argument slot on the stack; the number and order of
				// slots must match the parameters in the JNI signature of the key.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The Java string is the only argument, and the result is a new local reference
				// that GetString converts and releases on the next line.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("MD5.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the argument string is deleted here; GetString has already released the
				// result reference.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='checkAndroidManifest' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("checkAndroidManifest", "(Landroid/content/Context;Ljava/lang/String;)Z", "")]
		public unsafe static bool CheckAndroidManifest (global::Android.Content.Context? p0, string p1)
		{
			// Only the string argument needs a new local reference, because a Context is already a
			// Java object with its own handle.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null Context becomes IntPtr.Zero, which Java receives as null; otherwise its
				// handle is borrowed, so the caller keeps ownership and nothing is deleted for it.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// Slot 0 holds the Context and slot 1 the string, in the order of the signature;
				// the Java boolean is returned as it is.
				bool __ret = _members.StaticMethods.InvokeBooleanMethod ("checkAndroidManifest.(Landroid/content/Context;Ljava/lang/String;)Z", __args);
				return __ret;
			} finally {
				// Runs after the call, whether it returned or threw, so the string reference does
				// not outlive the method.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='checkIntentFilterData' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("checkIntentFilterData", "(Landroid/content/Context;Ljava/lang/String;)Z", "")]
		public unsafe static bool CheckIntentFilterData (global::Android.Content.Context? p0, string p1)
		{
			// The same two-argument pattern as CheckAndroidManifest; only the key string differs,
			// so a change to one method's marshalling usually belongs in its siblings as well.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// Swapping the two slots would hand the Java method a string where the signature
				// expects a Context.
				bool __ret = _members.StaticMethods.InvokeBooleanMethod ("checkIntentFilterData.(Landroid/content/Context;Ljava/lang/String;)Z", __args);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='checkMetaData' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("checkMetaData", "(Landroid/content/Context;Ljava/lang/String;)Z", "")]
		public unsafe static bool CheckMetaData (global::Android.Content.Context? p0, string p1)
		{
			// The string becomes a local reference before the try, so the finally block always has
			// a valid reference to delete.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// The dotted key is looked up in the member table of the bound class, not in
				// Context.
				bool __ret = _members.StaticMethods.InvokeBooleanMethod ("checkMetaData.(Landroid/content/Context;Ljava/lang/String;)Z", __args);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='checkPath' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("checkPath", "(Ljava/lang/String;)Z", "")]
		public unsafe static bool CheckPath (string p0)
		{
			// A single string argument, as in MD5, but the Java method returns a boolean, so the
			// result needs no conversion or release.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// InvokeBooleanMethod is used because the signature ends in Z; the invoke call has
				// to match the return type in the key.
				bool __ret = _members.StaticMethods.InvokeBooleanMethod ("checkPath.(Ljava/lang/String;)Z", __args);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='checkPermission' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("checkPermission", "(Landroid/content/Context;Ljava/lang/String;)Z", "")]
		public unsafe static bool CheckPermission (global::Android.Content.Context? p0, string p1)
		{
			// Same Context-plus-string shape as CheckMetaData; only the Java method name in the
			// key differs.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// The result is handed straight back, with no further checks on the managed side.
				bool __ret = _members.StaticMethods.InvokeBooleanMethod ("checkPermission.(Landroid/content/Context;Ljava/lang/String;)Z", __args);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='checkResource' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("checkResource", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Z", "")]
		public unsafe static bool CheckResource (global::Android.Content.Context? p0, string p1, string p2)
		{
			// Both strings are turned into local references before the try, and both are deleted
			// in finally after the call.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				// Three slots for the three parameters in the signature: the Context first, then
				// p1 and then p2, in that order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				// Swapping native_p1 and native_p2 would still match the types in the signature,
				// so a mistake in their order would not show up as a lookup failure.
				bool __ret = _members.StaticMethods.InvokeBooleanMethod ("checkResource.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Z", __args);
				return __ret;
			} finally {
				// Each local reference created above is deleted exactly once; the Context handle
				// is not, because this method never created it.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='encryptBySHA1' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("encryptBySHA1", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public unsafe static string EncryptBySHA1 (string p0)
		{
			// The same string-in, string-out shape as MD5; only the Java method name in the key
			// differs.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("encryptBySHA1.(Ljava/lang/String;)Ljava/lang/String;", __args);
				// The result reference is converted and released here, so only the argument string
				// is left for finally.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getAppHashKey' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getAppHashKey", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetAppHashKey (global::Android.Content.Context? p0)
		{
			// Only a Context is passed, so no local reference is created here and finally has
			// nothing to release.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The key string must spell the Java name and signature exactly; the managed
				// method name plays no part in the lookup.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getAppHashKey.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getAppMD5Signature' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getAppMD5Signature", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetAppMD5Signature (global::Android.Content.Context? p0)
		{
			// Same Context-in, string-out shape as GetAppHashKey.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getAppMD5Signature.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getAppName' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getAppName", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetAppName (global::Android.Content.Context? p0)
		{
			// The Context handle is borrowed for the call only; the Java side receives it as a
			// plain argument.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The returned string is owned by this method until GetString converts and frees
				// it.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getAppName.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getAppSHA1Key' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getAppSHA1Key", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetAppSHA1Key (global::Android.Content.Context? p0)
		{
			// Same marshalling as GetAppMD5Signature with a different key.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getAppSHA1Key.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getAppVersinoCode' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("getAppVersinoCode", "(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;", "")]
		public unsafe static string GetAppVersinoCode (global::Android.Content.Context? p0, string p1)
		{
			// The spelling GetAppVersinoCode follows the Java name in the key, which has to stay
			// as it is for the lookup to succeed.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// Two arguments in signature order, with a string result; only native_p1 is
				// deleted afterwards.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getAppVersinoCode.(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getAppVersionCode' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getAppVersionCode", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetAppVersionCode (global::Android.Content.Context? p0)
		{
			// The one-parameter Java getAppVersionCode, distinct from GetAppVersinoCode above,
			// which also takes a string.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getAppVersionCode.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getAppVersionName' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getAppVersionName", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetAppVersionName (global::Android.Content.Context? p0)
		{
			// This overload and the next one share a name and are told apart by the signature in
			// their keys.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The key with one Context parameter selects the one-parameter Java overload.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getAppVersionName.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getAppVersionName' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("getAppVersionName", "(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;", "")]
		public unsafe static string GetAppVersionName (global::Android.Content.Context? p0, string p1)
		{
			// The two-parameter overload creates a string reference for p1 and deletes it in
			// finally, which the one-parameter form does not need.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// The key lists both parameter types, which selects the two-parameter Java
				// overload.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getAppVersionName.(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getAppkey' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getAppkey", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetAppkey (global::Android.Content.Context? p0)
		{
			// Same Context-in, string-out pattern; no arguments need cleanup.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The Java name in the key is spelled with a lowercase k, matching the method
				// registered above.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getAppkey.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getAppkeyByXML' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getAppkeyByXML", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetAppkeyByXML (global::Android.Content.Context? p0)
		{
			// A separate Java method from GetAppkey with its own key; the two share only the
			// marshalling.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getAppkeyByXML.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getChannel' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getChannel", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetChannel (global::Android.Content.Context? p0)
		{
			// Context in, string out, with the result converted and released by GetString.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getChannel.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getChannelByXML' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getChannelByXML", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetChannelByXML (global::Android.Content.Context? p0)
		{
			// Same shape as GetChannel, called under a different key.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getChannelByXML.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getDeviceToken' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getDeviceToken", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetDeviceToken (global::Android.Content.Context? p0)
		{
			// The Context is passed as a borrowed handle, or as Java null when p0 is null.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getDeviceToken.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getDeviceType' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getDeviceType", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetDeviceType (global::Android.Content.Context? p0)
		{
			// The converted managed string is returned; the local reference does not outlive the
			// call.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getDeviceType.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getDisplayResolution' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getDisplayResolution", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetDisplayResolution (global::Android.Content.Context? p0)
		{
			// Same single-Context pattern as the getters above.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getDisplayResolution.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getFileMD5' and count(parameter)=1 and parameter[1][@type='java.io.File']]"
		[Register ("getFileMD5", "(Ljava/io/File;)Ljava/lang/String;", "")]
		public unsafe static string GetFileMD5 (global::Java.IO.File? p0)
		{
			// A Java File is passed like a Context, by its existing handle or as IntPtr.Zero for
			// null, so nothing needs deleting.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The signature names java.io.File, so a wrapper of any other Java type would not
				// match this call.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getFileMD5.(Ljava/io/File;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getGPU' and count(parameter)=1 and parameter[1][@type='javax.microedition.khronos.opengles.GL10']]"
		[Register ("getGPU", "(Ljavax/microedition/khronos/opengles/GL10;)[Ljava/lang/String;", "")]
		public unsafe static string[] GetGPU (global::Javax.Microedition.Khronos.Opengles.IGL10? p0)
		{
			// The cast to Java.Lang.Object lets the handle be read from the IGL10 interface; an
			// implementation that does not derive from Java.Lang.Object makes the cast throw
			// InvalidCastException before the call.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The signature ends in [Ljava/lang/String;, so the result is a reference to a
				// Java String array.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getGPU.(Ljavax/microedition/khronos/opengles/GL10;)[Ljava/lang/String;", __args);
				// GetArray copies each element of the Java array into a new managed string array
				// and releases the array reference; the cast is needed because GetArray returns an
				// untyped Array.
				return (string[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getImsi' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getImsi", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetImsi (global::Android.Content.Context? p0)
		{
			// Same Context-in, string-out pattern; the result is copied into a managed string.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getImsi.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getLastAppkey' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getLastAppkey", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetLastAppkey (global::Android.Content.Context? p0)
		{
			// Reads through a Java getter; SetLastAppkey further down calls the matching setter
			// with a separate key.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getLastAppkey.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getLocale' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getLocale", "(Landroid/content/Context;)Ljava/util/Locale;", "")]
		public unsafe static global::Java.Util.Locale GetLocale (global::Android.Content.Context? p0)
		{
			// The result is a Java object rather than a string, so it is wrapped with GetObject.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getLocale.(Landroid/content/Context;)Ljava/util/Locale;", __args);
				// GetObject builds a managed Locale peer for the returned reference;
				// TransferLocalRef releases the local reference once the peer holds its own.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Locale> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getMac' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getMac", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetMac (global::Android.Content.Context? p0)
		{
			// Same single-Context pattern; only the key differs.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getMac.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getNetworkAccessMode' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getNetworkAccessMode", "(Landroid/content/Context;)[Ljava/lang/String;", "")]
		public unsafe static string[] GetNetworkAccessMode (global::Android.Content.Context? p0)
		{
			// Like GetGPU, the Java method returns a String array, which is copied out element by
			// element.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getNetworkAccessMode.(Landroid/content/Context;)[Ljava/lang/String;", __args);
				// The managed array is a copy, so later changes to it do not reach the Java array.
				return (string[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getNetworkOperatorName' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getNetworkOperatorName", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetNetworkOperatorName (global::Android.Content.Context? p0)
		{
			// Context in, string out, using the same conversion as the getters above.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getNetworkOperatorName.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getOperator' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getOperator", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetOperator (global::Android.Content.Context? p0)
		{
			// Shares its marshalling with GetNetworkOperatorName and GetRegisteredOperator; only
			// the keys differ.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getOperator.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getRegisteredOperator' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getRegisteredOperator", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetRegisteredOperator (global::Android.Content.Context? p0)
		{
			// The Context handle is borrowed for the call only; the result is freed by GetString.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getRegisteredOperator.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getSubOSName' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getSubOSName", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetSubOSName (global::Android.Content.Context? p0)
		{
			// Same single-Context pattern; nothing needs cleanup in finally.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getSubOSName.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getSubOSVersion' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getSubOSVersion", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetSubOSVersion (global::Android.Content.Context? p0)
		{
			// The result string is copied into managed memory before the local reference is freed.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getSubOSVersion.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getTargetSdkVersion' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getTargetSdkVersion", "(Landroid/content/Context;)I", "")]
		public unsafe static int GetTargetSdkVersion (global::Android.Content.Context? p0)
		{
			// The signature ends in I, so InvokeInt32Method returns a plain int and no reference
			// conversion is needed.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The int is returned as the Java method gives it; the managed side adds no check
				// or default.
				int __ret = _members.StaticMethods.InvokeInt32Method ("getTargetSdkVersion.(Landroid/content/Context;)I", __args);
				return __ret;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getUMId' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getUMId", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetUMId (global::Android.Content.Context? p0)
		{
			// Same single-Context pattern with a string result.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getUMId.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='getUTDID' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getUTDID", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public unsafe static string GetUTDID (global::Android.Content.Context? p0)
		{
			// Same marshalling as GetUMId; only the Java name in the key differs.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getUTDID.(Landroid/content/Context;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='isApplication' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isApplication", "(Landroid/content/Context;)Z", "")]
		public unsafe static bool IsApplication (global::Android.Content.Context? p0)
		{
			// A boolean result with a single Context argument, so neither an argument nor a result
			// reference needs releasing.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The call has to be InvokeBooleanMethod to match the Z at the end of the
				// signature.
				bool __ret = _members.StaticMethods.InvokeBooleanMethod ("isApplication.(Landroid/content/Context;)Z", __args);
				return __ret;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='isDebug' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isDebug", "(Landroid/content/Context;)Z", "")]
		public unsafe static bool IsDebug (global::Android.Content.Context? p0)
		{
			// Same boolean pattern as IsApplication.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				bool __ret = _members.StaticMethods.InvokeBooleanMethod ("isDebug.(Landroid/content/Context;)Z", __args);
				return __ret;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='isMainProgress' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isMainProgress", "(Landroid/content/Context;)Z", "")]
		public unsafe static bool IsMainProgress (global::Android.Content.Context? p0)
		{
			// The spelling IsMainProgress follows the Java name isMainProgress used in the key.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				bool __ret = _members.StaticMethods.InvokeBooleanMethod ("isMainProgress.(Landroid/content/Context;)Z", __args);
				return __ret;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='setAppkey' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("setAppkey", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
		public unsafe static void SetAppkey (global::Android.Content.Context? p0, string p1)
		{
			// Setters create a local reference for the value string and delete it in finally,
			// since the call returns nothing that needs converting.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// The signature ends in V, so InvokeVoidMethod is used and there is no result to
				// convert or release.
				_members.StaticMethods.InvokeVoidMethod ("setAppkey.(Landroid/content/Context;Ljava/lang/String;)V", __args);
			} finally {
				// Runs even when the Java setter throws, so the string reference is always freed.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='setChannel' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("setChannel", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
		public unsafe static void SetChannel (global::Android.Content.Context? p0, string p1)
		{
			// Same setter pattern as SetAppkey with the key for setChannel.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				// The Context goes in slot 0 and the value in slot 1, matching the order in the
				// signature.
				_members.StaticMethods.InvokeVoidMethod ("setChannel.(Landroid/content/Context;Ljava/lang/String;)V", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.utils']/class[@name='UMUtils']/method[@name='setLastAppkey' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("setLastAppkey", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
		public unsafe static void SetLastAppkey (global::Android.Content.Context? p0, string p1)
		{
			// Same setter pattern; GetLastAppkey above reads through the matching Java getter.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				_members.StaticMethods.InvokeVoidMethod ("setLastAppkey.(Landroid/content/Context;Ljava/lang/String;)V", __args);
			} finally {
				// The Context handle is left alone because this method only borrowed it.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// The member table every call in this class goes through; it binds the JNI class name to
		/// typeof(UMUtils) and looks up methods by their dotted name.signature keys. As a static
		/// readonly field it is set once, before any member of the class can use it.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/umeng/commonsdk/utils/UMUtils", typeof (UMUtils));
	}
}
