// Stand-in for Syncfusion.Buttons.XForms' buttons, check box, switch and chip group, handing on to
// Xamarin.Forms where it does the job: the button is a Forms Button (Clicked, Command), the check
// box a Forms CheckBox, the chip group lays out one chip view per item of its ItemsSource.
using System;
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfButton : Button
    {
        public static readonly BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create(nameof(HorizontalTextAlignment), typeof(TextAlignment), typeof(SfButton), TextAlignment.Center);
        public static readonly BindableProperty VerticalTextAlignmentProperty = BindableProperty.Create(nameof(VerticalTextAlignment), typeof(TextAlignment), typeof(SfButton), TextAlignment.Center);

        public TextAlignment HorizontalTextAlignment { get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty); set => SetValue(HorizontalTextAlignmentProperty, value); }
        public TextAlignment VerticalTextAlignment { get => (TextAlignment)GetValue(VerticalTextAlignmentProperty); set => SetValue(VerticalTextAlignmentProperty, value); }

        /// <summary>A view shown in the button in place of its text.</summary>
        public View Content { get; set; }
        /// <summary>
        /// Neither Content nor this setting reaches the screen, because the Forms Button shows its
        /// Text. Syncfusion's button shows Content in place of the text and draws a ripple.
        /// </summary>
        public bool EnableRippleEffect { get; set; }
    }

    public class SfCheckBox : CheckBox
    {
    }

    public enum VisualType { Default, Cupertino, Material, Fluent, Custom }

    public class OnState { }
    public class OffState { }
    public class IndeterminateState { }

    /// <summary>Look of the switch in one state.</summary>
    public class DefaultSwitchSettings<T>
    {
        public Color ThumbBorderColor { get; set; }
        public Color ThumbColor { get; set; }
        public double ThumbHeightRequest { get; set; }
        public double ThumbWidthRequest { get; set; }
        public Color TrackBorderColor { get; set; }
        public Color TrackColor { get; set; }
        public double TrackHeightRequest { get; set; }
        public double TrackWidthRequest { get; set; }
    }

    public class SwitchStateChangedEventArgs : EventArgs
    {
        public bool? NewValue { get; set; }
    }

    /// <summary>A switch that keeps its state, turns over when touched and tells when it changes.</summary>
    public class SfSwitch : ContentView
    {
        /// <summary>
        /// Nothing is drawn, and SwitchSettings and VisualType are only stored, whereas
        /// Syncfusion's switch draws its track and thumb from them. A tap changes null or false to
        /// true and true to false, so it never gives null.
        /// </summary>
        public SfSwitch()
        {
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsOn = IsOn != true) });
        }

        public static readonly BindableProperty IsOnProperty = BindableProperty.Create(nameof(IsOn), typeof(bool?), typeof(SfSwitch), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfSwitch)b).StateChanged?.Invoke(b, new SwitchStateChangedEventArgs { NewValue = (bool?)n }));
        public static readonly BindableProperty SwitchSettingsProperty = BindableProperty.Create(nameof(SwitchSettings), typeof(object), typeof(SfSwitch));

        public bool? IsOn { get => (bool?)GetValue(IsOnProperty); set => SetValue(IsOnProperty, value); }
        public object SwitchSettings { get => GetValue(SwitchSettingsProperty); set => SetValue(SwitchSettingsProperty, value); }
        public VisualType VisualType { get; set; }

        public event EventHandler<SwitchStateChangedEventArgs> StateChanged;
    }

    public enum SfChipsType { Input, Choice, Filter, Action }

    /// <summary>Chips made from the items by the item template, in ChipLayout, followed by the input view.</summary>
    public class SfChipGroup : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfChipGroup), null, propertyChanged: (b, o, n) => ((SfChipGroup)b).Refresh());
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfChipGroup), null, propertyChanged: (b, o, n) => ((SfChipGroup)b).Refresh());
        public static readonly BindableProperty ChipLayoutProperty = BindableProperty.Create(nameof(ChipLayout), typeof(Layout<View>), typeof(SfChipGroup), null, propertyChanged: (b, o, n) => ((SfChipGroup)b).Refresh());
        public static readonly BindableProperty InputViewProperty = BindableProperty.Create(nameof(InputView), typeof(View), typeof(SfChipGroup), null, propertyChanged: (b, o, n) => ((SfChipGroup)b).Refresh());

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public Layout<View> ChipLayout { get => (Layout<View>)GetValue(ChipLayoutProperty); set => SetValue(ChipLayoutProperty, value); }
        public View InputView { get => (View)GetValue(InputViewProperty); set => SetValue(InputViewProperty, value); }
        /// <summary>
        /// Type and the chip colour, padding, icon and height are only stored, whereas Syncfusion's
        /// group applies them. Here each chip is just the template's view of an item.
        /// </summary>
        public SfChipsType Type { get; set; }
        public Color ChipBackgroundColor { get; set; }
        public Thickness ChipPadding { get; set; }
        public bool ShowIcon { get; set; }
        public double ItemHeight { get; set; }

        private void Refresh()
        {
            var chips = ChipLayout ?? new FlexLayout { Wrap = FlexWrap.Wrap };
            BindableLayout.SetItemTemplate(chips, ItemTemplate);
            BindableLayout.SetItemsSource(chips, ItemsSource);
            var layout = new StackLayout { Children = { chips } };
            if (InputView != null)
            {
                layout.Children.Add(InputView);
            }
            Content = layout;
        }
    }
}
