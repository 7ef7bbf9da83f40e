/*
 * Provides helpers for a TinyIoC container. An assembly extension lists types without failing on
 * assemblies that can't be fully loaded. An exception reports an auto-registration that found more
 * than one implementation of a type. A dictionary carries named constructor parameter values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

#nullable disable

namespace TinyIoC
{
    #region AssemblyScanner
    public static class AssemblyExtensions
    {
        /// <summary>
        /// Assemblies that are missing or don't support type listing yield no types. When only some
        /// types fail to load, the types that did load are returned and the null entries left by
        /// the failures are dropped.
        /// </summary>
        public static Type[] SafeGetTypes(this Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (FileNotFoundException)
            {
                return Type.EmptyTypes;
            }
            catch (NotSupportedException)
            {
                return Type.EmptyTypes;
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null).ToArray();
            }
        }
    }
    #endregion

    #region Extended Exceptions

    [Serializable]
    public class TinyIoCAutoRegistrationException : Exception
    {
        /// <summary>
        /// {0} receives the registered type and {1} receives the comma-joined full names of the
        /// competing implementations.
        /// </summary>
        private const string ERROR_TEXT = "Duplicate implementation of type {0} found ({1}).";

        public TinyIoCAutoRegistrationException(Type registerType, IEnumerable<Type> types)
            : base(string.Format(ERROR_TEXT, registerType, GetTypesString(types)))
        {
        }

        public TinyIoCAutoRegistrationException(Type registerType, IEnumerable<Type> types, Exception innerException)
            : base(string.Format(ERROR_TEXT, registerType, GetTypesString(types)), innerException)
        {
        }

        protected TinyIoCAutoRegistrationException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Names are joined with commas and no spaces; for example, two types give "A.B,C.D".
        /// </summary>
        private static string GetTypesString(IEnumerable<Type> types)
        {
            var typeNames = types.Select(type => type.FullName);
            return string.Join(",", typeNames.ToArray());
        }
    }

    #endregion Extended Exceptions

    #region Public Classes
    public sealed class NamedParameterOverloads : Dictionary<string, object>
    {
        /// <summary>
        /// Returns the same instance when data already is a NamedParameterOverloads, and otherwise
        /// copies the entries into a new one. A null argument reaches the Dictionary copy
        /// constructor, which throws ArgumentNullException.
        /// </summary>
        public static NamedParameterOverloads FromIDictionary(IDictionary<string, object> data)
        {
            return data as NamedParameterOverloads ?? new NamedParameterOverloads(data);
        }

        public NamedParameterOverloads() { }
        public NamedParameterOverloads(IDictionary<string, object> data) : base(data) { }

        /// <summary>
        /// Default is one shared, mutable instance, so entries added to it are visible to every
        /// caller that uses Default.
        /// </summary>
        private static readonly NamedParameterOverloads _Default = new NamedParameterOverloads();
        public static NamedParameterOverloads Default => _Default;
    }
    #endregion Public Classes
}
