/*
 * Builds a check-box form item: the base class's label and a CheckEdit sit side by side in a
 * horizontal StackLayout. The box's checked state is bound two-way to Value, so a validatable
 * field set through DataField flows into the box and back. Losing focus runs that field's
 * validation through the base handler.
 */
using DevExpress.XamarinForms.Editors;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;

namespace TelroVo.Core.Mobile.Abstractions.Controls.Forms
{
    /// <summary>
    /// Form item check edit.
    /// </summary>
    public class FormItemCheckEdit : FormItemBase
    {
        /// <summary>
        /// Bindable property of <see cref="Text"/>.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(FormItemCheckEdit));

        /// <summary>
        /// Bindable property of <see cref="AllowIndeterminateInput"/>.
        /// </summary>
        public static readonly BindableProperty AllowIndeterminateInputProperty =
            BindableProperty.Create(nameof(AllowIndeterminateInput), typeof(bool), typeof(FormItemCheckEdit), false);

        private readonly CheckEdit checkEditor;

        /// <inheritdoc />
        public FormItemCheckEdit()
            : base()
        {
            checkEditor = new CheckEdit();
            // Toggling the box writes back to Value, and from there to the bound field's Value
            // when DataField holds an IValidatable.
            checkEditor.SetBinding(CheckEdit.IsCheckedProperty, new Binding(nameof(Value), BindingMode.TwoWay, source: this));
            checkEditor.SetBinding(CheckEdit.LabelProperty, new Binding(nameof(Text), source: this));
            checkEditor.SetBinding(CheckEdit.AllowIndeterminateInputProperty, new Binding(nameof(AllowIndeterminateInput), source: this));

            // The base handler calls Validate only when DataField is an IValidatable, so plain
            // values are never validated here.
            checkEditor.Unfocused += Editor_Unfocused;
            // The style resource is optional; when the key is absent the editor keeps its default
            // look.
            Application.Current.Resources.TryGetValue("WKFormItemCheckEditStyle", out var checkEditStyle);

            if (checkEditStyle != null)
            {
                checkEditor.Style = (Style)checkEditStyle;
            }

            StackLayout layout = new StackLayout();
            layout.Orientation = StackOrientation.Horizontal;
            layout.Children.Add(label);
            layout.Children.Add(checkEditor);

            Content = layout;
            // The base constructor already bound the label's visibility to this property, so the
            // label stays hidden unless a caller sets it back to true.
            IsLabelVisible = false;
        }

        /// <summary>
        /// Gets or sets text.
        /// </summary>
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// Gets or sets value whether null value is allowed.
        /// </summary>
        public bool AllowIndeterminateInput
        {
            get => (bool)GetValue(AllowIndeterminateInputProperty);
            set => SetValue(AllowIndeterminateInputProperty, value);
        }
    }
}
