// Stand-in for the Java side of Mono.Android (Java.Lang, Java.IO, Java.Util, Java.Interop): the managed
// peers of Java objects. No Java runs here, so a peer has no Java object behind it: its handle stays
// zero, JNI member lookups and calls do nothing and give back empty references, and a handle wraps no
// managed object.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject
    {
        private static readonly JniPeerMembers members = new XAPeerMembers("java/lang/Object", typeof(Object));

        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer) => Handle = handle;

        public IntPtr Handle { get; private set; }

        public virtual JniPeerMembers JniPeerMembers => members;

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => GetType();

        /// <summary>The managed object of a Java handle: none, as no Java object exists.</summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class => null;

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class => null;

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) => Handle = value;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    /// <summary>A Java enum constant, known by its name.</summary>
    public abstract class Enum : Object
    {
        private readonly string name;

        protected Enum()
        {
        }

        protected Enum(string name) => this.name = name;

        public override string ToString() => name ?? base.ToString();
    }

    /// <summary>The class of an activity, named by its .NET type's full name.</summary>
    public sealed class Class : Object
    {
        private Class(Type type) => Name = type.FullName;

        public string Name { get; }

        public static Class FromType(Type type) => new Class(type);
    }

    public sealed class Integer : Object
    {
    }

    public sealed class Float : Object
    {
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        private readonly string path;

        public File(string pathname) => path = pathname;

        public string Name => System.IO.Path.GetFileName(path);

        public string AbsolutePath => System.IO.Path.GetFullPath(path);
    }
}

namespace Java.Util
{
    public abstract class EnumSet : Java.Lang.Object
    {
    }
}

namespace Java.Interop
{
    public readonly struct JniObjectReference
    {
        public IntPtr Handle { get; }
    }

    /// <summary>One argument of a JNI call.</summary>
    public readonly struct JniArgumentValue
    {
        private readonly long value;

        public JniArgumentValue(bool value) => this.value = value ? 1 : 0;

        public JniArgumentValue(int value) => this.value = value;

        public JniArgumentValue(float value) => this.value = BitConverter.SingleToInt32Bits(value);

        public JniArgumentValue(IntPtr value) => this.value = (long)value;
    }

    /// <summary>The Java members of a peer type: its class, constructors, methods and static fields.</summary>
    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType) => ManagedPeerType = managedPeerType;

        public Type ManagedPeerType { get; }

        public JniType JniPeerType { get; } = new JniType();

        public JniInstanceMethods InstanceMethods { get; } = new JniInstanceMethods();

        public JniStaticFields StaticFields { get; } = new JniStaticFields();
    }

    public sealed class JniType
    {
        internal JniType()
        {
        }

        public JniObjectReference PeerReference => default;
    }

    public sealed unsafe class JniInstanceMethods
    {
        internal JniInstanceMethods()
        {
        }

        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => default;

        public void FinishCreateInstance(string constructorSignature, Java.Lang.Object self, JniArgumentValue* parameters)
        {
        }

        public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters) => default;

        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters) => default;
    }

    public sealed class JniStaticFields
    {
        internal JniStaticFields()
        {
        }

        public JniObjectReference GetObjectValue(string encodedMember) => default;
    }
}
