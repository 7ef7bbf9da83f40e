/*
 * Provides the shared base for form items that host a DevExpress editor: it creates the editor of
 * the given type, applies a style found by key in the application resources, and places the editor
 * beside the inherited label. It exposes placeholder, colour, automation id and read-only settings
 * as bindable properties for subclasses to bind onto the editor. Read-only changes are turned into
 * clear-icon and required-mark changes. Every property change raised by the editor runs an
 * optional asynchronous command. Subclasses supply EditorStyle and can override SetContent, and
 * both are used while this constructor runs.
 */
using System.ComponentModel;
using DevExpress.XamarinForms.Editors;
using Microsoft.Toolkit.Mvvm.Input;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Controls.Forms
{
    /// <summary>
    /// The new() constraint lets the constructor build the editor itself, so each form item owns
    /// exactly one editor instance of type T.
    /// </summary>
    public abstract class FormItemEditBase<T> : FormItemBase
        where T : EditBase, new()
    {
        /// <summary>
        /// Forwarded one way to the editor's AutomationId in the constructor, so the inner editor
        /// can be addressed separately from the form item.
        /// </summary>
        public static readonly BindableProperty EditBaseAutomationIdProperty = BindableProperty.Create(nameof(EditBaseAutomationId), typeof(string), typeof(FormItemEditBase<>));

        public static readonly BindableProperty PlaceholderTextProperty = BindableProperty.Create(nameof(PlaceholderText), typeof(string), typeof(FormItemEditBase<>));

        public static readonly BindableProperty PlaceholderColorProperty = BindableProperty.Create(nameof(PlaceholderColor),
                                                                                                typeof(Color),
                                                                                                typeof(FormItemEditBase<>),
                                                                                                defaultValue: Color.FromHex("#757575"));

        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor),
                                                                                                typeof(Color),
                                                                                                typeof(FormItemEditBase<>),
                                                                                                defaultValue: Color.White);

        public static readonly BindableProperty AffixColorProperty = BindableProperty.Create(nameof(AffixColor),
                                                                                                typeof(Color),
                                                                                                typeof(FormItemEditBase<>),
                                                                                                defaultValue: Color.LightGray);

        /// <summary>
        /// Unlike the other properties here, changes run OnIsReadOnlyChanged, which adjusts the
        /// editor directly rather than through a binding.
        /// </summary>
        public static readonly BindableProperty IsReadOnlyProperty =
            BindableProperty.Create(nameof(IsReadOnly),
                                    typeof(bool),
                                    typeof(FormItemTimeEdit),
                                    false,
                                    BindingMode.OneWay,
                                    null,
                                    OnIsReadOnlyChanged);

        /// <summary>
        /// Holds the command run by Control_PropertyChanged; leaving it null turns that forwarding
        /// off.
        /// </summary>
        public static readonly BindableProperty PropertyChangedCommandProperty =
            BindableProperty.Create(nameof(PropertyChangedCommand),
                                    typeof(IAsyncRelayCommand),
                                    typeof(FormItemTimeEdit));

        /// <summary>
        /// Read inside the base constructor, so an override runs before the subclass constructor
        /// and must not rely on fields that constructor sets; a blank value skips styling.
        /// </summary>
        protected abstract string EditorStyle { get; }

        protected T Control { get; }

        public FormItemEditBase()
        {
            // Created here so that Control already exists for the members below and for subclass
            // constructors, which run after this one.
            Control = new T();
            // Focus loss on the inner editor is routed to the inherited Editor_Unfocused handler.
            Control.Unfocused += Editor_Unfocused;
            Control.PropertyChanged += Control_PropertyChanged;

            Control.SetBinding(AutomationIdProperty, new Binding(nameof(EditBaseAutomationId), BindingMode.OneWay, source: this));

            // The blank check comes first, so a blank key never reaches the resource lookup; a key
            // missing from Application.Current.Resources leaves the editor with its default style.
            // Application.Current must be set by the time a form item is constructed.
            if (!string.IsNullOrWhiteSpace(EditorStyle) && Application.Current.Resources.TryGetValue(EditorStyle, out object styleObject))
            {
                Control.Style = (Style)styleObject;
            }

            // Runs last so that an overriding layout can use the already created and styled
            // Control.
            SetContent();
        }

        /// <summary>
        /// Fires for every property the editor reports, not only its value, and awaits the command
        /// with a null parameter each time.
        /// </summary>
        private async void Control_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChangedCommand is not null)
            {
                await PropertyChangedCommand.ExecuteAsync(null);
            }
        }

        /// <summary>
        /// The default layout puts the inherited label and the editor side by side; an override
        /// replaces the whole Content.
        /// </summary>
        protected virtual void SetContent()
        {
            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    label,
                    Control
                }
            };
        }

        public string EditBaseAutomationId
        {
            get => (string)GetValue(EditBaseAutomationIdProperty);
            set => SetValue(EditBaseAutomationIdProperty, value);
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

        public Color BackgroundColor
        {
            get => (Color)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        public Color AffixColor
        {
            get => (Color)GetValue(AffixColorProperty);
            set => SetValue(AffixColorProperty, value);
        }

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        /// <summary>
        /// Does nothing unless the bindable is this control type and the new value is a bool.
        /// </summary>
        private static void OnIsReadOnlyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var thisControl = bindable as FormItemEditBase<T>;
            if (thisControl is not null && newValue is bool)
            {
                var newIsReadOnly = (bool)newValue;
                // A read-only editor never shows its clear icon; becoming editable hands the
                // choice back to the editor through Auto.
                thisControl.Control.ClearIconVisibility = newIsReadOnly ? IconVisibility.Never : IconVisibility.Auto;

                // The required mark is only hidden here; nothing in this method shows it again
                // when read-only is turned off.
                if (newIsReadOnly)
                {
                    thisControl.IsRequiredMarkVisible = false;
                }
            }
        }

        public IAsyncRelayCommand PropertyChangedCommand
        {
            get => (IAsyncRelayCommand)GetValue(PropertyChangedCommandProperty);
            set => SetValue(PropertyChangedCommandProperty, value);
        }
    }
}
