/*
 * Backs the form for creating or editing one IdentityDto. On entry it reads an id from the
 * navigation parameter, creates a fresh DTO when there is none, fills the picker lists and wraps
 * each editable DTO member in a Validatable, so bindings and validation act on the DTO. Validation
 * rules are registered once by AddValidations and adjusted whenever Type changes: type "N"
 * requires a first name and type "L" does not. Type and BirthLocation write straight into the DTO
 * and raise their own change notices, and saving is left to the base form.
 */
using Microsoft.Toolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Models;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Validation;
using TelroVo.Core.Mobile.Abstractions.Validation.Rules;
using TelroVo.Legal.Entities.Identities;
using TelroVo.Legal.Mobile.Models.Common;
using TelroVo.Legal.Mobile.Models.Identities;
using TelroVo.Legal.Mobile.Models.Languages;
using TelroVo.Legal.Mobile.ViewModels.WKViewModels;

namespace TelroVo.Legal.Mobile.ViewModels
{
    public class IdentityFormViewModel : WKFormViewModelLegalBase
    {
        readonly ITranslationService translationService;
        readonly IIdentityService identityService;

        /// <summary>
        /// Only stores the services; no data exists until OnEntered runs.
        /// </summary>
        public IdentityFormViewModel(ITranslationService translationService, IIdentityService identityService)
        {
            this.identityService = identityService;
            this.translationService = translationService;
        }
        /// <summary>
        /// The DTO under edit; Type, BirthLocation and the Validatable wrappers all read from and
        /// write to this instance, so it must be set before they are used.
        /// </summary>
        IdentityDto identity;
        public IdentityDto Identity
        {
            get { return identity; }
            set { SetProperty(ref identity, value); }
        }

        public string Type
        {
            get
            {
                return Identity.Type;
            }
            set
            {
                // Only a real change writes, notifies and reruns SetValidationRules, so switching
                // to "L" drops the first-name requirement and switching back to "N" restores it.
                if (Identity?.Type != value)
                {
                    Identity.Type = value;
                    OnPropertyChanged(nameof(Type));
                    SetValidationRules();
                }
            }
        }

        Validatable<string> firstName;
        public Validatable<string> FirstName
        {
            get => firstName;
            set => SetProperty(ref firstName, value);
        }
        Validatable<string> lastName;
        public Validatable<string> LastName
        {
            get => lastName;
            set => SetProperty(ref lastName, value);
        }
        Validatable<string> gender;
        public Validatable<string> Gender
        {
            get => gender;
            set => SetProperty(ref gender, value);
        }
        Validatable<int?> languageId;
        public Validatable<int?> LanguageId
        {
            get => languageId;
            set => SetProperty(ref languageId, value);
        }
        Validatable<DateTime?> birthDate;
        public Validatable<DateTime?> BirthDate
        {
            get => birthDate;
            set => SetProperty(ref birthDate, value);
        }
        Validatable<string> email;
        public Validatable<string> Email
        {
            get => email;
            set => SetProperty(ref email, value);
        }
        Validatable<decimal> amount;
        public Validatable<decimal> Amount
        {
            get => amount;
            set => SetProperty(ref amount, value);
        }

        public string BirthLocation
        {
            get
            {
                return Identity.BirthLocation;
            }
            set
            {
                // Writes straight into the DTO; no validation rule is attached to this field.
                if (Identity?.BirthLocation != value)
                {
                    Identity.BirthLocation = value; OnPropertyChanged(nameof(BirthLocation));
                }
            }
        }

        IList<CodeDescriptionDto<string>> genders;
        public IList<CodeDescriptionDto<string>> Genders
        {
            get => genders;
            set => SetProperty(ref genders, value);
        }

