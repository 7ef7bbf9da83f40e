using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Controls
{
    /// <summary>
    /// Looks a key up in the application's resources; a missing key gives the type's default.
    /// </summary>
    public static class ResourcesProvider
    {
        public static T FindAndGetValue<T>(string key)
        {
            return Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value) ? (T)value : default;
        }
    }
}
