/*
 * Extends the Xamarin.Forms CollectionView so bindings can select an item and scroll to it, either
 * by the item itself or by its position in the items source, at a chosen screen position. Property
 * changes and newly added children both turn these values into SelectedItem and then a ScrollTo
 * call, and exceptions on that path are logged instead of thrown.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using TelroVo.Core.Mobile.Abstractions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public class CollectionViewEx: CollectionView
    {
        public CollectionViewEx() 
        {
            // The service host must be set up before any instance is created, and the logger
            // category is the runtime type, so subclasses log under their own name.
            Logger = ServiceHost.SystemServices.GetService<ILoggerFactory>().CreateLogger(GetType());
        }

        protected ILogger Logger {get;}
        public static readonly BindableProperty ScrollToItemProperty = BindableProperty.Create(nameof(ScrollToItem), typeof(object), typeof(CollectionViewEx), null, BindingMode.TwoWay);
        public object ScrollToItem
        {
            get { return GetValue(ScrollToItemProperty); }
            set { SetValue(ScrollToItemProperty, value); }
        }

        public static readonly BindableProperty ScrollToIndexProperty = BindableProperty.Create(nameof(ScrollToIndex), typeof(int), typeof(CollectionViewEx), null, BindingMode.TwoWay);
        public int ScrollToIndex
        {
            get { return (int)GetValue(ScrollToIndexProperty); }
            set { SetValue(ScrollToIndexProperty, value); }
        }

        public static readonly BindableProperty ScrollToScreenPositionProperty = BindableProperty.Create(nameof(ScrollToScreenPosition), typeof(ScrollToPosition), typeof(CollectionViewEx), null, BindingMode.TwoWay);
        public ScrollToPosition ScrollToScreenPosition
        {
            get { return (ScrollToPosition)GetValue(ScrollToScreenPositionProperty); }
            set { SetValue(ScrollToScreenPositionProperty, value); }
        }

        protected override void OnChildAdded(Element child)
        {
            try
            {
                base.OnChildAdded(child);
                // An index of zero or below is ignored, and only IList sources qualify because the
                // lookup is by position; for example, index 3 on a 10-item list selects list[3],
                // while 12 throws out of range and is only logged.
                if (ScrollToIndex > 0 && ItemsSource is System.Collections.IList list && list.Count > 0)
                {
                    SelectedItem = list[ScrollToIndex];
                    if (SelectedItem != null && SelectedItem != list[ScrollToIndex])
                    {
                        ScrollTo(SelectedItem, null, ScrollToScreenPosition);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.LogError(ex, ex.Message);
            }
        }
        protected override void OnPropertyChanged(string propertyName = null)
        {
            try
            {
                base.OnPropertyChanged(propertyName);
                if (propertyName == "ScrollToItem")
                {
                    SelectedItem = ScrollToItem;
                }
                else if (propertyName == "ScrollToIndex" && ScrollToIndex > 0 && ItemsSource is System.Collections.IList list && list.Count > 0)
                {
                    SelectedItem = list[ScrollToIndex];
                }
                // This runs after every property change, not only the two above, so any change
                // while an item is selected scrolls it back into view.
                if (SelectedItem != null)
                {
                    ScrollTo(SelectedItem, null, ScrollToScreenPosition);
                }
                
            }
            catch (System.Exception ex)
            {
                // Swallowing the error keeps a bad index or source from escaping a binding
                // callback.
                Logger.LogError(ex, ex.Message);
            }
        }
        

    }
}
