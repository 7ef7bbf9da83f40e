namespace TelroVo.Core.Mobile.Abstractions.Validation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using TelroVo.Core.Mobile.Abstractions.Core;

    /// <summary>
    /// Base object to make any class validatable
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Validatable<T> : ExtendedBindableObject, IValidatable<T>
    {
        #region Fields

        private readonly IList<IValidationRule<T>> validations;
        private IList<string> errors;
        private string errorText;
        private T value;
        private bool isValid;

        #endregion Fields

        /// <summary>
        /// Default constructor
        /// </summary>
        public Validatable()
        {
            // Starts valid with no errors, so a field shows nothing before its first Validate.
            this.isValid = true;
            this.errorText = null;
            this.errors = new List<string>();
            this.validations = new List<IValidationRule<T>>();
        }

        /// <summary>
        /// Gets the validation rule collection
        /// </summary>
        public IList<IValidationRule<T>> ValidationRules
        {
            get { return this.validations; }
        }

        /// <summary>
        /// Gets or set the name of the object to be validated
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the actual value of the validatable
        /// </summary>
        public virtual T Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                this.RaisePropertyChanged(() => this.Value);
            }
        }

        /// <summary>
        /// Gets or sets the collection of errors
        /// </summary>
        public IList<string> Errors
        {
            get { return this.errors; }
            set
            {
                this.errors = value;
                this.RaisePropertyChanged(() => this.Errors);

            }
        }

        /// <summary>
        /// Gets or sets the error to be displayed
        /// </summary>
        public string ErrorText
        {
            get { return this.errorText; }
            set
            {
                if (!string.Equals(this.errorText, value))
                {
                    this.errorText = value;
                    this.RaisePropertyChanged(() => this.ErrorText);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the current item is valid
        /// </summary>
        public bool IsValid
        {
            get { return this.isValid; }
            set
            {
                if (this.isValid != value)
                {
                    this.isValid = value;
                    this.RaisePropertyChanged(() => this.IsValid);
                }
            }
        }

        /// <summary>
        /// Add validation to the object
        /// </summary>
        /// <param name="rule">The IValidationRule to add</param>
        public void AddValidationRule(IValidationRule<T> rule)
        {
            // Adding the same rule instance twice is ignored, so its message cannot appear twice.
            if (!this.ValidationRules.Contains(rule))
            {
                this.ValidationRules.Add(rule);
            }
        }

        /// <summary>
        /// Remove the validation rule from the object
        /// </summary>
        /// <param name="rule">The IValidationRule to remove</param>
        public void RemoveValidationRule(IValidationRule<T> rule)
        {
            if (this.ValidationRules.Contains(rule))
            {
                this.ValidationRules.Remove(rule);
                // Errors are cleared after removal because they may hold the removed rule's
                // message; Validate must run again to refresh.
                this.ClearErrors();
            }
        }

        /// <summary>
        /// Get the first validation rule assigned for a specific type
        /// </summary>
        /// <param name="type">Validation rule type</param>
        /// <returns></returns>
        public IValidationRule<T> GetValidationRuleByType(Type type)
        {
            // Matches the exact runtime type only, so subclasses and generic variants with other
            // type arguments are not found.
            return this.ValidationRules.FirstOrDefault(o => o.GetType() == type);
        }

        /// <summary>
        /// Clear the errors from the current item
        /// </summary>
        public void ClearErrors()
        {
            this.Errors.Clear();
            this.ErrorText = null;
            this.IsValid = true;
        }

        /// <summary>
        /// Validate the current item against all validation rules
        /// </summary>
        /// <returns></returns>
        public bool Validate()
        {
            // Clears first so a rule that now passes no longer leaves its old message.
            this.ClearErrors();
            // Every rule is checked; a failure does not stop later rules, so all messages are
            // gathered.
            var errorMessages = this.ValidationRules.Where(v => !v.Check(this.Value)).Select(v => v.ValidationMessage);

            // Errors is replaced with a new list rather than filled, so bindings get one change
            // notification.
            this.Errors = errorMessages.ToList();
            this.IsValid = !this.Errors.Any();

            if (this.Errors != null && this.Errors.Any())
            {
                var sb = new StringBuilder();
                foreach (var error in this.Errors)
                {
                    sb.AppendLine(error);
                }
                // Messages are joined one per line, e.g. "A" and "B" give "A\nB"; the trailing
                // newline is removed.
                this.ErrorText = sb.ToString().TrimEnd('\n');
            }
            else
            {
                this.ErrorText = null;
            }

            return this.IsValid;
        }
    }
}
