/*
 * Wraps a DevExpress DateEdit in a form item so that a date, its allowed range, picker visibility,
 * and error and placeholder display stay in step with the form item's own bindable properties. The
 * base constructor creates the inner control, styles it and lays it out. This constructor then
 * binds the date, range, background and picker state in both directions, and binds display-only
 * values one way from this item to the control. Each date change on the inner control asks the
 * data field to validate itself. The display format is taken from the localization service's
 * culture when the item is built.
 */
using DevExpress.XamarinForms.Editors;
using Microsoft.Toolkit.Mvvm.Input;
using System;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Validation;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Controls.Forms
{
    /// <summary>
    /// The generic argument makes the base create a DateEdit as Control, so every Control member
    /// used below is DevExpress DateEdit API.
    /// </summary>
    public class FormItemDateEdit : FormItemEditBase<DateEdit>
    {
        /// <summary>
        /// Defaults to DateTime.MinValue, so with no binding the lower bound imposes no limit;
        /// because it is two-way, a range change made by the inner control flows back out to
        /// whatever is bound here.
        /// </summary>
        public static readonly BindableProperty MinDateProperty = BindableProperty.Create(nameof(MinDate),
                                                                                                  typeof(DateTime),
                                                                                                  typeof(FormItemDateEdit),
                                                                                                  DateTime.MinValue,
                                                                                                  BindingMode.TwoWay);

        public static readonly BindableProperty MaxDateProperty = BindableProperty.Create(nameof(MaxDate),
                                                                                                  typeof(DateTime),
                                                                                                  typeof(FormItemDateEdit),
                                                                                                  DateTime.MaxValue,
                                                                                                  BindingMode.TwoWay);

        /// <summary>
        /// The coerceValue callback runs on every set, so a read-only item stores false even when
        /// true is assigned or pushed in through the two-way binding.
        /// </summary>
        public static readonly BindableProperty IsPickerShownProperty = BindableProperty.Create(nameof(IsPickerShown),
                                                                                                  typeof(bool),
                                                                                                  typeof(FormItemDateEdit),
                                                                                                  false,
                                                                                                  BindingMode.TwoWay,
                                                                                                  propertyChanged: null,
                                                                                                  coerceValue: CoerceIsPickerShown);

        /// <summary>
        /// Returns the requested flag only while the item is editable: with IsReadOnly true, a
        /// requested true becomes false, and with IsReadOnly false it stays true.
        /// </summary>
        private static object CoerceIsPickerShown(BindableObject bindable, object value)
        {
            var formItemDateEdit = bindable as FormItemDateEdit;
            return (bool)value && !formItemDateEdit.IsReadOnly;
        }

        /// <summary>
        /// Resource key that the base constructor looks up. It is read before this class's
        /// constructor body runs, so it must stay a value that needs no instance state.
        /// </summary>
        protected override string EditorStyle => "WKFormItemDateEditStyle";

        public FormItemDateEdit()
            : base()
        {
            // Value is two-way against DateEdit.Date, so picking a date updates the form item's
            // Value and a new Value moves the editor; the display-only properties below flow one
            // way, from this item to the control.
            Control.SetBinding(DateEdit.DateProperty, new Binding(nameof(Value), BindingMode.TwoWay, source: this));
            Control.SetBinding(EditBase.ErrorTextProperty, new Binding(nameof(ErrorText), BindingMode.OneWay, source: this));
            Control.SetBinding(EditBase.HasErrorProperty, new Binding(nameof(HasError), BindingMode.OneWay, source: this));
            Control.SetBinding(EditBase.PlaceholderTextProperty, new Binding(nameof(PlaceholderText), BindingMode.OneWay, source: this));
            Control.SetBinding(EditBase.PlaceholderColorProperty, new Binding(nameof(PlaceholderColor), BindingMode.OneWay, source: this));
            Control.SetBinding(EditBase.IsReadOnlyProperty, new Binding(nameof(IsReadOnly), BindingMode.OneWay, source: this));
            Control.SetBinding(DateEdit.MinDateProperty, new Binding(nameof(MinDate), BindingMode.TwoWay, source: this));
            Control.SetBinding(DateEdit.MaxDateProperty, new Binding(nameof(MaxDate), BindingMode.TwoWay, source: this));
            Control.SetBinding(VisualElement.BackgroundColorProperty, new Binding(nameof(BackgroundColor), BindingMode.TwoWay, source: this));
            Control.SetBinding(DateEdit.IsPickerShownProperty, new Binding(nameof(IsPickerShown), BindingMode.TwoWay, source: this));
            // Subscribing after the bindings means the initial date applied by the Value binding
            // does not trigger validation; later changes, whether from the user or from Value, do.
            Control.DateChanged += Control_DateChanged;

            // The pattern is read once here, so the format reflects the culture current at
            // construction; ServiceHost must already be able to resolve an ILocalizationService.
            var localizationService = ServiceHost.Services.Resolve<ILocalizationService>();
            Control.DisplayFormat = localizationService.CurrentCultureInfo.DateTimeFormat.ShortDatePattern;
        }

        /// <summary>
        /// Only a data field that implements IValidatable is validated; any other data field, or a
        /// null one, is ignored.
        /// </summary>
        private void Control_DateChanged(object sender, EventArgs e)
        {
            (DataField as IValidatable)?.Validate();
        }

        public DateTime MinDate
        {
            get => (DateTime)GetValue(MinDateProperty);
            set => SetValue(MinDateProperty, value);
        }

        public DateTime MaxDate
        {
            get => (DateTime)GetValue(MaxDateProperty);
            set => SetValue(MaxDateProperty, value);
        }

        public bool IsPickerShown
        {
            // Repeats the read-only check on reads because coercion only acts when a value is set,
            // so a true stored before IsReadOnly became true would otherwise still be reported.
            get => IsReadOnly ? false : (bool)GetValue(IsPickerShownProperty);
            set => SetValue(IsPickerShownProperty, value);
        }
    }
}
