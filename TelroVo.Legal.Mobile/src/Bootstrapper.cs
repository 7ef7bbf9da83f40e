/*
 * Turns on compiled XAML for every page in this assembly; Initialize does nothing.
 */
[assembly: Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]

namespace TelroVo.Legal.Mobile
{
    public static class Bootstrapper
    {
        public static void Initialize()
        {
        }
    }
}
