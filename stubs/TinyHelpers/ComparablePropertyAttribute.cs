// Stand-in for TinyHelpers.Attributes.ComparablePropertyAttribute: marks a property that takes part
// in comparisons of its object.
using System;

namespace TinyHelpers.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ComparablePropertyAttribute : Attribute
    {
        public ComparablePropertyAttribute(bool ignoreCase = false) => IgnoreCase = ignoreCase;

        public bool IgnoreCase { get; }
    }
}
