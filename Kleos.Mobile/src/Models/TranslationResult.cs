/*
 * Server reply for translations: a fingerprint plus the resources as JSON text.
 */
namespace Kleos.Mobile.Models
{
    public class TranslationResult
    {
        public string Fingerprint { get; set; }

        public string Resources { get; set; }
    }
}
