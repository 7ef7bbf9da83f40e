/*
 * Caches reflection lookups: which constructors of a type may be used, ordered by parameter count,
 * and closed generic types built from an open type and a requested type's arguments. Both caches
 * are static dictionaries filled on first request and reused after. Also declares the attribute
 * that singles out constructors, and enums choosing behavior on duplicate registrations and failed
 * resolutions.
 */
using System.Linq;

namespace TinyIoC
{
    [System.AttributeUsage(System.AttributeTargets.Constructor, Inherited = false, AllowMultiple = false)]
    public sealed class TinyIoCConstructorAttribute : System.Attribute
    {
        public TinyIoCConstructorAttribute() { }
    }

    public static class TinyIoCReflectionCache
    {
        private static readonly SafeDictionary<System.Type, System.Reflection.ConstructorInfo[]> _UsableConstructors = new SafeDictionary<System.Type, System.Reflection.ConstructorInfo[]>();
        private static readonly SafeDictionary<string, System.Type> _GenericTypes = new SafeDictionary<string, System.Type>();

        public static System.Collections.Generic.IEnumerable<System.Reflection.ConstructorInfo> GetUsableConstructors(System.Type type)
        {
            System.Reflection.ConstructorInfo[] constructors;
            if (!_UsableConstructors.TryGetValue(type, out constructors))
            {
                // Private and protected constructors are dropped; public, internal and mixed
                // access levels such as protected internal remain.
                var candidates = type.GetConstructors(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                    .Where(ctor => !ctor.IsPrivate)
                    .Where(ctor => !ctor.IsFamily)
                    .ToList();

                var marked = candidates
                    .Where(ctor => ctor.GetCustomAttributes(typeof(TinyIoCConstructorAttribute), false).Any())
                    .ToList();

                // If any remaining constructor carries the attribute, only those are kept;
                // otherwise all candidates remain.
                if (marked.Any())
                {
                    candidates = marked;
                }

                // Sorted with most parameters first, e.g. (a, b), then (a), then () for three
                // constructors.
                constructors = candidates.OrderByDescending(ctor => ctor.GetParameters().Length).ToArray();
                _UsableConstructors[type] = constructors;
            }

            return constructors;
        }

        internal static System.Type GetGenericImplementationType(System.Type typeToConstruct, System.Type requestedType)
        {
            // The key joins both full names, so each pair of types is built only once.
            string key = typeToConstruct.FullName + ":" + requestedType.FullName;
            System.Type implementationType;
            if (!_GenericTypes.TryGetValue(key, out implementationType))
            {
                System.Type[] genericArguments = null;
                // Throws unless requestedType is generic with at least one argument; those
                // arguments then close typeToConstruct, e.g. Repo<> with List<int> gives
                // Repo<int>.
                if (requestedType == null || !ReverseTypeExtender.IsGenericType(requestedType) || !(genericArguments = requestedType.GetGenericArguments()).Any())
                {
                    throw new TinyIoCResolutionException(typeToConstruct);
                }

                implementationType = typeToConstruct.MakeGenericType(genericArguments);
                _GenericTypes[key] = implementationType;
            }

            return implementationType;
        }
    }

    public enum DuplicateImplementationActions : int
    {
        RegisterSingle = 0,
        RegisterMultiple = 1,
        Fail = 2,
    }

    public enum NamedResolutionFailureActions : int
    {
        AttemptUnnamedResolution = 0,
        Fail = 1,
    }
    
    public enum UnregisteredResolutionActions : int
    {
        AttemptResolve = 0,
        Fail = 1,
        GenericsOnly = 2,
    }
}
