/*
 * A reusable card view that exposes a description, a value text, an async command for the value, a
 * line toggle, two styles and an icon visibility flag as bindable properties, so a page can set or
 * bind them from markup. Each public property is a thin wrapper that reads and writes its static
 * BindableProperty through GetValue and SetValue. Every property is registered with a two-way
 * default binding mode.
 */
using Microsoft.Toolkit.Mvvm.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CaseDetailsInfoCardView : ContentView
    {
        /// <summary>
        /// The empty-string default means the getter returns an empty string rather than null until
        /// a value is set or bound.
        /// </summary>
        public static BindableProperty DescriptionProperty = BindableProperty.Create(nameof(Description), typeof(string), typeof(CaseDetailsInfoCardView), string.Empty, BindingMode.TwoWay);
        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public static BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(string), typeof(CaseDetailsInfoCardView), string.Empty, BindingMode.TwoWay);
        public string Value
        {
            get => (string)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// The default is null, so the getter returns null until a command is supplied. The
        /// property type is IAsyncRelayCommand, so a plain ICommand does not match it.
        /// </summary>
        public static BindableProperty ValueCommandProperty = BindableProperty.Create(nameof(ValueCommand), typeof(IAsyncRelayCommand), typeof(CaseDetailsInfoCardView), null, BindingMode.TwoWay);
        public IAsyncRelayCommand ValueCommand
        {
            get => (IAsyncRelayCommand)GetValue(ValueCommandProperty);
            set => SetValue(ValueCommandProperty, value);
        }

        /// <summary>
        /// Defaults to true, so the line stays on unless a consumer sets it to false.
        /// </summary>
        public static BindableProperty ShowLineProperty = BindableProperty.Create(nameof(ShowLine), typeof(bool), typeof(CaseDetailsInfoCardView), true, BindingMode.TwoWay);
        public bool ShowLine
        {
            get => (bool)GetValue(ShowLineProperty);
            set => SetValue(ShowLineProperty, value);
        }

        /// <summary>
        /// Both style properties default to null until a consumer supplies a style.
        /// </summary>
        public static BindableProperty StyleValueLabelProperty = BindableProperty.Create(nameof(StyleValueLabel), typeof(Style), typeof(CaseDetailsInfoCardView), null, BindingMode.TwoWay);
        public Style StyleValueLabel
        {
            get => (Style)GetValue(StyleValueLabelProperty);
            set => SetValue(StyleValueLabelProperty, value);
        }

        public static BindableProperty StyleValueIconProperty = BindableProperty.Create(nameof(StyleValueIcon), typeof(Style), typeof(CaseDetailsInfoCardView), null, BindingMode.TwoWay);
        public Style StyleValueIcon
        {
            get => (Style)GetValue(StyleValueIconProperty);
            set => SetValue(StyleValueIconProperty, value);
        }

        public static BindableProperty IsIconVisibleProperty = BindableProperty.Create(nameof(IsIconVisible), typeof(bool), typeof(CaseDetailsInfoCardView), null, BindingMode.TwoWay);
        public bool IsIconVisible
        {
            get => (bool)GetValue(IsIconVisibleProperty);
            set => SetValue(IsIconVisibleProperty, value);
        }


        /// <summary>
        /// InitializeComponent builds the view from its XAML, which is compiled because of the
        /// XamlCompilation attribute. It must run before any named child elements are used.
        /// </summary>
        public CaseDetailsInfoCardView()
        {
            InitializeComponent();
        }
    }
}
