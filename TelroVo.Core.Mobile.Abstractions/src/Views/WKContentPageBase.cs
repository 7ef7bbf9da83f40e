/*
 * A content page base that sets common page options and binds the page to a view model chosen by
 * its WKViewAttribute key. The view model is resolved from the TinyIoC container. It then receives
 * the navigation parameters stored for its type: OnActivating at construction, OnEntered on each
 * appearance and OnClosed on disappearance.
 */
using System;
using System.Reflection;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Validation;
using TelroVo.Core.Mobile.Abstractions.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using static Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;

namespace TelroVo.Core.Mobile.Abstractions.Views
{
    public abstract class WKContentPageBase : Xamarin.Forms.ContentPage
    {
        public WKContentPageBase() : base()
        {
            // The locale is set before anything else, so the page is built under the current
            // language.
            ServiceHost.Services.Resolve<Services.Interfaces.ILocalizationService>().SetLocale();
            On<iOS>().SetUseSafeArea(true);
            NavigationPage.SetBackButtonTitle(this, string.Empty);
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior { TextOverride = null });

            var attribute = GetType().GetCustomAttribute<WKViewAttribute>();
            if (attribute != null)
            {
                // Pages without the attribute keep whatever BindingContext they inherit.
                var viewModel = ServiceHost.Services.Resolve<WKViewModelBase>(attribute.Key);
                if (viewModel != null)
                {
                    var parameter = viewModel.GetType().GetNavigationParameters();
                    viewModel.OnActivating(parameter);
                }

                // This is assigned even when resolution returned null.
                BindingContext = viewModel;
            }
        }

        protected override void OnAppearing()
        {
            if (BindingContext is WKViewModelBase vm)
            {
                // Parameters are read again on each appearance, so ones set after construction
                // reach OnEntered.
                var parameter = vm.GetType().GetNavigationParameters();
                vm?.OnEntered(parameter);
            }

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            if (BindingContext is WKViewModelBase vm)
            {
                vm.OnClosed();
            }

            base.OnDisappearing();
        }

        protected void ReplaceStyle((Type, string) style, string templateName)
        {
            // IsAssignableFrom matches the given type or any base of it. For example, View is a
            // base of StackLayout, so a style for View takes the first branch.
            var newStyle = new Style(style.Item1) { ApplyToDerivedTypes = true };
            if (style.Item1.IsAssignableFrom(typeof(StackLayout)))
            {
                newStyle.Setters.Add(BindableLayout.ItemTemplateProperty, Resources[templateName]);
            }
            else if (style.Item1.IsAssignableFrom(typeof(ItemsView)))
            {
                newStyle.Setters.Add(ItemsView.ItemTemplateProperty, Resources[templateName]);
            }
            else if (style.Item1.IsAssignableFrom(typeof(Syncfusion.ListView.XForms.SfListView)))
            {
                newStyle.Setters.Add(Syncfusion.ListView.XForms.SfListView.ItemTemplateProperty, Resources[templateName]);
            }
            else
            {
                newStyle.Setters.Add(TemplatedView.ControlTemplateProperty, Resources[templateName]);
            }
            ReplaceStyle(newStyle, style.Item2);
        }

        protected void ReplaceStyle(Style style, string styleName)
        {
            // Add alone would fail if the key already exists, so the old entry is removed first.
            this.Resources.Remove(styleName);
            this.Resources.Add(styleName, style);
        }

        protected override bool OnBackButtonPressed()
        {
            var vm = BindingContext as WKViewModelBase;
            if (vm == null)
            {
                return base.OnBackButtonPressed();
            }
            // Messages are unregistered before the back press is handed to the view model.
            vm.UnregisterAllMessages();
            var isBackButtonDisableAndroid = vm.IsDisableAndroidDeviceBackButtonPressed();
            // This is not awaited, so the return value depends only on the check above.
            vm.OnBackButtonPressedAsync();
            // Returning true tells Xamarin.Forms that the press is handled, which skips the
            // default back navigation.
            return isBackButtonDisableAndroid;
        }
    }
}
