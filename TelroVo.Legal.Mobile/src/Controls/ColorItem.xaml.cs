/*
 * A reusable view exposing a color's name, hex string, nullable id and a boolean flag as bindable
 * properties, each two-way by default so values changed inside the view flow back to a bound
 * source.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ColorItem : ContentView {
		public static BindableProperty IsCollapsedBoxColorIsNullProperty
			= BindableProperty.Create(nameof(IsCollapsedBoxColorIsNull), typeof(bool), typeof(ColorItem), false, BindingMode.TwoWay);

		public bool IsCollapsedBoxColorIsNull {
			get => (bool)GetValue(IsCollapsedBoxColorIsNullProperty);
			set => SetValue(IsCollapsedBoxColorIsNullProperty, value);
		}

		public static BindableProperty ColorNameProperty
			= BindableProperty.Create(nameof(ColorName), typeof(string), typeof(ColorItem), null, BindingMode.TwoWay);

		public string ColorName {
			get => (string)GetValue(ColorNameProperty);
			set => SetValue(ColorNameProperty, value);
		}

		/// <summary>
		/// Defaults to the hex text of Color.Transparent, so an unbound item reads a transparent
		/// color string rather than null.
		/// </summary>
		public static BindableProperty ColorHexProperty
			= BindableProperty.Create(nameof(ColorHex), typeof(string), typeof(ColorItem), Color.Transparent.ToHex(), BindingMode.TwoWay);

		public string ColorHex {
			set => SetValue(ColorHexProperty, value);
			get => (string)GetValue(ColorHexProperty);
		}

		/// <summary>
		/// Nullable, so an item can carry no id; the default is null.
		/// </summary>
		public static BindableProperty ColorIdProperty = BindableProperty.Create(nameof(ColorId),
			typeof(long?),
			typeof(ColorItem),
			null,
			BindingMode.TwoWay);

		public long? ColorId {
			get => (long?)GetValue(ColorIdProperty);
			set => SetValue(ColorIdProperty, value);
		}

		public ColorItem() {
			// Builds the view's children from its compiled XAML.
			InitializeComponent();
		}
	}
}
