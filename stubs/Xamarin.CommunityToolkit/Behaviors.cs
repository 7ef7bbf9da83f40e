// Stand-in for Xamarin.CommunityToolkit's behaviour base: a behaviour that knows its view, follows
// the view's binding context and hears its property changes.
using System.ComponentModel;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Behaviors.Internals
{
    public abstract class BaseBehavior<TView> : Behavior<TView> where TView : VisualElement
    {
        protected TView View { get; private set; }

        protected override void OnAttachedTo(TView bindable)
        {
            base.OnAttachedTo(bindable);
            View = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnViewBindingContextChanged;
            bindable.PropertyChanged += OnViewPropertyChanged;
        }

        protected override void OnDetachingFrom(TView bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.BindingContextChanged -= OnViewBindingContextChanged;
            bindable.PropertyChanged -= OnViewPropertyChanged;
            View = null;
        }

        protected virtual void OnViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void OnViewBindingContextChanged(object sender, System.EventArgs e) => BindingContext = View?.BindingContext;
    }
}

namespace Xamarin.CommunityToolkit.Behaviors
{
    /// <summary>The toolkit's typing behaviour; the app only names its type.</summary>
    public class UserStoppedTypingBehavior : Internals.BaseBehavior<InputView>
    {
    }
}
