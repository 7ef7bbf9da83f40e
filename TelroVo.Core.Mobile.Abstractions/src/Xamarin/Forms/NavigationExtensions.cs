/*
 * Stores navigation parameters in one static dictionary keyed by a type's full name.
 */
using System;
using System.Collections.Generic;

namespace Xamarin.Forms
{
    public static class NavigationExtensions
    {
        private static readonly Dictionary<string, object> arguments = new Dictionary<string, object>();

        public static object GetNavigationParameters(this Type target)
        {
            var key = target.FullName;
            // Returns null when nothing has been stored; reading does not remove the entry.
            arguments.TryGetValue(key, out var parameter);

            return parameter;
        }

        public static void SetNavigationParameters(this Type target, object parameter)
        {
            var key = target.FullName;
            // Overwrites any earlier value for the same type.
            arguments[key] = parameter;
        }
    }
}
