/*
 * Turns enum values into display text. A member's DisplayAttribute Name is used as a key for
 * ITranslationService, and the member name is used when that Name is absent. The translation
 * service is resolved once in the static constructor, so it must already be registered in
 * ServiceHost when any member of this class is first used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;

namespace TelroVo.Core.Mobile.Abstractions.Extensions
{
    public static class EnumExtensions
    {
        static readonly ITranslationService translationService; // Unico per il suo metodo static Extension

        static EnumExtensions()
        {
            translationService = ServiceHost.Services.Resolve<ITranslationService>();
        }

        /// <summary>
        /// Each flag in the value is described separately and the results are joined, so Read |
        /// Write gives "&lt;Read text&gt;, &lt;Write text&gt;". If GetFlags yields nothing, the
        /// plain ToString result is returned.
        /// </summary>
        public static string GetLocalizedDescription(this Enum @enum)
        {
            List<string> elements = new List<string>();
            var type = @enum.GetType();
            foreach (Enum value in @enum.GetFlags())
            {
                var name = value.ToString();
                var fieldInfo = type.GetRuntimeField(name);
                name = GetFieldInfoDescription(fieldInfo, name);
                elements.Add(name);
            }

            if (elements.Any())
                return string.Join(", ", elements);

            return @enum.ToString();
        }

        public static Dictionary<T, string> GetLocalizedDescriptions<T>()
            where T : Enum
        {
            var dictionary = new Dictionary<T, string>();
            var type = typeof(T);
            // An enum type also has the instance field that holds its value. The IsStatic filter
            // keeps only the declared members, and members marked IgnoreDataMember are left out.
            var fields = type
                .GetRuntimeFields()
                .Where(f => f.IsStatic && f.GetCustomAttribute<IgnoreDataMemberAttribute>() == null)
                .ToList();

            foreach (var item in fields)
            {
                var value = (T)item.GetValue(null);
                var name = GetFieldInfoDescription(item, Enum.GetName(type, value));
                // Members must have distinct values: an alias that shares a value with another
                // member makes Add throw ArgumentException.
                dictionary.Add(value, name);
            }

            return dictionary;
        }

        /// <summary>
        /// The attribute's Name is a translation key, not final text. With no attribute, or a blank
        /// Name, the caller's default is returned untranslated.
        /// </summary>
        static string GetFieldInfoDescription(FieldInfo fieldInfo, string defaultValue)
        {
            var displayAttribute = fieldInfo.GetCustomAttribute<DisplayAttribute>();
            if (string.IsNullOrWhiteSpace(displayAttribute?.Name))
                return defaultValue;

            return translationService.GetString(displayAttribute.Name);
        }
    }
}
