/*
 * Holds a reusable view's bindable properties (items, item and empty templates, styles, two label
 * texts, a busy flag and header visibility) for its XAML part to bind to. The constructor builds
 * TapArrowInternalCommand; executing it forwards the separately bound TapArrowParameter to the
 * consumer's TapArrowCommand, if one is set. Changing ShowTopMargin runs a property-changed
 * callback that moves the inner WKStackLayout up. Every property is registered with
 * BindingMode.TwoWay as its default mode.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WKStackLayoutList : ContentView
    {
        #region Methods

        public WKStackLayoutList()
        {
            // The XAML tree is built first. The internal command is then assigned through its
            // bindable property, so any bindings to that property receive it.
            InitializeComponent();

            TapArrowInternalCommand = new AsyncRelayCommand<object>(TapArrowInternalAsync);
        }

        /// <summary>
        /// Runs when TapArrowInternalCommand executes. The argument the command is executed with is
        /// ignored, and the current TapArrowParameter is sent instead. The outer call is awaited,
        /// so the internal command's task ends only after TapArrowCommand's task does. With no
        /// TapArrowCommand bound, it completes at once and does nothing.
        /// </summary>
        private async Task TapArrowInternalAsync(object obj)
        {
            if (TapArrowCommand is not null)
            {
                await TapArrowCommand.ExecuteAsync(TapArrowParameter);
            }
        }

        /// <summary>
        /// Property-changed callback for ShowTopMargin. Neither oldValue nor newValue is read: each
        /// change, false to true or back, applies the same margin of left 0, top -5, right 0,
        /// bottom 0, which lifts the inner layout by 5 units.
        /// </summary>
        private static void UpdateTopMargin(BindableObject bindable, object oldValue, object newValue)
        {
            ((WKStackLayoutList)bindable).WKStackLayout.Margin = new Thickness(0, -5, 0, 0);
        }


        #endregion

        #region Properties

        /// <summary>
        /// Defaults to false. Setting it calls UpdateTopMargin, but only when the stored value
        /// actually changes.
        /// </summary>
        public bool ShowTopMargin
        {
            get => (bool)GetValue(ShowTopMarginProperty);
            set => SetValue(ShowTopMarginProperty, value);
        }

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }

        /// <summary>
        /// Defaults to true, so the header is visible unless a binding turns it off.
        /// </summary>
        public bool IsVisibleHeader
        {
            get => (bool)GetValue(IsVisibleHeaderProperty);
            set => SetValue(IsVisibleHeaderProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public object CustomListStyle
        {
            get => GetValue(CustomListStyleProperty);
            set => SetValue(CustomListStyleProperty, value);
        }

        public DataTemplate EmptyViewTemplate
        {
            get => (DataTemplate)GetValue(EmptyViewTemplateProperty);
            set => SetValue(EmptyViewTemplateProperty, value);
        }

        public object ItemsSource
        {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string LabelFirst
        {
            get => (string)GetValue(LabelFirstProperty);
            set => SetValue(LabelFirstProperty, value);
        }

        public object LabelFirstStyle
        {
            get => GetValue(LabelFirstStyleProperty);
            set => SetValue(LabelFirstStyleProperty, value);
        }

        public string LabelSecond
        {
            get => (string)GetValue(LabelSecondProperty);
            set => SetValue(LabelSecondProperty, value);
        }

        public object LabelSecondStyle
        {
            get => GetValue(LabelSecondStyleProperty);
            set => SetValue(LabelSecondStyleProperty, value);
        }

        /// <summary>
        /// Created once per instance in the constructor. It is exposed so the XAML part can bind a
        /// tap to it.
        /// </summary>
        public IAsyncRelayCommand<object> TapArrowInternalCommand
        {
            get => (IAsyncRelayCommand<object>)GetValue(TapArrowInternalCommandProperty);
            set => SetValue(TapArrowInternalCommandProperty, value);
        }

        /// <summary>
        /// Supplied by the consumer and invoked only through TapArrowInternalAsync, never directly
        /// by this view.
        /// </summary>
        public IAsyncRelayCommand<int> TapArrowCommand
        {
            get => (IAsyncRelayCommand<int>)GetValue(TapArrowCommandProperty);
            set => SetValue(TapArrowCommandProperty, value);
        }

        /// <summary>
        /// Kept apart from the command so the consumer chooses what a tap sends. It defaults to
        /// null, and that null is what gets forwarded if nothing is bound.
        /// </summary>
        public object TapArrowParameter
        {
            get => GetValue(TapArrowParameterProperty);
            set => SetValue(TapArrowParameterProperty, value);
        }

        #endregion

        #region BindableProterties

        public static BindableProperty IsBusyProperty =
            BindableProperty.Create("IsBusy",
                typeof(bool),
                typeof(WKStackLayoutList),
                null,
                BindingMode.TwoWay);

        public static BindableProperty IsVisibleHeaderProperty =
            BindableProperty.Create("IsVisibleHeader",
                typeof(bool),
                typeof(WKStackLayoutList),
                true,
                BindingMode.TwoWay);

        /// <summary>
        /// Typed as object so any collection can be bound. The shown code only stores the value for
        /// the XAML part.
        /// </summary>
        public static BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource",
                typeof(object),
                typeof(WKStackLayoutList),
                null,
                BindingMode.TwoWay);

        public static BindableProperty CustomListStyleProperty =
            BindableProperty.Create("CustomListStyle",
                typeof(object),
                typeof(WKStackLayoutList),
                null,
                BindingMode.TwoWay);

        public static BindableProperty ItemTemplateProperty =
            BindableProperty.Create("ItemTemplate",
                typeof(DataTemplate),
                typeof(WKStackLayoutList),
                null,
                BindingMode.TwoWay);

        public static BindableProperty EmptyViewTemplateProperty =
            BindableProperty.Create("EmptyViewTemplate",
                typeof(DataTemplate),
                typeof(WKStackLayoutList),
                default,
                BindingMode.TwoWay);

        /// <summary>
        /// Defaults to an empty string rather than null, as does LabelSecondProperty.
        /// </summary>
        public static BindableProperty LabelFirstProperty =
            BindableProperty.Create("LabelFirst",
                typeof(string),
                typeof(CollectionViewHeader),
                string.Empty,
                BindingMode.TwoWay);

        public static BindableProperty LabelFirstStyleProperty =
            BindableProperty.Create("LabelFirstStyle",
                typeof(object),
                typeof(CollectionViewHeader),
                default,
                BindingMode.TwoWay);

        public static BindableProperty LabelSecondProperty =
            BindableProperty.Create("LabelSecond",
                typeof(string),
                typeof(CollectionViewHeader),
                string.Empty,
                BindingMode.TwoWay);

        public static BindableProperty LabelSecondStyleProperty =
            BindableProperty.Create("LabelSecondStyle",
                typeof(object),
                typeof(CollectionViewHeader),
                default,
                BindingMode.TwoWay);

        public static BindableProperty TapArrowCommandProperty =
            BindableProperty.Create("TapArrowCommand",
                typeof(IAsyncRelayCommand),
                typeof(WKStackLayoutList),
                null,
                BindingMode.TwoWay);

        /// <summary>
        /// Has no default command, so each instance gets its own command tied to its own
        /// TapArrowInternalAsync when the constructor runs.
        /// </summary>
        public static BindableProperty TapArrowInternalCommandProperty =
            BindableProperty.Create("TapArrowInternalCommand",
                typeof(IAsyncRelayCommand<object>),
                typeof(WKStackLayoutList),
                null,
                BindingMode.TwoWay);

        public static BindableProperty TapArrowParameterProperty =
               BindableProperty.Create(nameof(TapArrowParameter),
                typeof(object),
                typeof(WKStackLayoutList),
                null,
                BindingMode.TwoWay);

        /// <summary>
        /// The arguments after the binding mode are validateValue (null, so any bool is accepted)
        /// and propertyChanged (UpdateTopMargin). Setting true on a fresh instance moves the stored
        /// value from false to true and fires the callback once.
        /// </summary>
        public static BindableProperty ShowTopMarginProperty =
            BindableProperty.Create(nameof(ShowTopMargin),
               typeof(bool),
               typeof(WKStackLayoutList),
               false,
               BindingMode.TwoWay,
               null,
               UpdateTopMargin);

        #endregion
    }
}
