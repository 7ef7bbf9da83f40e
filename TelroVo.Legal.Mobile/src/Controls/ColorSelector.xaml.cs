/*
 * A Xamarin.Forms content view that lists calendar colors in a combo box and exposes bindable
 * properties for its source, selected color, an automation id and whether a "no color" entry is
 * offered. When ItemsSource is set to a List, the change callback may put a transparent entry,
 * labelled through the translation service, at the front of that list, then hands the list to the
 * combo box. The translation service is resolved in the constructor, before any property can
 * change and fire the callback.
 */
using System;
using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Views;

namespace TelroVo.Legal.Mobile.Controls
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ColorSelector : TelroVo.Core.Mobile.Abstractions.Views.WKContentViewBase
    {
        public static Xamarin.Forms.BindableProperty EditBaseAutomationIdProperty =
                Xamarin.Forms.BindableProperty.Create("EditBaseAutomationId", typeof(string), typeof(ColorSelector), null);

        /// <summary>
        /// Defaults to true, so the "no color" entry is added unless a consumer turns it off; it is
        /// read only when ItemsSource changes, so setting it afterwards neither adds nor removes an
        /// entry.
        /// </summary>
        public static Xamarin.Forms.BindableProperty IsVisibleNotColorProperty =
                Xamarin.Forms.BindableProperty.Create("IsVisibleNotColor", typeof(bool), typeof(ColorSelector), true, Xamarin.Forms.BindingMode.OneWay);

        /// <summary>
        /// OnChangedItemsSource runs on each change of this value.
        /// </summary>
        public static Xamarin.Forms.BindableProperty ItemsSourceProperty =
                Xamarin.Forms.BindableProperty.Create("ItemsSource", typeof(IEnumerable<Models.Calendar.CalendarColorDto>), typeof(ColorSelector), null, Xamarin.Forms.BindingMode.OneWay, null, OnChangedItemsSource);

        public static Xamarin.Forms.BindableProperty SelectedColorProperty =
                Xamarin.Forms.BindableProperty.Create("SelectedColor", typeof(Models.Calendar.CalendarColorDto), typeof(ColorSelector), null);


        public string EditBaseAutomationId
        {
            set
            {
                SetValue(EditBaseAutomationIdProperty, value);
            }

            get
            {
                return (string)GetValue(EditBaseAutomationIdProperty);
            }
        }

        public bool IsVisibleNotColor
        {
            set
            {
                SetValue(IsVisibleNotColorProperty, value);
            }

            get
            {
                return (bool)GetValue(IsVisibleNotColorProperty);
            }
        }

        public IEnumerable<Models.Calendar.CalendarColorDto> ItemsSource
        {
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
            get
            {
                return (IEnumerable<Models.Calendar.CalendarColorDto>)GetValue(ItemsSourceProperty);
            }
        }

        public Models.Calendar.CalendarColorDto SelectedColor
        {
            set
            {
                SetValue(SelectedColorProperty, value);
            }

            get
            {
                return (Models.Calendar.CalendarColorDto)GetValue(SelectedColorProperty);
            }
        }

        #region Services
        private readonly ITranslationService translationService;
        #endregion

        public ColorSelector()
        {
            translationService = TelroVo.Core.Mobile.Abstractions.ServiceHost.Services.Resolve<ITranslationService>();

            try
            {
                // Any exception thrown here is caught and discarded, so construction goes on.
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }

        private static void OnChangedItemsSource(Xamarin.Forms.BindableObject bindable, object oldValue, object newValue)
        {
            // Only a List is handled; an array, another IEnumerable or null leaves the combo box's
            // items as they were.
            var newSource = newValue as List<Models.Calendar.CalendarColorDto>;
            if (newSource != null)
            {
                var colorSelector = (ColorSelector)bindable;

                if (colorSelector.IsVisibleNotColor)
                {
                    // Alpha 00 in "#00FFFFFF" makes this entry fully transparent, and its Id is
                    // null.
                    var noColorItem = new Models.Calendar.CalendarColorDto
                    {
                        Name = colorSelector.translationService.GetString("ColorSelector.NotColor", null),
                        Hex = "#00FFFFFF",
                        Id = null
                    };

                    // Inserts into the caller's own list, so the entry becomes part of the bound
                    // source; assigning the same list again would prepend a second entry.
                    newSource.Insert(0, noColorItem);
                }

                // The list is handed to the combo box as is; SelectedColor is not changed here.
                colorSelector.ColorSelectorComboBox.ItemsSource = newSource;
            }
        }
    }
}
