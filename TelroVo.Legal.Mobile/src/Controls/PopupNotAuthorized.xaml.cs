/*
 * A dismissible popup view whose header text, body text and close action come through bindable
 * properties. Tapping the close gesture hides the view, clears both texts and then runs the bound
 * close command, if any.
 */
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupNotAuthorized : ContentView
    {
        /// <summary>
        /// Static, so every popup instance shares one reference, and each constructor overwrites
        /// it.
        /// </summary>
        private static ITranslationService translationService;

        public PopupNotAuthorized()
        {
            InitializeComponent();

            translationService = ServiceHost.Services.Resolve<ITranslationService>();
        }

        public IAsyncRelayCommand CloseCommand
        {
            get => (IAsyncRelayCommand)GetValue(CloseCommandProperty);
            set => SetValue(CloseCommandProperty, value);
        }

        /// <summary>
        /// The view is hidden and its texts cleared before the command runs; with no command bound,
        /// a tap only hides the popup.
        /// </summary>
        private void CloseTapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            this.IsVisible = false;
            OnPropertyChanged(nameof(IsVisible));

            this.HeaderText = null;
            this.ContentText = null;

            // ExecuteAsync is started without awaiting, so the handler returns before the command
            // finishes.
            CloseCommand?.ExecuteAsync(null);            
        }

        /// <summary>
        /// Registered as IAsyncRelayCommand, the same type the property casts to;
        /// IAsyncRelayCommand&lt;object&gt; values are accepted as well.
        /// </summary>
        public static BindableProperty CloseCommandProperty = BindableProperty.Create("CloseCommand", typeof(IAsyncRelayCommand), typeof(PopupNotAuthorized));

        public string HeaderText
        {
            get => (string)GetValue(HeaderTextProperty);
            set => SetValue(HeaderTextProperty, value);
        }

        /// <summary>
        /// Created with no default value, so both texts start as null until bound or set, the same
        /// state the tap handler restores.
        /// </summary>
        public static BindableProperty HeaderTextProperty = BindableProperty.Create("HeaderText", typeof(string), typeof(PopupNotAuthorized));

        public string ContentText
        {
            get => (string)GetValue(ContentTextProperty);
            set => SetValue(ContentTextProperty, value);
        }

        public static BindableProperty ContentTextProperty = BindableProperty.Create("ContentText", typeof(string), typeof(PopupNotAuthorized));
    }
}
