/*
 * Scrolls a CollectionView so that the item at a bound index becomes visible. Setting
 * SelectedIndex runs SelectedIndexChanged, which takes the control stored by BehaviorBase and
 * calls ScrollTo with the current Animate setting.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TelroVo.Legal.Mobile.Behaviors
{
    [Preserve(AllMembers = true)]
    public sealed class EnsureVisibileBehavior : BehaviorBase<CollectionView>
    {
        /// <summary>
        /// The default of -1 means no item, and such values never scroll.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(EnsureVisibileBehavior), -1,
                BindingMode.OneWay, null, SelectedIndexChanged);

        /// <summary>
        /// Uses the same callback as SelectedIndex, but its new value is a bool, so the int check
        /// there skips it and changing Animate on its own scrolls nothing.
        /// </summary>
        public static readonly BindableProperty AnimateProperty =
            BindableProperty.Create(nameof(Animate), typeof(bool), typeof(EnsureVisibileBehavior), true,
                BindingMode.OneWay, null, SelectedIndexChanged);


        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        public bool Animate
        {
            get { return (bool)GetValue(AnimateProperty); }
            set { SetValue(AnimateProperty, value); }
        }

        protected override void OnAttachedTo(CollectionView bindable)
        {
            base.OnAttachedTo(bindable);
        }

        protected override void OnDetachingFrom(CollectionView bindable)
        {
            base.OnDetachingFrom(bindable);
        }

        private static void SelectedIndexChanged(BindableObject bindable, object oldValue, object newValue)
        {
            CollectionView view = ((EnsureVisibileBehavior)bindable).AssociatedObject;
            // The value can change before the behavior is attached; in that case there is no view
            // and the change is dropped.
            if (view != null)
            {
                if (newValue is int)
                {
                    int selectedIndex = (int)newValue;
                    if (selectedIndex >= 0)
                    {
                        bool animate = ((EnsureVisibileBehavior)bindable).Animate;
                        // The -1 group index is the ScrollTo default for ungrouped items;
                        // MakeVisible scrolls only as far as needed to show the item.
                        view.ScrollTo(selectedIndex, -1, ScrollToPosition.MakeVisible, animate);
                    }
                }
            }
        }
    }
}
