/*
 * Stores one factory per type and name key. Resolve tries the exact key, then the unnamed key,
 * then the open generic definition of a closed type, and finally builds an unregistered concrete
 * class through reflection. Register stores a factory and returns options that can replace it
 * under the same key with a shared variant or a per-resolve variant. Building a class resolves
 * each constructor parameter through Resolve again, so one call creates a whole graph of
 * dependencies. Registrations are read and written under one lock, and shared instances are
 * created under a lock of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#nullable disable

namespace TinyIoC
{
    #region Helpers
    /// <summary>
    /// Dictionary whose reads and writes take one lock, so registrations can be made and resolved
    /// from several threads.
    /// </summary>
    public class SafeDictionary<TKey, TValue>
    {
        /// <summary>
        /// Guards every access to the dictionary. Each call holds it only for its own read, write
        /// or removal.
        /// </summary>
        private readonly object padlock = new object();
        private readonly Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();

        /// <summary>
        /// Write-only. Assigning a key that already exists replaces its value, which is how a
        /// repeated registration overwrites the previous one.
        /// </summary>
        public TValue this[TKey key]
        {
            set
            {
                lock (padlock)
                {
                    dictionary[key] = value;
                }
            }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (padlock)
            {
                // A missing key returns false, with value set to its default.
                return dictionary.TryGetValue(key, out value);
            }
        }

        public bool Remove(TKey key)
        {
            lock (padlock)
            {
                // Returns false when the key is absent, without throwing.
                return dictionary.Remove(key);
            }
        }
    }

    public static class ReverseTypeExtender
    {
        /// <summary>
        /// Used to tell generic types apart when a closed generic falls back to its definition.
        /// </summary>
        public static bool IsGenericType(Type type) => type.GetTypeInfo().IsGenericType;
    }

    public class TinyIoCResolutionException : Exception
    {
        /// <summary>
        /// Filled with the type's FullName.
        /// </summary>
        private const string ERROR_TEXT = "Unable to resolve type: {0}";

        public TinyIoCResolutionException(Type type)
            : base(string.Format(ERROR_TEXT, type.FullName))
        {
        }

        public TinyIoCResolutionException(Type type, Exception innerException)
            : base(string.Format(ERROR_TEXT, type.FullName), innerException)
        {
        }
    }
    #endregion

    /// <summary>
    /// The app's container: types, instances and factories registered by type and optional name.
    /// A named lookup that finds nothing falls back to the unnamed registration, and a concrete
    /// class that is not registered is built from its largest constructor whose parameters all
    /// resolve.
    /// </summary>
    public sealed class TinyIoCContainer
    {
        /// <summary>
        /// One container shared by the whole app, created together with the type.
        /// </summary>
        public static TinyIoCContainer Current { get; } = new TinyIoCContainer();

        /// <summary>
        /// Keyed by type and name. An unnamed registration uses the empty string, and every entry
        /// point turns a null name into it.
        /// </summary>
        private readonly SafeDictionary<(Type, string), ObjectFactory> registrations = new SafeDictionary<(Type, string), ObjectFactory>();

        #region Registration
        /// <summary>
        /// Lets the caller choose whether the registration gives one shared instance or a new one
        /// on each resolve.
        /// </summary>
        public sealed class RegisterOptions
        {
            private readonly TinyIoCContainer container;
            /// <summary>
            /// The key and factory are kept so that AsSingleton or AsMultiInstance replaces exactly
            /// the entry that Register just stored.
            /// </summary>
            private readonly (Type, string) key;
            private readonly ObjectFactory factory;

            internal RegisterOptions(TinyIoCContainer container, (Type, string) key, ObjectFactory factory)
            {
                this.container = container;
                this.key = key;
                this.factory = factory;
            }

            /// <summary>
            /// Stores the converted factory under the same key, replacing the first one. An
            /// instance factory converts to itself, so its registration keeps the same object.
            /// </summary>
            public RegisterOptions AsSingleton() => container.Store(key, factory.AsSingleton());

            public RegisterOptions AsMultiInstance() => container.Store(key, factory.AsMultiInstance());
        }

        /// <summary>
        /// A concrete class is built anew on each resolve unless AsSingleton is asked for; an
        /// abstract type or interface registered as itself is kept as one instance.
        /// </summary>
        public RegisterOptions Register(Type registerType, string name = "")
            => Register(registerType, registerType, name);

        public RegisterOptions Register(Type registerType, Type registerImplementation, string name = "")
        {
            // Example: Register(typeof(IStore), typeof(Store)) shares one Store across resolves,
            // while Register(typeof(Store)) builds a new Store each time. Either one can be
            // switched with the returned options.
            var factory = registerType.IsInterface || registerType.IsAbstract
                ? (ObjectFactory)new SingletonFactory(registerImplementation)
                : new MultiInstanceFactory(registerImplementation);
            return Store((registerType, name ?? string.Empty), factory);
        }

        public RegisterOptions Register<RegisterType>(string name = "")
            where RegisterType : class
            => Register(typeof(RegisterType), name);

        public RegisterOptions Register<RegisterType, RegisterImplementation>(string name = "")
            where RegisterType : class
            where RegisterImplementation : class, RegisterType
            => Register(typeof(RegisterType), typeof(RegisterImplementation), name);

        /// <summary>
        /// Stored under the static type argument, not the instance's runtime type, so it resolves
        /// only as RegisterType.
        /// </summary>
        public RegisterOptions Register<RegisterType>(RegisterType instance, string name = "")
            where RegisterType : class
            => Store((typeof(RegisterType), name ?? string.Empty), new InstanceFactory(instance));

        /// <summary>
        /// The factory runs on each resolve; AsSingleton makes it run once, on the first resolve.
        /// </summary>
        public RegisterOptions Register<RegisterType>(Func<TinyIoCContainer, NamedParameterOverloads, RegisterType> factory, string name = "")
            where RegisterType : class
            => Store((typeof(RegisterType), name ?? string.Empty), new DelegateFactory((container, parameters) => factory(container, parameters)));

        public bool Unregister<RegisterType>(string name = "")
            where RegisterType : class
            => Unregister(typeof(RegisterType), name);

        public bool Unregister(Type registerType, string name = "")
            => registrations.Remove((registerType, name ?? string.Empty));

        private RegisterOptions Store((Type, string) key, ObjectFactory factory)
        {
            // Replaces any factory already stored under the key.
            registrations[key] = factory;
            return new RegisterOptions(this, key, factory);
        }
        #endregion

        #region Resolution
        public ResolveType Resolve<ResolveType>(string name = "")
            where ResolveType : class
            => (ResolveType)Resolve(typeof(ResolveType), name);

        public object Resolve(Type resolveType, string name = "")
        {
            var factory = FindFactory(resolveType, name ?? string.Empty);
            if (factory != null)
            {
                // The requested type is passed on, so a factory registered for an open generic can
                // build the closed type that was asked for.
                return factory.GetObject(this, resolveType);
            }

            // Interfaces, abstract classes, structs, open generics and string cannot be built
            // without a registration.
            if (!CanConstruct(resolveType))
            {
                throw new TinyIoCResolutionException(resolveType);
            }

            // An unregistered class is built anew on every Resolve; nothing is stored.
            return Construct(resolveType);
        }

        private ObjectFactory FindFactory(Type type, string name)
        {
            // Exact type and name first.
            if (registrations.TryGetValue((type, name), out var factory))
            {
                return factory;
            }
            // Then, for a named request only, the unnamed registration. Example:
            // Resolve<IStore>("es") with only an unnamed IStore registered returns that one.
            if (name.Length > 0 && registrations.TryGetValue((type, string.Empty), out factory))
            {
                return factory;
            }
            // A closed generic type can be served by the registration of its open definition.
            if (ReverseTypeExtender.IsGenericType(type) && !type.IsGenericTypeDefinition)
            {
                // The definition is searched with the same name, so the named and unnamed
                // fallbacks apply to it as well. Example: IRepo<Case> with no closed registration
                // finds IRepo<>.
                return FindFactory(type.GetGenericTypeDefinition(), name);
            }
            return null;
        }

        /// <summary>
        /// Only unnamed registrations count, because constructor parameters are always resolved
        /// without a name.
        /// </summary>
        private bool CanResolve(Type type)
            => FindFactory(type, string.Empty) != null || CanConstruct(type);

        private static bool CanConstruct(Type type)
            => type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition && type != typeof(string);

        private object Construct(Type implementationType, Type requestedType = null)
        {
            if (implementationType.IsGenericTypeDefinition)
            {
                implementationType = TinyIoCReflectionCache.GetGenericImplementationType(implementationType, requestedType);
            }

            // This check looks one level deep. A parameter that passes it can still fail while its
            // own dependencies are resolved below, and that exception propagates unchanged.
            var constructor = TinyIoCReflectionCache.GetUsableConstructors(implementationType)
                .FirstOrDefault(ctor => ctor.GetParameters().All(parameter => CanResolve(parameter.ParameterType)));
            if (constructor == null)
            {
                throw new TinyIoCResolutionException(implementationType);
            }

            try
            {
                // Parameters are resolved in declaration order, each by type and without a name.
                var arguments = constructor.GetParameters().Select(parameter => Resolve(parameter.ParameterType)).ToArray();
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException ex)
            {
                // An exception thrown inside the constructor arrives wrapped by reflection; the
                // original is kept as the inner exception.
                throw new TinyIoCResolutionException(implementationType, ex.InnerException);
            }
        }
        #endregion

        #region Object factories
        internal abstract class ObjectFactory
        {
            /// <summary>
            /// requestedType is the type asked for, used to close an open generic implementation.
            /// </summary>
            public abstract object GetObject(TinyIoCContainer container, Type requestedType);

            /// <summary>
            /// Factories with no other mode return themselves, so AsSingleton on an instance
            /// registration keeps that instance.
            /// </summary>
            public virtual ObjectFactory AsSingleton() => this;

            public virtual ObjectFactory AsMultiInstance() => this;
        }

        private sealed class MultiInstanceFactory : ObjectFactory
        {
            private readonly Type implementationType;

            public MultiInstanceFactory(Type implementationType) => this.implementationType = implementationType;

            public override object GetObject(TinyIoCContainer container, Type requestedType) => container.Construct(implementationType, requestedType);

            /// <summary>
            /// A fresh singleton with no instance yet; the first resolve after the switch builds
            /// it.
            /// </summary>
            public override ObjectFactory AsSingleton() => new SingletonFactory(implementationType);
        }

        private sealed class SingletonFactory : ObjectFactory
        {
            private readonly Type implementationType;
            private readonly object padlock = new object();
            private object instance;

            public SingletonFactory(Type implementationType) => this.implementationType = implementationType;

            public override object GetObject(TinyIoCContainer container, Type requestedType)
            {
                lock (padlock)
                {
                    // The lock makes concurrent first resolves build a single object. If Construct
                    // throws, instance stays null and the next resolve tries again.
                    return instance ??= container.Construct(implementationType, requestedType);
                }
            }

            public override ObjectFactory AsMultiInstance() => new MultiInstanceFactory(implementationType);
        }

        private sealed class InstanceFactory : ObjectFactory
        {
            private readonly object instance;

            public InstanceFactory(object instance) => this.instance = instance;

            /// <summary>
            /// Ignores the container and the requested type; every resolve gets the registered
            /// object.
            /// </summary>
            public override object GetObject(TinyIoCContainer container, Type requestedType) => instance;
        }

        private sealed class DelegateFactory : ObjectFactory
        {
            private readonly Func<TinyIoCContainer, NamedParameterOverloads, object> factory;

            public DelegateFactory(Func<TinyIoCContainer, NamedParameterOverloads, object> factory) => this.factory = factory;

            /// <summary>
            /// The parameters are always NamedParameterOverloads.Default.
            /// </summary>
            public override object GetObject(TinyIoCContainer container, Type requestedType) => factory(container, NamedParameterOverloads.Default);

            public override ObjectFactory AsSingleton()
            {
                // Each AsSingleton call captures its own lock and cache, so converting twice gives
                // two independent singletons.
                var padlock = new object();
                object instance = null;
                return new DelegateFactory((container, parameters) =>
                {
                    lock (padlock)
                    {
                        // The first non-null result is kept. A factory that returns null runs
                        // again on the next resolve.
                        return instance ??= factory(container, parameters);
                    }
                });
            }
        }
        #endregion
    }
}
