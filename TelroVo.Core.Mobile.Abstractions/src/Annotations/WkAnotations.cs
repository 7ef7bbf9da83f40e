/*
 * Defines four class-level attributes, each allowed at most once per class, that only store the
 * values passed to their constructors: a string key, a dependency-injection service lifetime, or a
 * key paired with a view-model type.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

#nullable disable
namespace TelroVo.Core.Mobile.Abstractions.Annotations
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class WKModelAttribute : Attribute
    {
        public string Key { get; }
        public WKModelAttribute(string key) => (Key) = (key);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class WKServiceAttribute : Attribute
    {
        public ServiceLifetime Lifetime { get; }
        /// <summary>
        /// Lifetime is Singleton when the attribute is applied with no argument.
        /// </summary>
        public WKServiceAttribute(ServiceLifetime lifetime = ServiceLifetime.Singleton) => (Lifetime) = (lifetime);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class WKViewAttribute : Attribute
    {
        public string Key { get; }
        public Type ViewModelType { get; }
        /// <summary>
        /// ViewModelType stays null when only a key is given.
        /// </summary>
        public WKViewAttribute(string key, Type viewModelType = default) => (Key, ViewModelType) = (key, viewModelType);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class WKViewModelAttribute : Attribute
    {
        public string Key { get; }
        public WKViewModelAttribute(string key) => (Key) = (key);
    }
}
