// Stand-in for Java.Interop (JniPeerMembers and its field/method groups, JniType, JniObjectReference,
// JniArgumentValue) as the generated bindings of parts 007/008 call it. Without a JVM: instances are created in the
// reference table of Runtime/Jni.cs, fields are kept per object (static fields per class), and Java methods have no
// body, so invoking one returns the type's default value.
using System;
using System.Runtime.InteropServices;
using Android.Runtime;

namespace Java.Interop
{
    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }

        public bool IsValid => Handle != IntPtr.Zero;
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] readonly bool z;
        [FieldOffset(0)] readonly int i;
        [FieldOffset(0)] readonly long j;
        [FieldOffset(0)] readonly double d;
        [FieldOffset(0)] readonly IntPtr l;

        public JniArgumentValue(bool value) : this() { z = value; }
        public JniArgumentValue(int value) : this() { i = value; }
        public JniArgumentValue(long value) : this() { j = value; }
        public JniArgumentValue(double value) : this() { d = value; }
        public JniArgumentValue(IntPtr value) : this() { l = value; }
    }

    public sealed class JniType
    {
        public JniType(string classname)
        {
            Name = classname;
            // Any name is accepted: a name not seen before gets a new, empty JavaClass.
            // Java.Interop's JniType throws when the class cannot be found.
            PeerReference = new JniObjectReference(JniHandles.NewRef(JniHandles.Class(classname)));
        }

        public string Name { get; }

        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers
    {
        JniType jniPeerType;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName ?? throw new ArgumentNullException(nameof(jniPeerTypeName));
            ManagedPeerType = managedPeerType ?? throw new ArgumentNullException(nameof(managedPeerType));
            InstanceMethods = new JniInstanceMethods(this);
            InstanceFields = new JniInstanceFields();
            StaticMethods = new JniStaticMethods();
            StaticFields = new JniStaticFields(this);
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType => jniPeerType ?? (jniPeerType = new JniType(JniPeerTypeName));
        public JniInstanceMethods InstanceMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniStaticFields StaticFields { get; }

        static JavaInstance InstanceOf(IJavaObject self)
        {
            if (self == null)
                throw new ArgumentNullException(nameof(self));
            return JniHandles.Get(self.Handle) as JavaInstance ?? throw new InvalidOperationException("The object has no Java instance.");
        }

        public sealed class JniInstanceMethods
        {
            readonly JniPeerMembers members;

            internal JniInstanceMethods(JniPeerMembers members)
            {
                this.members = members;
            }

            // A new Java instance of the declaring class (or of the ACW class of a managed subclass).
            public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
            {
                var name = declaringType == members.ManagedPeerType ? members.JniPeerTypeName : JniHandles.JavaNameOf(declaringType);
                // constructorSignature and parameters are ignored, and no Java constructor runs,
                // so every instance starts with no fields set.
                return new JniObjectReference(JniHandles.NewRef(new JavaInstance(name)));
            }

            public unsafe void FinishCreateInstance(string constructorSignature, IJavaObject self, JniArgumentValue* parameters)
            {
                // This only checks that self has a Java instance behind its handle; unlike
                // Java.Interop, no constructor is invoked with the parameters.
                InstanceOf(self);
            }

            /// <summary>
            /// encodedMember and parameters are never read, so a method the class does not declare
            /// still returns the default value. With a real JVM, looking up a missing method raises
            /// NoSuchMethodError.
            /// </summary>
            public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaObject self, JniArgumentValue* parameters) { InstanceOf(self); return false; }
            public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaObject self, JniArgumentValue* parameters) { InstanceOf(self); return 0; }
            public unsafe int InvokeAbstractInt32Method(string encodedMember, IJavaObject self, JniArgumentValue* parameters) { InstanceOf(self); return 0; }
            public unsafe long InvokeVirtualInt64Method(string encodedMember, IJavaObject self, JniArgumentValue* parameters) { InstanceOf(self); return 0; }
            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaObject self, JniArgumentValue* parameters) { InstanceOf(self); return default; }
            public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaObject self, JniArgumentValue* parameters) { InstanceOf(self); }
        }

        public sealed class JniInstanceFields
        {
            static T Get<T>(string encodedMember, IJavaObject self)
            {
                // Any encodedMember is accepted; one never set reads as default. A value stored as
                // an int and read back as a double throws InvalidCastException here, not a JNI
                // error.
                var fields = InstanceOf(self).Fields;
                lock (fields)
                    return fields.TryGetValue(encodedMember, out var v) ? (T)v : default;
            }

            static void Set(string encodedMember, IJavaObject self, object value)
            {
                var fields = InstanceOf(self).Fields;
                lock (fields)
                    fields[encodedMember] = value;
            }

            public double GetDoubleValue(string encodedMember, IJavaObject self) => Get<double>(encodedMember, self);
            public int GetInt32Value(string encodedMember, IJavaObject self) => Get<int>(encodedMember, self);
            public void SetValue(string encodedMember, IJavaObject self, double value) => Set(encodedMember, self, value);
            public void SetValue(string encodedMember, IJavaObject self, int value) => Set(encodedMember, self, value);
        }

        public sealed class JniStaticMethods
        {
            public unsafe bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => false;
            public unsafe int InvokeInt32Method(string encodedMember, JniArgumentValue* parameters) => 0;
            public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => default;
            public unsafe void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) { }
        }

        public sealed class JniStaticFields
        {
            readonly JniPeerMembers members;

            internal JniStaticFields(JniPeerMembers members)
            {
                this.members = members;
            }

            T Get<T>(string encodedMember)
            {
                // Static fields live on the shared JavaClass for the name, so every peer type
                // registered under the same Java name sees the same values.
                var fields = JniHandles.Class(members.JniPeerTypeName).StaticFields;
                lock (fields)
                    return fields.TryGetValue(encodedMember, out var v) ? (T)v : default;
            }

            void Set(string encodedMember, object value)
            {
                var fields = JniHandles.Class(members.JniPeerTypeName).StaticFields;
                lock (fields)
                    fields[encodedMember] = value;
            }

            public bool GetBooleanValue(string encodedMember) => Get<bool>(encodedMember);
            public int GetInt32Value(string encodedMember) => Get<int>(encodedMember);
            // A new local reference to the object the field holds.
            public JniObjectReference GetObjectValue(string encodedMember) => new JniObjectReference(JniHandles.NewRef(Get<object>(encodedMember)));
            public void SetValue(string encodedMember, bool value) => Set(encodedMember, value);
            public void SetValue(string encodedMember, int value) => Set(encodedMember, value);
            public void SetValue(string encodedMember, JniObjectReference value) => Set(encodedMember, JniHandles.Get(value.Handle));
        }
    }
}
