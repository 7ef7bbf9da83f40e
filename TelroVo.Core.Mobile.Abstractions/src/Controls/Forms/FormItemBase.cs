using System.ComponentModel;
using System.Runtime.CompilerServices;
using TelroVo.Core.Mobile.Abstractions.Controls.Forms.Converters;
using TelroVo.Core.Mobile.Abstractions.Validation;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Controls.Forms
{
    /// <summary>
    /// Base class of form item
    /// </summary>
    public abstract class FormItemBase : ContentView
    {
        /// <summary>
        /// Bindable property of <see cref="Label"/>
        /// </summary>
        public static readonly BindableProperty LabelProperty =
            BindableProperty.Create(nameof(Label), typeof(string), typeof(FormItemBase));

        /// <summary>
        /// Bindable property of <see cref="Value"/>.
        /// </summary>
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(nameof(Value), typeof(object), typeof(FormItemBase), default(object), BindingMode.TwoWay, propertyChanged: OnValueChanged);

        /// <summary>
        /// Bindable property of <see cref="DataField"/>
        /// </summary>
        public static readonly BindableProperty DataFieldProperty =
            BindableProperty.Create(nameof(DataField), typeof(object), typeof(FormItemBase), null, BindingMode.TwoWay, propertyChanged: OnDataFieldChanged);

        /// <summary>
        /// Bindable property of <see cref="ErrorText"/>.
        /// </summary>
        public static readonly BindableProperty ErrorTextProperty =
            BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(FormItemBase));

        /// <summary>
        /// Bindable property of <see cref="HasError"/>.
        /// </summary>
        public static readonly BindableProperty HasErrorProperty =
            BindableProperty.Create(nameof(HasError), typeof(bool), typeof(FormItemBase), false);

        /// <summary>
        /// Bindable property of <see cref="IsLabelVisible"/>.
        /// </summary>
        public static readonly BindableProperty IsLabelVisibleProperty =
            BindableProperty.Create(nameof(IsLabelVisible), typeof(bool), typeof(FormItemBase), true);

        /// <summary>
        /// Bindable property of <see cref="IsRequiredMarkVisible"/>.
        /// </summary>
        public static readonly BindableProperty IsRequiredMarkVisibleProperty =
            BindableProperty.Create(nameof(IsRequiredMarkVisible), typeof(bool), typeof(FormItemBase), default(bool), BindingMode.TwoWay, propertyChanged: OnIsMandatoryMarkerVisibleChanged);

        /// <summary>
        /// Label
        /// </summary>
        protected Label label;

        /// <summary>
        /// ErrorLabel
        /// </summary>
        protected Label errorLabel;

        /// <inheritdoc />
        public FormItemBase()
        {
            // The label is created before any bindings so SetLabelBindings, which touches it, has
            // a target; the IsRequiredMarkVisible callback calls the same method later.
            label = new Label();
            label.SetBinding(IsVisibleProperty, new Binding(nameof(IsLabelVisible), source: this));
            // Runs with IsRequiredMarkVisible at its default false, so the caption starts bound as
            // plain Text with no marker.
            SetLabelBindings();

            // The style comes from the application resources at construction time, so
            // Application.Current must exist and the style must be registered before any form item
            // is created; a missing key just leaves the default look.
            Application.Current.Resources.TryGetValue("WkFormItemLabel", out var labelStyle);
            if (labelStyle != null)
            {
                // A resource under this key that is not a Style becomes null through the "as"
                // cast, which clears the label style rather than failing.
                label.Style = labelStyle as Style;
            }

            errorLabel = new Label
            {
                TextColor = Color.Red,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };

            // The error label is built here but not placed in any layout; each derived class
            // decides whether to add it.
            errorLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding(nameof(ErrorText), source: this));
            errorLabel.SetBinding(IsVisibleProperty, new Binding(nameof(HasError), source: this));

            // Every form item gets 20 units of bottom spacing, which overrides any Margin set
            // before construction finishes.
            Margin = new Thickness(0, 0, 0, 20);
        }

        /// <summary>
        /// Gets or sets Label
        /// </summary>
        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        /// <summary>
        /// Gets value
        /// </summary>
        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Gets or sets data field
        /// </summary>
        public object DataField
        {
            get => GetValue(DataFieldProperty);
            set => SetValue(DataFieldProperty, value);
        }

        /// <summary>
        /// Gets or sets error text
        /// </summary>
        public string ErrorText
        {
            get => (string)GetValue(ErrorTextProperty);
            set => SetValue(ErrorTextProperty, value);
        }

        /// <summary>
        /// Gets or sets has error
        /// </summary>
        public bool HasError
        {
            get => (bool)GetValue(HasErrorProperty);
            set => SetValue(HasErrorProperty, value);
        }

        /// <summary>
        /// Gets or sets is label visible
        /// </summary>
        public bool IsLabelVisible
        {
            get => (bool)GetValue(IsLabelVisibleProperty);
            set => SetValue(IsLabelVisibleProperty, value);
        }

        /// <summary>
        /// Gets or sets is required mark visible
        /// </summary>
        public bool IsRequiredMarkVisible
        {
            get => (bool)GetValue(IsRequiredMarkVisibleProperty);
            set => SetValue(IsRequiredMarkVisibleProperty, value);
        }

        private static void OnDataFieldChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is FormItemBase item)
            {
                item.OnDataFieldChanged(oldValue, newValue);
            }
        }

        /// <summary>
        /// Triggered when DataField is changed in bindable properties
        /// </summary>
        /// <param name="oldValue">OldValue</param>
        /// <param name="newValue">New value</param>
        protected virtual void OnDataFieldChanged(object oldValue, object newValue)
        {
            // A validatable DataField becomes the source of Value, ErrorText and HasError, so the
            // item shows the field's own state and writes user input back through the TwoWay Value
            // binding.
            if (newValue is IValidatable)
            {
                // The bindings are replaced when DataField changes to another validatable field;
                // moving from a validatable field to a plain value removes them below.
                SetBinding(ValueProperty, new Binding(nameof(Value), source: newValue));
                SetBinding(ErrorTextProperty, new Binding(nameof(ErrorText), source: newValue));
                // HasError is the inverse of IsValid, so IsValid false shows the error label;
                // OneWay because the item never writes validity back.
                SetBinding(HasErrorProperty, new Binding(nameof(IValidatable.IsValid), BindingMode.OneWay, new InvertedBoolConverter(), null, null, newValue));
                return;
            }

            if (oldValue is IValidatable)
            {
                RemoveBinding(ValueProperty);
                RemoveBinding(ErrorTextProperty);
                RemoveBinding(HasErrorProperty);
                ClearValue(ErrorTextProperty);
                ClearValue(HasErrorProperty);
            }

            // Any other object, including null, is used directly as the value.
            Value = newValue;
        }

        private static void OnValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is FormItemBase item)
            {
                item.OnValueChanged(oldValue, newValue);
            }
        }

        /// <summary>
        /// Triggered when Value is changed in bindable properties
        /// </summary>
        /// <param name="oldValue">Old value</param>
        /// <param name="newValue">New value</param>
        protected virtual void OnValueChanged(object oldValue, object newValue)
        {
            // If you want to implement your own logic for new value, override this method
            // In derived method don't call base !!!!! base OnValueChange implementation doesn't do anything with value.
        }

        private static void OnIsMandatoryMarkerVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The direct cast assumes the property is only ever registered on FormItemBase
            // instances.
            var item = bindable as FormItemBase;
            item.SetLabelBindings();
        }

        /// <summary>
        /// Sets label bindings.
        /// IsRequiredMarkVisible - false => binds Text to Label
        /// IsRequiredMarkVisble - true   => binds FormattedText of Label to itself and has asterisk at beginning.
        /// </summary>
        protected void SetLabelBindings()
        {
            // Only one of Text and FormattedText is bound at a time; the other binding is removed
            // so the two do not both drive the caption.
            if (IsRequiredMarkVisible == false)
            {
                label.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding(nameof(Label), source: this));
                label.RemoveBinding(Xamarin.Forms.Label.FormattedTextProperty);
                return;
            }

            label.RemoveBinding(Xamarin.Forms.Label.TextProperty);
            // With the marker visible, LabelTextConverter turns Label into formatted text, so
            // later changes to Label still refresh the caption through this binding.
            label.SetBinding(Xamarin.Forms.Label.FormattedTextProperty, new Binding(nameof(Label), BindingMode.OneWay, new LabelTextConverter(), source: this));
        }

        /// <summary>
        /// Editor unfocus event handler
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args.</param>
        protected void Editor_Unfocused(object sender, FocusEventArgs e)
        {
            // Validation runs only on leaving the editor and only for a validatable DataField; a
            // plain value is never checked.
            if (DataField is IValidatable data)
            {
                data.Validate();
            }
        }

        /// <inheritdoc />
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(IsEnabled))
            {
                // A disabled item is drawn at half opacity; this runs for every property change
                // but acts only on IsEnabled.
                Opacity = IsEnabled ? 1 : (double)0.5;
            }
        }
    }
}
