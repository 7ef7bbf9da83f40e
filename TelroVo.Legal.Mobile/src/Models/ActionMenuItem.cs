using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Models
{
    /// <summary>
    /// Rappresenta un'azione visibile all'interno del menu contestuale
    /// (ovvero il bottone dots aggiunto nelle topbar dell'applicazione)
    /// </summary>
    public class ActionMenuItem : BindableObject
    {
        /// <summary>
        /// Bindable so the menu view refreshes when visibility changes after the item is built;
        /// default is false until a constructor sets it.
        /// </summary>
        public static BindableProperty IsVisibleProperty = BindableProperty.Create(
            nameof(IsVisible),
            typeof(bool),
            typeof(ActionMenuItem),
            propertyChanged: null,
            defaultBindingMode: BindingMode.OneWay,
            validateValue: null);

        /// <summary>
        /// Marks the item as a separator line rather than an action; only the single-argument
        /// constructor sets it.
        /// </summary>
        public static BindableProperty IsVisibleLineProperty = BindableProperty.Create(
            nameof(IsVisibleLine),
            typeof(bool),
            typeof(ActionMenuItem),
            propertyChanged: null,
            defaultBindingMode: BindingMode.OneWay,
            validateValue: null);

        /// <summary>
        /// Lets an action show its description without an icon; the full constructor defaults it to
        /// true.
        /// </summary>
        public static BindableProperty IsVisibleIconProperty = BindableProperty.Create(
            nameof(IsVisibleIcon),
            typeof(bool),
            typeof(ActionMenuItem),
            propertyChanged: null,
            defaultBindingMode: BindingMode.OneWay,
            validateValue: null);

        public string AutomationId { get; set; }

        /// <summary>
        /// Chiave univoca dell'azione (utilizzata per stabilire la disponibilità dell'azione tramite un servizio esterno)
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Descrizione visibile (localizzata)
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Icona da visualizzare
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// Font Family dalla quale prelevare l'icona da visualizzare
        /// </summary>
        public string IconFontFamily { get; set; }

        /// <summary>
        /// Stabilisce se l'azione è visibile
        /// </summary>
        public bool IsVisible
        {
            get { return (bool)base.GetValue(IsVisibleProperty); }
            set { base.SetValue(IsVisibleProperty, value); }
        }

        public bool IsVisibleIcon
        {
            get { return (bool)base.GetValue(IsVisibleIconProperty); }
            set { base.SetValue(IsVisibleIconProperty, value); }
        }


        public bool IsVisibleLine
        {
            get { return (bool)base.GetValue(IsVisibleLineProperty); }
            set { base.SetValue(IsVisibleLineProperty, value); }
        }

        /// <summary>
        /// Builds a visible action; the icon font defaults to the app icon font and both visibility
        /// flags default to true.
        /// </summary>
        public ActionMenuItem(string automationId, string key, string description, string icon, string iconFontFamily = "wk-icons.ttf", bool isVisible = true, bool isVisibleIcon = true)
        {
            AutomationId = automationId;
            Key = key;
            Description = description;
            Icon = icon;
            IconFontFamily = iconFontFamily;
            IsVisible = isVisible;
            IsVisibleIcon = isVisibleIcon;
        }

        /// <summary>
        /// Builds a separator entry: key, description and icon stay null and IsVisible stays false.
        /// </summary>
        public ActionMenuItem(bool IsVisibleLine)
        {
            this.IsVisibleLine = IsVisibleLine;
        }
    }

    /// <summary>
    /// Carries the callable to run when the item is chosen; T is left open so callers pick a
    /// command or delegate type.
    /// </summary>
    public class ActionMenuItem<T> : ActionMenuItem
    {
        /// <summary>
        /// Funzione da eseguire
        /// </summary>
        public T Action { get; set; }

        /// <summary>
        /// As in the base constructor, the icon font defaults to the app icon font and the item is
        /// visible unless told otherwise.
        /// </summary>
        public ActionMenuItem(T action, string automationId, string key, string description, string icon, string iconFontFamily = "wk-icons.ttf", bool isVisible = true, bool isVisibleIcon = true)
            : base(automationId, key, description, icon, iconFontFamily, isVisible, isVisibleIcon)
        {
            Action = action;
        }

        /// <summary>
        /// Separator variant; Action stays at its default value.
        /// </summary>
        public ActionMenuItem(bool IsVisibleLine)
            : base(IsVisibleLine)
        {
        }
    }
}
