/*
 * Base for behaviors that keeps a reference to the control they are attached to and copies that
 * control's BindingContext onto the behavior, so bindings set on the behavior resolve against the
 * same view model. Attaching stores the control, copies any existing context and subscribes to
 * context changes; detaching unsubscribes and clears the reference.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TelroVo.Legal.Mobile.Behaviors
{
    [Preserve(AllMembers = true)]
    public abstract class BehaviorBase<T> : Behavior<T>
            where T : BindableObject
    {
        public T AssociatedObject { get; private set; }

        protected override void OnAttachedTo(T bindable)
        {
            base.OnAttachedTo(bindable);
            // Set before the context is copied, because assigning BindingContext below runs
            // OnBindingContextChanged, which reads AssociatedObject.
            AssociatedObject = bindable;

            if (bindable.BindingContext != null)
            {
                BindingContext = bindable.BindingContext;
            }

            bindable.BindingContextChanged += OnBindingContextChanged;
        }

        protected override void OnDetachingFrom(T bindable)
        {
            base.OnDetachingFrom(bindable);
            // Unsubscribed before AssociatedObject is cleared, so the handler can no longer reach
            // the null reference it reads.
            bindable.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject = null;
        }

        void OnBindingContextChanged(object sender, EventArgs e)
        {
            OnBindingContextChanged();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            BindingContext = AssociatedObject.BindingContext;
        }
    }
}
