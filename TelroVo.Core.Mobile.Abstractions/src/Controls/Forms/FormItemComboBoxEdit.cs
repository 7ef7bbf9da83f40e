using DevExpress.XamarinForms.Editors;
using System.Collections;
using TelroVo.Core.Mobile.Abstractions.Validation;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Controls.Forms
{
    /// <summary>
    /// Combobox editor
    /// </summary>
    public class FormItemComboBoxEdit : FormItemEditBase<ComboBoxEdit>
    {
        /// <summary>
        /// Identifies the DisplayMember bindable property
        /// </summary>
        public static readonly BindableProperty DisplayMemberProperty =
            BindableProperty.Create(nameof(DisplayMember), typeof(string), typeof(FormItemComboBoxEdit));

        /// <summary>
        /// Identifies the ValueMember bindable property
        /// </summary>
        public static readonly BindableProperty ValueMemberProperty =
            BindableProperty.Create(nameof(ValueMember), typeof(string), typeof(FormItemComboBoxEdit));

        /// <summary>
        /// Identifies the SelectedItem bindable property
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(FormItemComboBoxEdit), null, BindingMode.TwoWay);

        /// <summary>
        /// Identifies the SelectedIndex property
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(FormItemComboBoxEdit), -1, BindingMode.TwoWay);

        /// <summary>
        /// Identifies the ItemsSource bindable property
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(FormItemComboBoxEdit), null, BindingMode.TwoWay);

        /// <summary>
        /// Identifies the ItemTemplate bindable property
        /// </summary>
        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(FormItemComboBoxEdit));

        /// <summary>
        /// Identifies the IsFilterEnabled bindable property
        /// </summary>
        public static readonly BindableProperty IsFilterEnabledProperty =
            BindableProperty.Create(nameof(IsFilterEnabled), typeof(bool), typeof(FormItemComboBoxEdit), false);

        /// <summary>
        /// Identifies the SelectedTemplate bindable property
        /// </summary>
        public static readonly BindableProperty SelectedItemTemplateProperty =
            BindableProperty.Create(nameof(SelectedItemTemplate), typeof(DataTemplate), typeof(FormItemComboBoxEdit));

        /// <summary>
        /// Identifies the ClearIconVisibility bindable property
        /// </summary>
        public static readonly BindableProperty ClearIconVisibilityProperty =
            BindableProperty.Create(nameof(ClearIconVisibility), typeof(IconVisibility), typeof(FormItemComboBoxEdit), IconVisibility.Never, BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets style to use for editor.
        /// </summary>
        protected override string EditorStyle => "WKFormItemComboBoxEditStyle";

        /// <inheritdoc />
        public FormItemComboBoxEdit()
        {
            // Every editor property is forwarded from this item, so callers bind to the form item
            // and never to the ComboBoxEdit directly.
            Control.SetBinding(ComboBoxEdit.DisplayMemberProperty, new Binding(DisplayMemberProperty.PropertyName, source: this));
            Control.SetBinding(ComboBoxEdit.ValueMemberProperty, new Binding(ValueMemberProperty.PropertyName, source: this));
            // SelectedIndex, SelectedValue and SelectedItem are all bound TwoWay and describe the
            // same choice, so setting one from the view model updates the others through the
            // editor.
            Control.SetBinding(ComboBoxEdit.SelectedIndexProperty, new Binding(nameof(SelectedIndex), BindingMode.TwoWay, source: this));
            // The selected value, not the selected item, feeds Value and through it the DataField;
            // with ValueMember set, Value holds that member of the picked item.
            Control.SetBinding(ComboBoxEdit.SelectedValueProperty, new Binding(nameof(Value), BindingMode.TwoWay, source: this));
            Control.SetBinding(ComboBoxEdit.SelectedItemProperty, new Binding(nameof(SelectedItem), BindingMode.TwoWay, source: this));
            Control.SetBinding(ComboBoxEdit.ItemsSourceProperty, new Binding(nameof(ItemsSource), BindingMode.TwoWay, source: this));
            Control.SetBinding(ComboBoxEdit.ErrorTextProperty, new Binding(nameof(ErrorText), source: this));
            Control.SetBinding(ComboBoxEdit.HasErrorProperty, new Binding(nameof(HasError), source: this));
            // The caption is shown as the placeholder inside the editor, and the editor shows its
            // own error text and state through the two bindings above.
            Control.SetBinding(ComboBoxEdit.PlaceholderTextProperty, new Binding(nameof(Label), source: this));
            Control.SetBinding(ComboBoxEdit.PlaceholderColorProperty, new Binding(nameof(PlaceholderColor), source: this));
            Control.SetBinding(ComboBoxEdit.ItemTemplateProperty, new Binding(nameof(ItemTemplate), source: this));
            Control.SetBinding(ComboBoxEdit.IsReadOnlyProperty, new Binding(nameof(IsReadOnly), source: this));
            Control.SetBinding(ComboBoxEdit.IsFilterEnabledProperty, new Binding(nameof(IsFilterEnabled), source: this));
            Control.SetBinding(ComboBoxEdit.SelectedItemTemplateProperty, new Binding(nameof(SelectedItemTemplate), source: this));
            Control.SetBinding(ComboBoxEdit.ClearIconVisibilityProperty, new Binding(nameof(ClearIconVisibility), source: this));
            Control.SetBinding(ComboBoxEdit.BackgroundColorProperty, new Binding(nameof(BackgroundColor), source: this));
            // Filtering, once IsFilterEnabled is true, matches items whose text starts with the
            // typed text.
            Control.FilterMode = FilterMode.StartsWith;
            // A drop-down has no typing to finish, so the value is checked on each selection
            // instead of only on focus loss.
            Control.SelectionChanged += Control_SelectionChanged;

            // The drop-up icon is a glyph from the "ICO-Wk" font, which has to be bundled with the
            // app for the icon to appear.
            Control.DropUpIcon = new FontImageSource()
            {
                FontFamily = "ICO-Wk",
                Glyph = "\uEAF4",
                Color = Color.Black,
                Size = 24d
            };
        }

        private void Control_SelectionChanged(object sender, System.EventArgs e)
        {
            if (DataField is IValidatable data)
            {
                data.Validate();
            }
        }

        /// <summary>
        /// Gets or sets the display member.
        /// </summary>
        public string DisplayMember
        {
            get => (string)GetValue(DisplayMemberProperty);
            set => SetValue(DisplayMemberProperty, value);
        }

        /// <summary>
        /// Gets or sets the value member.
        /// </summary>
        public string ValueMember
        {
            get => (string)GetValue(ValueMemberProperty);
            set => SetValue(ValueMemberProperty, value);
        }

        /// <summary>
        /// Gets or sets the selected item
        /// </summary>
        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// Gets or sets the selected index. The default value is -1.
        /// </summary>
        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        /// <summary>
        /// Gets or sets the items source.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Gets or sets the item template
        /// </summary>
        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        /// <summary>
        /// Gets or sets the filter enabled property
        /// </summary>
        public bool IsFilterEnabled
        {
            get => (bool)GetValue(IsFilterEnabledProperty);
            set => SetValue(IsFilterEnabledProperty, value);
        }

        /// <summary>
        /// Gets or sets the selected item template.
        /// </summary>
        public DataTemplate SelectedItemTemplate
        {
            get => (DataTemplate)GetValue(SelectedItemTemplateProperty);
            set => SetValue(SelectedItemTemplateProperty, value);
        }

        /// <summary>
        /// Gets or sets the ClearIconVisibility property
        /// </summary>
        public IconVisibility ClearIconVisibility
        {
            get => (IconVisibility)GetValue(ClearIconVisibilityProperty);
            set => SetValue(ClearIconVisibilityProperty, value);
        }
    }
}
