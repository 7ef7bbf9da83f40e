/*
 * Builds compiled delegates from expression trees that read or write a property, given either
 * reflection data or a property name. It also pulls the member out of a lambda that selects a
 * property. Each call compiles a new delegate, and nothing here caches the results.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace TelroVo.Core.Mobile.Abstractions.Helpers
{
    public static class ExpressionHelper
    {
        /// <summary>
        /// The delegate takes any object, casts it with TypeAs to the property's declaring type,
        /// reads the property and boxes the value to object; an instance of the wrong type becomes
        /// null after TypeAs, so the property read throws.
        /// </summary>
        public static Func<object, object> GetPropertyGetter(PropertyInfo property)
        {
            var ParameterExpression = Expression.Parameter(typeof(object), "instance");
            return Expression.Lambda<Func<object, object>>(
                         Expression.Convert(
                             Expression.Property(
                                 Expression.TypeAs(
                                     ParameterExpression,
                                     property.DeclaringType
                                 ),
                                 property
                             ), typeof(object)
                         ), ParameterExpression
                    ).Compile();
        }

        /// <summary>
        /// Expression.Property throws while building when TObject has no property with that name,
        /// and the property's type must be assignable to TProperty.
        /// </summary>
        public static Func<TObject, TProperty> GetPropertyGetter<TObject, TProperty>(string propertyName)
        {
            var ParameterExpression = Expression.Parameter(typeof(TObject), "value");
            return Expression.Lambda<Func<TObject, TProperty>>(
                        Expression.Property(ParameterExpression, propertyName), ParameterExpression).
                    Compile();
        }

        /// <summary>
        /// The setter assigns the second argument to the named property; the property must be
        /// writable and accept a TProperty, or the expression fails to build.
        /// </summary>
        public static Action<TObject, TProperty> GetPropertySetter<TObject, TProperty>(string propertyName)
        {
            ParameterExpression ParameterExpression = Expression.Parameter(typeof(TObject));
            ParameterExpression valueParameterExpression = Expression.Parameter(typeof(TProperty), propertyName);

            return Expression.Lambda<Action<TObject, TProperty>>
            (
                Expression.Assign
                (
                    Expression.Property(ParameterExpression, propertyName),
                    valueParameterExpression
                ),
                ParameterExpression,
                valueParameterExpression
            ).Compile();
        }

        /// <summary>
        /// The expression must be a lambda whose body is a member access; a UnaryExpression wraps
        /// that access when the lambda converts the value, as in x =&gt; (object)x.Count, and any
        /// other body fails with InvalidCastException.
        /// </summary>
        public static MemberInfo GetMemberInfo(Expression expression)
        {
            MemberExpression member;
            var lambda = (LambdaExpression)expression;

            if (lambda.Body is UnaryExpression unaryExpression)
            {
                member = (MemberExpression)unaryExpression.Operand;
            }
            else
            {
                member = (MemberExpression)lambda.Body;
            }

            return member.Member;
        }
    }
}
