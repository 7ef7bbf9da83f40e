/*
 * Converts nullable DateTime values for System.Text.Json. Reading parses text with Italian culture
 * rules, and writing emits ISO round-trip text, with Local times first shifted to UTC.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace TelroVo.Legal.Mobile.Models.Converters
{
    public class DateTimeConverter : JsonConverter<DateTime?>
    {
        public override DateTime? Read(ref Utf8JsonReader reader,
                                     Type typeToConvert, JsonSerializerOptions options)
        {
            string dateValue = reader.GetString();

            var cDateTime = default(DateTime?);

            if (!string.IsNullOrWhiteSpace(dateValue))
                cDateTime = DateTime.Parse(dateValue, System.Globalization.CultureInfo.CreateSpecificCulture("it-IT"));

            return cDateTime;
        }

        public override void Write(Utf8JsonWriter writer, DateTime? dateTimeValue,
                                   JsonSerializerOptions options)
        {
            if (dateTimeValue == null)
            { 
                writer.WriteNullValue();
                return;
            }

            // Only Local values are converted. Utc and Unspecified values are written as they are,
            // so an Unspecified value has no zone suffix, while a Utc or converted value ends in
            // Z.
            var universalTimeDate = dateTimeValue.Value.Kind == DateTimeKind.Local ? dateTimeValue.Value.ToUniversalTime() : dateTimeValue.Value;
            writer.WriteStringValue(universalTimeDate.ToString("o"));
        }
    }
}
