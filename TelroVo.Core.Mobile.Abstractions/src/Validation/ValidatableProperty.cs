/*
 * Binds a Validatable to a property of another object, so Value reads and writes that object's
 * property instead of a stored field. The constructor resolves the property name from the
 * expression and builds typed accessors. The setter writes only on change, then runs the optional
 * callback and raises the change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using TelroVo.Core.Mobile.Abstractions.Extensions;

namespace TelroVo.Core.Mobile.Abstractions.Validation
{
    /// <summary>
    /// Classe che consente di validare una proprietà
    /// </summary>
    /// <typeparam name="TObject">Oggetto che contiene la proprietà</typeparam>
    /// <typeparam name="TProperty">Tipo di elemento da validare</typeparam>
    public class ValidatableProperty<TObject, TProperty> : Validatable<TProperty> where TObject : class
    {
        private readonly Func<TObject, TProperty> getter;
        private readonly Action<TObject, TProperty> setter;
        private readonly TObject entity;
        private readonly string propName;
        private readonly Action action;

        public ValidatableProperty(TObject entity, Expression<Func<TProperty>> property, Action action = null)
        {
            this.entity = entity;
            // Only the member name is taken from the expression; all reads and writes then go
            // through entity, not through the expression's own target.
            propName = GetMemberInfo(property).Name;
            this.action = action;
            getter = this.GetPropertyGetter<TObject, TProperty>(propName);
            setter = this.GetPropertySetter<TObject, TProperty>(propName);
        }

        /// <summary>
        /// Gets or sets the actual value of the validatable
        /// </summary>
        public override TProperty Value
        {
            get
            {
                // Without a getter, default(TProperty) is returned, e.g. null or 0.
                return getter != null? getter(this.entity): default;
            }
            set
            {
                // An unchanged value or a missing setter leaves everything untouched, so action
                // and the notification run only on a real write.
                if (setter != null && !EqualityComparer<TProperty>.Default.Equals(this.Value, value))
                {
                    setter(this.entity, value);
                    action?.Invoke();
                    this.RaisePropertyChanged(() => this.Value);
                }
            }
        }
    }
}
