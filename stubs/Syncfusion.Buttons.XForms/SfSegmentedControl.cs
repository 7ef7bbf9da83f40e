// Stand-in for Syncfusion.Buttons.XForms (a licensed control suite, not to be used here): a
// segmented control that holds its segments and its selected index, and tells when a segment is
// chosen.
using System;
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SelectionChangedEventArgs : EventArgs
    {
        public int Index { get; set; }
    }

    public class SfSegmentItem : BindableObject
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SfSegmentItem));
        public static readonly BindableProperty IconFontProperty = BindableProperty.Create(nameof(IconFont), typeof(string), typeof(SfSegmentItem));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string IconFont { get => (string)GetValue(IconFontProperty); set => SetValue(IconFontProperty, value); }
        public string AutomationId { get; set; }
    }

    /// <summary>
    /// No segments are drawn and none can be tapped, and ItemsSource is only stored.
    /// SelectionChanged fires only when code sets SelectedIndex to a new value, whereas
    /// Syncfusion's control also selects on touch.
    /// </summary>
    public class SfSegmentedControl : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfSegmentedControl));
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfSegmentedControl), -1, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfSegmentedControl)b).SelectionChanged?.Invoke(b, new SelectionChangedEventArgs { Index = (int)n }));

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public SelectionIndicatorSettings SelectionIndicatorSettings { get; set; }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
    }
}

namespace Syncfusion.XForms.Buttons
{
    public class SelectionIndicatorSettings
    {
        public Color Color { get; set; }
        public double CornerRadius { get; set; }
    }
}
