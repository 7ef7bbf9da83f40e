/*
 * Attached properties that hide a view when the current user lacks a named claim, and otherwise
 * apply a visibility value supplied alongside it. Changes to either Claim or IsVisible run the
 * same recalculation, which reads both values each time, so they can be set in any order. On every
 * recalculation the claim is checked against an IAuthorizationService resolved from ServiceHost.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace TelroVo.Core.Mobile.Abstractions.Controls
{
    public static class AuthorizationManager
    {    
        public static readonly BindableProperty ClaimProperty = BindableProperty.CreateAttached("Claim", typeof(string), typeof(AuthorizationManager), null, BindingMode.OneWay, propertyChanged: OnClaimChanged);

        public static string GetClaim(BindableObject view) => (string)view.GetValue(ClaimProperty);

        public static void SetClaim(BindableObject view, string value)
        {
            view.SetValue(ClaimProperty, value);
        }

        /// <summary>
        /// Typed as object so that only a bool is applied. A null or non-bool value leaves the
        /// element's own IsVisible as it is when the claim is held.
        /// </summary>
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.CreateAttached("IsVisible", typeof(object), typeof(AuthorizationManager), null, BindingMode.OneWay, propertyChanged: OnIsVibibleBindingChanged);

        public static object GetIsVisible(BindableObject view) => view.GetValue(IsVisibleProperty);

        public static void SetIsVisible(BindableObject view, object value)
        {
            view.SetValue(IsVisibleProperty, value);
        }

        private static void OnClaimChanged(BindableObject bindable, object oldValue, object newValue)
        {
            CalculateVisibility(bindable);
        }

        private static void OnIsVibibleBindingChanged(BindableObject bindable, object oldValue, object newValue)
        {
            CalculateVisibility(bindable);
        }

        private static void CalculateVisibility(BindableObject bindable)
        {
            var claim = GetClaim(bindable);
            // With no claim (null, empty or whitespace), nothing is changed and the element keeps
            // whatever visibility it already has.
            if (!string.IsNullOrWhiteSpace(claim))
            {
                if (bindable is VisualElement element)
                {
                    var authorizationService = ServiceHost.Services.Resolve<IAuthorizationService>();
                    // A missing claim always hides the element, whatever IsVisible says.
                    if (!authorizationService.Contains(claim))
                    {
                        element.SetValueFromRenderer(VisualElement.IsVisibleProperty, false);
                    }
                    else
                    {
                        var calculatePageVisibility = GetIsVisible(bindable);
                        // Example: claim held and IsVisible bound to false gives a hidden element;
                        // claim held and IsVisible null leaves visibility untouched.
                        if (calculatePageVisibility is bool isVisible)
                        {
                            element.SetValueFromRenderer(VisualElement.IsVisibleProperty, isVisible);
                        }
                    }
                }
            }
        }
    }
}
