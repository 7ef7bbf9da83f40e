using System;

namespace System.Diagnostics.CodeAnalysis
{
    /// <summary>Specifies that an output is not <see langword="null"/> even if the corresponding type allows it.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue | AttributeTargets.Field, Inherited = false)]
    internal sealed class NotNullAttribute : Attribute
    {
        /// <summary>Initializes the attribute.</summary>
        public NotNullAttribute() { }
    }
}
