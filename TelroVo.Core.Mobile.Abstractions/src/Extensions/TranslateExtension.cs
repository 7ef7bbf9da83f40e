/*
 * XAML markup extension that returns the translation of its Text key, using a translation service
 * resolved when the extension is constructed.
 */
using System;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Core.Mobile.Abstractions.Extensions
{
    /// <summary>
    /// ContentProperty lets the key be written positionally, as in {Translate SomeKey}.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        readonly ITranslationService translationService;

        public string Text { get; set; }

        public TranslateExtension()
        {
            translationService = ServiceHost.Services.Resolve<ITranslationService>();
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A null key gives an empty string without calling the translation service.
            if (Text == null)
                return string.Empty;

            return translationService.GetString(Text);
        }
    }
}
