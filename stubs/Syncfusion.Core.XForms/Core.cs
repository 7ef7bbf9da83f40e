// Stand-in for Syncfusion.Core.XForms (a licensed control suite, not to be used here): the touch
// effects view, which runs its commands when tapped (headless, a TapGestureRecognizer), and the
// shimmer that shows its placeholder view while active.
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.XForms.EffectsView
{
    /// <summary>
    /// Imitates a touch effects view and a shimmer. A tap raises TouchDown, runs TouchDownCommand
    /// if CanExecute allows, then does the same for TouchUp, all at once. Syncfusion instead
    /// follows the finger's press and release and draws a ripple or highlight. The shimmer shows or
    /// hides its CustomView as IsActive changes.
    /// </summary>
    public class SfEffectsView : ContentView
    {
        public static readonly BindableProperty TouchDownCommandProperty = BindableProperty.Create(nameof(TouchDownCommand), typeof(ICommand), typeof(SfEffectsView));
        public static readonly BindableProperty TouchDownCommandParameterProperty = BindableProperty.Create(nameof(TouchDownCommandParameter), typeof(object), typeof(SfEffectsView));
        public static readonly BindableProperty TouchUpCommandProperty = BindableProperty.Create(nameof(TouchUpCommand), typeof(ICommand), typeof(SfEffectsView));
        public static readonly BindableProperty TouchUpCommandParameterProperty = BindableProperty.Create(nameof(TouchUpCommandParameter), typeof(object), typeof(SfEffectsView));

        public SfEffectsView()
        {
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Touch) });
        }

        public ICommand TouchDownCommand { get => (ICommand)GetValue(TouchDownCommandProperty); set => SetValue(TouchDownCommandProperty, value); }
        public object TouchDownCommandParameter { get => GetValue(TouchDownCommandParameterProperty); set => SetValue(TouchDownCommandParameterProperty, value); }
        public ICommand TouchUpCommand { get => (ICommand)GetValue(TouchUpCommandProperty); set => SetValue(TouchUpCommandProperty, value); }
        public object TouchUpCommandParameter { get => GetValue(TouchUpCommandParameterProperty); set => SetValue(TouchUpCommandParameterProperty, value); }

        public event EventHandler TouchDown;
        public event EventHandler TouchUp;

        /// <summary>A tap: touch down, then touch up, each with its command.</summary>
        private void Touch()
        {
            TouchDown?.Invoke(this, EventArgs.Empty);
            if (TouchDownCommand?.CanExecute(TouchDownCommandParameter) == true)
            {
                TouchDownCommand.Execute(TouchDownCommandParameter);
            }
            TouchUp?.Invoke(this, EventArgs.Empty);
            if (TouchUpCommand?.CanExecute(TouchUpCommandParameter) == true)
            {
                TouchUpCommand.Execute(TouchUpCommandParameter);
            }
        }
    }
}

namespace Syncfusion.XForms.Shimmer
{
    /// <summary>Shows CustomView (the loading placeholder) while active, else its content.</summary>
    public class SfShimmer : ContentView
    {
        public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(nameof(IsActive), typeof(bool), typeof(SfShimmer), true, propertyChanged: (b, o, n) => ((SfShimmer)b).Show());
        public static readonly BindableProperty CustomViewProperty = BindableProperty.Create(nameof(CustomView), typeof(View), typeof(SfShimmer), null, propertyChanged: (b, o, n) => ((SfShimmer)b).Show());

        public bool IsActive { get => (bool)GetValue(IsActiveProperty); set => SetValue(IsActiveProperty, value); }
        public View CustomView { get => (View)GetValue(CustomViewProperty); set => SetValue(CustomViewProperty, value); }

        private void Show()
        {
            if (CustomView != null)
            {
                CustomView.IsVisible = IsActive;
                Content ??= CustomView;
            }
        }
    }

    /// <summary>One grey placeholder block of a shimmer.</summary>
    public class ShimmerView : BoxView
    {
    }
}
