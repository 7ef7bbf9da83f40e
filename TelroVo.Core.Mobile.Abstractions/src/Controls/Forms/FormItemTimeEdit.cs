/*
 * Wraps a DevExpress TimeEdit as a form item. Value binds two-way to the picked time, and
 * TimeFormat reaches the editor's TimeFormatMode through TimeFormatConverter. IsPickerShown is
 * bound two-way, so opening or closing the picker shows on both sides. Each time change the editor
 * reports re-runs validation on the data field when that field is IValidatable. While IsReadOnly
 * is true, the coerce callback and the getter both keep IsPickerShown false.
 */
using System;
using DevExpress.XamarinForms.Editors;
using TelroVo.Core.Mobile.Abstractions.Controls.Forms.Converters;
using TelroVo.Core.Mobile.Abstractions.Validation;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Controls.Forms
{
    public class FormItemTimeEdit : FormItemEditBase<TimeEdit>
    {
        protected override string EditorStyle => "WKFormItemTimeEditStyle";

        public FormItemTimeEdit() : base()
        {
            Control.SetBinding(TimeEdit.TimeProperty, new Binding(nameof(Value), BindingMode.TwoWay, source: this));
            Control.SetBinding(TimeEdit.ErrorTextProperty, new Binding(nameof(ErrorText), BindingMode.OneWay, source: this));
            Control.SetBinding(TimeEdit.HasErrorProperty, new Binding(nameof(HasError), BindingMode.OneWay, source: this));
            Control.SetBinding(TimeEdit.PlaceholderTextProperty, new Binding(nameof(PlaceholderText), BindingMode.OneWay, source: this));
            Control.SetBinding(TimeEdit.PlaceholderColorProperty, new Binding(nameof(PlaceholderColor), BindingMode.OneWay, source: this));
            // The converter passes Hour12 and Hour24 through as the matching modes and maps any
            // other value to Auto.
            Control.SetBinding(TimeEdit.TimeFormatModeProperty, new Binding(nameof(TimeFormat), BindingMode.OneWay, new TimeFormatConverter(), source: this));
            Control.SetBinding(TimeEdit.IsPickerShownProperty, new Binding(nameof(IsPickerShown), BindingMode.TwoWay, source: this));
            Control.SetBinding(EditBase.IsReadOnlyProperty, new Binding(nameof(IsReadOnly), BindingMode.OneWay, source: this));

            Control.TimeChanged += Control_TimeChanged;
        }

        private void Control_TimeChanged(object sender, EventArgs e)
        {
            (DataField as IValidatable)?.Validate();
        }

        /// <summary>
        /// Defaults to Hour24, so an item whose TimeFormat is never set shows a 24-hour editor.
        /// </summary>
        public static readonly BindableProperty TimeFormatProperty = BindableProperty.Create(
            nameof(TimeFormat),
            typeof(TimeFormat),
            typeof(FormItemTimeEdit),
            defaultValue: TimeFormat.Hour24);

        public TimeFormat TimeFormat
        {
            get => (TimeFormat) GetValue(TimeFormatProperty);
            set => SetValue(TimeFormatProperty, value);
        }

        public static readonly BindableProperty IsPickerShownProperty = BindableProperty.Create(
            nameof(IsPickerShown),
            typeof(bool),
            typeof(FormItemTimeEdit),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay,
            coerceValue: CoerceIsPickerShown);

        public bool IsPickerShown
        {
            // The getter checks IsReadOnly again because coercion runs only when a value is set.
            // If IsReadOnly becomes true after true was stored, the getter still reports false.
            get => !IsReadOnly && (bool) GetValue(IsPickerShownProperty);
            set => SetValue(IsPickerShownProperty, value);
        }

        private static object CoerceIsPickerShown(BindableObject bindable, object value)
        {
            // Setting true on a read-only item stores false; setting false always stores false.
            var view = bindable as FormItemTimeEdit;
            return (bool)value && !view.IsReadOnly;
        }
    }
}
