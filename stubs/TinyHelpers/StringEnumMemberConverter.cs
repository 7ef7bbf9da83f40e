// Stand-in for TinyHelpers.Json.Serialization.StringEnumMemberConverter: enums read and written as
// strings, using the EnumMember name where one is given.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace TinyHelpers.Json.Serialization
{
    /// <summary>
    /// Makes a converter for each enum or nullable enum type. It writes the EnumMember value, or
    /// the member name, as a JSON string, and an undefined value as its number in a string. Reading
    /// accepts a number, or a string matched without regard to case against EnumMember values first
    /// and member names after.
    /// </summary>
    public class StringEnumMemberConverter : JsonConverterFactory
    {
        public override bool CanConvert(Type typeToConvert)
            => (Nullable.GetUnderlyingType(typeToConvert) ?? typeToConvert).IsEnum;

        public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options)
        {
            var underlying = Nullable.GetUnderlyingType(typeToConvert);
            var converterType = underlying != null
                ? typeof(NullableEnumConverter<>).MakeGenericType(underlying)
                : typeof(EnumConverter<>).MakeGenericType(typeToConvert);
            return (JsonConverter)Activator.CreateInstance(converterType);
        }

        private static string NameOf(Type type, object value)
        {
            var name = Enum.GetName(type, value);
            if (name == null)
            {
                return value.ToString();
            }
            return type.GetField(name).GetCustomAttribute<EnumMemberAttribute>()?.Value ?? name;
        }

        private static object Parse(Type type, ref Utf8JsonReader reader)
        {
            if (reader.TokenType == JsonTokenType.Number)
            {
                return Enum.ToObject(type, reader.GetInt64());
            }

            var text = reader.GetString();
            var field = type.GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => string.Equals(f.GetCustomAttribute<EnumMemberAttribute>()?.Value, text, StringComparison.OrdinalIgnoreCase));
            return field != null ? field.GetValue(null) : Enum.Parse(type, text, ignoreCase: true);
        }

        private sealed class EnumConverter<T> : JsonConverter<T> where T : struct, Enum
        {
            public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
                => (T)Parse(typeof(T), ref reader);

            public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
                => writer.WriteStringValue(NameOf(typeof(T), value));
        }

        private sealed class NullableEnumConverter<T> : JsonConverter<T?> where T : struct, Enum
        {
            public override T? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
                => reader.TokenType == JsonTokenType.Null ? null : (T)Parse(typeof(T), ref reader);

            public override void Write(Utf8JsonWriter writer, T? value, JsonSerializerOptions options)
            {
                if (value.HasValue)
                {
                    writer.WriteStringValue(NameOf(typeof(T), value.Value));
                }
                else
                {
                    writer.WriteNullValue();
                }
            }
        }
    }
}
