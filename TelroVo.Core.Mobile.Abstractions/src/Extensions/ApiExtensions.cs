/*
 * Turns API responses into ready-to-use results. Paginated responses are unwrapped and fall back
 * to an empty page, and a first page can have its first item flagged for display. Raw HTTP bodies
 * are deserialized with one shared set of JSON options. A body that fails to parse is rethrown as
 * an ApiException that carries the raw text.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TinyHelpers.Json.Serialization;

namespace TelroVo.Core.Mobile.Abstractions.Extensions
{
    public static class ApiExtensions
    {
        /// <summary>
        /// Built once in the static constructor and shared by every deserialization here; web
        /// defaults mean camelCase names and case-insensitive property matching.
        /// </summary>
        internal static readonly JsonSerializerOptions jsonSerializerOptions;

        static ApiExtensions()
        {
            jsonSerializerOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web);
            // Null properties are left out when writing, which keeps request bodies small.
            jsonSerializerOptions.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull;
            // Enums are read and written by their names through the TinyHelpers converter instead
            // of as numbers.
            jsonSerializerOptions.Converters.Add(new StringEnumMemberConverter());
        }

        public static PaginatedResult<T> GetPaginatedResult<T>(this PaginatedApiResponse<T> response)
        {
            var data = response.Result;
            // A missing Result becomes a page whose Items is an empty array, so callers can
            // enumerate without a null check; its other properties keep their defaults.
            if (data == null)
            {
                data = new PaginatedResult<T>
                {
                    Items = Array.Empty<T>()
                };
            }
            return data;
        }

        public static PaginatedResult<T> GetPaginatedResult<T>(this PaginatedApiResponse<T> response, bool isFirstResponse) where T : ListItemBase
        {
            var data = response.GetPaginatedResult();
            // Only element 0 is set, and only on the first response, so later pages never mark an
            // item as first.
            if(isFirstResponse && data.Items.Any())
                data.Items.ElementAt(0).IsFirstItem = true;
            return data;
        }

        public static async Task<T> GetContentAs<T>(this HttpResponseMessage httpResponse) where T : class
        {
            // The body is read as a string first so the same text can be attached to the exception
            // if parsing fails.
            var httpResponseString = await httpResponse.Content.ReadAsStringAsync();
            T output = null;
            try
            {
                // A body holding the JSON literal null deserializes to null without throwing.
                output = JsonSerializer.Deserialize<T>(httpResponseString, jsonSerializerOptions);
            }
            catch (Exception parsingException)
            {
                // The parsing exception is wrapped together with the response so the caller sees
                // one API error type.
                var apiException = ApiException.Create(httpResponse, null, parsingException);
                apiException.ResponseBody = httpResponseString;
                throw apiException;
            }
            return output;
        }
    }
}
