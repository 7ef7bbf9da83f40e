/*
 * Debounces typing in a DevExpress TextEdit. Every change of its text restarts a timer, and only
 * when the timer runs out with no further change does the behavior optionally drop focus and run
 * Command. OnViewPropertyChanged narrows property changes down to the text, and
 * OnTextPropertyChanged cancels the pending delay held in tokenSource and starts a new one. The
 * continuation then checks cancellation, minimum length and CanExecute before it executes the
 * command. For example, with the default 1000 ms threshold and keystrokes at 0, 400 and 700 ms,
 * the first two delays are cancelled and the command runs once, at about 1700 ms.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using DevExpress.XamarinForms.Editors;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.CommunityToolkit.Behaviors.Internals;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TelroVo.Legal.Mobile.Behaviors
{
    [Preserve(AllMembers = true)]
    public sealed class DevExpressTextEditBehavior : BaseBehavior<TextEdit>
    {
        /// <summary>
        /// The action to run once typing stops; when CommandParameter is null the current text is
        /// passed instead.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(UserStoppedTypingBehavior), null);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(UserStoppedTypingBehavior), null);

        /// <summary>
        /// Delay in milliseconds handed to Task.Delay; defaults to 1000.
        /// </summary>
        public static readonly BindableProperty StoppedTypingTimeThresholdProperty =
            BindableProperty.Create(nameof(StoppedTypingTimeThreshold), typeof(int), typeof(UserStoppedTypingBehavior), 1000);

        /// <summary>
        /// The default of 0 lets any text through, including an empty string.
        /// </summary>
        public static readonly BindableProperty MinimumLengthThresholdProperty =
            BindableProperty.Create(nameof(MinimumLengthThreshold), typeof(int), typeof(UserStoppedTypingBehavior), 0);

        public static readonly BindableProperty ShouldDismissKeyboardAutomaticallyProperty =
            BindableProperty.Create(nameof(ShouldDismissKeyboardAutomatically), typeof(bool), typeof(UserStoppedTypingBehavior), false);

        /// <summary>
        /// Holds the delay for the latest text change; earlier delays are cancelled through it
        /// before it is replaced.
        /// </summary>
        private CancellationTokenSource tokenSource;

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public int StoppedTypingTimeThreshold
        {
            get { return (int)GetValue(StoppedTypingTimeThresholdProperty); }
            set { SetValue(StoppedTypingTimeThresholdProperty, value); }
        }

        public int MinimumLengthThreshold
        {
            get { return (int)GetValue(MinimumLengthThresholdProperty); }
            set { SetValue(MinimumLengthThresholdProperty, value); }
        }

        public bool ShouldDismissKeyboardAutomatically
        {
            get { return (bool)GetValue(ShouldDismissKeyboardAutomaticallyProperty); }
            set { SetValue(ShouldDismissKeyboardAutomaticallyProperty, value); }
        }

        protected override void OnViewPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnViewPropertyChanged(sender, e);

            // Only changes whose name matches InputView's Text property restart the timer; other
            // property changes on the TextEdit are ignored.
            if (e.PropertyName == InputView.TextProperty.PropertyName)
            {
                OnTextPropertyChanged();
            }
        }

        private void OnTextPropertyChanged()
        {
            // Cancel any previous scheduled task
            if (tokenSource != null)
            {
                tokenSource.Cancel();
                // Disposed right after Cancel, because each source serves only one delay.
                tokenSource.Dispose();
            }

            // Schedule a new task for after the timer elapses
            tokenSource = new CancellationTokenSource();
            // ContinueWith runs the lambda whether the delay finished or was cancelled, so the
            // status checks inside decide what happens.
            Task
                .Delay(StoppedTypingTimeThreshold, tokenSource.Token)
                .ContinueWith(
                task =>
                {
                    // Make sure we weren't cancelled
                    if (task.IsFaulted && task.Exception != null)
                    {
                        throw task.Exception;
                    }
                    if (task.Status == TaskStatus.Canceled)
                    {
                        return;
                    }

                    // If Text is null the lifted comparison is false and execution goes on; with
                    // MinimumLengthThreshold 3, the text "ab" (length 2) stops here.
                    if (View?.Text?.Length < MinimumLengthThreshold)
                    {
                        return;
                    }

                    if ((View != null) && ShouldDismissKeyboardAutomatically)
                    {
                        // Unfocus is marshalled to the main thread; the command below is not.
                        Device.BeginInvokeOnMainThread(View.Unfocus);
                    }

                    if ((View != null) && (Command?.CanExecute(CommandParameter ?? View.Text) ?? false))
                    {
                        Command.Execute(CommandParameter ?? View.Text);
                    }
                });
        }
    }

}
