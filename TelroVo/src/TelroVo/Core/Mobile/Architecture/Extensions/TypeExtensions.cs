/*
 * Adds an extension that keeps only the types in an array that are assignable to a given type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TelroVo.Core.Mobile.Abstractions.Views;

namespace TelroVo.Core.Mobile.Architecture.Extensions
{
    static class TypeExtensions
    {
        public static IEnumerable<Type> GetTypesFor<T>(this Type[] types)
        {
            var baseType = typeof(T);
            // T itself also passes the filter, and ToList runs it at once rather than lazily.
            return types.Where(t => baseType.IsAssignableFrom(t)).ToList();
        }
    }
}
