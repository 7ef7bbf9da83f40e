// Stand-in for TinyHelpers (not served by NuGet here): the extensions the app calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace TinyHelpers.Extensions
{
    public static class StringExtensions
    {
        public static bool ContainsIgnoreCase(this string source, string value)
            => source?.IndexOf(value ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>The string, or the default when it is null or blank.</summary>
        public static string GetValueOrDefault(this string value, string defaultValue)
            => string.IsNullOrWhiteSpace(value) ? defaultValue : value;

        public static bool EqualsIgnoreCase(this string source, string value)
            => string.Equals(source, value, StringComparison.OrdinalIgnoreCase);

        public static bool StartsWithIgnoreCase(this string source, string value)
            => source?.StartsWith(value ?? string.Empty, StringComparison.OrdinalIgnoreCase) == true;
    }

    public static class EnumerableExtensions
    {
        /// <summary>Runs the action on each item at once, and gives the items back.</summary>
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
            return source;
        }
    }

    public static class CollectionExtensions
    {
        /// <summary>Removes every item that matches, and tells how many went.</summary>
        public static int Remove<T>(this ICollection<T> collection, Func<T, bool> predicate)
        {
            var toRemove = collection.Where(predicate).ToList();
            foreach (var item in toRemove)
            {
                collection.Remove(item);
            }
            return toRemove.Count;
        }
    }

    public static class EnumExtensions
    {
        /// <summary>The declared values that are set in the value: each flag of a flags enum, or the value itself.</summary>
        public static IEnumerable<Enum> GetFlags(this Enum value)
            => Enum.GetValues(value.GetType()).Cast<Enum>()
                .Where(flag => Convert.ToUInt64(flag) == Convert.ToUInt64(value) || (Convert.ToUInt64(flag) != 0 && value.HasFlag(flag)));

        /// <summary>The Display name, else the Description, else the name of the value.</summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DisplayAttribute>()?.GetName()
                ?? field?.GetCustomAttribute<DescriptionAttribute>()?.Description
                ?? value.ToString();
        }
    }
}
