using System;
using Xamarin.Forms;
using DevExpress.XamarinForms.Editors;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class MultiLineEdit
    {
        public MultiLineEdit()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }

            // Must come after InitializeComponent, because MultilineEditor is the element created
            // from the XAML.
            MultilineEditor.Unfocused += MultilineEditor_Unfocused;
        }

        private void MultilineEditor_Unfocused(object sender, FocusEventArgs e)
        {
            // Runs only when focus leaves the editor, so the error state is not updated while
            // typing. Null, empty and whitespace-only text all count as blank. When IsRequired is
            // false the error is always cleared, e.g. "   " with IsRequired false gives HasError
            // false.
            HasError = IsRequired && string.IsNullOrWhiteSpace(Value);
        }

        #region Binding Properties

        /// <summary>
        /// Bindable property named EditBaseAutomationId
        /// </summary>
        public static readonly BindableProperty EditBaseAutomationIdProperty = BindableProperty.Create("EditBaseAutomationId", typeof(string), typeof(MultiLineEdit), null);

        /// <summary>
        /// Get and Set the EditBaseAutomationId
        /// </summary>               
        public string EditBaseAutomationId
        {
            // Applied as the AutomationId of the inner editor, not of this view.
            get { return (string)GetValue(EditBaseAutomationIdProperty); }
            set { SetValue(EditBaseAutomationIdProperty, value); }
        }

        /// <summary>
        /// Bindable property named IsEditedMode
        /// </summary>
        public static readonly BindableProperty IsEditedModeProperty = BindableProperty.Create("IsEditedMode", typeof(bool), typeof(MultiLineEdit), true);

        /// <summary>
        /// Get and Set IsEditedMode
        /// </summary>               
        public bool IsEditedMode
        {
            get { return (bool)GetValue(IsEditedModeProperty); }
            set { SetValue(IsEditedModeProperty, value); }
        }
        /// <summary>
        /// Bindable property named Title Of The Edit control
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(MultiLineEdit), string.Empty);

        /// <summary>
        /// Get and Set Tilte Of the Edit control
        /// </summary>               
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Bindable property named IsRequired
        /// </summary>
        public static readonly BindableProperty IsRequiredProperty = BindableProperty.Create("IsRequired", typeof(bool), typeof(MultiLineEdit), false);

        /// <summary>
        /// Get and Set IsRequired control
        /// </summary>               
        public bool IsRequired
        {
            // Also controls the "*" label next to the title. A trigger hides that star whenever
            // the control is disabled, even when this is true.
            get { return (bool)GetValue(IsRequiredProperty); }
            set { SetValue(IsRequiredProperty, value); }
        }
        /// <summary>
        /// Bindable property named Value of the Editor
        /// </summary>
        public static readonly BindableProperty ValueProperty = BindableProperty.Create("Value", typeof(string), typeof(MultiLineEdit), null);

        /// <summary>
        /// Get and Set text Value of the property
        /// </summary>               
        public string Value
        {
            // Two-way bound to the editor's Text, so by the time the editor loses focus this
            // already holds what the user typed. Defaults to null, which the required check treats
            // as blank.
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Bindable property named HasError of the Editor
        /// </summary>
        public static readonly BindableProperty HasErrorProperty = BindableProperty.Create("HasError", typeof(bool), typeof(MultiLineEdit), false);

        /// <summary>
        /// Get and Set HasError value of the control
        /// </summary>               
        public bool HasError
        {
            // Feeds the editor's HasError. While true, the editor shows the translated
            // General.MandatoryField text as its error. It can also be set from outside to force
            // or clear the error.
            get { return (bool)GetValue(HasErrorProperty); }
            set { SetValue(HasErrorProperty, value); }
        }

        /// <summary>
        /// Bindable property named MinLineCount of the Editor
        /// </summary>
        public static readonly BindableProperty MinLineCountProperty = BindableProperty.Create("MinLineCount", typeof(int), typeof(MultiLineEdit), 1);

        /// <summary>
        /// Get and Set MinLineCount property of the control
        /// </summary>               
        public int MinLineCount
        {
            // Passed straight to the editor. The default of 1 line keeps an empty field compact.
            get { return (int)GetValue(MinLineCountProperty); }
            set { SetValue(MinLineCountProperty, value); }
        }

        /// <summary>
        /// Bindable property named MaxLineCount of the Editor
        /// </summary>
        public static readonly BindableProperty MaxLineCountProperty = BindableProperty.Create("MaxLineCount", typeof(int), typeof(MultiLineEdit), 7);

        /// <summary>
        /// Get and Set MaxLineCount property of the control
        /// </summary>               
        public int MaxLineCount
        {
            // Passed straight to the editor, with a default of 7 lines.
            get { return (int)GetValue(MaxLineCountProperty); }
            set { SetValue(MaxLineCountProperty, value); }
        }

        #endregion
    }
}
