// Stand-in for Android.Runtime of Mono.Android: the JNI surface that binding code calls. No Java runs
// here: lookups find nothing, calls do nothing and give back zero handles or false, and a managed
// list or map is not copied into Java.
using System;
using System.Collections.Generic;
using Java.Interop;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class RegisterAttribute : Attribute
    {
        /// <summary>
        /// The arguments are dropped: Mono.Android's attribute keeps them as Name, Signature and
        /// Connector, and this one has no such properties.
        /// </summary>
        public RegisterAttribute(string name)
        {
        }

        public RegisterAttribute(string name, string signature, string connector)
        {
        }

        public bool DoNotGenerateAcw { get; set; }
    }

    /// <summary>
    /// Mono.Android's enum also has TransferGlobalRef and DoNotRegister; this one has only these
    /// two members.
    /// </summary>
    public enum JniHandleOwnership
    {
        DoNotTransfer,
        TransferLocalRef,
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public readonly struct JValue
    {
        private readonly IntPtr value;

        public JValue(IntPtr value) => this.value = value;
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    public static unsafe class JNIEnv
    {
        public static IntPtr StartCreateInstance(string jniClassName, string signature) => IntPtr.Zero;

        public static void FinishCreateInstance(IntPtr instance, string signature)
        {
        }

        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => false;

        public static string GetClassNameFromInstance(IntPtr instance) => null;

        public static IntPtr GetObjectClass(IntPtr obj) => IntPtr.Zero;

        public static IntPtr GetMethodID(IntPtr clazz, string name, string signature) => IntPtr.Zero;

        public static IntPtr NewGlobalRef(IntPtr obj) => IntPtr.Zero;

        public static void DeleteGlobalRef(IntPtr obj)
        {
        }

        public static void DeleteLocalRef(IntPtr obj)
        {
        }

        public static IntPtr NewString(string text) => IntPtr.Zero;

        public static IntPtr ToLocalJniHandle(IJavaObject value) => IntPtr.Zero;

        public static bool CallBooleanMethod(IntPtr obj, IntPtr method) => false;

        public static bool CallBooleanMethod(IntPtr obj, IntPtr method, JValue* args) => false;

        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr method) => IntPtr.Zero;

        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr method, JValue* args) => IntPtr.Zero;

        public static void CallVoidMethod(IntPtr obj, IntPtr method, JValue* args)
        {
        }
    }

    /// <summary>Java calls no managed callback here, so a callback needs no wrapping.</summary>
    public static class JNINativeWrapper
    {
        /// <summary>
        /// Mono.Android returns a wrapper that catches an exception thrown by the callback and
        /// hands it to the Android runtime; this gives back the same delegate.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static class JavaList<T>
    {
        public static IntPtr ToLocalJniHandle(IList<T> items) => IntPtr.Zero;

        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
    }

    public static class JavaDictionary<K, V>
    {
        public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary) => IntPtr.Zero;
    }

    /// <summary>Library resource ids need no renumbering: there is one resource table.</summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace System.Runtime.InteropServices
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}
