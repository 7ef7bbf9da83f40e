/*
 * Declares the bindable properties of the WKRightSideMenu partial class, through which a page's
 * binding context supplies the menu's data and command. Every property uses two-way binding by
 * default, so values the control sets flow back to the bound source.
 */
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Core.Mobile.Abstractions.Models.Remote;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.Settings;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class WKRightSideMenu : ContentView
    {
        /// <summary>
        /// Changes to this value, from a binding or from code, invoke OnIsBiometricEnabledChanged;
        /// it is the only property here with a change callback.
        /// </summary>
        public static BindableProperty IsBiometricEnabledProperty =
  BindableProperty.Create(
      propertyName: "IsBiometricEnabled",
      returnType: typeof(bool),
      declaringType: typeof(WKRightSideMenu),
      propertyChanged: OnIsBiometricEnabledChanged,
      defaultValue: null,
      defaultBindingMode: BindingMode.TwoWay);

        public static BindableProperty NotificationSettingsProperty =
  BindableProperty.Create(
      propertyName: "NotificationSettings",
      returnType: typeof(NotificationSettingsDto),
      declaringType: typeof(WKRightSideMenu),
      propertyChanged: null,
      defaultValue: null,
      defaultBindingMode: BindingMode.TwoWay);

        public static BindableProperty CurrentUserProperty =
BindableProperty.Create(
      propertyName: "CurrentUser",
      returnType: typeof(UserInformation),
      declaringType: typeof(WKRightSideMenu),
      propertyChanged: null,
      defaultValue: null,
      defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// A bound value must be an IAsyncRelayCommand taking a WKSideMenuAction parameter.
        /// </summary>
        public static BindableProperty SideMenuCommandProperty =
BindableProperty.Create(
      propertyName: "SideMenuCommand",
      returnType: typeof(IAsyncRelayCommand<WKSideMenuAction>),
      declaringType: typeof(WKRightSideMenu),
      propertyChanged: null,
      defaultValue: null,
      defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// With two-way binding, opening or closing the menu inside the control updates the bound
        /// source.
        /// </summary>
        public static BindableProperty IsMenuOpenedProperty =
BindableProperty.Create(
      propertyName: "IsMenuOpened",
      returnType: typeof(bool),
      declaringType: typeof(WKRightSideMenu),
      propertyChanged: null,
      defaultValue: null,
      defaultBindingMode: BindingMode.TwoWay);
    }
}
