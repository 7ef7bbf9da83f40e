using System;
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MenuComboBox : WKContentViewBase
{
    /// <summary>
    /// Each property is registered with TwoWay as its default binding mode, so a binding that names
    /// no mode also writes changes made on the control back to its source.
    /// </summary>
    public static BindableProperty EditBaseAutomationIdProperty = BindableProperty.Create(nameof(EditBaseAutomationId), typeof(string), typeof(MenuComboBox), default(string), BindingMode.TwoWay);

    public static BindableProperty IsMenuOpenProperty = BindableProperty.Create(nameof(IsMenuOpen), typeof(bool), typeof(MenuComboBox), false, BindingMode.TwoWay);

    /// <summary>
    /// Defaults to true, so a new control starts in edited mode unless a setter or binding turns it
    /// off.
    /// </summary>
    public static BindableProperty IsEditedModeProperty = BindableProperty.Create(nameof(IsEditedMode), typeof(bool), typeof(MenuComboBox), true, BindingMode.TwoWay);

    /// <summary>
    /// Defaults to an empty string rather than null.
    /// </summary>
    public static BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(MenuComboBox), string.Empty, BindingMode.TwoWay);

    public static BindableProperty IsRequiredProperty = BindableProperty.Create(nameof(IsRequired), typeof(bool), typeof(MenuComboBox), false, BindingMode.TwoWay);

    /// <summary>
    /// Registered with object as its type; the Value wrapper casts the stored value to
    /// GenericComboBoxSelection and returns null while nothing is set.
    /// </summary>
    public static BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(object), typeof(MenuComboBox), null, BindingMode.TwoWay);

    /// <summary>
    /// Stays null until a command is bound or assigned.
    /// </summary>
    public static BindableProperty ShowMenuCommandProperty = BindableProperty.Create(nameof(ShowMenuCommand), typeof(IAsyncRelayCommand), typeof(MenuComboBox), null, BindingMode.TwoWay);

    /// <summary>
    /// These wrappers only read and write the bindable property store, so a value set in code and
    /// one set through a binding are the same value and raise the same property-change
    /// notification.
    /// </summary>
    public string EditBaseAutomationId
    {
        get => (string)GetValue(EditBaseAutomationIdProperty);
        set => SetValue(EditBaseAutomationIdProperty, value);
    }

    public bool IsMenuOpen
    {
        get => (bool)GetValue(IsMenuOpenProperty);
        set => SetValue(IsMenuOpenProperty, value);
    }

    public bool IsEditedMode
    {
        get { return (bool)GetValue(IsEditedModeProperty); }
        set { SetValue(IsEditedModeProperty, value); }
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public bool IsRequired
    {
        get { return (bool)GetValue(IsRequiredProperty); }
        set { SetValue(IsRequiredProperty, value); }
    }

    public GenericComboBoxSelection Value
    {
        get => (GenericComboBoxSelection)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    public IAsyncRelayCommand ShowMenuCommand
    {
        get => (IAsyncRelayCommand)GetValue(ShowMenuCommandProperty);
        set => SetValue(ShowMenuCommandProperty, value);
    }

    public MenuComboBox()
    {
        try
        {
            // With XamlCompilation set to Compile, this builds the child elements from XAML
            // compiled with the assembly rather than parsing it at runtime.
            InitializeComponent();
        }
        catch (Exception) { }
    }
}
