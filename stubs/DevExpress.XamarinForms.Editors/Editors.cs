// Stand-in for DevExpress.XamarinForms.Editors (a paid control suite, not served here): the editors
// the app binds, working headless. Each editor holds its value and raises its change events; the
// device console reads and types into them through these properties.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.Editors
{
    /// <summary>
    /// Each editor stores what it is given and raises its change events; this stub draws nothing,
    /// so the box, border, icon and font properties change no visible look, unlike DevExpress,
    /// whose editors render from them.
    /// </summary>
    public enum IconVisibility { Auto, Always, Never }

    public enum FilterMode { StartsWith, Contains }

    public enum TimeFormatMode { Auto, Hour12, Hour24 }

    public enum BoxMode { Outlined, Filled, Plain }

    internal static class Bind
    {
        public static BindableProperty Create<TOwner>(string name, Type type, object defaultValue = null, BindingMode mode = BindingMode.OneWay, BindableProperty.BindingPropertyChangedDelegate changed = null)
            => BindableProperty.Create(name, type, typeof(TOwner), defaultValue ?? (type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null), mode, propertyChanged: changed);

        /// <summary>Reads a member of an item by name, or the item itself when no name is given.</summary>
        public static object Member(object item, string member)
            => item == null || string.IsNullOrEmpty(member) ? item : item.GetType().GetRuntimeProperty(member)?.GetValue(item);
    }

    public abstract class EditBase : ContentView
    {
        public static readonly BindableProperty ErrorTextProperty = Bind.Create<EditBase>(nameof(ErrorText), typeof(string));
        public static readonly BindableProperty HasErrorProperty = Bind.Create<EditBase>(nameof(HasError), typeof(bool));
        public static readonly BindableProperty PlaceholderTextProperty = Bind.Create<EditBase>(nameof(PlaceholderText), typeof(string));
        public static readonly BindableProperty PlaceholderColorProperty = Bind.Create<EditBase>(nameof(PlaceholderColor), typeof(Color), Color.Default);
        public static readonly BindableProperty IsReadOnlyProperty = Bind.Create<EditBase>(nameof(IsReadOnly), typeof(bool));
        public static readonly BindableProperty ClearIconVisibilityProperty = Bind.Create<EditBase>(nameof(ClearIconVisibility), typeof(IconVisibility));
        public static readonly BindableProperty AffixColorProperty = Bind.Create<EditBase>(nameof(AffixColor), typeof(Color), Color.Default);

        public string ErrorText { get => (string)GetValue(ErrorTextProperty); set => SetValue(ErrorTextProperty, value); }
        public bool HasError { get => (bool)GetValue(HasErrorProperty); set => SetValue(HasErrorProperty, value); }
        public string PlaceholderText { get => (string)GetValue(PlaceholderTextProperty); set => SetValue(PlaceholderTextProperty, value); }
        public Color PlaceholderColor { get => (Color)GetValue(PlaceholderColorProperty); set => SetValue(PlaceholderColorProperty, value); }
        public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }
        public IconVisibility ClearIconVisibility { get => (IconVisibility)GetValue(ClearIconVisibilityProperty); set => SetValue(ClearIconVisibilityProperty, value); }
        public Color AffixColor { get => (Color)GetValue(AffixColorProperty); set => SetValue(AffixColorProperty, value); }

        // Look of the editor's box and texts: held for the styles that set them.
        public static readonly BindableProperty BoxModeProperty = Bind.Create<EditBase>(nameof(BoxMode), typeof(BoxMode), BoxMode.Outlined);
        public static readonly BindableProperty BoxPaddingProperty = Bind.Create<EditBase>(nameof(BoxPadding), typeof(Thickness));
        public static readonly BindableProperty BoxHeightProperty = Bind.Create<EditBase>(nameof(BoxHeight), typeof(double), -1d);
        public static readonly BindableProperty BoxMinHeightProperty = Bind.Create<EditBase>(nameof(BoxMinHeight), typeof(double), -1d);
        public static readonly BindableProperty BorderThicknessProperty = Bind.Create<EditBase>(nameof(BorderThickness), typeof(double), 1d);
        public static readonly BindableProperty FocusedBorderThicknessProperty = Bind.Create<EditBase>(nameof(FocusedBorderThickness), typeof(double), 2d);
        public static readonly BindableProperty BorderColorProperty = Bind.Create<EditBase>(nameof(BorderColor), typeof(Color), Color.Default);
        public static readonly BindableProperty FocusedBorderColorProperty = Bind.Create<EditBase>(nameof(FocusedBorderColor), typeof(Color), Color.Default);
        public static readonly BindableProperty EndIconProperty = Bind.Create<EditBase>(nameof(EndIcon), typeof(ImageSource));
        public static readonly BindableProperty EndIconColorProperty = Bind.Create<EditBase>(nameof(EndIconColor), typeof(Color), Color.Default);
        public static readonly BindableProperty ClearIconColorProperty = Bind.Create<EditBase>(nameof(ClearIconColor), typeof(Color), Color.Default);
        public static readonly BindableProperty ErrorColorProperty = Bind.Create<EditBase>(nameof(ErrorColor), typeof(Color), Color.Red);
        public static readonly BindableProperty IsEndIconVisibleProperty = Bind.Create<EditBase>(nameof(IsEndIconVisible), typeof(bool), true);
        public static readonly BindableProperty IsErrorIconVisibleProperty = Bind.Create<EditBase>(nameof(IsErrorIconVisible), typeof(bool), true);
        public static readonly BindableProperty BottomTextFontSizeProperty = Bind.Create<EditBase>(nameof(BottomTextFontSize), typeof(double), -1d);
        public static readonly BindableProperty LabelFontSizeProperty = Bind.Create<EditBase>(nameof(LabelFontSize), typeof(double), -1d);
        public static readonly BindableProperty TextFontSizeProperty = Bind.Create<EditBase>(nameof(TextFontSize), typeof(double), -1d);

        public BoxMode BoxMode { get => (BoxMode)GetValue(BoxModeProperty); set => SetValue(BoxModeProperty, value); }
        public Thickness BoxPadding { get => (Thickness)GetValue(BoxPaddingProperty); set => SetValue(BoxPaddingProperty, value); }
        public double BoxHeight { get => (double)GetValue(BoxHeightProperty); set => SetValue(BoxHeightProperty, value); }
        public double BoxMinHeight { get => (double)GetValue(BoxMinHeightProperty); set => SetValue(BoxMinHeightProperty, value); }
        public double BorderThickness { get => (double)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
        public double FocusedBorderThickness { get => (double)GetValue(FocusedBorderThicknessProperty); set => SetValue(FocusedBorderThicknessProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public Color FocusedBorderColor { get => (Color)GetValue(FocusedBorderColorProperty); set => SetValue(FocusedBorderColorProperty, value); }
        public ImageSource EndIcon { get => (ImageSource)GetValue(EndIconProperty); set => SetValue(EndIconProperty, value); }
        public Color EndIconColor { get => (Color)GetValue(EndIconColorProperty); set => SetValue(EndIconColorProperty, value); }
        public Color ClearIconColor { get => (Color)GetValue(ClearIconColorProperty); set => SetValue(ClearIconColorProperty, value); }
        public Color ErrorColor { get => (Color)GetValue(ErrorColorProperty); set => SetValue(ErrorColorProperty, value); }
        public bool IsEndIconVisible { get => (bool)GetValue(IsEndIconVisibleProperty); set => SetValue(IsEndIconVisibleProperty, value); }
        public bool IsErrorIconVisible { get => (bool)GetValue(IsErrorIconVisibleProperty); set => SetValue(IsErrorIconVisibleProperty, value); }
        public double BottomTextFontSize { get => (double)GetValue(BottomTextFontSizeProperty); set => SetValue(BottomTextFontSizeProperty, value); }
        public double LabelFontSize { get => (double)GetValue(LabelFontSizeProperty); set => SetValue(LabelFontSizeProperty, value); }
        public double TextFontSize { get => (double)GetValue(TextFontSizeProperty); set => SetValue(TextFontSizeProperty, value); }
    }

    public abstract class TextEditBase : EditBase
    {
        public static readonly BindableProperty TextProperty = Bind.Create<TextEditBase>(nameof(Text), typeof(string), mode: BindingMode.TwoWay);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }

        public event EventHandler<HandledEventArgs> ClearIconClicked;

        /// <summary>What a tap on the clear icon does: the handlers run, and the text is emptied unless one handled it.</summary>
        public void ClickClearIcon()
        {
            var args = new HandledEventArgs();
            ClearIconClicked?.Invoke(this, args);
            if (!args.Handled)
            {
                Text = null;
            }
        }
    }

    public class TextEdit : TextEditBase
    {
        public static readonly BindableProperty MaskProperty = Bind.Create<TextEdit>(nameof(Mask), typeof(string));
        public static readonly BindableProperty MaskPlaceholderCharProperty = Bind.Create<TextEdit>(nameof(MaskPlaceholderChar), typeof(string));

        /// <summary>
        /// Mask and MaskPlaceholderChar are only stored in this stub, so Text keeps whatever is set
        /// or typed, whereas the DevExpress TextEdit shapes typed input to its mask.
        /// </summary>
        public string Mask { get => (string)GetValue(MaskProperty); set => SetValue(MaskProperty, value); }
        public string MaskPlaceholderChar { get => (string)GetValue(MaskPlaceholderCharProperty); set => SetValue(MaskPlaceholderCharProperty, value); }
    }

    public class MultilineEdit : TextEditBase
    {
        public static readonly BindableProperty MaxLineCountProperty = Bind.Create<MultilineEdit>(nameof(MaxLineCount), typeof(int));
        public static readonly BindableProperty MinLineCountProperty = Bind.Create<MultilineEdit>(nameof(MinLineCount), typeof(int));

        public int MaxLineCount { get => (int)GetValue(MaxLineCountProperty); set => SetValue(MaxLineCountProperty, value); }
        public int MinLineCount { get => (int)GetValue(MinLineCountProperty); set => SetValue(MinLineCountProperty, value); }
    }

    public class FilteredItemsSourceProvider
    {
        public IEnumerable SuggestionsSource { get; set; }
        public FilterMode FilterMode { get; set; }
        public StringComparison FilterComparisonType { get; set; }
        public string FilterMembers { get; set; }

        /// <summary>The suggestions whose filter member (or text) starts with or contains the typed text.</summary>
        public IList GetSuggestions(string text)
        {
            var items = SuggestionsSource?.Cast<object>() ?? Enumerable.Empty<object>();
            if (string.IsNullOrEmpty(text))
            {
                return items.ToList();
            }
            var members = (FilterMembers ?? string.Empty).Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            bool Matches(string value) => value != null && (FilterMode == FilterMode.StartsWith
                ? value.StartsWith(text, FilterComparisonType)
                : value.IndexOf(text, FilterComparisonType) >= 0);
            return items.Where(item => members.Length == 0
                    ? Matches(item?.ToString())
                    : members.Any(member => Matches(Bind.Member(item, member)?.ToString())))
                .ToList();
        }
    }

    public class AutoCompleteEdit : TextEditBase
    {
        public static readonly BindableProperty DisplayMemberProperty = Bind.Create<AutoCompleteEdit>(nameof(DisplayMember), typeof(string));
        public static readonly BindableProperty ChosenSuggestionProperty = Bind.Create<AutoCompleteEdit>(nameof(ChosenSuggestion), typeof(object), mode: BindingMode.TwoWay);
        public static readonly BindableProperty ItemsSourceProperty = Bind.Create<AutoCompleteEdit>(nameof(ItemsSource), typeof(IEnumerable));
        public static readonly BindableProperty ItemTemplateProperty = Bind.Create<AutoCompleteEdit>(nameof(ItemTemplate), typeof(DataTemplate));
        public static readonly BindableProperty IsLoadingInProgressProperty = Bind.Create<AutoCompleteEdit>(nameof(IsLoadingInProgress), typeof(bool));
        public static readonly BindableProperty IsDropDownOpenProperty = Bind.Create<AutoCompleteEdit>(nameof(IsDropDownOpen), typeof(bool), mode: BindingMode.TwoWay);

        public string DisplayMember { get => (string)GetValue(DisplayMemberProperty); set => SetValue(DisplayMemberProperty, value); }
        public object ChosenSuggestion { get => GetValue(ChosenSuggestionProperty); set => SetValue(ChosenSuggestionProperty, value); }
        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public bool IsLoadingInProgress { get => (bool)GetValue(IsLoadingInProgressProperty); set => SetValue(IsLoadingInProgressProperty, value); }
        public bool IsDropDownOpen { get => (bool)GetValue(IsDropDownOpenProperty); set => SetValue(IsDropDownOpenProperty, value); }
        public FilteredItemsSourceProvider ItemsSourceProvider { get; set; }

        /// <summary>Typing opens the drop-down when there is something to offer for the text.</summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(Text))
            {
                IsDropDownOpen = !string.IsNullOrEmpty(Text) && Suggestions?.Count > 0;
            }
        }

        /// <summary>What the drop-down offers for the current text.</summary>
        public IList Suggestions => ItemsSourceProvider?.GetSuggestions(Text) ?? ItemsSource?.Cast<object>().ToList();

        /// <summary>Picking a suggestion: it becomes the chosen one, its display member the text.</summary>
        public void ChooseSuggestion(object item)
        {
            ChosenSuggestion = item;
            Text = Bind.Member(item, DisplayMember)?.ToString();
            IsDropDownOpen = false;
        }
    }

    public class ComboBoxEdit : EditBase
    {
        public static readonly BindableProperty DisplayMemberProperty = Bind.Create<ComboBoxEdit>(nameof(DisplayMember), typeof(string));
        public static readonly BindableProperty ValueMemberProperty = Bind.Create<ComboBoxEdit>(nameof(ValueMember), typeof(string));
        public static readonly BindableProperty SelectedIndexProperty = Bind.Create<ComboBoxEdit>(nameof(SelectedIndex), typeof(int), -1, BindingMode.TwoWay, (b, o, n) => ((ComboBoxEdit)b).Select(((ComboBoxEdit)b).ItemAt((int)n)));
        public static readonly BindableProperty SelectedItemProperty = Bind.Create<ComboBoxEdit>(nameof(SelectedItem), typeof(object), null, BindingMode.TwoWay, (b, o, n) => ((ComboBoxEdit)b).Select(n));
        public static readonly BindableProperty SelectedValueProperty = Bind.Create<ComboBoxEdit>(nameof(SelectedValue), typeof(object), null, BindingMode.TwoWay, (b, o, n) => ((ComboBoxEdit)b).SelectValue(n));
        public static readonly BindableProperty ItemsSourceProperty = Bind.Create<ComboBoxEdit>(nameof(ItemsSource), typeof(IEnumerable), null, BindingMode.OneWay, (b, o, n) => ((ComboBoxEdit)b).SelectValue(((ComboBoxEdit)b).SelectedValue));
        public static readonly BindableProperty ItemTemplateProperty = Bind.Create<ComboBoxEdit>(nameof(ItemTemplate), typeof(DataTemplate));
        public static readonly BindableProperty SelectedItemTemplateProperty = Bind.Create<ComboBoxEdit>(nameof(SelectedItemTemplate), typeof(DataTemplate));
        /// <summary>
        /// IsFilterEnabled and FilterMode are never read in this stub, so no typed text narrows the
        /// items offered, unlike the DevExpress ComboBoxEdit, which filters its drop-down list by
        /// the typed text when filtering is enabled.
        /// </summary>
        public static readonly BindableProperty IsFilterEnabledProperty = Bind.Create<ComboBoxEdit>(nameof(IsFilterEnabled), typeof(bool));

        private bool selecting;

        public string DisplayMember { get => (string)GetValue(DisplayMemberProperty); set => SetValue(DisplayMemberProperty, value); }
        public string ValueMember { get => (string)GetValue(ValueMemberProperty); set => SetValue(ValueMemberProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public object SelectedValue { get => GetValue(SelectedValueProperty); set => SetValue(SelectedValueProperty, value); }
        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplate SelectedItemTemplate { get => (DataTemplate)GetValue(SelectedItemTemplateProperty); set => SetValue(SelectedItemTemplateProperty, value); }
        public bool IsFilterEnabled { get => (bool)GetValue(IsFilterEnabledProperty); set => SetValue(IsFilterEnabledProperty, value); }
        public FilterMode FilterMode { get; set; }
        public ImageSource DropUpIcon { get; set; }

        public event EventHandler SelectionChanged;

        /// <summary>The text the editor shows: the display member of the selected item.</summary>
        public string DisplayText => Bind.Member(SelectedItem, DisplayMember)?.ToString();

        private object ItemAt(int index)
            => index >= 0 ? ItemsSource?.Cast<object>().ElementAtOrDefault(index) : null;

        private void SelectValue(object value)
            => Select(ItemsSource?.Cast<object>().FirstOrDefault(item => Equals(Bind.Member(item, ValueMember), value)));

        /// <summary>Keeps the selected item, index and value in step, and tells when the item changed.</summary>
        private void Select(object item)
        {
            if (selecting)
            {
                return;
            }
            selecting = true;
            try
            {
                var changed = !Equals(SelectedItem, item);
                var items = ItemsSource?.Cast<object>().ToList();
                SelectedItem = item;
                SelectedIndex = item == null || items == null ? -1 : items.IndexOf(item);
                if (item != null || SelectedValue == null || items?.Count > 0)
                {
                    SelectedValue = Bind.Member(item, ValueMember);
                }
                if (changed)
                {
                    SelectionChanged?.Invoke(this, EventArgs.Empty);
                }
            }
            finally
            {
                selecting = false;
            }
        }
    }

    public class DateEdit : EditBase
    {
        public static readonly BindableProperty DateProperty = Bind.Create<DateEdit>(nameof(Date), typeof(DateTime?), null, BindingMode.TwoWay, (b, o, n) => ((DateEdit)b).DateChanged?.Invoke(b, EventArgs.Empty));
        /// <summary>
        /// MinDate and MaxDate are only stored in this stub, so Date takes any value, whereas the
        /// DevExpress DateEdit limits the dates its picker offers to that range.
        /// </summary>
        public static readonly BindableProperty MinDateProperty = Bind.Create<DateEdit>(nameof(MinDate), typeof(DateTime), DateTime.MinValue);
        public static readonly BindableProperty MaxDateProperty = Bind.Create<DateEdit>(nameof(MaxDate), typeof(DateTime), DateTime.MaxValue);
        public static readonly BindableProperty IsPickerShownProperty = Bind.Create<DateEdit>(nameof(IsPickerShown), typeof(bool), mode: BindingMode.TwoWay);

        public DateTime? Date { get => (DateTime?)GetValue(DateProperty); set => SetValue(DateProperty, value); }
        public DateTime MinDate { get => (DateTime)GetValue(MinDateProperty); set => SetValue(MinDateProperty, value); }
        public DateTime MaxDate { get => (DateTime)GetValue(MaxDateProperty); set => SetValue(MaxDateProperty, value); }
        public bool IsPickerShown { get => (bool)GetValue(IsPickerShownProperty); set => SetValue(IsPickerShownProperty, value); }
        public string DisplayFormat { get; set; }

        public event EventHandler DateChanged;
    }

    public class TimeEdit : EditBase
    {
        public static readonly BindableProperty TimeProperty = Bind.Create<TimeEdit>(nameof(Time), typeof(DateTime?), null, BindingMode.TwoWay, (b, o, n) => ((TimeEdit)b).TimeChanged?.Invoke(b, EventArgs.Empty));
        public static readonly BindableProperty TimeFormatModeProperty = Bind.Create<TimeEdit>(nameof(TimeFormatMode), typeof(TimeFormatMode));
        public static readonly BindableProperty IsPickerShownProperty = Bind.Create<TimeEdit>(nameof(IsPickerShown), typeof(bool), mode: BindingMode.TwoWay);

        public DateTime? Time { get => (DateTime?)GetValue(TimeProperty); set => SetValue(TimeProperty, value); }
        public TimeFormatMode TimeFormatMode { get => (TimeFormatMode)GetValue(TimeFormatModeProperty); set => SetValue(TimeFormatModeProperty, value); }
        public bool IsPickerShown { get => (bool)GetValue(IsPickerShownProperty); set => SetValue(IsPickerShownProperty, value); }

        public event EventHandler TimeChanged;
    }

    public class NumericEdit : EditBase
    {
        public static readonly BindableProperty ValueProperty = Bind.Create<NumericEdit>(nameof(Value), typeof(decimal?), null, BindingMode.TwoWay);
        public static readonly BindableProperty DisplayFormatProperty = Bind.Create<NumericEdit>(nameof(DisplayFormat), typeof(string));
        public static readonly BindableProperty MaxDecimalDigitCountProperty = Bind.Create<NumericEdit>(nameof(MaxDecimalDigitCount), typeof(int));
        /// <summary>
        /// MinValue and MaxValue are only stored in this stub, so Value keeps any number set,
        /// unlike the DevExpress NumericEdit, which keeps entered values within that range.
        /// </summary>
        public static readonly BindableProperty MinValueProperty = Bind.Create<NumericEdit>(nameof(MinValue), typeof(decimal), decimal.MinValue);
        public static readonly BindableProperty MaxValueProperty = Bind.Create<NumericEdit>(nameof(MaxValue), typeof(decimal), decimal.MaxValue);
        public static readonly BindableProperty AllowNullValueProperty = Bind.Create<NumericEdit>(nameof(AllowNullValue), typeof(bool), true);
        public static readonly BindableProperty TextHorizontalAlignmentProperty = Bind.Create<NumericEdit>(nameof(TextHorizontalAlignment), typeof(TextAlignment));

        public decimal? Value { get => (decimal?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public string DisplayFormat { get => (string)GetValue(DisplayFormatProperty); set => SetValue(DisplayFormatProperty, value); }
        public int MaxDecimalDigitCount { get => (int)GetValue(MaxDecimalDigitCountProperty); set => SetValue(MaxDecimalDigitCountProperty, value); }
        public decimal MinValue { get => (decimal)GetValue(MinValueProperty); set => SetValue(MinValueProperty, value); }
        public decimal MaxValue { get => (decimal)GetValue(MaxValueProperty); set => SetValue(MaxValueProperty, value); }
        public bool AllowNullValue { get => (bool)GetValue(AllowNullValueProperty); set => SetValue(AllowNullValueProperty, value); }
        public TextAlignment TextHorizontalAlignment { get => (TextAlignment)GetValue(TextHorizontalAlignmentProperty); set => SetValue(TextHorizontalAlignmentProperty, value); }
        public bool IsUpDownIconVisible { get; set; }
        public bool AllowLooping { get; set; }
        public string Prefix { get; set; }
    }

    /// <summary>A check box that keeps its state and turns over when touched.</summary>
    public class CheckEdit : ContentView
    {
        public CheckEdit()
        {
            // A tap turns null or false into true and true into false, so in this stub a tap never
            // gives the indeterminate state, even with AllowIndeterminateInput set, unlike the
            // DevExpress CheckEdit, where that flag lets a tap set it.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsChecked = IsChecked != true) });
        }

        public static readonly BindableProperty IsCheckedProperty = Bind.Create<CheckEdit>(nameof(IsChecked), typeof(bool?), false, BindingMode.TwoWay);
        public static readonly BindableProperty LabelProperty = Bind.Create<CheckEdit>(nameof(Label), typeof(string));
        public static readonly BindableProperty AllowIndeterminateInputProperty = Bind.Create<CheckEdit>(nameof(AllowIndeterminateInput), typeof(bool));

        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
        public bool AllowIndeterminateInput { get => (bool)GetValue(AllowIndeterminateInputProperty); set => SetValue(AllowIndeterminateInputProperty, value); }
    }
}
