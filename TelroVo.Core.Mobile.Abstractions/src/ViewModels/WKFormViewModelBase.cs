/*
 * A form view model base that runs its registered field validations before saving and moves the
 * view to the first field that fails. Subclasses register rules in AddValidations, which runs on
 * each OnEntered. Each registered property is collected once in validatableProperties. SaveCommand
 * checks every one of them in list order, and only if all pass does it call OnSaveAsync, which by
 * default leaves the page. Cancel goes through OnValidateCancel and then OnCancelAsync, both of
 * which subclasses can override.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Core.Mobile.Abstractions.Validation;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.ViewModels
{
    public abstract class WKFormViewModelBase : WKViewModelBase
    {
        public WKFormViewModelBase()
        {
            // Save can run only while IsBusy is false; cancel has no such condition.
            SaveCommand = new AsyncRelayCommand(SaveAsync, () => !IsBusy);
            CancelCommand = new AsyncRelayCommand(CancelAsync);
            // Lets the view check one field, for example when it loses focus.
            ValidatePropertyCommand = new Command((param) => ValidateProperty(param));
        }

        public AsyncRelayCommand SaveCommand { get; }

        public AsyncRelayCommand CancelCommand { get; }

        public Command ValidatePropertyCommand { get; }

        protected IList<IValidatable> validatableProperties = new List<IValidatable>();

        public abstract void AddValidations();

        public async Task SaveAsync()
        {
            // Drives the save button's loading state while validation and the save run.
            IsLoadingButton = true;
            try
            {
                if (OnValidateSave(true))
                {
                    await OnSaveAsync();
                }
            }
            finally
            {
                // In a finally, so the loading state clears even if OnSaveAsync throws.
                IsLoadingButton = false;
            }
        }

        public async Task CancelAsync()
        {
            // The default OnValidateCancel always returns true, so cancel goes back unless a
            // subclass refuses.
            if (OnValidateCancel())
            {
                await OnCancelAsync();
            }
        }

        protected virtual bool OnValidateSave(bool isToScroll = true)
        {
            var result = true;
            if (validatableProperties != null)
            {
                var isFirst = false;
                // Every item is validated and none are skipped, so all failing fields show their
                // errors, not just the first one.
                foreach (var item in validatableProperties)
                {
                    if (!item.Validate())
                    {
                        // Only the first failing item that has a Name picks the scroll target;
                        // later failures still make the result false.
                        if (isToScroll && !isFirst)
                        {
                            if (item.Name != null)
                            {
                                // Clearing the key first makes the value change even when the same
                                // field fails twice in a row.
                                SelectedScrollKey = string.Empty;
                                SelectedScrollKey = item.Name;
                                isFirst = true;
                            }
                        }
                        result = false;
                    }
                }
            }

            return result;
        }

        protected virtual bool OnValidateCancel()
        {
            return true;
        }

        protected virtual async Task OnCancelAsync()
        {
            // Unlike OnSaveAsync, this does not unregister messages before going back.
            await NavigationService.GoBackAsync();
        }

        protected virtual async Task OnSaveAsync()
        {
            // The saved form is left, so it stops receiving messages, as on back.
            UnregisterAllMessages();
            await NavigationService.GoBackAsync();
        }

        public override void OnEntered(object parameter)
        {
            base.OnEntered(parameter);
            // The page calls OnEntered each time it appears, so subclasses re-register their rules
            // on every appearance.
            AddValidations();
        }

        private string? idButtonConfirm;
        public string IdButtonConfirm { get => idButtonConfirm; set => SetProperty(ref idButtonConfirm, value); }

        /// <summary>
        /// A parameter that is not an IValidatable is ignored.
        /// </summary>
        protected void ValidateProperty(object param)
        {
            (param as IValidatable)?.Validate();
        }

        protected void AddValidationRule<T>(IValidatable<T> property, IValidationRule<T> rule)
        {
            // Null arguments are logged and the call returns without throwing, whereas
            // RemoveValidationRule and GetValidationRuleByType throw.
            if (property == null)
            {
                Logger.LogError(new ArgumentNullException(nameof(property)), "AddValidationRule missing property");
                return;
            }

            if (rule == null)
            {
                Logger.LogError(new ArgumentNullException(nameof(rule)), "AddValidationRule missing rule");
                return;
            }

            // The property is listed only once, however many rules it gets, so save validates it
            // once.
            if (!validatableProperties.Contains(property))
            {
                validatableProperties.Add(property);
            }

            property.AddValidationRule(rule);
        }

        protected void UpdateValidationRule<T>(IValidatable<T> property, IValidationRule<T> rule)
        {
            if (property == null)
            {
                Logger.LogError(new ArgumentNullException(nameof(property)), "AddValidationRule missing property");
                return;
            }

            if (rule == null)
            {
                Logger.LogError(new ArgumentNullException(nameof(rule)), "AddValidationRule missing rule");
                return;
            }

            // Removing and re-adding moves the property to the end of the list. It is then
            // validated last, so it becomes the scroll target only if no earlier field fails.
            validatableProperties.Remove(property);
            validatableProperties.Add(property);

            // The rule is removed first so that adding it again replaces it instead of registering
            // it a second time.
            property.RemoveValidationRule(rule);
            property.AddValidationRule(rule);
        }

        protected void RemoveValidationRule<T>(IValidatable<T> property, IValidationRule<T> rule)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            if (rule == null)
            {
                throw new ArgumentNullException(nameof(rule));
            }

            property.RemoveValidationRule(rule);
        }

        protected IValidationRule<T>? GetValidationRuleByType<T>(IValidatable<T> property, Type type)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            if (type == null) 
            {
                throw new ArgumentNullException("Rule");
            }

            return property.GetValidationRuleByType(type);
        }

    }
}
