// Stand-in for Syncfusion.SfListView.XForms (a licensed control suite, not to be used here): a list
// that makes one child view per item from its ItemTemplate (through Xamarin.Forms' BindableLayout),
// shows its header and footer templates, selects an item when it is tapped and runs
// SelectionChangedCommand, and tells of scrolling. Headless every item is in view: an item appears
// when its view is made and disappears when it is removed; Loaded is raised (posted to the main
// thread) once the first items source is shown.
using System;
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum SelectionMode { None, Single, SingleDeselect, Multiple }

    public enum ScrollToPosition { MakeVisible, Start, Center, End }

    public enum ScrollState { Idle, Dragging, Fling, Programmatic }

    public class ScrollStateChangedEventArgs : EventArgs
    {
        public ScrollState ScrollState { get; set; }
    }

    public class ListViewLoadedEventArgs : EventArgs
    {
    }

    public class ItemAppearingEventArgs : EventArgs
    {
        public object ItemData { get; set; }
    }

    public class ItemDisappearingEventArgs : EventArgs
    {
        public object ItemData { get; set; }
    }

    /// <summary>An item of the list (header, footer); Visibility tells whether it is in view.</summary>
    public class ListViewItem : ContentView
    {
        private bool visibility;

        public bool Visibility
        {
            get => visibility;
            set
            {
                visibility = value;
                OnPropertyChanged();
            }
        }
    }

    public class HeaderItem : ListViewItem
    {
    }

    public class FooterItem : ListViewItem
    {
    }

    /// <summary>The layout holding the header, the item views and the footer.</summary>
    public class VisualContainer : StackLayout
    {
    }

    /// <summary>The scroll view the list scrolls its visual container in.</summary>
    public class ExtendedScrollView : ScrollView
    {
    }

    public class SfListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null, propertyChanged: (b, o, n) => ((SfListView)b).SetItemsSource((IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: (b, o, n) => ((SfListView)b).SetTemplate((DataTemplate)n));
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfListView), null, BindingMode.TwoWay);
        public static readonly BindableProperty SelectionChangedCommandProperty = BindableProperty.Create(nameof(SelectionChangedCommand), typeof(ICommand), typeof(SfListView));
        public static readonly BindableProperty HeaderTemplateProperty = BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: (b, o, n) => ((SfListView)b).header.Visibility = (((SfListView)b).header.Content = ((DataTemplate)n)?.CreateContent() as View) != null);
        public static readonly BindableProperty FooterTemplateProperty = BindableProperty.Create(nameof(FooterTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: (b, o, n) => ((SfListView)b).footer.Visibility = (((SfListView)b).footer.Content = ((DataTemplate)n)?.CreateContent() as View) != null);
        public static readonly BindableProperty LoadMoreCommandProperty = BindableProperty.Create(nameof(LoadMoreCommand), typeof(ICommand), typeof(SfListView));

        private readonly StackLayout items = new StackLayout();
        private readonly HeaderItem header = new HeaderItem();
        private readonly FooterItem footer = new FooterItem();
        private bool loaded;

        public SfListView()
        {
            VisualContainer = new VisualContainer { Children = { header, items, footer } };
            ScrollView = new ExtendedScrollView { Content = VisualContainer };
            Content = ScrollView;
            items.ChildAdded += (s, e) => ItemAppearing?.Invoke(this, new ItemAppearingEventArgs { ItemData = e.Element.BindingContext });
            items.ChildRemoved += (s, e) => ItemDisappearing?.Invoke(this, new ItemDisappearingEventArgs { ItemData = e.Element.BindingContext });
        }

        public event EventHandler<ListViewLoadedEventArgs> Loaded;
        public event EventHandler<ItemAppearingEventArgs> ItemAppearing;
        public event EventHandler<ItemDisappearingEventArgs> ItemDisappearing;

        internal VisualContainer VisualContainer { get; }
        internal ExtendedScrollView ScrollView { get; }

        public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public DataTemplate FooterTemplate { get => (DataTemplate)GetValue(FooterTemplateProperty); set => SetValue(FooterTemplateProperty, value); }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public ICommand SelectionChangedCommand { get => (ICommand)GetValue(SelectionChangedCommandProperty); set => SetValue(SelectionChangedCommandProperty, value); }
        public ICommand LoadMoreCommand { get => (ICommand)GetValue(LoadMoreCommandProperty); set => SetValue(LoadMoreCommandProperty, value); }

        /// <summary>What scrolling to the end does: asks for more items.</summary>
        public void LoadMore()
        {
            if (LoadMoreCommand?.CanExecute(null) == true)
            {
                LoadMoreCommand.Execute(null);
            }
        }

        /// <summary>What scrolling back to the start does: the list scrolls and its header comes into view.</summary>
        public void ScrollToStart()
        {
            ScrollView.SetScrolledPosition(0, 1);
            header.Visibility = true;
        }

        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;

        /// <summary>Brings the item into view: headless every item is in view, so only the scroll is told of.</summary>
        public void ScrollTo(object item, ScrollToPosition position, bool animated)
        {
            ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs { ScrollState = ScrollState.Programmatic });
            ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs { ScrollState = ScrollState.Idle });
        }

        private void SetItemsSource(IEnumerable source)
        {
            BindableLayout.SetItemsSource(items, source);
            if (!loaded && source != null)
            {
                // As on the phone, the list loads after the page that builds it has been built.
                loaded = true;
                Device.BeginInvokeOnMainThread(() => Loaded?.Invoke(this, new ListViewLoadedEventArgs()));
            }
        }

        /// <summary>Each item view (from the template, or the one its selector picks) gets a tap that selects its item.</summary>
        private void SetTemplate(DataTemplate template)
        {
            BindableLayout.SetItemTemplateSelector(items, template == null ? null : new TapSelector(this, template));
        }

        private sealed class TapSelector : DataTemplateSelector
        {
            private readonly SfListView list;
            private readonly DataTemplate template;

            public TapSelector(SfListView list, DataTemplate template)
            {
                this.list = list;
                this.template = template;
            }

            protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
            {
                var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, container) : template;
                return new DataTemplate(() =>
                {
                    var holder = new ContentView { Content = (View)chosen.CreateContent() };
                    holder.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => list.Select(holder.BindingContext)) });
                    return holder;
                });
            }
        }

        private void Select(object item)
        {
            if (SelectionMode == SelectionMode.None)
            {
                return;
            }
            SelectedItem = item;
            if (SelectionChangedCommand?.CanExecute(item) == true)
            {
                SelectionChangedCommand.Execute(item);
            }
        }
    }

    namespace Control.Helpers
    {
        public static class SfListViewHelper
        {
            public static ExtendedScrollView GetScrollView(this SfListView listView) => listView.ScrollView;

            public static VisualContainer GetVisualContainer(this SfListView listView) => listView.VisualContainer;
        }
    }
}
