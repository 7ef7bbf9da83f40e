/*
 * Wraps a DevExpress NumericEdit as a form item: the constructor binds the editor's value, error,
 * placeholder, format, limit, alignment and colour properties to this item's own bindable
 * properties, then builds an initial display format. Changes to NumericFormat, DecimalDigits or
 * CurrencySymbol each rebuild the format string through SetDisplayFormat, which writes
 * DisplayFormat (pushed to the editor by binding) and the editor's Prefix directly.
 */
using System.Threading;
using DevExpress.XamarinForms.Editors;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Controls.Forms
{
	public class FormItemNumericEdit : FormItemEditBase<NumericEdit>
    {
		/// <summary>
		/// Used only when the number format has no decimals; ten digit places with the last one
		/// forced, so zero shows as "0".
		/// </summary>
		private const string DefaultIntFormat = "#,###,###,##0";
		/// <summary>
		/// Starting format in SetDisplayFormat; it is kept for any NumericFormat value the switch
		/// does not handle.
		/// </summary>
		private const string DefaultFloatFormat = "#,###,###,##0.00";

		protected override string EditorStyle => "WKFormItemNumericEditStyle";

        public FormItemNumericEdit()
        {
			// Hides the spin arrows and stops the value from wrapping past MinValue or MaxValue.
			Control.IsUpDownIconVisible = false;
			Control.AllowLooping = false;

            // Value is the only two-way binding, so typing in the editor updates this item's
            // Value; the other bindings only flow from this item to the editor.
            Control.SetBinding(NumericEdit.ValueProperty, new Binding(nameof(Value), mode: BindingMode.TwoWay, source: this));
            Control.SetBinding(NumericEdit.ErrorTextProperty, new Binding(nameof(ErrorText), mode: BindingMode.OneWay, source: this));
            Control.SetBinding(NumericEdit.HasErrorProperty, new Binding(nameof(HasError), mode: BindingMode.OneWay, source: this));
            Control.SetBinding(NumericEdit.PlaceholderTextProperty, new Binding(nameof(PlaceholderText), mode: BindingMode.OneWay, source: this));
            Control.SetBinding(NumericEdit.PlaceholderColorProperty, new Binding(nameof(PlaceholderColor), mode: BindingMode.OneWay, source: this));
            Control.SetBinding(NumericEdit.DisplayFormatProperty, new Binding(nameof(DisplayFormat), mode: BindingMode.OneWay, source: this));
            // DecimalDigits drives both the editor's input limit on decimals and, through
            // SetDisplayFormat, the number of zeros shown.
            Control.SetBinding(NumericEdit.MaxDecimalDigitCountProperty, new Binding(nameof(DecimalDigits), mode: BindingMode.OneWay, source: this));
            Control.SetBinding(NumericEdit.MinValueProperty, new Binding(nameof(MinValue), mode: BindingMode.OneWay, source: this));
            Control.SetBinding(NumericEdit.MaxValueProperty, new Binding(nameof(MaxValue), mode: BindingMode.OneWay, source: this));
            Control.SetBinding(NumericEdit.AllowNullValueProperty, new Binding(nameof(AllowNullValue), mode: BindingMode.OneWay, source: this));
            Control.SetBinding(NumericEdit.IsReadOnlyProperty, new Binding(nameof(IsReadOnly), mode: BindingMode.OneWay, source: this));
            Control.SetBinding(NumericEdit.TextHorizontalAlignmentProperty, new Binding(nameof(TextHorizontalAlignment), mode: BindingMode.OneWay, source: this));
            Control.SetBinding(NumericEdit.BackgroundColorProperty, new Binding(nameof(BackgroundColor), mode: BindingMode.OneWay, source: this));

            // Needed because property-changed callbacks do not run for default values, so without
            // this call DisplayFormat would stay null and no prefix would be set until a format
            // property changed.
            SetDisplayFormat();
        }

        /// <summary>
        /// Holds the format string last built by SetDisplayFormat; assigning it directly is
        /// overwritten the next time NumericFormat, DecimalDigits or CurrencySymbol changes.
        /// </summary>
        public string DisplayFormat
        {
            get => (string)GetValue(DisplayFormatProperty);
            set => SetValue(DisplayFormatProperty, value);
        }

		public NumericFormat NumericFormat
        {
            get => (NumericFormat)GetValue(NumericFormatProperty);
            set => SetValue(NumericFormatProperty, value);
        }

        /// <summary>
        /// MinValue and MaxValue default to the full decimal range, so the editor is unbounded
        /// unless they are set.
        /// </summary>
        public decimal MinValue
        {
            get => (decimal)GetValue(MinValueProperty);
            set => SetValue(MinValueProperty, value);
        }

        public decimal MaxValue
        {
            get => (decimal)GetValue(MaxValueProperty);
            set => SetValue(MaxValueProperty, value);
        }

		public int DecimalDigits
		{
			get => (int)GetValue(DecimalDigitsProperty);
			set => SetValue(DecimalDigitsProperty, value);
		}

		public string CurrencySymbol
		{
			get => (string)GetValue(CurrencySymbolProperty);
			set => SetValue(CurrencySymbolProperty, value);
		}

		public bool AllowNullValue
        {
            get => (bool)GetValue(AllowNullValueProperty);
            set => SetValue(AllowNullValueProperty, value);
        }

		public TextAlignment? TextHorizontalAlignment
        {
            get => (TextAlignment?)GetValue(TextHorizontalAlignmentProperty);
            set => SetValue(TextHorizontalAlignmentProperty, value);
        }

		/// <summary>
		/// Has no default value, so it is null until the constructor's SetDisplayFormat call fills
		/// it.
		/// </summary>
		public static readonly BindableProperty DisplayFormatProperty = BindableProperty.Create(
				propertyName: nameof(DisplayFormat),
				returnType: typeof(string),
				declaringType: typeof(FormItemNumericEdit),
				defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Defaults to Number, giving a two-decimal grouped format with no prefix.
        /// </summary>
        public static readonly BindableProperty NumericFormatProperty = BindableProperty.Create(
				propertyName: nameof(NumericFormat),
				returnType: typeof(NumericFormat),
				declaringType: typeof(FormItemNumericEdit),
				defaultValue: NumericFormat.Number,
				defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnNumericFormatChanged);

        public static readonly BindableProperty MinValueProperty = BindableProperty.Create(
				propertyName: nameof(MinValue),
				returnType: typeof(decimal),
				declaringType: typeof(FormItemNumericEdit),
				defaultValue: decimal.MinValue,
				defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create(
				propertyName: nameof(MaxValue),
				returnType: typeof(decimal),
				declaringType: typeof(FormItemNumericEdit),
				defaultValue: decimal.MaxValue,
                defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Defaults to 2, which matches DefaultFloatFormat's two decimal places.
        /// </summary>
        public static readonly BindableProperty DecimalDigitsProperty = BindableProperty.Create(
				propertyName: nameof(DecimalDigits),
				returnType: typeof(int),
				declaringType: typeof(FormItemNumericEdit),
				defaultValue: 2,
				defaultBindingMode: BindingMode.OneWay,
				propertyChanged: OnDecimalDigitsChanged);

		/// <summary>
		/// Only used when NumericFormat is Currency; for other formats the symbol is ignored and
		/// the prefix is cleared.
		/// </summary>
		public static readonly BindableProperty CurrencySymbolProperty = BindableProperty.Create(
				propertyName: nameof(CurrencySymbol),
				returnType: typeof(string),
				declaringType: typeof(FormItemNumericEdit),
				defaultBindingMode: BindingMode.OneWay,
				propertyChanged: OnCurrencySymbolChanged);

		public static readonly BindableProperty AllowNullValueProperty = BindableProperty.Create(
				propertyName: nameof(AllowNullValue),
				returnType: typeof(bool),
				declaringType: typeof(FormItemNumericEdit),
				defaultValue: false,
				defaultBindingMode: BindingMode.OneWay);

		/// <summary>
		/// Nullable so a binding can clear it; the default is Start.
		/// </summary>
		public static readonly BindableProperty TextHorizontalAlignmentProperty = BindableProperty.Create(
                propertyName: nameof(TextHorizontalAlignment),
                returnType: typeof(TextAlignment?),
                declaringType: typeof(FormItemNumericEdit),
                defaultValue: TextAlignment.Start,
                defaultBindingMode: BindingMode.OneWay);


        /// <summary>
        /// Each of these three callbacks only rebuilds the display format from the current property
        /// values and ignores the old and new values passed in.
        /// </summary>
        private static void OnDecimalDigitsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FormItemNumericEdit).SetDisplayFormat();
        }

        private static void OnCurrencySymbolChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FormItemNumericEdit).SetDisplayFormat();
        }

        private static void OnNumericFormatChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FormItemNumericEdit).SetDisplayFormat();
        }

        /// <summary>
        /// Builds the format from the current NumericFormat, DecimalDigits and CurrencySymbol, so
        /// the three may be set in any order.
        /// </summary>
        protected void SetDisplayFormat()
		{
            var format = DefaultFloatFormat;
            int decimalDigits = DecimalDigits;
            string currencySymbol = CurrencySymbol;
            string prefix = null;

            switch (NumericFormat)
            {
                case NumericFormat.Number:
                case NumericFormat.Currency:
                {
                    // A zero or negative digit count falls back to the integer format instead of
                    // producing a pattern that ends in a bare decimal point.
                    if (decimalDigits > 0)
                    {
                        string decimals = string.Empty;
                        // Pads an empty string to the wanted length with zeros, e.g. 3 digits
                        // gives "000" and the format "#,###,###,##0.000".
                        decimals = decimals.PadRight(decimalDigits, '0');
                        format = $"#,###,###,##0.{decimals}";
                    }
                    else
                    {
                        format = DefaultIntFormat;
                    }

                    // Number and Currency share the same pattern; Currency only adds the symbol as
                    // a prefix, so a null CurrencySymbol gives no prefix.
                    if (NumericFormat == NumericFormat.Currency)
                    {
                        prefix = currencySymbol;
                    }

                    break;
                }
                // Standard .NET percent format with the given precision, e.g. 1 decimal digit
                // gives "P1".
                case NumericFormat.Percentage:
                {
                    format = $"P{decimalDigits}";
                    break;
                }

                // Same precision rule as Percentage, but with a lower-case "p" specifier.
                case NumericFormat.PercentageDecimal:
                {
                    format = $"p{decimalDigits}";
                    break;
                }
            }

			// When the UI culture groups digits with a non-breaking space, every comma in the
			// pattern is swapped for a plain space; percent formats contain no commas and are left
			// unchanged.
			if(Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberGroupSeparator.Equals("\u00A0")) { format = format.Replace(",", " "); };

            DisplayFormat = format;
            // Assigned on every call, so switching away from Currency resets the prefix to null.
            Control.Prefix = prefix;
        }
	}
}
