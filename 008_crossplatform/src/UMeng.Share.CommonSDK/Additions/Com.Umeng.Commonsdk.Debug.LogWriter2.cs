/*
 * Wraps a Java class as a managed peer that implements the two-string log interface. The
 * constructor creates the Java object when no handle exists yet. Log marshals both strings into
 * JNI local references and calls the Java log method. Calls arriving from Java go through a cached
 * native delegate, which finds the managed peer and dispatches to the virtual Log, so a subclass
 * override receives them.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Commonsdk.Debug
{
    [Register("com/umeng/commonsdk/debug/W", DoNotGenerateAcw = true)]
    public class LogWriter2 : global::Java.Lang.Object, IUInterface
    {
        /// <summary>
        /// Created lazily by the handler method below and then reused for every later request.
        /// </summary>
        static Delegate cb_log_Ljava_lang_String_Ljava_lang_String_;

        /// <summary>
        /// Shared by all instances and bound to the Java class named here; every handle, type and
        /// method lookup below goes through it.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/umeng/commonsdk/debug/W", typeof(LogWriter2));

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

        protected LogWriter2(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe LogWriter2() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when a handle is already attached, so this peer never gets a second
            // Java instance.
            if (Handle != IntPtr.Zero)
                return;

            JniObjectReference instance = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            // The handle is attached between the two creation steps so the managed peer is known
            // before the Java constructor finishes.
            SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        static Delegate GetLog_Ljava_lang_String_Ljava_lang_String_Handler()
        {
            if (cb_log_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_log_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr>(n_Log_Ljava_lang_String_Ljava_lang_String_));
            return cb_log_Ljava_lang_String_Ljava_lang_String_;
        }

        static void n_Log_Ljava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            // Looks up the managed peer for the Java object; DoNotTransfer leaves all three
            // references owned by the JNI caller.
            LogWriter2 writer = global::Java.Lang.Object.GetObject<LogWriter2>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string tag = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            string message = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            writer.Log(tag, message);
        }

        [Register("log", "(Ljava/lang/String;Ljava/lang/String;)V", "GetLog_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual unsafe void Log(string p0, string p1)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = new JniArgumentValue(native_p0);
                args[1] = new JniArgumentValue(native_p1);
                _members.InstanceMethods.InvokeVirtualVoidMethod("log.(Ljava/lang/String;Ljava/lang/String;)V", this, args);
            }
            finally
            {
                // Runs even when the Java call throws, so the two local references don't pile up
                // across repeated calls.
                JNIEnv.DeleteLocalRef(native_p0);
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }
    }
}
