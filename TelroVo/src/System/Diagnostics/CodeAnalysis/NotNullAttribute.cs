/*
 * Declares two internal attributes for compile-time null analysis. One marks a field, parameter,
 * property or return value as not null. The other ties a non-null result to a named parameter.
 */
namespace System.Diagnostics.CodeAnalysis
{
    [AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Parameter | System.AttributeTargets.Property | System.AttributeTargets.ReturnValue, Inherited = false)]
    internal sealed class NotNullAttribute : Attribute
    {
    }

    [AttributeUsage(System.AttributeTargets.Parameter | System.AttributeTargets.Property | System.AttributeTargets.ReturnValue, AllowMultiple = true, Inherited = false)]
    internal sealed class NotNullIfNotNullAttribute : System.Attribute
    {
        /// <summary>
        /// Stores the parameter name exactly as given, with no check.
        /// </summary>
        public NotNullIfNotNullAttribute(string parameterName)
        {
            ParameterName = parameterName;
        }

        public string ParameterName { get; }
    }
}
