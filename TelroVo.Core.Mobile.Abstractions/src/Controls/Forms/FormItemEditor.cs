/*
 * Builds a multi-line text form item from a plain Xamarin.Forms Editor. Its text is bound two-way
 * to the inherited Value, and its placeholder, placeholder colour and read-only state are bound
 * one way from this item's own properties. The editor is styled from a fixed resource key and laid
 * out in a horizontal row with the inherited label and error label.
 */
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Controls.Forms
{
    public class FormItemEditor : FormItemBase
    {
        public static readonly BindableProperty PlaceholderTextProperty = BindableProperty.Create(nameof(PlaceholderText), typeof(string), typeof(FormItemEditor));

        public static readonly BindableProperty PlaceholderColorProperty = BindableProperty.Create(nameof(PlaceholderColor),
                                                                typeof(Color),
                                                                typeof(FormItemEditor),
                                                                defaultValue: Color.LightGray);

        /// <summary>
        /// A plain property with no change callback, so unlike FormItemEditBase it only feeds the
        /// editor's IsReadOnly binding and changes no clear icon or required mark.
        /// </summary>
        public static readonly BindableProperty IsReadOnlyProperty =
            BindableProperty.Create(nameof(IsReadOnly),
                                    typeof(bool),
                                    typeof(FormItemTimeEdit),
                                    false);

        /// <summary>
        /// Assigned once in the constructor and readonly, so the bindings and handler attached
        /// there stay with this editor for the item's lifetime.
        /// </summary>
        private readonly Editor textEditor;

        public FormItemEditor()
            : base()
        {
            textEditor = new Editor();
            // Two-way, so typing updates Value and setting Value replaces the text.
            textEditor.SetBinding(Editor.TextProperty, new Binding(nameof(Value), BindingMode.TwoWay, source: this));
            textEditor.SetBinding(Editor.PlaceholderProperty, new Binding(nameof(PlaceholderText), BindingMode.OneWay, source: this));
            textEditor.SetBinding(Editor.PlaceholderColorProperty, new Binding(nameof(PlaceholderColor), BindingMode.OneWay, source: this));
            textEditor.SetBinding(Editor.IsReadOnlyProperty, new Binding(nameof(IsReadOnly), BindingMode.OneWay, source: this));

            // Focus loss goes to the same inherited Editor_Unfocused handler that FormItemEditBase
            // uses.
            textEditor.Unfocused += Editor_Unfocused;

            // A missing key leaves the editor with its default style; Application.Current must
            // exist when the item is constructed.
            if (Application.Current.Resources.TryGetValue("WKFormItemEditorStyle", out object styleObject))
            {
                textEditor.Style = (Style)styleObject;
            }

            // Unlike the FormItemEditBase layout, this row also holds the inherited errorLabel,
            // placed after the editor.
            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    label,
                    textEditor,
                    errorLabel
                }
            };
        }

        public string PlaceholderText
        {
            get => (string)GetValue(PlaceholderTextProperty);
            set => SetValue(PlaceholderTextProperty, value);
        }

        public Color PlaceholderColor
        {
            get => (Color)GetValue(PlaceholderColorProperty);
            set => SetValue(PlaceholderColorProperty, value);
        }

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }
    }
}
