/*
 * Shows a label above a Syncfusion segmented control whose segments are built from ItemsSource,
 * each wrapping its source object so a chosen segment maps back to that object. The control's
 * selected index, SelectedItem and the base Value are kept in step: all three are written together
 * in SetSelectedItem under a reentrancy flag, so the change callbacks they raise return early
 * rather than recursing. Value is either the selected object itself or a property of it named by
 * ValueMember, read through a getter cached until the member or items are reset. Replacing
 * ItemsSource selects the first item, while in-place changes to an observable source keep the
 * previously selected index.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reflection;
using Syncfusion.XForms.Buttons;
using TelroVo.Core.Mobile.Abstractions.Helpers;
using Xamarin.Forms;

namespace TelroVo.Core.Mobile.Abstractions.Controls.Forms
{
    public class FormItemSegments : FormItemBase
    {
        /// <summary>
        /// The Syncfusion control is always attached to sfSegmentItems, never to ItemsSource
        /// directly.
        /// </summary>
        private readonly SfSegmentedControl segmentedControl;
        private readonly ObservableCollection<SfSegmentItemExtended> sfSegmentItems;
        /// <summary>
        /// Set while SetSelectedItem writes SelectedItem, Value and the control index, so the
        /// callbacks those writes trigger return without acting.
        /// </summary>
        private bool isValueChangedLocked;
        /// <summary>
        /// Built from the runtime type of the first non-null item read, then reused for every item,
        /// so all items are expected to share that type; cleared whenever ValueMember or the items
        /// are reset.
        /// </summary>
        private Func<object, object> itemGetter;

        public FormItemSegments()
        {
            sfSegmentItems = new ObservableCollection<SfSegmentItemExtended>();
            
            segmentedControl = new SfSegmentedControl
            {
                ItemsSource = sfSegmentItems,
            };

            segmentedControl.SelectionChanged += SegmentedControl_SelectionChanged;
            
            // The style is optional; without the resource the control keeps its own look.
            // Application.Current must exist when this item is created.
            if (Application.Current.Resources.TryGetValue("WKSegmentedStyle", out object resSegmentedControlStyle))
            {
                segmentedControl.Style = (Style)resSegmentedControlStyle;
            }
            
            var layout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
            };

            // The label inherited from the base class sits above the segments.
            layout.Children.Add(label);
            layout.Children.Add(segmentedControl);

            Content = layout;
        }

		public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

		public string DisplayMember
        {
            get => (string)GetValue(DisplayMemberProperty);
            set => SetValue(DisplayMemberProperty, value);
        }

		public string IconMember
        {
            get => (string)GetValue(IconMemberProperty);
            set => SetValue(IconMemberProperty, value);
        }

		public string ValueMember
        {
            get => (string)GetValue(ValueMemberProperty);
            set => SetValue(ValueMemberProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        
        /// <summary>
        /// Changing this source rebinds collection-change events and resets the selection to the
        /// first item.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
                propertyName: nameof(ItemsSource),
                returnType: typeof(IEnumerable),
                declaringType: typeof(FormItemSegments),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty DisplayMemberProperty = BindableProperty.Create(
                propertyName: nameof(DisplayMember),
                returnType: typeof(string),
                declaringType: typeof(FormItemSegments),
                defaultValue: string.Empty,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnDisplayMemberChanged);

        public static readonly BindableProperty IconMemberProperty = BindableProperty.Create(
                propertyName: nameof(IconMember),
                returnType: typeof(string),
                declaringType: typeof(FormItemSegments),
                defaultValue: string.Empty,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnIconMemberChanged);

        public static readonly BindableProperty ValueMemberProperty = BindableProperty.Create(
                propertyName: nameof(ValueMember),
                returnType: typeof(string),
                declaringType: typeof(FormItemSegments),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: OnValueMemberChanged);

        /// <summary>
        /// Two-way so a bound view model both sets and receives the chosen item.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
                propertyName: nameof(SelectedItem),
                returnType: typeof(object),
                declaringType: typeof(FormItemSegments),
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnSelectedItemChanged);

		
		/// <summary>
		/// Display and icon member changes rebuild the segments so their text and icon bindings use
		/// the new paths.
		/// </summary>
		private static void OnDisplayMemberChanged(BindableObject bindable, object oldValue, object newValue)
		{
			(bindable as FormItemSegments).ResetItemsSource();
		}

		private static void OnIconMemberChanged(BindableObject bindable, object oldValue, object newValue)
		{
			(bindable as FormItemSegments).ResetItemsSource();
		}

		private static void OnValueMemberChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FormItemSegments).ResetValue();
        }

		/// <summary>
		/// Clears the cached getter first, since it was built for the old member name, then
		/// recomputes Value from the current SelectedItem; that Value change runs OnValueChanged,
		/// which reselects the matching segment.
		/// </summary>
		private void ResetValue()
		{
			itemGetter = null;
			Value = GetItemValue(SelectedItem);
		}

		private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var formItem = bindable as FormItemSegments;

			// Unhooks the old collection so its later changes no longer rebuild this control's
			// segments.
			if (oldValue != null && oldValue is INotifyCollectionChanged)
			{
				(oldValue as INotifyCollectionChanged).CollectionChanged -= formItem.ItemsSource_CollectionChanged;
			}

			if (newValue != null && newValue is INotifyCollectionChanged)
			{
				(newValue as INotifyCollectionChanged).CollectionChanged += formItem.ItemsSource_CollectionChanged;
			}

			formItem.ResetItemsSource(newValue as IEnumerable);
            
			// Selects the first item, or null with no segment highlighted when the new source is
			// empty or null.
			formItem.SetSelectedItem(0);
		}

		private void SegmentedControl_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            // Converts the user's tapped index back into the source item; ignored when the index
            // change came from SetSelectedItem itself.
            SetSelectedItem(e.Index);
        }
		
        private static void OnSelectedItemChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as FormItemSegments).SetSelectedItem(newValue);
        }
		
		protected override void OnValueChanged(object oldValue, object newValue)
        {
            base.OnValueChanged(oldValue, newValue);

            // Skipped when the Value change was made by SetSelectedItem, which has already
            // synchronised the selection.
            if (isValueChangedLocked)
            {
                return;
            }

            // Selects the first segment whose value equals the new Value; a null Value matches
            // nothing.
            foreach (var sfSegmentItem in sfSegmentItems)
            {
                object itemValue = GetItemValue(sfSegmentItem.Source);

                if (itemValue != null && Equals(itemValue, newValue) == true)
                {
                    SetSelectedItem(sfSegmentItem.Source);
                    return;
                }
            }

            // No segment matched, so SelectedItem becomes null and the control shows no selection.
            SetSelectedItem(null);
        }
        
        private object GetItemValue(object item)
        {
            object itemValue = null;

            // With no ValueMember the item itself is the value; a null item yields null.
            if (string.IsNullOrEmpty(ValueMember))
            {
                itemValue = item;
            }
            else if(item != null)
            {
                if (itemGetter == null)
                {
                    // Looks up only public instance properties by the given name on the item's
                    // runtime type.
                    PropertyInfo propertyInfo = item.GetType().GetProperty(ValueMember, BindingFlags.Public | BindingFlags.Instance);
                    itemGetter = ExpressionHelper.GetPropertyGetter(propertyInfo);
                }


                // A null getter leaves the value null.
                if (itemGetter != null)
                {
                    itemValue = itemGetter(item);
                }
            }

            return itemValue;
        }

		private void SetSelectedItem(int itemIndex)
        {
            if (isValueChangedLocked)
            {
                return;
            }

            object newItem = null;

            // Indexes outside the segment list, including -1, select null.
            if (itemIndex >= 0 && itemIndex < sfSegmentItems.Count)
            {
                newItem = sfSegmentItems[itemIndex].Source;
            }

            SetSelectedItem(newItem);
        }

        private void SetSelectedItem(object item)
        {
			if (isValueChangedLocked)
            {
                return;
            }

            try
            {				
				isValueChangedLocked = true;

				SelectedItem = item;				
				Value = GetItemValue(item);
				
				// Position found by walking ItemsSource with Equals, taking the first match; stays
				// -1 when the item is null, absent or ItemsSource is null, which clears the
				// control's selection.
				int newIndex = -1;
				int index = -1;

				if (ItemsSource != null)
				{
					foreach (var i in ItemsSource)
					{
						index++;
						if (Equals(i, item)) { newIndex = index; break; }
					}
				}

                // Only written when different, to avoid needless selection updates on the control.
                if (segmentedControl.SelectedIndex != newIndex)
                {
                    segmentedControl.SelectedIndex = newIndex;
                }
            }
            finally
            {                
                // Released in finally so an exception from a binding or getter cannot leave the
                // item locked and ignoring all later changes.
                isValueChangedLocked = false;
            }
        }

        private void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Read before the rebuild, which detaches and replaces the control's items. After
			// rebuilding the same position is reselected, e.g. with index 2 selected and item 0
			// removed, the item formerly at 3 becomes selected; if the list is now shorter,
			// selection becomes null.
			int oldSelectedIndex = segmentedControl.SelectedIndex;
			ResetItemsSource(ItemsSource);
			SetSelectedItem(oldSelectedIndex);
		}
		
        private void ResetItemsSource()
        {
            ResetItemsSource(ItemsSource);
        }

		/// <summary>
		/// The control is detached while segments are cleared and recreated, then reattached; this
		/// does not change SelectedItem or Value.
		/// </summary>
		private void ResetItemsSource(IEnumerable itemsSource)
		{		
			segmentedControl.ItemsSource = null;
			itemGetter = null;
			
			sfSegmentItems.Clear();

			if (itemsSource != null)
			{				
				foreach (var item in itemsSource)
				{
					SfSegmentItemExtended sfSegmentItem = CreateSfSegmentItem(item);
					sfSegmentItems.Add(sfSegmentItem);
				}
			}

			segmentedControl.ItemsSource = sfSegmentItems;
		}

		/// <summary>
		/// Text and icon are bound to the item's properties by path, so they follow later changes
		/// on items that raise property notifications; an empty member leaves that part unset.
		/// </summary>
		private SfSegmentItemExtended CreateSfSegmentItem(object item)
		{
			var sfSegmentItem = new SfSegmentItemExtended
			{
				Source = item,
			};

			if (!string.IsNullOrEmpty(DisplayMember))
			{
				sfSegmentItem.SetBinding(SfSegmentItem.TextProperty, new Binding(DisplayMember, source: item));
			}

			if (!string.IsNullOrEmpty(IconMember))
			{
				sfSegmentItem.SetBinding(SfSegmentItem.IconFontProperty, new Binding(IconMember, source: item));
			}

			return sfSegmentItem;
		}
	}

    /// <summary>
    /// Carries the source object behind each segment so a selected segment can be mapped back to
    /// it.
    /// </summary>
    internal class SfSegmentItemExtended : SfSegmentItem
    {
        public object Source { get; set; }
    }
}
