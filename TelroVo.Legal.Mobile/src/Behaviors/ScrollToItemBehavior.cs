/*
 * Scrolls a ScrollView to a named child element when the bound key changes. SelectedKeyChanged
 * looks up the key with FindByName in the view's name scope and starts ScrollToAsync to that
 * element.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TelroVo.Legal.Mobile.Behaviors
{
    /// <summary>
    /// Vertical Scrollview item positioned at top of scroll view
    /// </summary>
    [Preserve(AllMembers = true)]
    public sealed class ScrollToItemBehavior : BehaviorBase<ScrollView>
    {
        /// <summary>
        /// Defaults to an empty string, which the callback treats as no selection.
        /// </summary>
        public static readonly BindableProperty SelectedKeyProperty =
            BindableProperty.Create(nameof(SelectedKey), typeof(string), typeof(ScrollToItemBehavior), string.Empty,
                BindingMode.OneWay, null, SelectedKeyChanged);

        /// <summary>
        /// Uses the same callback as SelectedKey, but its new value is a bool, which the string
        /// cast turns into null, so changing Animate on its own scrolls nothing.
        /// </summary>
        public static readonly BindableProperty AnimateProperty =
            BindableProperty.Create(nameof(Animate), typeof(bool), typeof(ScrollToItemBehavior), true,
                BindingMode.OneWay, null, SelectedKeyChanged);

        public string SelectedKey
        {
            get { return (string)GetValue(SelectedKeyProperty); }
            set { SetValue(SelectedKeyProperty, value); }
        }

        public bool Animate
        {
            get { return (bool)GetValue(AnimateProperty); }
            set { SetValue(AnimateProperty, value); }
        }

        protected override void OnAttachedTo(BindableObject bindable)
        {
            base.OnAttachedTo(bindable);
        }

        protected override void OnDetachingFrom(BindableObject bindable)
        {
            base.OnDetachingFrom(bindable);
        }

        private static void SelectedKeyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ScrollView view = ((ScrollToItemBehavior)bindable).AssociatedObject;
            if (view != null)
            {
                string selectedItemKey = newValue as string;
                // Null, empty and whitespace-only keys are ignored.
                if ((selectedItemKey != null) && (!string.IsNullOrWhiteSpace(selectedItemKey)))
                {
                    bool animate = ((ScrollToItemBehavior)bindable).Animate;
                    // The key has to match an x:Name reachable from this view's name scope; an
                    // unknown name gives null and nothing happens.
                    object selectedItem = view.FindByName(selectedItemKey);
                    if ((selectedItem != null) && (selectedItem is Element))
                    {
                        Element item = selectedItem as Element;
                        if (item != null)
                        {
                            // Not awaited, so the callback returns before the scroll finishes;
                            // ScrollToPosition.Start places the element at the top.
                            view.ScrollToAsync(item, ScrollToPosition.Start, animate);
                        }
                    }
                }
            }
        }
    }
}
