// Stand-in for Syncfusion.SfListView.XForms (a licensed control suite, not to be used here): a list
// that makes one child view per item from its ItemTemplate (through Xamarin.Forms' BindableLayout),
// so pages can be walked headless.
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public class SfListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null, propertyChanged: (b, o, n) => BindableLayout.SetItemsSource(((SfListView)b).items, (IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: (b, o, n) => BindableLayout.SetItemTemplate(((SfListView)b).items, (DataTemplate)n));

        private readonly StackLayout items = new StackLayout();

        public SfListView()
        {
            Content = items;
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
    }
}
