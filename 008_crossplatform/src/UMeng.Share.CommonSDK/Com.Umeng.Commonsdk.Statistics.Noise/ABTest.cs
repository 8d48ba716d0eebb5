/*
 * Binds the Java ABTest class so managed code can read its experiment state and report experiment
 * changes. Each member comes as a set: a Register attribute naming the Java method and a handler
 * getter, a static delegate built on first request, an n_ entry that Java calls when a managed
 * subclass overrides the member, and the public virtual member that calls into Java through
 * _members. Strings cross the boundary as Java string references that each side creates or frees;
 * ints and bools pass directly.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Umeng.Commonsdk.Statistics.Noise
{
    [global::Android.Runtime.Register("com/umeng/commonsdk/statistics/noise/ABTest", DoNotGenerateAcw = true)]
    public partial class ABTest : global::Java.Lang.Object
    {
        /// <summary>
        /// Shared lookup table for the Java class; every getter and method below resolves its Java
        /// method through it by the name-and-signature id string, and the static GetService and
        /// Validate use it as well.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/umeng/commonsdk/statistics/noise/ABTest", typeof(ABTest));

        /// <summary>
        /// Handle of the Java class as resolved by _members; no separate reference is kept.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the base class which Java class and managed type
        /// this binding stands for.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used when wrapping an existing Java instance, as GetService's GetObject call does;
        /// transfer says whether the wrapper takes ownership of the handle.
        /// </summary>
        protected ABTest(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        static Delegate cb_getGroup;
        /// <summary>
        /// Builds the delegate for n_GetGroup on first request and reuses it; this method's name is
        /// the third argument of the getGroup Register attribute, by which the runtime finds it.
        /// </summary>
        static Delegate GetGetGroupHandler()
        {
            if (cb_getGroup == null)
                cb_getGroup = JNINativeWrapper.CreateDelegate((global::System.Func<global::System.IntPtr, global::System.IntPtr, int>)n_GetGroup);
            return cb_getGroup;
        }

        /// <summary>
        /// Java calls this with its own this; DoNotTransfer leaves that reference owned by Java,
        /// and the call is routed to the managed Group, which may be an override.
        /// </summary>
        static int n_GetGroup(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Commonsdk.Statistics.Noise.ABTest __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.ABTest>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Group;
        }

        public virtual unsafe int Group
        {
            [global::Android.Runtime.Register("getGroup", "()I", "GetGetGroupHandler")]
            get
            {
                const string __id = "getGroup.()I";

                try
                {
                    // Passing this lets the call dispatch virtually on a bound instance but go
                    // straight to the Java implementation when this is a managed subclass, so an
                    // override calling base does not loop back into itself.
                    var __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
        }

        static Delegate cb_getGroupInfo;
        static Delegate GetGetGroupInfoHandler()
        {
            if (cb_getGroupInfo == null)
                cb_getGroupInfo = JNINativeWrapper.CreateDelegate((global::System.Func<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>)n_GetGroupInfo);
            return cb_getGroupInfo;
        }

        static IntPtr n_GetGroupInfo(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Commonsdk.Statistics.Noise.ABTest __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.ABTest>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed string is copied into a new Java string whose local reference becomes
            // the return value for Java.
            return JNIEnv.NewString(__this.GroupInfo);
        }

        public virtual unsafe string GroupInfo
        {
            [global::Android.Runtime.Register("getGroupInfo", "()Ljava/lang/String;", "GetGetGroupInfoHandler")]
            get
            {
                const string __id = "getGroupInfo.()Ljava/lang/String;";

                try
                {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // TransferLocalRef converts the returned Java string and frees its local
                    // reference; a null Java result comes back as null.
                    return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        static Delegate cb_isInTest;
        static Delegate GetIsInTestHandler()
        {
            if (cb_isInTest == null)
                cb_isInTest = JNINativeWrapper.CreateDelegate((global::System.Func<global::System.IntPtr, global::System.IntPtr, bool>)n_IsInTest);
            return cb_isInTest;
        }

        static bool n_IsInTest(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Commonsdk.Statistics.Noise.ABTest __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.ABTest>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The result goes back to Java as a plain boolean, so no reference needs freeing.
            return __this.IsInTest;
        }

        public virtual unsafe bool IsInTest
        {
            [global::Android.Runtime.Register("isInTest", "()Z", "GetIsInTestHandler")]
            get
            {
                const string __id = "isInTest.()Z";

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

        static Delegate cb_getTestInterval;
        static Delegate GetGetTestIntervalHandler()
        {
            if (cb_getTestInterval == null)
                cb_getTestInterval = JNINativeWrapper.CreateDelegate((global::System.Func<global::System.IntPtr, global::System.IntPtr, int>)n_GetTestInterval);
            return cb_getTestInterval;
        }

        static int n_GetTestInterval(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Commonsdk.Statistics.Noise.ABTest __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.ABTest>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.TestInterval;
        }

        public virtual unsafe int TestInterval
        {
            [global::Android.Runtime.Register("getTestInterval", "()I", "GetGetTestIntervalHandler")]
            get
            {
                const string __id = "getTestInterval.()I";

                try
                {
                    // The interval is read from Java as a 32-bit int on each access; nothing is
                    // cached on the managed side.
                    var __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
        }

        static Delegate cb_getTestName;
        static Delegate GetGetTestNameHandler()
        {
            if (cb_getTestName == null)
                cb_getTestName = JNINativeWrapper.CreateDelegate((global::System.Func<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>)n_GetTestName);
            return cb_getTestName;
        }

        static IntPtr n_GetTestName(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Commonsdk.Statistics.Noise.ABTest __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.ABTest>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // A new Java string is created on every call from Java; once returned, its local
            // reference belongs to the Java caller.
            return JNIEnv.NewString(__this.TestName);
        }

        public virtual unsafe string TestName
        {
            [global::Android.Runtime.Register("getTestName", "()Ljava/lang/String;", "GetGetTestNameHandler")]
            get
            {
                const string __id = "getTestName.()Ljava/lang/String;";

                try
                {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Each handler getter caches its delegate in its own static field, so the native wrapper
        /// is built only once per member.
        /// </summary>
        static Delegate cb_getTestPolicy;
        static Delegate GetGetTestPolicyHandler()
        {
            if (cb_getTestPolicy == null)
                cb_getTestPolicy = JNINativeWrapper.CreateDelegate((global::System.Func<global::System.IntPtr, global::System.IntPtr, int>)n_GetTestPolicy);
            return cb_getTestPolicy;
        }

        static int n_GetTestPolicy(IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Umeng.Commonsdk.Statistics.Noise.ABTest __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.ABTest>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.TestPolicy;
        }

        public virtual unsafe int TestPolicy
        {
            [global::Android.Runtime.Register("getTestPolicy", "()I", "GetGetTestPolicyHandler")]
            get
            {
                const string __id = "getTestPolicy.()I";

                try
                {
                    // TestPolicy is an int read fresh from Java on every access.
                    var __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                    return __rm;
                }
                finally
                {
                }
            }
        }

        static Delegate cb_onExperimentChanged_Ljava_lang_String_I;
        static Delegate GetOnExperimentChanged_Ljava_lang_String_IHandler()
        {
            if (cb_onExperimentChanged_Ljava_lang_String_I == null)
                cb_onExperimentChanged_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate((global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr, int>)n_OnExperimentChanged_Ljava_lang_String_I);
            return cb_onExperimentChanged_Ljava_lang_String_I;
        }

        /// <summary>
        /// Entry from Java for onExperimentChanged: the string argument is converted without taking
        /// its reference, while the int arrives as is.
        /// </summary>
        static void n_OnExperimentChanged_Ljava_lang_String_I(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
        {
            global::Com.Umeng.Commonsdk.Statistics.Noise.ABTest __this = global::Java.Lang.Object.GetObject<global::Com.Umeng.Commonsdk.Statistics.Noise.ABTest>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.OnExperimentChanged(p0, p1);
        }

        /// <summary>
        /// Virtual so a managed subclass can override it; Java then reaches the override through
        /// n_OnExperimentChanged_Ljava_lang_String_I.
        /// </summary>
        [global::Android.Runtime.Register("onExperimentChanged", "(Ljava/lang/String;I)V", "GetOnExperimentChanged_Ljava_lang_String_IHandler")]
        public virtual unsafe void OnExperimentChanged(string p0, int p1)
        {
            const string __id = "onExperimentChanged.(Ljava/lang/String;I)V";
            // The Java string is created before the try, so finally deletes only a reference that
            // exists.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(native_p0);
                // Argument order follows the signature (Ljava/lang/String;I)V: string first, int
                // second.
                __args[1] = new JniArgumentValue(p1);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }
    }
}
