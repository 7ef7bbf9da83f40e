// Stand-in for what the Android renderers do for the user: they show a page's elements (and, for a
// CollectionView or ListView, make one view per item from its template), pass a tap to the
// element, and tell a list that it was scrolled to its end. The device console and the tests walk
// and use pages through these.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static partial class Headless
    {
        private static readonly BindableProperty ItemViewsProperty = BindableProperty.CreateAttached("ItemViews", typeof(List<View>), typeof(Headless), null);
        private static readonly BindableProperty HeaderViewProperty = BindableProperty.CreateAttached("HeaderView", typeof(View), typeof(Headless), null);

        /// <summary>The elements shown inside an element, in order.</summary>
        public static IEnumerable<Element> Children(Element element)
        {
            // Shown, so a page's alerts go out to the phone at once.
            if (element is VisualElement visual)
            {
                visual.IsPlatformEnabled = true;
            }
            switch (element)
            {
                case ItemsView itemsView:
                    return RealizeItems(itemsView);
                case ListView listView:
                    return ((ITemplatedItemsView<Cell>)listView).TemplatedItems.OfType<ViewCell>().Select(cell => (Element)cell.View).Where(view => view != null);
                case Shell shell:
                    // The shell's renderer makes the page of the current content when it shows it.
                    (shell.CurrentItem?.CurrentItem?.CurrentItem as IShellContentController)?.GetOrCreateContent();
                    return shell.CurrentPage != null ? new Element[] { shell.CurrentPage } : Enumerable.Empty<Element>();
                case IElementController controller:
                    return controller.LogicalChildren;
                default:
                    return Enumerable.Empty<Element>();
            }
        }

        /// <summary>The element and everything shown inside it, depth first.</summary>
        public static IEnumerable<Element> Descendants(Element root)
        {
            yield return root;
            foreach (var child in Children(root).ToList())
            {
                foreach (var descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// The header, then one view per item of the items view (group headers too when grouped), made from its
        /// template or template selector with the item as binding context; the empty view when
        /// there are no items. Views are kept while the items stay the same.
        /// </summary>
        public static IReadOnlyList<View> RealizeItems(ItemsView itemsView)
        {
            var items = itemsView.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            var grouped = itemsView is GroupableItemsView groupable && groupable.IsGrouped;
            var cached = (List<View>)itemsView.GetValue(ItemViewsProperty);
            var shown = new List<View>();
            if (itemsView is StructuredItemsView structured && (structured.Header != null || structured.HeaderTemplate != null))
            {
                // The header is made once, from its template with the header as binding context, or is the header view.
                var header = (View)itemsView.GetValue(HeaderViewProperty) ?? structured.Header as View ?? Make(structured.HeaderTemplate, structured.Header, itemsView);
                itemsView.SetValue(HeaderViewProperty, header);
                if (header != null)
                {
                    shown.Add(header);
                }
            }
            if (items.Count == 0)
            {
                var empty = itemsView.EmptyView as View ?? itemsView.EmptyViewTemplate?.CreateContent() as View;
                if (empty != null)
                {
                    shown.Add(Prepare(empty, itemsView.EmptyView is View ? empty.BindingContext : itemsView.EmptyView, itemsView));
                }
            }
            foreach (var item in items)
            {
                if (grouped)
                {
                    var header = Make(((GroupableItemsView)itemsView).GroupHeaderTemplate, item, itemsView);
                    if (header != null)
                    {
                        shown.Add(Reuse(cached, item, header));
                    }
                    foreach (var child in (item as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>())
                    {
                        shown.Add(Reuse(cached, child, Make(itemsView.ItemTemplate, child, itemsView)));
                    }
                }
                else
                {
                    var existing = cached?.FirstOrDefault(view => ReferenceEquals(view.BindingContext, item));
                    shown.Add(existing ?? Make(itemsView.ItemTemplate, item, itemsView) ?? new Label { Text = item?.ToString(), BindingContext = item });
                }
            }
            itemsView.SetValue(ItemViewsProperty, shown);
            return shown;
        }

        private static View Reuse(List<View> cached, object item, View made) => cached?.FirstOrDefault(view => ReferenceEquals(view.BindingContext, item)) ?? made;

        private static View Make(DataTemplate template, object item, Element parent)
        {
            if (template is DataTemplateSelector selector)
            {
                template = selector.SelectTemplate(item, parent);
            }
            var content = template?.CreateContent();
            var view = content as View ?? (content as ViewCell)?.View;
            return view == null ? null : Prepare(view, item, parent);
        }

        private static View Prepare(View view, object item, Element parent)
        {
            view.BindingContext = item;
            view.Parent = parent;
            return view;
        }

        /// <summary>A tap on the element: a button is pressed, released and clicked, else its tap recognizers run, else a list selects its item.</summary>
        public static bool Tap(Element element)
        {
            if (!(element is View view) || !view.IsEnabled)
            {
                return false;
            }
            // A button, or an image button, clicks: its command with its parameter, its Clicked.
            if (view is IButtonController controller)
            {
                controller.SendPressed();
                controller.SendReleased();
                controller.SendClicked();
            }
            if (view is CheckBox check)
            {
                // The check box's renderer turns it over on a touch.
                check.IsChecked = !check.IsChecked;
                return true;
            }
            // A view's tap recognizers (a touch effect's too, on a button) hear the touch.
            var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            foreach (var tap in taps)
            {
                tap.SendTapped(view);
            }
            if (view is IButtonController)
            {
                return true;
            }
            if (taps.Count == 0 && view.Parent is SelectableItemsView list && list.SelectionMode == SelectionMode.Single
                && list.ItemsSource?.Cast<object>().Contains(view.BindingContext) == true)
            {
                // The list selects the item whose view was tapped.
                list.SelectedItem = view.BindingContext;
                return true;
            }
            return taps.Count > 0;
        }

        /// <summary>What scrolling to the end of a list does: the list asks for more items.</summary>
        public static void ScrollToEnd(ItemsView itemsView)
        {
            if (itemsView.RemainingItemsThreshold >= 0)
            {
                itemsView.SendRemainingItemsThresholdReached();
            }
        }
    }
}
