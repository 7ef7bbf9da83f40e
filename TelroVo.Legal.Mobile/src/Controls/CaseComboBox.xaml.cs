/*
 * A case picker control that exposes its selection, validation and display state as bindable
 * properties, and offers two commands: one opens a "CaseSelector" page and one clears the
 * selection. The constructor builds the view, resolves the translation service and then creates
 * both internal commands, so the commands are in place once construction ends. Opening raises
 * IsSearchPageOpen around the navigation and passes on the active-only flag, the id selector and
 * the current selection. Clearing empties Value.Selected, sets a mandatory-field error when
 * IsRequired is true and forwards to a bound UnselectedCaseCommand. Every property change is
 * followed by a layout pass.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class CaseComboBox : WKContentViewBase
    {
        /// <summary>
        /// Resolved once in the constructor from the service host and used only to look up the
        /// mandatory-field message.
        /// </summary>
        private readonly ITranslationService translationService;

        public static BindableProperty EditBaseAutomationIdProperty =
            BindableProperty.Create(nameof(EditBaseAutomationId), typeof(string), typeof(CaseComboBox));

        public string EditBaseAutomationId
        {
            get => (string)this.GetValue(EditBaseAutomationIdProperty);
            set => this.SetValue(EditBaseAutomationIdProperty, value);
        }
        public static BindableProperty IsRequiredProperty =
            BindableProperty.Create(nameof(IsRequired), typeof(bool), typeof(CaseComboBox), default(bool));

        public bool IsRequired
        {
            get => (bool)this.GetValue(IsRequiredProperty);
            set => this.SetValue(IsRequiredProperty, value);
        }

        public static BindableProperty IdSelectorProperty =
            BindableProperty.Create(nameof(IdSelector), typeof(string), typeof(CaseComboBox), default);

        public string IdSelector
        {
            get { return (string)this.GetValue(IdSelectorProperty); }
            set { this.SetValue(IdSelectorProperty, value); }
        }

        /// <summary>
        /// Unlike the other boolean properties here, this one defaults to true.
        /// </summary>
        public static BindableProperty IsEditedModeProperty =
            BindableProperty.Create(nameof(IsEditedMode), typeof(bool), typeof(CaseComboBox), true);

        public bool IsEditedMode
        {
            get { return (bool)this.GetValue(IsEditedModeProperty); }
            set { this.SetValue(IsEditedModeProperty, value); }
        }

        public static BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(CaseComboBox), string.Empty);

        public string Title
        {
            get { return (string)this.GetValue(TitleProperty); }
            set { this.SetValue(TitleProperty, value); }
        }

        public static BindableProperty IsSearchPageOpenProperty =
                    BindableProperty.Create(nameof(IsSearchPageOpen), typeof(bool), typeof(CaseComboBox), false);

        public bool IsSearchPageOpen
        {
            get { return (bool)this.GetValue(IsSearchPageOpenProperty); }
            set { this.SetValue(IsSearchPageOpenProperty, value); }
        }

        /// <summary>
        /// Declared as object with two-way binding; the change callback stores newValue as bool?,
        /// so a value that is not a bool ends up as null, which OpenSearchPageAsync then treats as
        /// false.
        /// </summary>
        public static BindableProperty IsOnlyActiveCaseProperty =
            BindableProperty.Create(nameof(IsOnlyActiveCase), typeof(object), typeof(CaseComboBox), (object)null, BindingMode.TwoWay, null, OnIsOnlyActiveCase);

        private static void OnIsOnlyActiveCase(BindableObject bindable, object oldValue, object newValue)
        {
            ((CaseComboBox)bindable).IsOnlyActiveCase = newValue as bool?;
        }

        public bool? IsOnlyActiveCase
        {
            get { return (bool?)this.GetValue(IsOnlyActiveCaseProperty); }
            set { this.SetValue(IsOnlyActiveCaseProperty, value); }
        }

        public static BindableProperty ValueProperty =
                    BindableProperty.Create(nameof(Value), typeof(GenericComboBoxSelection<Case>), typeof(CaseComboBox), default);

        public GenericComboBoxSelection<Case> Value
        {
            get
            {
                // Every read of Value, including the reads in both command methods, first empties
                // the text edit; the space makes the second assignment a real change even when the
                // text was already empty.
                CaseTextEdit?.Text = " ";
                CaseTextEdit?.Text = string.Empty;
                return (GenericComboBoxSelection<Case>)this.GetValue(ValueProperty);
            }
            set { this.SetValue(ValueProperty, value); }
        }

        public static BindableProperty OpenSearchPageCommandProperty =
                    BindableProperty.Create(nameof(OpenSearchPageCommand), typeof(IAsyncRelayCommand), typeof(CaseComboBox), default);

        public IAsyncRelayCommand OpenSearchPageCommand
        {
            get { return (IAsyncRelayCommand)this.GetValue(OpenSearchPageCommandProperty); }
            set { this.SetValue(OpenSearchPageCommandProperty, value); }
        }

        public static BindableProperty UnselectedCaseInternalCommandProperty =
                    BindableProperty.Create(nameof(UnselectedCaseInternalCommand), typeof(IAsyncRelayCommand), typeof(CaseComboBox), default);

        public IAsyncRelayCommand UnselectedCaseInternalCommand
        {
            get { return (IAsyncRelayCommand)this.GetValue(UnselectedCaseInternalCommandProperty); }
            set { this.SetValue(UnselectedCaseInternalCommandProperty, value); }
        }

        public static BindableProperty UnselectedCaseCommandProperty =
                    BindableProperty.Create(nameof(UnselectedCaseCommand), typeof(IAsyncRelayCommand), typeof(CaseComboBox), default);

        public IAsyncRelayCommand UnselectedCaseCommand
        {
            get { return (IAsyncRelayCommand)this.GetValue(UnselectedCaseCommandProperty); }
            set { this.SetValue(UnselectedCaseCommandProperty, value); }
        }

        public static BindableProperty ErrorMessageProperty =
            BindableProperty.Create(nameof(ErrorMessage), typeof(string), typeof(CaseComboBox), string.Empty);

        public string ErrorMessage
        {
            get => (string)this.GetValue(ErrorMessageProperty);
            set => this.SetValue(ErrorMessageProperty, value);
        }

        public CaseComboBox()
        {
            // Any exception from building the XAML tree is caught and dropped, so the constructor
            // still resolves the service and creates both commands.
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
            translationService = TelroVo.Core.Mobile.Abstractions.ServiceHost.Services.Resolve<ITranslationService>();

            // These assignments go through the bindable properties, so anything bound to
            // OpenSearchPageCommand or UnselectedCaseInternalCommand receives these instances.
            OpenSearchPageCommand = new AsyncRelayCommand(OpenSearchPageAsync);
            UnselectedCaseInternalCommand = new AsyncRelayCommand(UnselectedCaseAsync);
        }

        /// <summary>
        /// Runs synchronously and returns a completed task; the bound command's task is started but
        /// not awaited, so this method returns before that command finishes.
        /// </summary>
        private Task UnselectedCaseAsync()
        {
            if (Value is not null)
            {
                // Only the inner selection is cleared; the Value wrapper stays, so bindings to
                // Value itself do not see a new object.
                Value.Selected = default;
            }
            if (IsRequired)
            {
                // The error is only ever set here, never cleared, so it stays after a later
                // selection unless something else resets ErrorMessage.
                ErrorMessage = translationService.GetString("General.MandatoryField");
            }

            // Optional hook: when no external command is bound, clearing only changes the
            // selection and the error.
            if (UnselectedCaseCommand is not null)
            {
                UnselectedCaseCommand.ExecuteAsync(null);
            }

            return Task.CompletedTask;
        }

        private async Task OpenSearchPageAsync()
        {
            // The flag is true from before the 100 ms delay until NavigateToAsync returns, which
            // covers the whole time the search page is shown.
            IsSearchPageOpen = true;
            await Task.Delay(100);
            // Value.Selected is read here, and no selection is passed when Value is not set; the
            // current selection is passed so the search page can start from it.
            await NavigationService.NavigateToAsync("CaseSelector", new CaseSelectorNavigationParameters(IsOnlyActiveCase ?? false, IdSelector, Value?.Selected));
            IsSearchPageOpen = false;
        }

        /// <summary>
        /// Runs for every property change, bindable properties included, so each setter above also
        /// triggers ResolveLayoutChanges after the base notification.
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            ResolveLayoutChanges();
        }
    }
}
