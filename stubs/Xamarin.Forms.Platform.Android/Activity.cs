// Stand-in for Xamarin.Forms.Platform.Android's Forms.Init(Context, Bundle) and FormsAppCompatActivity:
// the activity that runs a Forms app. It makes the app the current one, starts it and shows its main
// page (the page's Appearing, and the previous page's Disappearing when the app changes its main
// page, on a new page stack as the platform gives it); when the phone pauses the activity the app
// sleeps, and it resumes with the activity.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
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
        /// <summary>The page stack the phone shows a main page on: the modal pages over it (the shell keeps its own pages).</summary>
        private sealed class PageStack : INavigation
        {
            private readonly List<Page> modals = new List<Page>();

            public IReadOnlyList<Page> ModalStack => modals;

            public IReadOnlyList<Page> NavigationStack => Array.Empty<Page>();

            public Task PushModalAsync(Page page) => PushModalAsync(page, true);

            public Task PushModalAsync(Page page, bool animated)
            {
                modals.Add(page);
                return Task.CompletedTask;
            }

            public Task<Page> PopModalAsync() => PopModalAsync(true);

            public Task<Page> PopModalAsync(bool animated)
            {
                var page = modals[modals.Count - 1];
                modals.RemoveAt(modals.Count - 1);
                return Task.FromResult(page);
            }

            public void InsertPageBefore(Page page, Page before) => throw new NotSupportedException();

            public Task<Page> PopAsync() => throw new NotSupportedException();

            public Task<Page> PopAsync(bool animated) => throw new NotSupportedException();

            public Task PopToRootAsync() => throw new NotSupportedException();

            public Task PopToRootAsync(bool animated) => throw new NotSupportedException();

            public Task PushAsync(Page page) => throw new NotSupportedException();

            public Task PushAsync(Page page, bool animated) => throw new NotSupportedException();

            public void RemovePage(Page page) => throw new NotSupportedException();
        }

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
            // Each main page is shown on a new page stack, with no modal page over it.
            application.NavigationProxy.Inner = new PageStack();
            shownPage = application.MainPage;
            shownPage?.SendAppearing();
        }
    }
}
