// Stand-in for DevExpress.XamarinForms.Navigation (a paid control suite, not served here): a tab view
// made from its items and item template. Headless it shows the selected item's content, made from the
// template (or the one its selector picks) in a host whose binding context is the item; the header look is kept.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.Navigation
{
    /// <summary>
    /// Unlike the DevExpress TabView, which draws a header for each item and lets the user swipe
    /// between items, this stub builds no headers and reads no swipes, so ItemHeaderTextDataMember,
    /// SwipeEnabled and the header panel properties change nothing; the shown item moves only when
    /// SelectedItemIndex is set.
    /// </summary>
    public class TabView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(TabView), null, propertyChanged: (b, o, n) => ((TabView)b).OnItemsSourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(TabView), null, propertyChanged: (b, o, n) => ((TabView)b).ShowSelected());
        public static readonly BindableProperty SelectedItemIndexProperty = BindableProperty.Create(nameof(SelectedItemIndex), typeof(int), typeof(TabView), 0, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((TabView)b).ShowSelected());
        public static readonly BindableProperty ItemHeaderTextDataMemberProperty = BindableProperty.Create(nameof(ItemHeaderTextDataMember), typeof(string), typeof(TabView));
        public static readonly BindableProperty HeaderPanelContentAlignmentProperty = BindableProperty.Create(nameof(HeaderPanelContentAlignment), typeof(ContentAlignment), typeof(TabView), ContentAlignment.Start);
        public static readonly BindableProperty HeaderPanelIndentProperty = BindableProperty.Create(nameof(HeaderPanelIndent), typeof(double), typeof(TabView), 0d);
        public static readonly BindableProperty IsHeaderPanelShadowVisibleProperty = BindableProperty.Create(nameof(IsHeaderPanelShadowVisible), typeof(bool), typeof(TabView), true);
        public static readonly BindableProperty IsSelectedItemIndicatorVisibleProperty = BindableProperty.Create(nameof(IsSelectedItemIndicatorVisible), typeof(bool), typeof(TabView), true);
        public static readonly BindableProperty ItemHeaderPaddingProperty = BindableProperty.Create(nameof(ItemHeaderPadding), typeof(Thickness), typeof(TabView), default(Thickness));
        public static readonly BindableProperty SelectedItemHeaderTextColorProperty = BindableProperty.Create(nameof(SelectedItemHeaderTextColor), typeof(Color), typeof(TabView), Color.Default);
        public static readonly BindableProperty SwipeEnabledProperty = BindableProperty.Create(nameof(SwipeEnabled), typeof(bool), typeof(TabView), true);

        private object shownItem;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public int SelectedItemIndex { get => (int)GetValue(SelectedItemIndexProperty); set => SetValue(SelectedItemIndexProperty, value); }
        public string ItemHeaderTextDataMember { get => (string)GetValue(ItemHeaderTextDataMemberProperty); set => SetValue(ItemHeaderTextDataMemberProperty, value); }
        public ContentAlignment HeaderPanelContentAlignment { get => (ContentAlignment)GetValue(HeaderPanelContentAlignmentProperty); set => SetValue(HeaderPanelContentAlignmentProperty, value); }
        public double HeaderPanelIndent { get => (double)GetValue(HeaderPanelIndentProperty); set => SetValue(HeaderPanelIndentProperty, value); }
        public bool IsHeaderPanelShadowVisible { get => (bool)GetValue(IsHeaderPanelShadowVisibleProperty); set => SetValue(IsHeaderPanelShadowVisibleProperty, value); }
        public bool IsSelectedItemIndicatorVisible { get => (bool)GetValue(IsSelectedItemIndicatorVisibleProperty); set => SetValue(IsSelectedItemIndicatorVisibleProperty, value); }
        public Thickness ItemHeaderPadding { get => (Thickness)GetValue(ItemHeaderPaddingProperty); set => SetValue(ItemHeaderPaddingProperty, value); }
        public Color SelectedItemHeaderTextColor { get => (Color)GetValue(SelectedItemHeaderTextColorProperty); set => SetValue(SelectedItemHeaderTextColorProperty, value); }
        public bool SwipeEnabled { get => (bool)GetValue(SwipeEnabledProperty); set => SetValue(SwipeEnabledProperty, value); }

        private void ShowSelected()
        {
            var item = ItemsSource?.Cast<object>().ElementAtOrDefault(SelectedItemIndex);
            if (ReferenceEquals(item, shownItem) && Content != null)
            {
                return;
            }
            shownItem = item;
            var template = ItemTemplate is DataTemplateSelector selector && item != null ? selector.SelectTemplate(item, this) : ItemTemplate;
            var view = item == null ? null : template?.CreateContent() as View;
            // The item's view sits in a host that takes the item as its binding context, so a view
            // that binds its own context keeps it.
            Content = view == null ? null : new ContentView { BindingContext = item, Content = view };
        }

        private void OnItemsSourceChanged(INotifyCollectionChanged oldItems, INotifyCollectionChanged newItems)
        {
            if (oldItems != null)
            {
                oldItems.CollectionChanged -= OnItemsChanged;
            }
            if (newItems != null)
            {
                newItems.CollectionChanged += OnItemsChanged;
            }
            ShowSelected();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => ShowSelected();
    }
}
