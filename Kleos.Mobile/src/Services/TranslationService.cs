/*
 * Loads the translation dictionary for a country and culture and answers string lookups from it.
 * LoadTranslationsAsync reads the cached row from the local database and asks the server for
 * resources, passing the cached fingerprint. It saves any new resources with their fingerprint,
 * then serves whatever the row holds. GetString falls back to a default or to the key itself when
 * no dictionary is loaded or the key is missing.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using TelroVo.Core.Mobile.Abstractions.Services;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using Kleos.Mobile.Models;
using Kleos.Mobile.Storage;
using Kleos.Mobile.Storage.Entities;
using Microsoft.Extensions.DependencyInjection;
using TelroVo.Core.Mobile.Abstractions;
using JsonIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition;
using JavaScriptEncoder = System.Text.Encodings.Web.JavaScriptEncoder;

namespace Kleos.Mobile.Services
{
    public class TranslationService : WKServiceBase, ITranslationService
    {
        private readonly static JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web);

        private Dictionary<string, string> translations;


        public async Task LoadTranslationsAsync(string country, string culture)
        {
            var dbContext = ServiceHost.Services.Resolve<KleosDbContext>();
            var httpClient = CreateHttpClient();
            //load from cache
            var translation = await dbContext.Translations.FirstOrDefaultAsync(t => t.Country == country && t.Culture == culture);
            // A new row is only added to the context here and saved only if the server returns
            // resources. It has no fingerprint, so the request sends an empty one.
            if (translation == null)
            {
                translation = new Translation
                {
                    Country = country,
                    Culture = culture
                };
                dbContext.Translations.Add(translation);
            }

            string url = $"WKServiceCore/LocalizationResources?country={country}&domain=Default&culture={culture}&layer=ClientMobile&fingerprint={translation.Fingerprint}";
            var response = await httpClient.GetFromJsonAsync<ApiResponse<TranslationResult>>(url);
            // Null Resources leaves the cached dictionary as it is. Otherwise the JSON text is
            // parsed into key/value pairs.
            if (response.Result.Resources != null)
            {
                //If there are new resources, save them
                var resources = JsonSerializer.Deserialize<Dictionary<string, string>>(response.Result.Resources, jsonSerializerOptions);

                translation.Fingerprint = response.Result.Fingerprint;
                translation.Resources = resources;
                await dbContext.SaveChangesAsync();
            }

            //always refreshes from the cache
            translations = translation.Resources;
        }

        public string GetString(string key, string defaultValue = null)
        {
            try
            {
                string value = null;
                defaultValue = string.IsNullOrWhiteSpace(defaultValue) ? key : defaultValue;
                // Example: GetString("Save") with no dictionary or no "Save" entry returns "Save";
                // with a default of "Store" it returns "Store".
                return translations?.TryGetValue(key, out value) ?? false ? value : defaultValue;
            }
            catch 
            { 
                // Any exception during the lookup also yields the key.
                return key;
            }
        }
    }
}
