/*
 * Wraps a Java object that implements the imprint-change callback interface so managed code can
 * call its onImprintValueChanged, and lets Java calls reach a managed implementation through
 * n_OnImprintValueChanged. The constructor checks the handle's type and keeps a global reference
 * to the object's class. OnImprintValueChanged uses that reference to look up and cache the method
 * ID, and Dispose releases it.
 */
using System;
using Android.Runtime;
using Java.Interop;

using Object = Java.Lang.Object;

namespace Com.Umeng.Commonsdk.Statistics.Internal
{
    /// <summary>
    /// Registered against the Java interface name with DoNotGenerateAcw, so no Java callable
    /// wrapper is produced for this type; it only wraps existing Java objects that implement the
    /// interface.
    /// </summary>
    [global::Android.Runtime.Register("com/umeng/commonsdk/statistics/internal/UMImprintChangeCallback", DoNotGenerateAcw = true)]
    internal class IUMImprintChangeCallbackInvoker : global::Java.Lang.Object, IUMImprintChangeCallback
    {
        internal static readonly JniPeerMembers _members = new JniPeerMembers("com/umeng/commonsdk/statistics/internal/UMImprintChangeCallback", typeof(IUMImprintChangeCallbackInvoker));

        /// <summary>
        /// Global reference to the runtime class of the wrapped object, set in the constructor and
        /// used for method lookups; Dispose frees it and resets it to zero.
        /// </summary>
        IntPtr class_ref;

        static IntPtr java_class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        public static new IUMImprintChangeCallback GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return Object.GetObject<IUMImprintChangeCallback>(handle, transfer);
        }

        static IntPtr Validate(IntPtr handle)
        {
            // Rejects handles whose Java object does not implement the callback interface, so a
            // wrong object fails at construction with InvalidCastException instead of on the first
            // call.
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                    JNIEnv.GetClassNameFromInstance(handle), "com.umeng.commonsdk.statistics.internal.UMImprintChangeCallback"));
            return handle;
        }

        protected override void Dispose(bool disposing)
        {
            // The zero check and reset let Dispose run more than once without deleting the same
            // global reference twice.
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        public IUMImprintChangeCallbackInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            // The class comes back as a local reference; it is promoted to a global one so it
            // outlives this native frame, then the local one is deleted.
            IntPtr local_ref = JNIEnv.GetObjectClass(((global::Java.Lang.Object)this).Handle);
            class_ref = JNIEnv.NewGlobalRef(local_ref);
            JNIEnv.DeleteLocalRef(local_ref);
        }

        static Delegate cb_onImprintValueChanged_Ljava_lang_String_Ljava_lang_String_;
        /// <summary>
        /// Creates the delegate wrapping n_OnImprintValueChanged on first request and keeps it for
        /// later calls.
        /// </summary>
        static Delegate GetOnImprintValueChanged_Ljava_lang_String_Ljava_lang_String_Handler()
        {
            if (cb_onImprintValueChanged_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_onImprintValueChanged_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>)n_OnImprintValueChanged_Ljava_lang_String_Ljava_lang_String_);
            return cb_onImprintValueChanged_Ljava_lang_String_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry from Java: turns the raw this and string handles into managed values without
        /// taking ownership, since the caller still owns them, then calls the managed
        /// implementation.
        /// </summary>
        static void n_OnImprintValueChanged_Ljava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Com.Umeng.Commonsdk.Statistics.Internal.IUMImprintChangeCallback __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Internal.IUMImprintChangeCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.OnImprintValueChanged(p0, p1);
        }

        IntPtr id_onImprintValueChanged_Ljava_lang_String_Ljava_lang_String_;
        public unsafe void OnImprintValueChanged(string p0, string p1)
        {
            // The method ID is looked up once against class_ref and cached per instance.
            if (id_onImprintValueChanged_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_onImprintValueChanged_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "onImprintValueChanged", "(Ljava/lang/String;Ljava/lang/String;)V");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue(native_p1);
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_onImprintValueChanged_Ljava_lang_String_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef(native_p0);
            JNIEnv.DeleteLocalRef(native_p1);
        }
    }
}