        IList<CodeDescriptionDto<string>> types;
        public IList<CodeDescriptionDto<string>> Types
        {
            get => types;
            set => SetProperty(ref types, value);
        }
        IList<LanguageDto> languages;
        public IList<LanguageDto> Languages
        {
            get => languages;
            set => SetProperty(ref languages, value);
        }
        IList<string> birthLocations;
        public IList<string> BirthLocations
        {
            get => birthLocations;
            set => SetProperty(ref birthLocations, value);
        }
        /// <summary>
        /// Passes isInit so the type-independent rules are added once before the type-dependent one
        /// is applied.
        /// </summary>
        public override void AddValidations()
        {
            SetValidationRules(true);
        }
        void SetValidationRules(bool isInit = false)
        {
            // Last name and language must be non-empty and the email must pass the email rule
            // whatever the type; adding these only on init keeps repeated Type changes from
            // stacking duplicates.
            if (isInit)
            {
                AddValidationRule(LastName, new IsNotNullOrEmptyRule<string>());
                AddValidationRule(LanguageId, new IsNotNullOrEmptyRule<int?>());
                AddValidationRule(Email, new EmailValidationRule());

            }
            // A type other than "L" or "N" leaves the first-name rule as it stands.
            switch (Identity.Type)
            {
                case "L":
                    // Looks for an existing rule of this kind first, so removal is attempted only
                    // when one is attached.
                    if (GetValidationRuleByType(firstName, typeof(IsNotNullOrEmptyRule<string>)) != null)
                    {
                        RemoveValidationRule(FirstName, new IsNotNullOrEmptyRule<string>());
                    }
                    break;
                case "N":
                    // Adds the rule only when none exists, so setting "N" twice leaves a single
                    // requirement.
                    if (GetValidationRuleByType(firstName, typeof(IsNotNullOrEmptyRule<string>)) == null)
                    {
                        AddValidationRule(FirstName, new IsNotNullOrEmptyRule<string>());
                    }
                    break;
            }
        }
        public override async void OnEntered(object parameter)
        {
            IsBusy = true;
            int identityId = 0;
            // A null or empty-string parameter means a new identity; anything else goes through
            // Convert.ToInt32, so "42" or 42 gives 42 and edit mode, while 0 or below still
            // creates, and a non-numeric string throws a FormatException.
            if (parameter != null && !string.Empty.Equals(parameter))
                identityId = Convert.ToInt32(parameter);

            if (identityId > 0)
            {
                Title = "Edit Identity";
                await LoadIdentityAsync(identityId);
            }
            else
            {
                Title = "New Identity";
                CreateIdentity();
            }

            // Picker sources are rebuilt on every entry; LanguageId stores the Id of the chosen
            // entry, 1 or 2 here.
            Languages = new List<LanguageDto>()
            {
                new LanguageDto(){ Id=1, Name="English"},
                new LanguageDto(){ Id=2, Name="Dutch"},
            };
            Genders = GenderConst.GetGenderList();
            Types = IdentityTypeConst.GetIdentitiyTypes();
            BirthLocations = new List<string>() { "Austria", "Belgium", "Ireland", "Italy", "France", "Germany", "Greece", "India" };

            // Wrappers are built after Identity is set, each taking the current instance and a
            // selector for one of its members.
            FirstName = new ValidatableProperty<IdentityDto, string>(Identity, () => Identity.FirstName);
            LastName = new ValidatableProperty<IdentityDto, string>(Identity, () => Identity.LastName);
            Gender = new ValidatableProperty<IdentityDto, string>(Identity, () => Identity.Gender);
            LanguageId = new ValidatableProperty<IdentityDto, int?>(Identity, () => Identity.LanguageID);
            BirthDate = new ValidatableProperty<IdentityDto, DateTime?>(Identity, () => Identity.BirthDate);
            Email = new ValidatableProperty<IdentityDto, string>(Identity, () => Identity.Email);
            Amount = new ValidatableProperty<IdentityDto, decimal>(Identity, () => Identity.Amount);

            // Base entry logic runs once the wrappers and lists exist, and IsBusy is cleared only
            // after it returns.
            base.OnEntered(parameter);
            IsBusy = false;
        }
        private async Task LoadIdentityAsync(int identityId)
        {
            try
            {
                await Task.FromResult(false);
            }
            catch (Exception ex)
            {
                await ShowErrorAsync(ex);
            }
        }
        private void CreateIdentity()
        {
            // A new identity starts as type "N", so the first-name requirement applies from the
            // first validation, with gender also "N".
            Identity = new IdentityDto() { Gender = "N", Type = "N" };

        }
        protected override Task OnSaveAsync()
        {
            return base.OnSaveAsync();
        }
    }
}
