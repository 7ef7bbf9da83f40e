/*
 * A Xamarin.Forms content view that lets the user pick a folder or document for a case through a
 * separate selector page, and clear that pick again. The constructor builds two internal commands.
 * The open command navigates to "FolderAndDocumentSelector" with the current case, back label,
 * selected item and IdSelector. The clear command empties Value.Selected, sets a translated
 * mandatory-field error when IsRequired is set, and then invokes the externally bound
 * UnselectedCaseCommand. Property changes on the control or on CaseTextEdit re-run
 * ResolveLayoutChanges and cycle focus.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class PathComboBox : WKContentViewBase
    {
        /// <summary>
        /// Resolved once in the constructor; only used to build the mandatory-field error message.
        /// </summary>
        private readonly ITranslationService translationService;
        public static BindableProperty PathCaseProperty = BindableProperty.Create(nameof(PathCase), typeof(Case), typeof(PathComboBox), default(Case), BindingMode.OneWay);
        public static BindableProperty BackLabelProperty = BindableProperty.Create(nameof(BackLabel), typeof(string), typeof(PathComboBox), default(string), BindingMode.OneWay);
        public static BindableProperty IsRequiredProperty = BindableProperty.Create(nameof(IsRequired), typeof(bool), typeof(PathComboBox), default(bool), BindingMode.OneWay);
        public static BindableProperty IdSelectorProperty = BindableProperty.Create(nameof(IdSelector), typeof(string), typeof(PathComboBox), default(string), BindingMode.OneWay);
        /// <summary>
        /// Unlike the other boolean properties, IsEditedMode defaults to true.
        /// </summary>
        public static BindableProperty IsEditedModeProperty = BindableProperty.Create(nameof(IsEditedMode), typeof(bool), typeof(PathComboBox), true, BindingMode.OneWay);
        public static BindableProperty PlaceholderTextProperty = BindableProperty.Create(nameof(PlaceholderText), typeof(string), typeof(PathComboBox), default(string), BindingMode.OneWay);

        public static BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(PathComboBox), string.Empty, BindingMode.OneWay);
        public static BindableProperty IsSearchPageOpenProperty = BindableProperty.Create(nameof(IsSearchPageOpen), typeof(bool), typeof(PathComboBox), false, BindingMode.OneWay);

        /// <summary>
        /// Wrapper around the current selection; OpenSearchPageAsync passes its Selected item to
        /// the selector page and UnselectedCaseAsync sets it to null.
        /// </summary>
        public static BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(GenericComboBoxSelection<FolderAndDocument>), typeof(PathComboBox), null, BindingMode.OneWay);
        public static BindableProperty OpenSearchPageCommandProperty = BindableProperty.Create(nameof(OpenSearchPageCommand), typeof(IAsyncRelayCommand), typeof(PathComboBox), null, BindingMode.OneWay);
        /// <summary>
        /// Filled by the constructor with UnselectedCaseAsync, whereas UnselectedCaseCommand below
        /// is left for the host page to bind and is called after the internal clearing.
        /// </summary>
        public static BindableProperty UnselectedCaseInternalCommandProperty = BindableProperty.Create(nameof(UnselectedCaseInternalCommand), typeof(IAsyncRelayCommand), typeof(PathComboBox), null, BindingMode.OneWay);
        public static BindableProperty UnselectedCaseCommandProperty = BindableProperty.Create(nameof(UnselectedCaseCommand), typeof(IAsyncRelayCommand), typeof(PathComboBox), null, BindingMode.OneWay);
        public static BindableProperty ErrorMessageProperty = BindableProperty.Create(nameof(ErrorMessage), typeof(string), typeof(PathComboBox), string.Empty, BindingMode.OneWay);

        /// <summary>
        /// Declared as object with two-way binding; the change callback writes newValue back as
        /// bool?, so any value that is not a bool becomes null.
        /// </summary>
        public static BindableProperty IsOnlyActiveCaseProperty =
            BindableProperty.Create(nameof(IsOnlyActiveCase), typeof(object), typeof(PathComboBox), null, BindingMode.TwoWay, propertyChanged: OnIsOnlyActiveCase);

        /// <summary>
        /// Runs for every property change on the control, including each SetValue from the bindable
        /// properties, so every assignment re-resolves layout and unfocuses then refocuses the
        /// view.
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            ResolveLayoutChanges();

            Unfocus();
            Focus();
        }

        private static void OnIsOnlyActiveCase(BindableObject bindable, object oldValue, object newValue)
        {
            var pathComboBox = (PathComboBox)bindable;
            pathComboBox.IsOnlyActiveCase = newValue as bool?;
        }

        public Case PathCase
        {
            get => (Case)GetValue(PathCaseProperty);
            set => SetValue(PathCaseProperty, value);
        }

        public string BackLabel
        {
            get => (string)GetValue(BackLabelProperty);
            set => SetValue(BackLabelProperty, value);
        }

        public bool IsRequired
        {
            get => (bool)GetValue(IsRequiredProperty);
            set => SetValue(IsRequiredProperty, value);
        }

        public string IdSelector
        {
            get => (string)GetValue(IdSelectorProperty);
            set => SetValue(IdSelectorProperty, value);
        }

        public bool IsEditedMode
        {
            get => (bool)GetValue(IsEditedModeProperty);
            set => SetValue(IsEditedModeProperty, value);
        }

        public string PlaceholderText
        {
            get => (string)GetValue(PlaceholderTextProperty);
            set => SetValue(PlaceholderTextProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public bool IsSearchPageOpen
        {
            get => (bool)GetValue(IsSearchPageOpenProperty);
            set => SetValue(IsSearchPageOpenProperty, value);
        }

        public bool? IsOnlyActiveCase
        {
            get => (bool?)GetValue(IsOnlyActiveCaseProperty);
            set => SetValue(IsOnlyActiveCaseProperty, value);
        }

        public GenericComboBoxSelection<FolderAndDocument> Value
        {
            get
            {
                // Each read writes a space and then an empty string to CaseTextEdit, so its text
                // changes twice even when it was already empty; both writes are skipped while
                // CaseTextEdit is null.
                CaseTextEdit?.Text = " ";
                CaseTextEdit?.Text = string.Empty;

                return (GenericComboBoxSelection<FolderAndDocument>)GetValue(ValueProperty);
            }
            set => SetValue(ValueProperty, value);
        }

        public IAsyncRelayCommand OpenSearchPageCommand
        {
            get => (IAsyncRelayCommand)GetValue(OpenSearchPageCommandProperty);
            set => SetValue(OpenSearchPageCommandProperty, value);
        }

        public IAsyncRelayCommand UnselectedCaseInternalCommand
        {
            get => (IAsyncRelayCommand)GetValue(UnselectedCaseInternalCommandProperty);
            set => SetValue(UnselectedCaseInternalCommandProperty, value);
        }

        public IAsyncRelayCommand UnselectedCaseCommand
        {
            get => (IAsyncRelayCommand)GetValue(UnselectedCaseCommandProperty);
            set => SetValue(UnselectedCaseCommandProperty, value);
        }

        public string ErrorMessage
        {
            get => (string)GetValue(ErrorMessageProperty);
            set => SetValue(ErrorMessageProperty, value);
        }

        public PathComboBox()
        {
            InitializeComponent();

            // Resolved after InitializeComponent from the shared service host rather than
            // injected.
            translationService = ServiceHost.Services.Resolve<ITranslationService>();

            // Assigned through the bindable properties, so these two assignments also pass through
            // OnPropertyChanged.
            OpenSearchPageCommand = new AsyncRelayCommand(OpenSearchPageAsync);
            UnselectedCaseInternalCommand = new AsyncRelayCommand(UnselectedCaseAsync);
        }

        private Task UnselectedCaseAsync()
        {
            // Reading Value here also resets the CaseTextEdit text through the getter.
            if (Value != null)
            {
                // Only the selected item is cleared; the Value wrapper itself stays in place.
                Value.Selected = null;
            }

            if (IsRequired)
            {
                // The message is set only when a required field is cleared; nothing here resets
                // ErrorMessage when the field is not required.
                ErrorMessage = translationService.GetString("General.MandatoryField", null);
            }

            // The outer command is started but not awaited, so this method returns a completed
            // task whether or not that command has finished.
            UnselectedCaseCommand?.ExecuteAsync(null);

            return Task.CompletedTask;
        }

        private async Task OpenSearchPageAsync()
        {
            // Waits 100 ms before navigating.
            await Task.Delay(100);
            // Passes the case, back label, a true flag, the current selection (null when Value is
            // null) and IdSelector to the selector page.
            await NavigationService.NavigateToAsync("FolderAndDocumentSelector", new FolderAndDocumentSelectorNavigationParameters(PathCase, BackLabel, true, Value?.Selected, IdSelector));
        }

        private void CaseTextEdit_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Same layout and focus handling as OnPropertyChanged, triggered here by property
            // changes raised from the text edit.
            ResolveLayoutChanges();
            Unfocus();
            Focus();
        }
    }
}
