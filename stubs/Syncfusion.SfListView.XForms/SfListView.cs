// Stand-in for Syncfusion.SfListView.XForms (a licensed control suite, not to be used here): a list
// that makes one child view per item from its ItemTemplate (through Xamarin.Forms' BindableLayout),
// shows its header and footer templates, selects an item when it is tapped and runs
// SelectionChangedCommand, and tells of scrolling.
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

    public class SfListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null, propertyChanged: (b, o, n) => BindableLayout.SetItemsSource(((SfListView)b).items, (IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: (b, o, n) => ((SfListView)b).SetTemplate((DataTemplate)n));
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfListView), null, BindingMode.TwoWay);
        public static readonly BindableProperty SelectionChangedCommandProperty = BindableProperty.Create(nameof(SelectionChangedCommand), typeof(ICommand), typeof(SfListView));
        public static readonly BindableProperty HeaderTemplateProperty = BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: (b, o, n) => ((SfListView)b).header.Content = ((DataTemplate)n)?.CreateContent() as View);
        public static readonly BindableProperty FooterTemplateProperty = BindableProperty.Create(nameof(FooterTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: (b, o, n) => ((SfListView)b).footer.Content = ((DataTemplate)n)?.CreateContent() as View);
        public static readonly BindableProperty LoadMoreCommandProperty = BindableProperty.Create(nameof(LoadMoreCommand), typeof(ICommand), typeof(SfListView));

        private readonly StackLayout items = new StackLayout();
        private readonly ContentView header = new ContentView();
        private readonly ContentView footer = new ContentView();

        public SfListView()
        {
            Content = new StackLayout { Children = { header, items, footer } };
        }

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

        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;

        /// <summary>Brings the item into view: headless every item is in view, so only the scroll is told of.</summary>
        public void ScrollTo(object item, ScrollToPosition position, bool animated)
        {
            ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs { ScrollState = ScrollState.Programmatic });
            ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs { ScrollState = ScrollState.Idle });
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
}
