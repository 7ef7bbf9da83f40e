/*
 * Lets the user pick an office member, and optionally a group, and clear that choice, with its
 * settings exposed as bindable properties. The constructor resolves the translation service and
 * sets up two internal commands. One opens the "OfficeMemberSelector" page with the current
 * selection, and the other empties the selection. IsSearchPageOpen stays raised while that
 * navigation runs, and ErrorMessage is filled when a required value is cleared. Every property
 * change is followed by a call to ResolveLayoutChanges.
 */
using Microsoft.Toolkit.Mvvm.Input;
using System;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OfficeMemberComboBox : WKContentViewBase
    {
        #region Fields
        /// <summary>
        /// Resolved once in the constructor and used only to look up the mandatory-field message
        /// when a required selection is cleared.
        /// </summary>
        private readonly ITranslationService translationService;
        #endregion

        #region Bindable properties
        public string EditBaseAutomationId
        {
            get => (string)GetValue(EditBaseAutomationIdProperty);
            set => SetValue(EditBaseAutomationIdProperty, value);
        }

        public bool IsRequired
        {
            get => (bool)GetValue(IsRequiredProperty);
            set => SetValue(IsRequiredProperty, value);
        }

        public bool HasGroup
        {
            get => (bool)GetValue(HasGroupProperty);
            set => SetValue(HasGroupProperty, value);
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

        /// <summary>
        /// The bound selection object; clearing changes its OfficeMember and OfficeMemberGroup in
        /// place instead of assigning a new object here.
        /// </summary>
        public OfficeMemberComboBoxSelection Value
        {
            get
            {
                OfficeMemberTextEdit?.Text = " ";
                OfficeMemberTextEdit?.Text = string.Empty;

                return (OfficeMemberComboBoxSelection)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        public IAsyncRelayCommand OpenSearchPageCommand
        {
            get => (IAsyncRelayCommand)GetValue(OpenSearchPageCommandProperty);
            set => SetValue(OpenSearchPageCommandProperty, value);
        }

        public IAsyncRelayCommand UnselectedIdentityInternalCommand
        {
            get => (IAsyncRelayCommand)GetValue(UnselectedIdentityInternalCommandProperty);
            set => SetValue(UnselectedIdentityInternalCommandProperty, value);
        }

        /// <summary>
        /// Hook for the consumer to bind; the control never assigns it and only invokes it after
        /// clearing the selection.
        /// </summary>
        public IAsyncRelayCommand UnselectedIdentityCommand
        {
            get => (IAsyncRelayCommand)GetValue(UnselectedIdentityCommandProperty);
            set => SetValue(UnselectedIdentityCommandProperty, value);
        }

        public string ErrorMessage
        {
            get => (string)GetValue(ErrorMessageProperty);
            set => SetValue(ErrorMessageProperty, value);
        }
        #endregion

        #region Constructor
        public OfficeMemberComboBox()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
                // Ignore any exception.
            }

            translationService = ServiceHost.Services.Resolve<ITranslationService>();
            // Only the two internal commands are created here; UnselectedIdentityCommand is left
            // for the consumer to bind.
            OpenSearchPageCommand = new AsyncRelayCommand(OpenSearchPageAsync);
            UnselectedIdentityInternalCommand = new AsyncRelayCommand(UnselectedIdentityAsync);
        }
        #endregion

        #region BindableProperty Methods
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // ResolveLayoutChanges runs after the base notification on every property change,
            // whether bindable or plain.
            base.OnPropertyChanged(propertyName);
            this.ResolveLayoutChanges();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Clears the selection. When no Value is bound, only the required-field error and the
        /// outer command apply. For example, with IsRequired true and a bound command, the member
        /// and group become null, ErrorMessage gets the translated "General.MandatoryField" text,
        /// and the outer command is started with a null parameter.
        /// </summary>
        private Task UnselectedIdentityAsync()
        {
            if (this.Value != null)
            {
                this.Value.OfficeMember = null;
                this.Value.OfficeMemberGroup = null;
            }

            if (this.IsRequired)
            {
                this.ErrorMessage = translationService.GetString("General.MandatoryField");
            }

            if (this.UnselectedIdentityCommand != null)
            {
                // The returned task is not awaited, so this method completes as soon as the outer
                // command has been started.
                this.UnselectedIdentityCommand.ExecuteAsync(null);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Navigates to the selector page, passing HasGroup, IdSelector, and the member and group
        /// currently held in Value.
        /// </summary>
        private async Task OpenSearchPageAsync()
        {
            IsSearchPageOpen = true;
            // The delay is to allow the button visual state (loading circle) to update first, otherwise the user will experience a journal and lag
            await Task.Delay(100);
            // When no selection object is bound, the search page opens with no current member or group.
            await this.NavigationService.NavigateToAsync("OfficeMemberSelector", new OfficeMemberSelectorParameter(this.HasGroup, this.IdSelector, this.Value?.OfficeMember, this.Value?.OfficeMemberGroup));
            // Reset only after NavigateToAsync completes, so IsSearchPageOpen stays true through
            // both the delay and the navigation.
            IsSearchPageOpen = false;
        }
        #endregion
    }
}
