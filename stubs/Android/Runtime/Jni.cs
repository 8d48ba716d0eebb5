// Stand-in for Mono.Android's JNI layer (Android.Runtime: JNIEnv, JValue, JNINativeWrapper, JniHandleOwnership,
// IJavaObject, RegisterAttribute, Extensions.JavaCast, JavaArray, JavaDictionary, XAPeerMembers). There is no JVM on
// this device: a JNI handle is a reference into an in-process table of "Java" values (strings, arrays, maps, class
// objects and plain instances that keep their fields in a dictionary). Java methods have no body here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor
        | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
            : this(name)
        {
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    // A Java object without a JVM: its class name and its instance fields.
    internal sealed class JavaInstance
    {
        public readonly string ClassName;
        public readonly Dictionary<string, object> Fields = new Dictionary<string, object>();

        public JavaInstance(string className)
        {
            ClassName = className;
        }
    }

    // A java.lang.Class: its name and its static fields.
    internal sealed class JavaClass
    {
        public readonly string Name;
        public readonly Dictionary<string, object> StaticFields = new Dictionary<string, object>();

        public JavaClass(string name)
        {
            Name = name;
        }
    }

    // The reference table: every handle (local or global) points at one Java value; several handles may share it.
    internal static class JniHandles
    {
        static readonly object gate = new object();
        static readonly Dictionary<IntPtr, object> refs = new Dictionary<IntPtr, object>();
        static readonly Dictionary<object, Java.Lang.Object> peers = new Dictionary<object, Java.Lang.Object>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<string, JavaClass> classes = new Dictionary<string, JavaClass>();
        static long next;

        public static IntPtr NewRef(object target)
        {
            if (target == null)
                return IntPtr.Zero;
            // Handles are just increasing counters in one table. Local and global references are
            // the same kind here, and a local reference is not freed when a call returns: it stays
            // live until Delete removes it.
            var handle = new IntPtr(Interlocked.Increment(ref next));
            lock (gate)
                refs[handle] = target;
            return handle;
        }

        public static object Get(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (gate)
            {
                if (refs.TryGetValue(handle, out var target))
                    return target;
            }
            throw new ArgumentException($"JNI handle 0x{handle.ToInt64():x} is not a live reference.");
        }

        public static void Delete(IntPtr handle)
        {
            lock (gate)
                refs.Remove(handle);
        }

        public static JavaClass Class(string name)
        {
            lock (gate)
            {
                if (!classes.TryGetValue(name, out var c))
                    classes[name] = c = new JavaClass(name);
                return c;
            }
        }

        public static string ClassNameOf(object target)
        {
            switch (target)
            {
                case JavaInstance i: return i.ClassName;
                case JavaClass _: return "java/lang/Class";
                case string _: return "java/lang/String";
                // An array's class name is "[" followed by the .NET element type name, for example
                // "[Int32" for int[], not a JVM descriptor such as "[I". Any IDictionary counts as
                // java/util/HashMap.
                case Array a: return "[" + a.GetType().GetElementType().Name;
                case IDictionary _: return "java/util/HashMap";
                default: return "java/lang/Object";
            }
        }

        public static void SetPeer(object target, Java.Lang.Object peer)
        {
            lock (gate)
            {
                if (peer == null)
                    peers.Remove(target);
                else
                    peers[target] = peer;
            }
        }

        public static Java.Lang.Object PeerOf(object target)
        {
            lock (gate)
                return target != null && peers.TryGetValue(target, out var p) ? p : null;
        }

        // The Java class name a managed type is registered under ([Register]), or the name an ACW would get.
        public static string JavaNameOf(Type type)
        {
            var reg = type.GetCustomAttribute<RegisterAttribute>(false);
            return reg != null ? reg.Name : "mono/" + type.FullName.Replace('.', '/');
        }

        // Managed peer for a handle: the registered one, or a new wrapper made with the (IntPtr, JniHandleOwnership)
        // constructor (interfaces and abstract classes through their Invoker type, as Mono.Android does).
        public static object ToPeer(IntPtr handle, JniHandleOwnership transfer, Type type)
        {
            if (handle == IntPtr.Zero)
                return null;
            var target = Get(handle);
            object peer = PeerOf(target);
            if (peer == null)
            {
                if (target is string s && type.IsAssignableFrom(typeof(string)))
                    peer = s;
                else
                {
                    var concrete = type;
                    if (type.IsInterface || type.IsAbstract)
                    {
                        var reg = type.GetCustomAttribute<RegisterAttribute>(false);
                        var invoker = reg?.Connector != null && reg.Connector.Length > 0 ? reg.Connector : type.FullName + "Invoker";
                        concrete = type.Assembly.GetType(invoker) ?? throw new InvalidCastException($"No invoker for {type.FullName}.");
                    }
                    peer = Activator.CreateInstance(concrete, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                        new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
                }
            }
            if (transfer != JniHandleOwnership.DoNotTransfer)
                Delete(handle);
            return peer;
        }

        public static bool IsInstanceOf(object target, string className)
        {
            if (target == null)
                return false;
            // No Java superclass or interface hierarchy is known here. Beyond java/lang/Object and
            // the exact class name, a match comes only from the [Register] names on the managed
            // peer's types. So a plain string is not an instance of java/lang/CharSequence, unlike
            // on a JVM.
            if (className == "java/lang/Object" || ClassNameOf(target) == className)
                return true;
            var peer = PeerOf(target);
            if (peer == null)
                return false;
            var type = peer.GetType();
            return type.GetInterfaces().Concat(Ancestors(type)).Any(t => t.GetCustomAttribute<RegisterAttribute>(false)?.Name == className);
        }

        static IEnumerable<Type> Ancestors(Type t)
        {
            for (; t != null; t = t.BaseType)
                yield return t;
        }
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] readonly IntPtr l;

        public JValue(IntPtr value)
        {
            l = value;
        }
    }

    public static class JNIEnv
    {
        public static IntPtr NewString(string text)
        {
            return JniHandles.NewRef(text);
        }

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            var s = (string)JniHandles.Get(value);
            if (transfer != JniHandleOwnership.DoNotTransfer)
                JniHandles.Delete(value);
            return s;
        }

        public static IntPtr NewGlobalRef(IntPtr jobject)
        {
            return JniHandles.NewRef(JniHandles.Get(jobject));
        }

        public static void DeleteGlobalRef(IntPtr jobject)
        {
            // Deleting a local or a global reference is the same operation here, so deleting
            // through the wrong kind raises no error.
            JniHandles.Delete(jobject);
        }

        public static void DeleteLocalRef(IntPtr jobject)
        {
            JniHandles.Delete(jobject);
        }

        public static IntPtr GetObjectClass(IntPtr jobject)
        {
            return JniHandles.NewRef(JniHandles.Class(JniHandles.ClassNameOf(JniHandles.Get(jobject))));
        }

        public static string GetClassNameFromInstance(IntPtr jobject)
        {
            return JniHandles.ClassNameOf(JniHandles.Get(jobject)).Replace('/', '.');
        }

        public static bool IsInstanceOf(IntPtr jobject, IntPtr jclass)
        {
            return JniHandles.IsInstanceOf(JniHandles.Get(jobject), ((JavaClass)JniHandles.Get(jclass)).Name);
        }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
        {
            // Never fails: the method ID is a handle to the string class name + name + signature.
            // On a JVM, GetMethodID throws when the method does not exist.
            return JniHandles.NewRef(((JavaClass)JniHandles.Get(kls)).Name + "." + name + signature);
        }

        // Java methods have no body on this device.
        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            JniHandles.Get(jobject);
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            return value == null ? IntPtr.Zero : JniHandles.NewRef(JniHandles.Get(value.Handle));
        }

        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            if (array_ptr == IntPtr.Zero)
                return null;
            var source = (Array)JniHandles.Get(array_ptr);
            var result = Array.CreateInstance(element_type, source.Length);
            for (int i = 0; i < source.Length; i++)
            {
                var item = source.GetValue(i);
                if (item != null && !element_type.IsInstanceOfType(item))
                    item = typeof(IJavaObject).IsAssignableFrom(element_type)
                        ? JniHandles.ToPeer(JniHandles.NewRef(item), JniHandleOwnership.TransferLocalRef, element_type)
                        : Convert.ChangeType(item, element_type);
                result.SetValue(item, i);
            }
            if (transfer != JniHandleOwnership.DoNotTransfer)
                JniHandles.Delete(array_ptr);
            return result;
        }
    }

    public static class JNINativeWrapper
    {
        // Mono.Android wraps the callback so that exceptions do not cross into Java; nothing calls back here.
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg ?? throw new ArgumentNullException(nameof(dlg));
        }
    }

    public static class JavaArray<T>
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            return (T[])JNIEnv.GetArray(handle, transfer, typeof(T));
        }

        public static IntPtr ToLocalJniHandle(IList<T> value)
        {
            return value == null ? IntPtr.Zero : JniHandles.NewRef(value.ToArray());
        }
    }

    public static class JavaDictionary
    {
        public static IDictionary FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            // Returns the dictionary stored in the table itself, not a JavaDictionary wrapper as
            // Mono.Android does. A change to it therefore shows through every handle to that map.
            var map = (IDictionary)JniHandles.Get(handle);
            if (transfer != JniHandleOwnership.DoNotTransfer && handle != IntPtr.Zero)
                JniHandles.Delete(handle);
            return map;
        }
    }

    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            if (instance == null || instance is TResult)
                return (TResult)instance;
            var target = JniHandles.Get(instance.Handle);
            // For an interface the cast skips the instance check and wraps the object in the
            // interface's Invoker. Mono.Android's JavaCast checks interfaces against the Java
            // class too, and throws InvalidCastException when they don't match.
            if (!typeof(TResult).IsInterface && !JniHandles.IsInstanceOf(target, JniHandles.JavaNameOf(typeof(TResult))))
                throw new InvalidCastException($"Unable to convert instance of type '{instance.GetType()}' to type '{typeof(TResult)}'.");
            return (TResult)JniHandles.ToPeer(instance.Handle, JniHandleOwnership.DoNotTransfer, typeof(TResult));
        }
    }

    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType)
            : base(jniPeerTypeName, managedPeerType)
        {
        }
    }
}
