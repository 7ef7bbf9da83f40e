// Stand-in for Xamarin.CommunityToolkit.Effects.TouchEffect: a tap on the element runs Command with
// CommandParameter. Headless, the tap is a TapGestureRecognizer that the effect adds to the view.
using System.Windows.Input;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Effects
{
    /// <summary>
    /// The attached Command and CommandParameter feed one tap recognizer per view, made on first
    /// use. The toolkit's pressed and hover states, animations and long press are absent.
    /// </summary>
    public static class TouchEffect
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.CreateAttached("Command", typeof(ICommand), typeof(TouchEffect), null,
            propertyChanged: (b, o, n) => Recognizer(b)?.SetValue(TapGestureRecognizer.CommandProperty, n));

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.CreateAttached("CommandParameter", typeof(object), typeof(TouchEffect), null,
            propertyChanged: (b, o, n) => Recognizer(b)?.SetValue(TapGestureRecognizer.CommandParameterProperty, n));

        public static ICommand GetCommand(BindableObject view) => (ICommand)view.GetValue(CommandProperty);

        public static void SetCommand(BindableObject view, ICommand value) => view.SetValue(CommandProperty, value);

        public static object GetCommandParameter(BindableObject view) => view.GetValue(CommandParameterProperty);

        public static void SetCommandParameter(BindableObject view, object value) => view.SetValue(CommandParameterProperty, value);

        private static TapGestureRecognizer Recognizer(BindableObject bindable)
        {
            if (!(bindable is View view))
            {
                return null;
            }
            var tap = (TapGestureRecognizer)view.GetValue(RecognizerProperty);
            if (tap == null)
            {
                tap = new TapGestureRecognizer { Command = GetCommand(view), CommandParameter = GetCommandParameter(view) };
                view.SetValue(RecognizerProperty, tap);
                view.GestureRecognizers.Add(tap);
            }
            return tap;
        }

        private static readonly BindableProperty RecognizerProperty = BindableProperty.CreateAttached("Recognizer", typeof(TapGestureRecognizer), typeof(TouchEffect), null);
    }
}
