/*
 * Declares the bindable properties of a header control for a collection view: two visibility
 * flags, a collection of selected filters, two text labels with their styles, and two asynchronous
 * commands for removing a filter and showing filters. Each property is backed by a static
 * BindableProperty whose default binding mode is two-way, so a value changed on the control is
 * written back to the bound source. The class keeps no other state and has no property-changed
 * callbacks. The constructor only builds the compiled XAML layout.
 */
using System.Collections.ObjectModel;
using Microsoft.Toolkit.Mvvm.Input;
using Syncfusion.XForms.Buttons;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    /// <summary>
    /// Display the header of the collection view
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CollectionViewHeader
    {
        #region Bindable properties
        /// <summary>
        /// Defaults to false, so the chips stay hidden until a binding or caller sets this to true.
        /// The non-null bool default also keeps the cast in the getter from unboxing null.
        /// </summary>
        public static BindableProperty IsVisibleChipsProperty = BindableProperty.Create(nameof(IsVisibleChips), typeof(bool), typeof(CollectionViewHeader), false, BindingMode.TwoWay);

        /// <summary>
        /// Display the chips
        /// </summary>
        public bool IsVisibleChips
        {
            get => (bool)GetValue(IsVisibleChipsProperty);
            set => SetValue(IsVisibleChipsProperty, value);
        }

        /// <summary>
        /// Defaults to true, unlike the chips flag, so the filter button shows unless it is turned
        /// off.
        /// </summary>
        public static BindableProperty IsVisibleButtonFilterProperty = BindableProperty.Create(nameof(IsVisibleButtonFilter), typeof(bool), typeof(CollectionViewHeader), true, BindingMode.TwoWay);

        /// <summary>
        /// Display the button filter
        /// </summary>
        public bool IsVisibleButtonFilter
        {
            get => (bool)GetValue(IsVisibleButtonFilterProperty);
            set => SetValue(IsVisibleButtonFilterProperty, value);
        }


        /// <summary>
        /// Defaults to null, so code reading SelectedFilters must handle a missing collection until
        /// one is bound. Adding or removing items raises CollectionChanged on the collection itself
        /// and leaves the property value unchanged.
        /// </summary>
        public static BindableProperty SelectedFiltersProperty = BindableProperty.Create(nameof(SelectedFilters), typeof(ObservableCollection<ItemFilter>), typeof(CollectionViewHeader), null, BindingMode.TwoWay);

        /// <summary>
        /// List of filters used to populate the collection view
        /// </summary>
        public ObservableCollection<ItemFilter> SelectedFilters
        {
            get => (ObservableCollection<ItemFilter>)GetValue(SelectedFiltersProperty);
            set => SetValue(SelectedFiltersProperty, value);
        }

        /// <summary>
        /// Both label texts default to string.Empty rather than null, so the getter returns a
        /// non-null string when nothing is bound.
        /// </summary>
        public static BindableProperty LabelFirstProperty = BindableProperty.Create(nameof(LabelFirst), typeof(string), typeof(CollectionViewHeader), string.Empty, BindingMode.TwoWay);

        /// <summary>
        /// Label of the first row
        /// </summary>
        public string LabelFirst
        {
            get => (string)GetValue(LabelFirstProperty);
            set => SetValue(LabelFirstProperty, value);
        }

        /// <summary>
        /// Typed as object rather than Style, so any value is accepted here and returned without a
        /// cast. LabelSecondStyle works the same way.
        /// </summary>
        public static BindableProperty LabelFirstStyleProperty = BindableProperty.Create(nameof(LabelFirstStyle), typeof(object), typeof(CollectionViewHeader), null, BindingMode.TwoWay);

        /// <summary>
        /// Style of the first label
        /// </summary>
        public object LabelFirstStyle
        {
            get => GetValue(LabelFirstStyleProperty);
            set => SetValue(LabelFirstStyleProperty, value);
        }

        public static BindableProperty LabelSecondProperty = BindableProperty.Create(nameof(LabelSecond), typeof(string), typeof(CollectionViewHeader), string.Empty, BindingMode.TwoWay);

        /// <summary>
        /// Label of the second row
        /// </summary>
        public string LabelSecond
        {
            get => (string)GetValue(LabelSecondProperty);
            set => SetValue(LabelSecondProperty, value);
        }

        public static BindableProperty LabelSecondStyleProperty = BindableProperty.Create(nameof(LabelSecondStyle), typeof(object), typeof(CollectionViewHeader), null, BindingMode.TwoWay);

        /// <summary>
        /// Style of the second label
        /// </summary>
        public object LabelSecondStyle
        {
            get => GetValue(LabelSecondStyleProperty);
            set => SetValue(LabelSecondStyleProperty, value);
        }

        /// <summary>
        /// Defaults to null, so the header has no remove action until a command is bound. The
        /// declared type is the toolkit's IAsyncRelayCommand rather than a plain ICommand.
        /// </summary>
        public static BindableProperty RemoveFilterCommandProperty = BindableProperty.Create(nameof(RemoveFilterCommand), typeof(IAsyncRelayCommand), typeof(CollectionViewHeader), null, BindingMode.TwoWay);

        /// <summary>
        /// Command to remove a filter
        /// </summary>
        public IAsyncRelayCommand RemoveFilterCommand
        {
            get => (IAsyncRelayCommand)GetValue(RemoveFilterCommandProperty);
            set => SetValue(RemoveFilterCommandProperty, value);
        }

        /// <summary>
        /// Like RemoveFilterCommand, this defaults to null and expects an IAsyncRelayCommand.
        /// </summary>
        public static BindableProperty ShowFiltersCommandProperty = BindableProperty.Create(nameof(ShowFiltersCommand), typeof(IAsyncRelayCommand), typeof(CollectionViewHeader), null, BindingMode.TwoWay);

        /// <summary>
        /// Command to show the filters and the dropdown list
        /// </summary>
        public IAsyncRelayCommand ShowFiltersCommand
        {
            get => (IAsyncRelayCommand)GetValue(ShowFiltersCommandProperty);
            set => SetValue(ShowFiltersCommandProperty, value);
        }
        #endregion
        public CollectionViewHeader()
        {
            // Builds the element tree from the XAML, which is compiled ahead of time because of
            // the XamlCompilation attribute. This must run before any named child element is used.
            InitializeComponent();
        }
    }
}
