#nullable enable

namespace System.Diagnostics.CodeAnalysis
{
    /// <summary>Specifies that an output will not be null even if the corresponding type allows it.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.ReturnValue | AttributeTargets.Parameter | AttributeTargets.Property, Inherited = false)]
    sealed internal class NotNullAttribute : Attribute
    {
        /// <summary>
        /// Only marks members for the compiler's nullable analysis; it carries no runtime
        /// behaviour.
        /// </summary>
        public NotNullAttribute() { }
    }
}
