// Stand-in for Xamarin.Essentials' Android hook: the activity the app runs in, as the activity hands
// itself on at its start.
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static Activity CurrentActivity { get; private set; }

        public static void Init(Activity activity, Bundle bundle) => CurrentActivity = activity;
    }
}
