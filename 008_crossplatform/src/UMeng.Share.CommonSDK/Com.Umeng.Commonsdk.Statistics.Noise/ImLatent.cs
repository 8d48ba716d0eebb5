/*
 * Binds the Java ImLatent class, which reports delay and elapsed times as longs and whether
 * latency is active, and offers latentDeactivite and shouldStartLatency calls. Every member
 * follows one pattern: a static delegate built once on demand, an n_ entry Java uses when a
 * managed subclass overrides the member, and a public virtual member that calls the Java method
 * through _members with no arguments. Instances come from the static GetService, which wraps the
 * Java object via the protected constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Commonsdk.Statistics.Noise
{
    [global::Android.Runtime.Register("com/umeng/commonsdk/statistics/noise/ImLatent", DoNotGenerateAcw = true)]
    public partial class ImLatent : global::Java.Lang.Object
    {
        /// <summary>
        /// Java class lookup table shared by every member below and by GetService; each call
        /// resolves its method from the name-and-signature id.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/umeng/commonsdk/statistics/noise/ImLatent", typeof(ImLatent));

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
            // ThresholdClass and ThresholdType give the base class the Java class handle and
            // managed type of this binding.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Called when the runtime wraps an existing Java ImLatent; transfer decides whether this
        /// wrapper owns the handle.
        /// </summary>
        protected ImLatent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        static Delegate cb_getDelayTime;
        static Delegate GetGetDelayTimeHandler()
        {
            // Created on first request and reused; the handler name matches the one in the
            // getDelayTime Register attribute.
            if (cb_getDelayTime == null)
                cb_getDelayTime = JNINativeWrapper.CreateDelegate((global::System.Func<global::System.IntPtr, global::System.IntPtr, long>)n_GetDelayTime);
            return cb_getDelayTime;
        }

        static long n_GetDelayTime(IntPtr jnienv, IntPtr native__this)
        {
            // Wraps Java's this without taking ownership and forwards to the managed DelayTime.
            global::Com.Umeng.Commonsdk.Statistics.Noise.ImLatent __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.ImLatent>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.DelayTime;
        }

        public virtual unsafe long DelayTime
        {
            [Register("getDelayTime", "()J", "GetGetDelayTimeHandler")]
            get
            {
                const string __id = "getDelayTime.()J";

                try
                {
                    // The long comes straight from getDelayTime, with no conversion or caching
                    // here.
                    var __rm = _members.InstanceMethods.InvokeVirtualInt64Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
        }

        static Delegate cb_getElapsedTime;
        static Delegate GetGetElapsedTimeHandler()
        {
            if (cb_getElapsedTime == null)
                cb_getElapsedTime = JNINativeWrapper.CreateDelegate((global::System.Func<global::System.IntPtr, global::System.IntPtr, long>)n_GetElapsedTime);
            return cb_getElapsedTime;
        }

        static long n_GetElapsedTime(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Commonsdk.Statistics.Noise.ImLatent __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.ImLatent>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Java reads the managed ElapsedTime through this entry as a long.
            return __this.ElapsedTime;
        }

        public virtual unsafe long ElapsedTime
        {
            [Register("getElapsedTime", "()J", "GetGetElapsedTimeHandler")]
            get
            {
                const string __id = "getElapsedTime.()J";

                try
                {
                    // Queried from Java on every access; the managed side stores nothing.
                    var __rm = _members.InstanceMethods.InvokeVirtualInt64Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
        }

        static Delegate cb_isLatentActivite;
        static Delegate GetIsLatentActiviteHandler()
        {
            // Cached in cb_isLatentActivite so the wrapper delegate is built once.
            if (cb_isLatentActivite == null)
                cb_isLatentActivite = JNINativeWrapper.CreateDelegate((global::System.Func<global::System.IntPtr, global::System.IntPtr, bool>)n_IsLatentActivite);
            return cb_isLatentActivite;
        }

        static bool n_IsLatentActivite(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Commonsdk.Statistics.Noise.ImLatent __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.ImLatent>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsLatentActivite;
        }

        /// <summary>
        /// The property name keeps the Java spelling isLatentActivite, which the Register attribute
        /// must match exactly.
        /// </summary>
        public virtual unsafe bool IsLatentActivite
        {
            [Register("isLatentActivite", "()Z", "GetIsLatentActiviteHandler")]
            get
            {
                const string __id = "isLatentActivite.()Z";

                try
                {
                    var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// An Action delegate, not a Func, because latentDeactivite returns void.
        /// </summary>
        static Delegate cb_latentDeactivite;
        static Delegate GetLatentDeactiviteHandler()
        {
            if (cb_latentDeactivite == null)
                cb_latentDeactivite = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr>)n_LatentDeactivite);
            return cb_latentDeactivite;
        }

        static void n_LatentDeactivite(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Commonsdk.Statistics.Noise.ImLatent __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.ImLatent>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Forwards Java's call to the managed LatentDeactivite, which a subclass may override.
            __this.LatentDeactivite();
        }

        [Register("latentDeactivite", "()V", "GetLatentDeactiviteHandler")]
        public virtual unsafe void LatentDeactivite()
        {
            const string __id = "latentDeactivite.()V";

            try
            {
                // No arguments and no result; null stands for the empty argument list.
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
            }
            finally
            {
            }
        }

        static Delegate cb_shouldStartLatency;
        static Delegate GetShouldStartLatencyHandler()
        {
            if (cb_shouldStartLatency == null)
                cb_shouldStartLatency = JNINativeWrapper.CreateDelegate((global::System.Func<global::System.IntPtr, global::System.IntPtr, bool>)n_ShouldStartLatency);
            return cb_shouldStartLatency;
        }

        static bool n_ShouldStartLatency(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Commonsdk.Statistics.Noise.ImLatent __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.ImLatent>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The boolean result of the managed ShouldStartLatency goes back to Java as is.
            return __this.ShouldStartLatency();
        }

        [Register("shouldStartLatency", "()Z", "GetShouldStartLatencyHandler")]
        public virtual unsafe bool ShouldStartLatency()
        {
            const string __id = "shouldStartLatency.()Z";

            try
            {
                // Invoked virtually on a bound instance; for a managed subclass the call goes to
                // the Java implementation directly, so an override calling base does not recurse.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                return __rm;
            }
            finally
            {
            }
        }
    }
}
