/*
 * Binds the Java Defcon class, exposing whether it is open, a read-write level and two long
 * intervals. Each member pairs a cached static delegate and an n_ entry, used when Java calls a
 * member a managed subclass overrides, with a public virtual member that calls the Java method
 * through _members. Level is the one writable member: its setter sends the value as a single int
 * argument to setLevel.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Commonsdk.Statistics.Noise
{
    [global::Android.Runtime.Register("com/umeng/commonsdk/statistics/noise/Defcon", DoNotGenerateAcw = true)]
    public partial class Defcon : global::Java.Lang.Object
    {
        /// <summary>
        /// Lookup table for the Java class; members find their Java method by id strings such as
        /// "isOpen.()Z".
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/umeng/commonsdk/statistics/noise/Defcon", typeof(Defcon));

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass
        {
            // Same handle as class_ref, given to the base class as its threshold class.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java Defcon; GetService reaches it through GetObject with
        /// TransferLocalRef, which gives this wrapper ownership of the reference.
        /// </summary>
        protected Defcon(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        static Delegate cb_isOpen;
        static Delegate GetIsOpenHandler()
        {
            // The delegate is built only when first requested, then kept in cb_isOpen for every
            // later request.
            if (cb_isOpen == null)
                cb_isOpen = JNINativeWrapper.CreateDelegate((global::System.Func<global::System.IntPtr, global::System.IntPtr, bool>)n_IsOpen);
            return cb_isOpen;
        }

        static bool n_IsOpen(IntPtr jnienv, IntPtr native__this)
        {
            // Java keeps ownership of its this reference, hence DoNotTransfer.
            global::Com.Umeng.Commonsdk.Statistics.Noise.Defcon __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.Defcon>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsOpen;
        }

        public virtual unsafe bool IsOpen
        {
            [Register("isOpen", "()Z", "GetIsOpenHandler")]
            get
            {
                const string __id = "isOpen.()Z";

                try
                {
                    // No arguments are needed, so null is passed for the argument array.
                    var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// getLevel and setLevel each have their own cached delegate and handler, since the runtime
        /// registers them separately.
        /// </summary>
        static Delegate cb_getLevel;
        static Delegate GetGetLevelHandler()
        {
            if (cb_getLevel == null)
                cb_getLevel = JNINativeWrapper.CreateDelegate((global::System.Func<global::System.IntPtr, global::System.IntPtr, int>)n_GetLevel);
            return cb_getLevel;
        }

        static int n_GetLevel(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Commonsdk.Statistics.Noise.Defcon __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.Defcon>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Level;
        }

        /// <summary>
        /// The setter handler is separate from the getter's because setLevel has its own native
        /// signature taking one int.
        /// </summary>
        static Delegate cb_setLevel_I;
        static Delegate GetSetLevel_IHandler()
        {
            if (cb_setLevel_I == null)
                cb_setLevel_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetLevel_I);
            return cb_setLevel_I;
        }

        static void n_SetLevel_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::Com.Umeng.Commonsdk.Statistics.Noise.Defcon __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.Defcon>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Assigning Level runs the managed setter, which may be a subclass override.
            __this.Level = p0;
        }

        public virtual unsafe int Level
        {
            [Register("getLevel", "()I", "GetGetLevelHandler")]
            get
            {
                const string __id = "getLevel.()I";

                try
                {
                    // Each read of Level calls getLevel on Java; nothing is stored on the managed
                    // side.
                    var __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
            [Register("setLevel", "(I)V", "GetSetLevel_IHandler")]
            set
            {
                // The id combines method name and JNI signature, so the setter resolves
                // setLevel(int) and no other overload.
                const string __id = "setLevel.(I)V";

                try
                {
                    // One slot holds the int value; stackalloc keeps it on the stack for the
                    // duration of the call.
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
                }
                finally
                {
                }
            }
        }

        static Delegate cb_getReqInterval;
        static Delegate GetGetReqIntervalHandler()
        {
            if (cb_getReqInterval == null)
                cb_getReqInterval = JNINativeWrapper.CreateDelegate((global::System.Func<global::System.IntPtr, global::System.IntPtr, long>)n_GetReqInterval);
            return cb_getReqInterval;
        }

        /// <summary>
        /// Java reads the interval through this entry as a 64-bit long, matching the J in the
        /// signature.
        /// </summary>
        static long n_GetReqInterval(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Commonsdk.Statistics.Noise.Defcon __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.Defcon>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.ReqInterval;
        }

        public virtual unsafe long ReqInterval
        {
            [Register("getReqInterval", "()J", "GetGetReqIntervalHandler")]
            get
            {
                const string __id = "getReqInterval.()J";

                try
                {
                    // The long result is returned unchanged; no unit conversion happens here.
                    var __rm = _members.InstanceMethods.InvokeVirtualInt64Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
        }

        static Delegate cb_getRetryInterval;
        static Delegate GetGetRetryIntervalHandler()
        {
            if (cb_getRetryInterval == null)
                cb_getRetryInterval = JNINativeWrapper.CreateDelegate((global::System.Func<global::System.IntPtr, global::System.IntPtr, long>)n_GetRetryInterval);
            return cb_getRetryInterval;
        }

        /// <summary>
        /// Entry from Java for getRetryInterval, routed to the managed RetryInterval.
        /// </summary>
        static long n_GetRetryInterval(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Commonsdk.Statistics.Noise.Defcon __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.Defcon>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.RetryInterval;
        }

        public virtual unsafe long RetryInterval
        {
            [Register("getRetryInterval", "()J", "GetGetRetryIntervalHandler")]
            get
            {
                const string __id = "getRetryInterval.()J";

                try
                {
                    // Read from Java on each access; values are not cached.
                    var __rm = _members.InstanceMethods.InvokeVirtualInt64Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
        }
    }
}
