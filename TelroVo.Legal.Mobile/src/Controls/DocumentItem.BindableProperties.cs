/*
 * Registers the bindable properties of the DocumentItem view so a page can bind the shown item, a
 * visibility flag and two async commands. Each uses one-way binding, so values flow only from the
 * source into the control.
 */
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class DocumentItem : ContentView
    {
        /// <summary>
        /// Null until a binding supplies a FolderAndDocument.
        /// </summary>
        public static BindableProperty DocumentProperty = BindableProperty.Create(
            nameof(Document),
            typeof(FolderAndDocument),
            typeof(DocumentItem),
            default(FolderAndDocument),
            BindingMode.OneWay);

        /// <summary>
        /// Stays false unless bound to true.
        /// </summary>
        public static BindableProperty IsVisibleReferenceNameProperty = BindableProperty.Create(
            nameof(IsVisibleReferenceName),
            typeof(bool),
            typeof(DocumentItem),
            false,
            BindingMode.OneWay);

        /// <summary>
        /// Null when unbound; takes an object argument.
        /// </summary>
        public static BindableProperty TreeDotsCommandProperty = BindableProperty.Create(
            nameof(TreeDotsCommand),
            typeof(IAsyncRelayCommand<object>),
            typeof(DocumentItem),
            default(IAsyncRelayCommand<object>),
            BindingMode.OneWay);

        /// <summary>
        /// Shares the type and null default of TreeDotsCommandProperty.
        /// </summary>
        public static BindableProperty TapItemCommandProperty = BindableProperty.Create(
            nameof(TapItemCommand),
            typeof(IAsyncRelayCommand<object>),
            typeof(DocumentItem),
            default(IAsyncRelayCommand<object>),
            BindingMode.OneWay);
    }
}
