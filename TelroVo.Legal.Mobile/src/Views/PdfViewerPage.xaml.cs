/*
 * Code-behind for a compiled XAML page that lets the assigned OnBackPressed handler decide how the
 * hardware back button is handled.
 */
using System;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{

    [WKView("PdfViewer", typeof(PdfViewerViewModel))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PdfViewerPage : WKContentPageBase
    {
        /// <summary>
        /// Optional handler; returning true marks the back press as handled and stops the default
        /// back navigation.
        /// </summary>
        public Func<bool> OnBackPressed { get; set; }

        public PdfViewerPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When no handler is set, the null-coalescing result is false, so the default back
        /// behavior proceeds.
        /// </summary>
        protected override bool OnBackButtonPressed() =>
            OnBackPressed?.Invoke() ?? false;
    }
}
