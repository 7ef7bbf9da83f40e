/*
 * Extends the DevExpress text editor so a bound source can request keyboard focus by setting
 * IsFocusedTextEdit to true. The property-changed override detects that, waits half a second,
 * refocuses the editor and sets the flag back to false, so a later true assignment triggers it
 * again. Errors from that sequence are logged instead of thrown.
 */
using DevExpress.XamarinForms.Editors;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public class TextEditEx: TextEdit
    {
        protected ILogger Logger { get; }
        public TextEditEx(): base() {
            // The logger comes from the global service provider, so ServiceHost.SystemServices
            // must be set up before any editor is constructed.
            Logger = ServiceHost.SystemServices.GetService<ILoggerFactory>().CreateLogger(GetType());
        }

        public bool IsFocusedTextEdit
        {
            get { return (bool)GetValue(IsFocusedTextEditProperty); }
            set { SetValue(IsFocusedTextEditProperty, value); }
        }

        public static readonly BindableProperty IsFocusedTextEditProperty =
            BindableProperty.Create(nameof(IsFocusedTextEdit), typeof(bool), typeof(TextEditEx), null,
                    BindingMode.TwoWay, null);

        /// <summary>
        /// This handler is async void, so this try/catch is where failures from the awaited focus
        /// sequence are caught.
        /// </summary>
        protected async override void OnPropertyChanged(string propertyName = null)
        {
            try
            {
                base.OnPropertyChanged(propertyName);

                if (propertyName == nameof(IsFocusedTextEdit) && IsFocusedTextEdit)
                {
                    await SetFocused();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
            }
        }

        private async Task SetFocused()
        {
            await Task.Delay(500);

            // Unfocusing first makes the Focus call a new request even if the editor already had
            // focus.
            this.Unfocus();
            this.Focus();

            // Setting false raises another change, which the override ignores because the value is
            // false; two-way binding also pushes false back to the source.
            IsFocusedTextEdit = false;
        }

    }
}
