/*
 * Lets an EF Core property be stored as JSON text through a value converter. The static
 * constructor builds the shared options once: web defaults (camelCase names), members with default
 * values left out, non-ASCII characters written unescaped, and enums written by name. An enum
 * value Open is therefore stored as "Open" rather than as a number.
 */
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Kleos.Mobile.Extensions
{
    public static class PropertyBuilderExtensions
    {
        private readonly static JsonSerializerOptions defaultJsonSerializerOptions;

        static PropertyBuilderExtensions()
        {
            defaultJsonSerializerOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web)
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };
            defaultJsonSerializerOptions.Converters.Add(new JsonStringEnumConverter());
        }

        /// <summary>
        /// Stores the property as its JSON text in one column.
        /// </summary>
        public static PropertyBuilder<T> HasJsonConversion<T>(this PropertyBuilder<T> propertyBuilder) =>
            propertyBuilder.HasConversion(
                value => JsonSerializer.Serialize(value, defaultJsonSerializerOptions),
                json => JsonSerializer.Deserialize<T>(json, defaultJsonSerializerOptions));
    }
}
