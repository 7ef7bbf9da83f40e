/*
 * Shows one folder-or-document entry as a reusable Xamarin.Forms view, with its data, a
 * reference-name visibility flag and two async commands exposed as bindable properties that a page
 * can bind from XAML.
 */
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DocumentItem : ContentView
	{
        public FolderAndDocument Document
        {
            // Reads through the bindable-property store, so values set by bindings or styles
            // appear here too.
            get { return (FolderAndDocument)GetValue(DocumentProperty); }
            set { SetValue(DocumentProperty, value); }
        }
        public bool IsVisibleReferenceName
        {
            get { return (bool)GetValue(IsVisibleReferenceNameProperty); }
            set { SetValue(IsVisibleReferenceNameProperty, value); }
        }
        /// <summary>
        /// Takes an object parameter, so the caller decides what is passed when it runs.
        /// </summary>
        public IAsyncRelayCommand<object> TreeDotsCommand
        {
            get { return (IAsyncRelayCommand<object>)GetValue(TreeDotsCommandProperty); }
            set { SetValue(TreeDotsCommandProperty, value); }
        }
        public IAsyncRelayCommand<object> TapItemCommand
        {
            get { return (IAsyncRelayCommand<object>)GetValue(TapItemCommandProperty); }
            set { SetValue(TapItemCommandProperty, value); }
        }
        public DocumentItem()
		{
			// Builds the compiled XAML layout.
			InitializeComponent();
        }
	}
}
