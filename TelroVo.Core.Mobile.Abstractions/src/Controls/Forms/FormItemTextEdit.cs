/*
 * Wraps a DevExpress TextEdit as a form item by binding the editor's properties to the item's own
 * bindable properties, so pages configure and read the item rather than the editor. Only Value is
 * bound two-way: typing updates Value, and setting Value updates the text. Every other binding
 * flows from the item to the editor. The clear icon empties the text and then re-runs validation
 * on the data field when that field is IValidatable.
 */
using System.ComponentModel;
using DevExpress.XamarinForms.Editors;
using TelroVo.Core.Mobile.Abstractions.Validation;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Controls.Forms
{
    public class FormItemTextEdit : FormItemEditBase<TextEdit>
    {
        protected override string EditorStyle => "WKFormItemTextEditStyle";

        public FormItemTextEdit() : base()
        {
            Control.SetBinding(TextEdit.TextProperty, new Binding(nameof(Value), BindingMode.TwoWay, source: this));
            Control.SetBinding(TextEdit.ErrorTextProperty, new Binding(nameof(ErrorText), BindingMode.OneWay, source: this));
            Control.SetBinding(TextEdit.HasErrorProperty, new Binding(nameof(HasError), BindingMode.OneWay, source: this));
            Control.SetBinding(TextEdit.PlaceholderTextProperty, new Binding(nameof(PlaceholderText), BindingMode.OneWay, source: this));
            Control.SetBinding(TextEdit.PlaceholderColorProperty, new Binding(nameof(PlaceholderColor), BindingMode.OneWay, source: this));
            Control.SetBinding(TextEdit.MaskProperty, new Binding(nameof(Mask), BindingMode.OneWay, source: this));
            Control.SetBinding(TextEdit.MaskPlaceholderCharProperty, new Binding(nameof(MaskPlaceholderChar), BindingMode.OneWay, source: this));
            Control.SetBinding(TextEdit.IsReadOnlyProperty, new Binding(nameof(IsReadOnly), BindingMode.OneWay, source: this));
            Control.SetBinding(TextEdit.AffixColorProperty, new Binding(nameof(AffixColor), BindingMode.OneWay, source: this));
            Control.SetBinding(TextEdit.BackgroundColorProperty, new Binding(nameof(BackgroundColor), BindingMode.OneWay, source: this));
            Control.ClearIconClicked += ClearIconClicked;
        }

        /// <summary>
        /// Text is cleared before Validate is called, so the two-way binding has already pushed the
        /// empty text into Value when validation runs.
        /// </summary>
        private void ClearIconClicked(object sender, HandledEventArgs e)
        {
            Control.Text = string.Empty;
            (DataField as IValidatable)?.Validate();
        }

        /// <summary>
        /// No default is given, so Mask is null until set; the editor's mask follows it through a
        /// one-way binding.
        /// </summary>
        public static readonly BindableProperty MaskProperty = BindableProperty.Create(
            nameof(Mask),
            typeof(string),
            typeof(FormItemTextEdit));

        public string Mask
        {
            get => (string) GetValue(MaskProperty);
            set => SetValue(MaskProperty, value);
        }

        /// <summary>
        /// Typed as string, not char; the value reaches the editor's MaskPlaceholderCharProperty
        /// through the constructor's binding.
        /// </summary>
        public static readonly BindableProperty MaskPlaceholderCharProperty = BindableProperty.Create(
            nameof(MaskPlaceholderChar),
            typeof(string),
            typeof(FormItemTextEdit));

        public string MaskPlaceholderChar
        {
            get => (string) GetValue(MaskPlaceholderCharProperty);
            set => SetValue(MaskPlaceholderCharProperty, value);
        }
    }
}
