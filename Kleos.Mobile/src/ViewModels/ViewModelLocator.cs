/*
 * Each property read calls Resolve again on the current TinyIoC container, so instance lifetime
 * follows the registration.
 */
using TinyIoC;

namespace Kleos.Mobile.ViewModels
{
    public class ViewModelLocator
    {
        public LoginViewModel LoginViewModel => TinyIoCContainer.Current.Resolve<LoginViewModel>();
        public LogoutViewModel LogoutViewModel => TinyIoCContainer.Current.Resolve<LogoutViewModel>();
    }
}
