// Stand-in for DevExpress.XamarinForms.CollectionView (a paid control suite, not served here): a
// list that makes one child view per item from its ItemTemplate (or selector) through
// Xamarin.Forms' BindableLayout, shows its header above and its empty view when there are no
// items, and runs LoadMoreCommand when asked for more.
using System.Collections;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.CollectionView
{
    public enum SelectionMode { None, Auto, Single, Multiple }

    public enum ItemsLayoutOrientation { Vertical, Horizontal }

    public class LinearItemsLayout
    {
        public ItemsLayoutOrientation Orientation { get; set; }
    }

    public class DXCollectionView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(DXCollectionView), null, propertyChanged: (b, o, n) => ((DXCollectionView)b).Refresh());
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(DXCollectionView), null, propertyChanged: (b, o, n) => ((DXCollectionView)b).Refresh());
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(View), typeof(DXCollectionView), null, propertyChanged: (b, o, n) => ((DXCollectionView)b).Refresh());
        public static readonly BindableProperty EmptyViewProperty = BindableProperty.Create(nameof(EmptyView), typeof(View), typeof(DXCollectionView), null, propertyChanged: (b, o, n) => ((DXCollectionView)b).Refresh());
        /// <summary>
        /// In this stub SelectionMode, SelectionType and SelectedItem are only stored and tapping
        /// never selects an item. The DevExpress control selects items on tap according to the
        /// mode.
        /// </summary>
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(DXCollectionView), SelectionMode.None);
        public static readonly BindableProperty SelectionTypeProperty = BindableProperty.Create(nameof(SelectionType), typeof(SelectionMode), typeof(DXCollectionView), SelectionMode.Single);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(DXCollectionView), null, BindingMode.TwoWay);
        public static readonly BindableProperty LoadMoreCommandProperty = BindableProperty.Create(nameof(LoadMoreCommand), typeof(ICommand), typeof(DXCollectionView));

        private readonly StackLayout header = new StackLayout();
        private readonly StackLayout items = new StackLayout();
        private readonly ContentView empty = new ContentView();

        public DXCollectionView()
        {
            Content = new StackLayout { Children = { header, items, empty } };
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public View Header { get => (View)GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public View EmptyView { get => (View)GetValue(EmptyViewProperty); set => SetValue(EmptyViewProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public SelectionMode SelectionType { get => (SelectionMode)GetValue(SelectionTypeProperty); set => SetValue(SelectionTypeProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public ICommand LoadMoreCommand { get => (ICommand)GetValue(LoadMoreCommandProperty); set => SetValue(LoadMoreCommandProperty, value); }
        /// <summary>
        /// This stub ignores these plain properties, whereas the DevExpress control acts on its
        /// items layout, header pinning and item reordering.
        /// </summary>
        public LinearItemsLayout ItemsLayout { get; set; }
        public bool IsHeaderStuckToTop { get; set; }
        public bool CanReorderItems { get; set; }
        public bool PreserveLayout { get; set; }

        /// <summary>Headless every item is on screen, so there is nothing to scroll.</summary>
        public void ScrollTo(int itemHandle)
        {
        }

        /// <summary>What scrolling to the end does: asks for more items.</summary>
        public void LoadMore()
        {
            if (LoadMoreCommand?.CanExecute(null) == true)
            {
                LoadMoreCommand.Execute(null);
            }
        }

        /// <summary>
        /// This stub realizes a child view for every item at once through BindableLayout, unlike
        /// the DevExpress control, which virtualizes and creates only the visible items.
        /// </summary>
        private void Refresh()
        {
            header.Children.Clear();
            if (Header != null)
            {
                header.Children.Add(Header);
            }
            BindableLayout.SetItemTemplate(items, ItemTemplate);
            BindableLayout.SetItemsSource(items, ItemsSource);
            empty.Content = ItemsSource?.Cast<object>().Any() == true ? null : EmptyView;
        }
    }
}
