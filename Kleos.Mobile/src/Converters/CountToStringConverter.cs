using System;
using System.Globalization;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms;

namespace Kleos.Mobile.Converters
{
	public class CountToStringConverter : IValueConverter
	{
		/// <summary>
		/// Both keys are set from XAML, and the translated strings take the count as {0}.
		/// </summary>
		public string SingularMessageKey { get; set; }

		public string PluralMessageKey { get; set; }

		private readonly ITranslationService translationService;

		public CountToStringConverter()
		{
			this.translationService = ServiceHost.Services.Resolve<ITranslationService>();
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var count = 0;

			// A non-int value counts as 0, which selects the plural key.
			if (value is int)
				count = (int)value;

			// Only exactly 1 uses the singular key. Both 0 and negative numbers use the plural
			// key.
			string messageKey = count == 1 ? SingularMessageKey : PluralMessageKey;

			return string.Format(this.translationService.GetString(messageKey), count);
		}

		/// <summary>
		/// The text can't be read back into a count: a two-way property (the list headers) leaves its
		/// source as it is.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return Binding.DoNothing;
		}
	}
}
