// Stand-in for TinyHelpers (not served by NuGet here): the extensions the app calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TinyHelpers.Extensions
{
    public static class StringExtensions
    {
        public static bool ContainsIgnoreCase(this string source, string value)
            => source?.IndexOf(value ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }
    }

    public static class EnumExtensions
    {
        /// <summary>The declared values that are set in the value: each flag of a flags enum, or the value itself.</summary>
        public static IEnumerable<Enum> GetFlags(this Enum value)
            => Enum.GetValues(value.GetType()).Cast<Enum>()
                .Where(flag => Convert.ToUInt64(flag) == Convert.ToUInt64(value) || (Convert.ToUInt64(flag) != 0 && value.HasFlag(flag)));
    }
}
