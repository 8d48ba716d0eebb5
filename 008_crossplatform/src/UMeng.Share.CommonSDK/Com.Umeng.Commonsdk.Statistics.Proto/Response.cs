/*
 * Wraps the Java class com/umeng/commonsdk/statistics/proto/Response so that managed code can
 * build, read and change its objects, and lets Java calls reach managed overrides. Going from
 * managed code to Java, each property or method passes a "name.signature" key to the shared static
 * _members table, which finds the Java member and invokes it on this object's handle. Strings and
 * object results are converted on the way in and out. Going from Java to managed code, the
 * Get...Handler methods named in the Register attributes build and cache a delegate around a
 * matching n_ method. That n_ method finds the managed peer and calls the virtual member, so a
 * subclass override runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Commonsdk.Statistics.Proto {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']"
	[global::Android.Runtime.Register ("com/umeng/commonsdk/statistics/proto/Response", DoNotGenerateAcw=true)]
	public class Response : global::Java.Lang.Object, global::Java.IO.ISerializable, global::Java.Lang.ICloneable {
		/// <summary>
		/// Delegate cache for each Java-callable method. Each field stays null until its
		/// Get...Handler runs and is then reused. There is no lock, so two threads can each build a
		/// delegate and the last write wins.
		/// </summary>
		static Delegate cb_isSetImprint;
		static Delegate cb_isSetMsg;
		static Delegate cb_isSetResp_code;
		static Delegate cb_getMsg;
		static Delegate cb_getResp_code;
		static Delegate cb_clear;
		static Delegate cb_deepCopy;
		static Delegate cb_setImprintIsSet_Z;
		static Delegate cb_setMsg_Ljava_lang_String_;
		static Delegate cb_setMsgIsSet_Z;
		static Delegate cb_setResp_code_I;
		static Delegate cb_setResp_codeIsSet_Z;
		static Delegate cb_unsetImprint;
		static Delegate cb_unsetMsg;
		static Delegate cb_unsetResp_code;
		static Delegate cb_validate;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this getter by the name given in the Register attribute on
		/// IsSetImprint. It wraps n_IsSetImprint with JNINativeWrapper.CreateDelegate on the first
		/// call and returns the cached delegate after that.
		/// </summary>
		static Delegate GetIsSetImprintHandler ()
		{
			if (cb_isSetImprint == null)
				cb_isSetImprint = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSetImprint);
			return cb_isSetImprint;
		}

		/// <summary>
		/// Java calls this with its environment pointer and its object pointer. GetObject with
		/// DoNotTransfer finds or makes the managed peer without taking over the caller's local
		/// reference. The virtual property is then read, so an override answers.
		/// </summary>
		static bool n_IsSetImprint (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsSetImprint;
		}

		/// <summary>
		/// Same lazy caching as GetIsSetImprintHandler, for isSetMsg.
		/// </summary>
		static Delegate GetIsSetMsgHandler ()
		{
			if (cb_isSetMsg == null)
				cb_isSetMsg = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSetMsg);
			return cb_isSetMsg;
		}

		static bool n_IsSetMsg (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsSetMsg;
		}

		/// <summary>
		/// Same lazy caching pattern, for isSetResp_code.
		/// </summary>
		static Delegate GetIsSetResp_codeHandler ()
		{
			if (cb_isSetResp_code == null)
				cb_isSetResp_code = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSetResp_code);
			return cb_isSetResp_code;
		}

		static bool n_IsSetResp_code (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsSetResp_code;
		}

		/// <summary>
		/// Caches the delegate that Java calls for getMsg.
		/// </summary>
		static Delegate GetGetMsgHandler ()
		{
			if (cb_getMsg == null)
				cb_getMsg = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMsg);
			return cb_getMsg;
		}

		/// <summary>
		/// Converts the managed Msg string into a new Java string local reference. That reference
		/// becomes the Java method's return value.
		/// </summary>
		static IntPtr n_GetMsg (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Msg);
		}

		/// <summary>
		/// Caches the delegate that Java calls for getResp_code.
		/// </summary>
		static Delegate GetGetResp_codeHandler ()
		{
			if (cb_getResp_code == null)
				cb_getResp_code = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetResp_code);
			return cb_getResp_code;
		}

		/// <summary>
		/// An int crosses JNI by value, so no conversion is needed here.
		/// </summary>
		static int n_GetResp_code (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Resp_code;
		}

		/// <summary>
		/// Caches the delegate that Java calls for clear.
		/// </summary>
		static Delegate GetClearHandler ()
		{
			if (cb_clear == null)
				cb_clear = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Clear);
			return cb_clear;
		}

		/// <summary>
		/// Sends Java's clear call to the managed Clear, so a subclass override runs.
		/// </summary>
		static void n_Clear (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Clear ();
		}

		/// <summary>
		/// Caches the delegate that Java calls for deepCopy.
		/// </summary>
		static Delegate GetDeepCopyHandler ()
		{
			if (cb_deepCopy == null)
				cb_deepCopy = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_DeepCopy);
			return cb_deepCopy;
		}

		/// <summary>
		/// ToLocalJniHandle gives Java a fresh local reference to the copy's Java object as the
		/// return value.
		/// </summary>
		static IntPtr n_DeepCopy (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.DeepCopy ());
		}

		/// <summary>
		/// Caches the delegate that Java calls for setImprintIsSet.
		/// </summary>
		static Delegate GetSetImprintIsSet_ZHandler ()
		{
			if (cb_setImprintIsSet_Z == null)
				cb_setImprintIsSet_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetImprintIsSet_Z);
			return cb_setImprintIsSet_Z;
		}

		/// <summary>
		/// The Java boolean arrives as a managed bool and is forwarded unchanged.
		/// </summary>
		static void n_SetImprintIsSet_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetImprintIsSet (p0);
		}

		/// <summary>
		/// Caches the delegate that Java calls for setMsg, whose signature takes a String and
		/// returns a Response.
		/// </summary>
		static Delegate GetSetMsg_Ljava_lang_String_Handler ()
		{
			if (cb_setMsg_Ljava_lang_String_ == null)
				cb_setMsg_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMsg_Ljava_lang_String_);
			return cb_setMsg_Ljava_lang_String_;
		}

		/// <summary>
		/// The incoming string reference belongs to the Java caller, so it is read with
		/// DoNotTransfer. The Response returned by SetMsg goes back as a new local reference.
		/// </summary>
		static IntPtr n_SetMsg_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetMsg (p0));
			return __ret;
		}

		/// <summary>
		/// Caches the delegate that Java calls for setMsgIsSet.
		/// </summary>
		static Delegate GetSetMsgIsSet_ZHandler ()
		{
			if (cb_setMsgIsSet_Z == null)
				cb_setMsgIsSet_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetMsgIsSet_Z);
			return cb_setMsgIsSet_Z;
		}

		static void n_SetMsgIsSet_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMsgIsSet (p0);
		}

		/// <summary>
		/// Caches the delegate that Java calls for setResp_code.
		/// </summary>
		static Delegate GetSetResp_code_IHandler ()
		{
			if (cb_setResp_code_I == null)
				cb_setResp_code_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetResp_code_I);
			return cb_setResp_code_I;
		}

		/// <summary>
		/// Forwards the int and hands the returned Response back to Java as a local reference.
		/// </summary>
		static IntPtr n_SetResp_code_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetResp_code (p0));
		}

		/// <summary>
		/// Caches the delegate that Java calls for setResp_codeIsSet.
		/// </summary>
		static Delegate GetSetResp_codeIsSet_ZHandler ()
		{
			if (cb_setResp_codeIsSet_Z == null)
				cb_setResp_codeIsSet_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetResp_codeIsSet_Z);
			return cb_setResp_codeIsSet_Z;
		}

		static void n_SetResp_codeIsSet_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetResp_codeIsSet (p0);
		}

		/// <summary>
		/// Caches the delegate that Java calls for unsetImprint.
		/// </summary>
		static Delegate GetUnsetImprintHandler ()
		{
			if (cb_unsetImprint == null)
				cb_unsetImprint = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UnsetImprint);
			return cb_unsetImprint;
		}

		static void n_UnsetImprint (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UnsetImprint ();
		}

		/// <summary>
		/// Caches the delegate that Java calls for unsetMsg.
		/// </summary>
		static Delegate GetUnsetMsgHandler ()
		{
			if (cb_unsetMsg == null)
				cb_unsetMsg = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UnsetMsg);
			return cb_unsetMsg;
		}

		static void n_UnsetMsg (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UnsetMsg ();
		}

		/// <summary>
		/// Caches the delegate that Java calls for unsetResp_code.
		/// </summary>
		static Delegate GetUnsetResp_codeHandler ()
		{
			if (cb_unsetResp_code == null)
				cb_unsetResp_code = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UnsetResp_code);
			return cb_unsetResp_code;
		}

		static void n_UnsetResp_code (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UnsetResp_code ();
		}

		/// <summary>
		/// Caches the delegate that Java calls for validate.
		/// </summary>
		static Delegate GetValidateHandler ()
		{
			if (cb_validate == null)
				cb_validate = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Validate);
			return cb_validate;
		}

		/// <summary>
		/// Java's validate call reaches the managed Validate, so a subclass can replace it.
		/// </summary>
		static void n_Validate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Umeng.Commonsdk.Statistics.Proto.Response __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Validate ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads the static Java field metaDataMap, of type java.util.Map, on every get.
		/// TransferLocalRef lets the returned JavaDictionary take ownership of the local reference.
		/// Each access therefore builds a new wrapper rather than a cached one.
		/// </summary>
		[global::Android.Runtime.Register ("metaDataMap")]
		public static global::System.Collections.IDictionary MetaDataMap {
			get {
				return JavaDictionary.FromJniHandle (_members.StaticFields.GetObjectValue ("metaDataMap.Ljava/util/Map;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads and writes the Java instance field resp_code directly. It does not call
		/// getResp_code or setResp_code, which the Resp_code property and SetResp_code use.
		/// </summary>
		[global::Android.Runtime.Register ("resp_code")]
		public int RespCode {
			// The key "resp_code.I" means field resp_code of JNI type int.
			get { return _members.InstanceFields.GetInt32Value ("resp_code.I", this); }
			set {
				try {
					_members.InstanceFields.SetValue ("resp_code.I", this, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// The JNI class reference for this Java class, taken from _members. It hides the inherited
		/// member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Base-class JNI calls resolve against this table, so they use this Java class rather than
		/// java.lang.Object.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// This class's Java handle and managed type, reported to the base Java.Lang.Object.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The transfer argument says whether this wrapper
		/// takes over the given reference.
		/// </summary>
		protected Response (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/constructor[@name='Response' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe Response () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java object is already attached to this peer. Returning
			// here avoids creating a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() is passed rather than this class, so a managed subclass can have its
				// own Java class constructed. The handle is attached before FinishCreateInstance
				// runs the Java constructor, so callbacks made during construction can find this
				// peer.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/constructor[@name='Response' and count(parameter)=1 and parameter[1][@type='com.umeng.commonsdk.statistics.proto.Response']]"
		[Register (".ctor", "(Lcom/umeng/commonsdk/statistics/proto/Response;)V", "")]
		public unsafe Response (global::Com.Umeng.Commonsdk.Statistics.Proto.Response p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early return as the parameterless constructor when a handle is already
			// attached.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null p0 becomes a null Java reference. Otherwise p0's handle is passed without
				// giving up ownership of it.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/umeng/commonsdk/statistics/proto/Response;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/umeng/commonsdk/statistics/proto/Response;)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/constructor[@name='Response' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register (".ctor", "(I)V", "")]
		public unsafe Response (int p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early return as the other constructors when a handle is already attached.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int argument goes to the Java (I)V constructor by value.
				__args [0] = new JniArgumentValue (p0);
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(I)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='isSetImprint' and count(parameter)=0]"
		public virtual unsafe bool IsSetImprint {
			// The Register attribute ties this getter to Java isSetImprint()Z and names the
			// handler getter that Java uses to call back.
			[Register ("isSetImprint", "()Z", "GetIsSetImprintHandler")]
			get {
				// "name.signature" is the key that _members uses to find and cache the Java method
				// ID.
				const string __id = "isSetImprint.()Z";
				try {
					// The call dispatches virtually, so a Java subclass override of isSetImprint
					// answers.
					bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='isSetMsg' and count(parameter)=0]"
		public virtual unsafe bool IsSetMsg {
			// Bound to Java isSetMsg()Z through GetIsSetMsgHandler.
			[Register ("isSetMsg", "()Z", "GetIsSetMsgHandler")]
			get {
				const string __id = "isSetMsg.()Z";
				try {
					bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='isSetResp_code' and count(parameter)=0]"
		public virtual unsafe bool IsSetResp_code {
			// Bound to Java isSetResp_code()Z through GetIsSetResp_codeHandler.
			[Register ("isSetResp_code", "()Z", "GetIsSetResp_codeHandler")]
			get {
				const string __id = "isSetResp_code.()Z";
				try {
					bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='getMsg' and count(parameter)=0]"
		public virtual unsafe string Msg {
			// Bound to Java getMsg. The result is a Java String reference.
			[Register ("getMsg", "()Ljava/lang/String;", "GetGetMsgHandler")]
			get {
				const string __id = "getMsg.()Ljava/lang/String;";
				try {
					JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetString takes over the returned local reference and frees it. A null Java
					// string gives a null managed string.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='getResp_code' and count(parameter)=0]"
		public virtual unsafe int Resp_code {
			// Bound to Java getResp_code()I. Unlike RespCode, this reads through the method
			// instead of the field.
			[Register ("getResp_code", "()I", "GetGetResp_codeHandler")]
			get {
				const string __id = "getResp_code.()I";
				try {
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='clear' and count(parameter)=0]"
		[Register ("clear", "()V", "GetClearHandler")]
		public virtual unsafe void Clear ()
		{
			// Virtually invokes Java clear, which takes no arguments.
			const string __id = "clear.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='deepCopy' and count(parameter)=0]"
		[Register ("deepCopy", "()Lcom/umeng/commonsdk/statistics/proto/Response;", "GetDeepCopyHandler")]
		public virtual unsafe global::Com.Umeng.Commonsdk.Statistics.Proto.Response DeepCopy ()
		{
			const string __id = "deepCopy.()Lcom/umeng/commonsdk/statistics/proto/Response;";
			try {
				// deepCopy returns a local reference to a Java Response.
				JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetObject reuses a registered managed peer if there is one and otherwise makes a
				// wrapper. Either way it takes ownership of the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='setImprintIsSet' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setImprintIsSet", "(Z)V", "GetSetImprintIsSet_ZHandler")]
		public virtual unsafe void SetImprintIsSet (bool p0)
		{
			const string __id = "setImprintIsSet.(Z)V";
			try {
				// A single stack-allocated argument slot holds the bool for the duration of the
				// call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='setMsg' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setMsg", "(Ljava/lang/String;)Lcom/umeng/commonsdk/statistics/proto/Response;", "GetSetMsg_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Umeng.Commonsdk.Statistics.Proto.Response SetMsg (string p0)
		{
			const string __id = "setMsg.(Ljava/lang/String;)Lcom/umeng/commonsdk/statistics/proto/Response;";
			// The Java string is created before the try, so the finally block frees it even when
			// the invocation throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps whatever Response the Java setMsg returns, reusing its managed peer if one
				// is registered.
				return global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Java does not take ownership of the argument string. Deleting it here keeps
				// repeated calls from piling up local references.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='setMsgIsSet' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setMsgIsSet", "(Z)V", "GetSetMsgIsSet_ZHandler")]
		public virtual unsafe void SetMsgIsSet (bool p0)
		{
			// Passes the bool flag to Java setMsgIsSet through one argument slot.
			const string __id = "setMsgIsSet.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='setResp_code' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setResp_code", "(I)Lcom/umeng/commonsdk/statistics/proto/Response;", "GetSetResp_code_IHandler")]
		public virtual unsafe global::Com.Umeng.Commonsdk.Statistics.Proto.Response SetResp_code (int p0)
		{
			// Bound to Java setResp_code, which takes an int and returns a Response.
			const string __id = "setResp_code.(I)Lcom/umeng/commonsdk/statistics/proto/Response;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned Java object is wrapped with TransferLocalRef, so the wrapper owns
				// the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Proto.Response> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='setResp_codeIsSet' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setResp_codeIsSet", "(Z)V", "GetSetResp_codeIsSet_ZHandler")]
		public virtual unsafe void SetResp_codeIsSet (bool p0)
		{
			// Passes the bool flag to Java setResp_codeIsSet.
			const string __id = "setResp_codeIsSet.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='unsetImprint' and count(parameter)=0]"
		[Register ("unsetImprint", "()V", "GetUnsetImprintHandler")]
		public virtual unsafe void UnsetImprint ()
		{
			// Virtually invokes Java unsetImprint, which takes no arguments.
			const string __id = "unsetImprint.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='unsetMsg' and count(parameter)=0]"
		[Register ("unsetMsg", "()V", "GetUnsetMsgHandler")]
		public virtual unsafe void UnsetMsg ()
		{
			// Virtually invokes Java unsetMsg, which takes no arguments.
			const string __id = "unsetMsg.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='unsetResp_code' and count(parameter)=0]"
		[Register ("unsetResp_code", "()V", "GetUnsetResp_codeHandler")]
		public virtual unsafe void UnsetResp_code ()
		{
			// Virtually invokes Java unsetResp_code, which takes no arguments.
			const string __id = "unsetResp_code.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.umeng.commonsdk.statistics.proto']/class[@name='Response']/method[@name='validate' and count(parameter)=0]"
		[Register ("validate", "()V", "GetValidateHandler")]
		public virtual unsafe void Validate ()
		{
			// Virtually invokes Java validate. A Java exception thrown there comes back to the
			// caller as a managed exception.
			const string __id = "validate.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// One member table per type, shared by every instance, that maps the JNI class name to
		/// this managed type. Every field, method and constructor call above looks up and caches
		/// its JNI IDs through this table.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/umeng/commonsdk/statistics/proto/Response", typeof (global::Com.Umeng.Commonsdk.Statistics.Proto.Response));
	}
}
