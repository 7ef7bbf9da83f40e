/*
 * Code-behind for a compiled XAML page tied to LinkedTaskFormViewModel through the WKView
 * attribute; it releases the view model's message subscriptions when back is pressed.
 */
using System.CodeDom.Compiler;

using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Controls.Forms;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;

using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    [WKView("LinkedTaskForm", typeof(LinkedTaskFormViewModel))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LinkedTaskFormPage : WKContentPageBase
    {
        public LinkedTaskFormPage() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// If the binding context is not a LinkedTaskFormViewModel, nothing is unregistered. The
        /// base result still decides whether navigation proceeds.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as LinkedTaskFormViewModel)?.UnregisterAllMessages();

            return base.OnBackButtonPressed();
        }
    }
}
