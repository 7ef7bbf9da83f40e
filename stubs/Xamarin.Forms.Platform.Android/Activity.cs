// Stand-in for Xamarin.Forms.Platform.Android's Forms.Init(Context, Bundle) and FormsAppCompatActivity:
// the activity that runs a Forms app. It makes the app the current one, starts it and shows its main
// page (the page's Appearing, and the previous page's Disappearing when the app changes its main
// page); when the phone pauses the activity the app sleeps, and it resumes with the activity.
using System.ComponentModel;
using Android.Content;
using Android.OS;

namespace Xamarin.Forms
{
    public static partial class Forms
    {
        /// <summary>What a head's activity calls: the headless Init, as there is no native view to set up.</summary>
        public static void Init(Context activity, Bundle bundle) => Init();
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        private Xamarin.Forms.Application application;
        private Page shownPage;
        private bool paused;

        protected void LoadApplication(Xamarin.Forms.Application application)
        {
            this.application = application;
            Xamarin.Forms.Application.Current = application;
            application.PropertyChanged += OnApplicationPropertyChanged;
            application.SendStart();
            ShowMainPage();
        }

        protected override void OnPause()
        {
            base.OnPause();
            paused = true;
            application?.SendSleep();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (paused)
            {
                paused = false;
                application?.SendResume();
            }
        }

        private void OnApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Xamarin.Forms.Application.MainPage))
            {
                ShowMainPage();
            }
        }

        private void ShowMainPage()
        {
            if (shownPage == application.MainPage)
            {
                return;
            }
            shownPage?.SendDisappearing();
            shownPage = application.MainPage;
            shownPage?.SendAppearing();
        }
    }
}
