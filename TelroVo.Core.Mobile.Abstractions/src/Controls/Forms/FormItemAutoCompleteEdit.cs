/*
 * Wraps a DevExpress AutoCompleteEdit in a labelled form item and adds a button that opens and
 * closes its drop-down. The wrapper's own bindable properties are bound onto the inner control
 * with the wrapper as binding source. Text is two-way with the base Value, and ChosenSuggestion is
 * two-way with SelectedItem. Any change to ItemsSource or FilterMembers installs a new filtering
 * provider. The button's icon follows the control's IsDropDownOpen through the control's
 * PropertyChanged event.
 */
using DevExpress.XamarinForms.Editors;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Controls.Forms
{
    public class FormItemAutoCompleteEdit : FormItemEditBase<AutoCompleteEdit>
    {
        /// <summary>
        /// Forwarded one-way to the inner control's DisplayMember.
        /// </summary>
        public static readonly BindableProperty DisplayMemberProperty = BindableProperty.Create(
            nameof(DisplayMember),
            typeof(string),
            typeof(FormItemAutoCompleteEdit),
            default(string),
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Bound two-way to the control's ChosenSuggestion, so a suggestion picked in the editor
        /// flows back here and a value set here reaches the control.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
                    nameof(SelectedItem),
                    typeof(object),
                    typeof(FormItemAutoCompleteEdit),
                    default(object),
                    BindingMode.TwoWay);

        /// <summary>
        /// Also bound two-way to the control's ItemsSource. Each change rebuilds the filtering
        /// provider through OnItemsSourceChanged.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
          nameof(ItemsSource),
          typeof(IEnumerable),
          typeof(FormItemAutoCompleteEdit),
          null,
            BindingMode.TwoWay,
            propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
          nameof(ItemTemplate),
          typeof(DataTemplate),
          typeof(FormItemAutoCompleteEdit),
          null);

        /// <summary>
        /// Only read when the provider is built, so a change rebuilds the provider through
        /// OnFilterMembersChanged.
        /// </summary>
        public static readonly BindableProperty FilterMembersProperty = BindableProperty.Create(
            nameof(FilterMembers),
            typeof(string),
            typeof(FormItemAutoCompleteEdit),
            null,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnFilterMembersChanged);

        public static readonly BindableProperty IsLoadingInProgressProperty = BindableProperty.Create(
          nameof(IsLoadingInProgress),
          typeof(bool),
          typeof(FormItemAutoCompleteEdit),
          false,
          BindingMode.OneWay);

        /// <summary>
        /// Style resource key handed to the base class.
        /// </summary>
        protected override string EditorStyle => "WKFormItemAutoCompleteEditStyle";

        /// <summary>
        /// Initialised here so the field is never null. SetContent replaces it with the button that
        /// actually gets the click handler.
        /// </summary>
        private ImageButton dropDownButton = new ImageButton();
        /// <summary>
        /// Both icons are created in SetContent and swapped by SetDropDownButtonStatus.
        /// </summary>
        private ImageSource dropDownButtonIconDown;
        private ImageSource dropDownButtonIconUp;

        /// <summary>
        /// Every binding uses this as its source, so the inner control follows the wrapper's
        /// properties whatever BindingContext it inherits.
        /// </summary>
        public FormItemAutoCompleteEdit()
        {
            Control.SetBinding(AutoCompleteEdit.DisplayMemberProperty, new Binding(nameof(DisplayMember), BindingMode.OneWay, source: this));
            Control.SetBinding(AutoCompleteEdit.TextProperty, new Binding(nameof(Value), BindingMode.TwoWay, source: this));
            Control.SetBinding(AutoCompleteEdit.ChosenSuggestionProperty, new Binding(nameof(SelectedItem), BindingMode.TwoWay, source: this));
            Control.SetBinding(AutoCompleteEdit.ItemsSourceProperty, new Binding(nameof(ItemsSource), BindingMode.TwoWay, source: this));
            Control.SetBinding(AutoCompleteEdit.ErrorTextProperty, new Binding(nameof(ErrorText), BindingMode.OneWay, source: this));
            Control.SetBinding(AutoCompleteEdit.HasErrorProperty, new Binding(nameof(HasError), BindingMode.OneWay, source: this));
            Control.SetBinding(AutoCompleteEdit.PlaceholderTextProperty, new Binding(nameof(PlaceholderText), BindingMode.OneWay, source: this));
            Control.SetBinding(AutoCompleteEdit.PlaceholderColorProperty, new Binding(nameof(PlaceholderColor), BindingMode.OneWay, source: this));
            Control.SetBinding(AutoCompleteEdit.ItemTemplateProperty, new Binding(nameof(ItemTemplate), BindingMode.OneWay, source: this));
            Control.SetBinding(AutoCompleteEdit.IsReadOnlyProperty, new Binding(nameof(IsReadOnly), BindingMode.OneWay, source: this));
            Control.SetBinding(AutoCompleteEdit.IsLoadingInProgressProperty, new Binding(nameof(IsLoadingInProgress), BindingMode.OneWay, source: this));

            // Lets the wrapper react to the control's own changes, such as the drop-down opening
            // or closing.
            Control.PropertyChanged += Control_PropertyChanged;
        }

        /// <summary>
        /// Builds the visual tree: the label sits above a grid that holds the editor and the
        /// drop-down button.
        /// </summary>
        protected override void SetContent()
        {
            // Two glyphs from the ICO-Wk icon font, each 24 units and black. One is shown while
            // the drop-down is closed and the other while it is open.
            dropDownButtonIconDown = new FontImageSource { FontFamily = "ICO-Wk", Glyph = "\uEAF3", Size = 24, Color = Color.Black };
            dropDownButtonIconUp = new FontImageSource { FontFamily = "ICO-Wk", Glyph = "\uEAF4", Size = 24, Color = Color.Black };

            dropDownButton = new ImageButton();
            dropDownButton.Source = dropDownButtonIconDown;
            dropDownButton.HorizontalOptions = LayoutOptions.End;
            dropDownButton.VerticalOptions = LayoutOptions.Center;
            dropDownButton.Clicked += DropDownButton_Clicked; ;

            // Both children sit in the same single grid cell, so the end-aligned button overlays
            // the right edge of the editor.
            var editorLayout = new Grid();
            editorLayout.Children.Add(Control);
            editorLayout.Children.Add(dropDownButton);

            var mainLayout = new StackLayout { Orientation = StackOrientation.Vertical };
            mainLayout.Children.Add(label);
            mainLayout.Children.Add(editorLayout);

            Content = mainLayout;
        }

        /// <summary>
        /// Runs on every property change of the control. Besides syncing the icon, it replaces a
        /// null ItemsSource with an empty sequence. That assignment goes through
        /// OnItemsSourceChanged and so also installs a provider.
        /// </summary>
        private void Control_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(AutoCompleteEdit.IsDropDownOpen))
            {
                SetDropDownButtonStatus();
            }

            // Gestione per visualizzare l'icona del drop down, anche se non ci sono elementi nell'items source 
            if (dropDownButton != null && this.ItemsSource == null) ItemsSource = Enumerable.Empty<string>();
        }

        /// <summary>
        /// Only flips the control's state. The icon changes afterwards when Control_PropertyChanged
        /// sees IsDropDownOpen change.
        /// </summary>
        private void DropDownButton_Clicked(object sender, EventArgs e)
        {
            Control.IsDropDownOpen = !Control.IsDropDownOpen;
        }

        /// <summary>
        /// The up icon is shown while the drop-down is open and the down icon while it is closed.
        /// </summary>
        private void SetDropDownButtonStatus()
        {
            dropDownButton.Source = Control.IsDropDownOpen ? dropDownButtonIconUp : dropDownButtonIconDown;
        }

        public string DisplayMember
        {
            get => (string)GetValue(DisplayMemberProperty);
            set => SetValue(DisplayMemberProperty, value);
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public string FilterMembers
        {
            get => (string)GetValue(FilterMembersProperty);
            set => SetValue(FilterMembersProperty, value);
        }

        public bool IsLoadingInProgress
        {
            get => (bool)GetValue(IsLoadingInProgressProperty);
            set => SetValue(IsLoadingInProgressProperty, value);
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FormItemAutoCompleteEdit).SetItemsSource();
        }

        private static void OnFilterMembersChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FormItemAutoCompleteEdit).SetItemsSource();
        }

        /// <summary>
        /// A fresh provider is built on each change rather than updating the old one. Example:
        /// typing "ro" matches "Roma" but not "Verona", because matching is StartsWith and ignores
        /// case under the current culture.
        /// </summary>
        private void SetItemsSource()
        {
            Control.ItemsSourceProvider = new FilteredItemsSourceProvider
            {
                SuggestionsSource = ItemsSource,
                FilterMode = FilterMode.StartsWith,
                FilterComparisonType = StringComparison.CurrentCultureIgnoreCase,
                FilterMembers = FilterMembers
            };
        }
    }
}
