/*
 * Loads translations for a country and culture and looks up strings by key, with an optional
 * default.
 */
using System.Threading.Tasks;

namespace TelroVo.Core.Mobile.Abstractions.Services.Interfaces
{
    public interface ITranslationService
    {
        Task LoadTranslationsAsync(string country, string culture);
        string GetString(string key, string defaultValue = null);
    }
}
