/*
 * Turns a court-type value into a translated court label for a Xamarin.Forms binding, using a
 * translation service resolved from the service host when the converter is built.
 */
using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.FR.Converters
{
	internal class CourtNameFromTypeConverter : IValueConverter
	{
		private readonly ITranslationService translationService;

		public CourtNameFromTypeConverter()
		{
			this.translationService = ServiceHost.Services.Resolve<ITranslationService>();
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Upper-casing makes matching case-insensitive, so "tgi" reaches the high-court key. A
			// null value gives a null key and falls to the default branch.
			var translationKey = value?.ToString().ToUpperInvariant();
			var translated = translationKey switch
			{
				"CA" => "CaseDetail.CourtCase.CourtOfAppeal",
				"TGI" => "CaseDetail.CourtCase.HighCourt",
				_ => null
			};

			// Unknown or null types return null rather than the raw value.
			if (!string.IsNullOrWhiteSpace(translated))
			{
				return this.translationService.GetString(translated);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// One-way only: a two-way property (the card's Description) leaves its source as it is.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return Binding.DoNothing;
		}
	}
}
