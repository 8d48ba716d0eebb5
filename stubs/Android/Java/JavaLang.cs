// Stand-in for Mono.Android's Java.Lang / Java.IO / Java.Util / Org.Json / Javax.Microedition.Khronos.Opengles types
// that parts 004, 007 and 008 use. Java.Lang.Object is the managed peer of an instance in the reference table of
// Runtime/Jni.cs (there is no JVM).
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));
        IntPtr handle;

        // A managed subclass (listener, dependency service, activity): its Java side is a new instance of its ACW class.
        public Object()
        {
            // Each call makes a new Java instance; unlike Mono.Android, no Java constructor runs.
            // A type without [Register] gets the class name "mono/" plus its full name with dots
            // made slashes.
            var local = JniHandles.NewRef(new JavaInstance(JniHandles.JavaNameOf(GetType())));
            SetHandle(local, JniHandleOwnership.TransferLocalRef);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public IntPtr Handle => handle;

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;

        protected virtual global::System.Type ThresholdType => JniPeerMembers.ManagedPeerType;

        // Takes a global reference to the instance behind `value` and becomes its managed peer.
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
            {
                JniHandles.SetPeer(JniHandles.Get(handle), null);
                JniHandles.Delete(handle);
            }
            handle = IntPtr.Zero;
            if (value == IntPtr.Zero)
                return;
            var target = JniHandles.Get(value);
            handle = transfer == JniHandleOwnership.TransferGlobalRef ? value : JniHandles.NewRef(target);
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JniHandles.Delete(value);
            JniHandles.SetPeer(target, this);
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return (T)JniHandles.ToPeer(handle, transfer, typeof(T));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            SetHandle(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        }
    }

    [Register("java/lang/Enum", DoNotGenerateAcw = true)]
    public abstract class Enum : Object
    {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    // As in Mono.Android, a Java throwable is a .NET exception.
    [Register("java/lang/Throwable", DoNotGenerateAcw = true)]
    public class Throwable : global::System.Exception, IJavaObject
    {
        /// <summary>
        /// The helper Object takes its class from its own [Register] attribute, so the Java
        /// instance behind every Throwable here is of class java/lang/Object, not
        /// java/lang/Throwable or a subclass as in Mono.Android. The message lives only on the .NET
        /// exception.
        /// </summary>
        readonly Object peer = new Object();

        public Throwable(string message)
            : base(message)
        {
        }

        public IntPtr Handle => peer.Handle;

        public void Dispose()
        {
            peer.Dispose();
        }
    }

    [Register("java/lang/Cloneable", "", "Java.Lang.ICloneableInvoker")]
    public interface ICloneable : IJavaObject
    {
    }
}

namespace Java.IO
{
    [Register("java/io/Serializable", "", "Java.IO.ISerializableInvoker")]
    public interface ISerializable : IJavaObject
    {
    }

    [Register("java/io/File", DoNotGenerateAcw = true)]
    public class File : Java.Lang.Object
    {
        protected File(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}

namespace Java.Util
{
    [Register("java/util/Locale", DoNotGenerateAcw = true)]
    public sealed class Locale : Java.Lang.Object
    {
        internal Locale(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    [Register("java/util/Properties", DoNotGenerateAcw = true)]
    public class Properties : Java.Lang.Object
    {
        protected Properties(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}

namespace Org.Json
{
    [Register("org/json/JSONObject", DoNotGenerateAcw = true)]
    public class JSONObject : Java.Lang.Object
    {
        protected JSONObject(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}

namespace Javax.Microedition.Khronos.Opengles
{
    [Register("javax/microedition/khronos/opengles/GL10", "", "")]
    public interface IGL10 : IJavaObject
    {
    }
}
