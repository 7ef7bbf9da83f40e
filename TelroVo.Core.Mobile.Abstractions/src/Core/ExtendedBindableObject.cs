/*
 * Base for bindable objects that adds property-change notification, by lambda or by caller name.
 * It also has helpers that compile expression trees into property getters and setters addressed by
 * name.
 */
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Core
{
    public abstract class ExtendedBindableObject : BindableObject
    {
        public void RaisePropertyChanged<T>(Expression<System.Func<T>> property)
        {
            // Example: RaisePropertyChanged(() => Title) takes the name "Title" from the
            // expression tree, so a renamed property is caught at compile time.
            var name = GetMemberInfo(property).Name;
            OnPropertyChanged(name);
        }

        public void RaisePropertyChanged([CallerMemberName] string callerMemberName = null)
        {
            OnPropertyChanged(callerMemberName);
        }

        protected MemberInfo GetMemberInfo(Expression expression)
        {
            MemberExpression memberExpression;
            var lambdaExpression = (LambdaExpression)expression;

            // When the lambda body is a conversion, such as a value-type property read as object,
            // the member access is unwrapped from it. Any other body that is not a member access
            // throws InvalidCastException.
            if (lambdaExpression.Body is UnaryExpression unaryExpression)
            {
                memberExpression = (MemberExpression)unaryExpression.Operand;
            }
            else
            {
                memberExpression = (MemberExpression)lambdaExpression.Body;
            }

            return memberExpression.Member;
        }

        /// <summary>
        /// Builds and compiles value =&gt; value.propertyName. Each call compiles anew, and
        /// Expression.Property throws ArgumentException if TObject has no such property.
        /// </summary>
        protected System.Func<TObject, TProperty> GetPropertyGetter<TObject, TProperty>(string propertyName)
        {
            var parameterExpression = Expression.Parameter(typeof(TObject), "value");
            var memberExpression = Expression.Property(parameterExpression, propertyName);
            return Expression.Lambda<System.Func<TObject, TProperty>>(memberExpression, parameterExpression).Compile();
        }

        /// <summary>
        /// Builds and compiles (obj, v) =&gt; obj.propertyName = v. The property must be writable,
        /// or building the assignment throws.
        /// </summary>
        protected System.Action<TObject, TProperty> GetPropertySetter<TObject, TProperty>(string propertyName)
        {
            var parameterExpression = Expression.Parameter(typeof(TObject));
            var parameterConstantExpression = Expression.Parameter(typeof(TProperty), propertyName);

            var memberExpression = Expression.Property(parameterExpression, propertyName);
            var assignmentExpression = Expression.Assign(memberExpression, parameterConstantExpression);

            return Expression.Lambda<System.Action<TObject, TProperty>>(assignmentExpression, parameterExpression, parameterConstantExpression).Compile();
        }
    }
}
