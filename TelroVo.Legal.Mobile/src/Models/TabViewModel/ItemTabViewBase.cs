/*
 * Base tab item whose properties raise change notifications through SetProperty. Setting Selected
 * derives the visual state: title color, font, background color and the line visibility.
 */
using TelroVo.Core.Mobile.Abstractions.Helpers;
using TelroVo.Core.Mobile.Abstractions.Models;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Models.TabViewModel
{
    using Color = Xamarin.Forms.Color;


    public class ItemTabViewBase : WKModelBase
    {
        #region Fields
        /// <summary>
        /// These fields are public, so writing them directly skips the change notification that the
        /// matching properties raise.
        /// </summary>
        public int index;
        public string name;
        public Color colorTitle;
        public Color backgroundColor;
        public string fontTitle;
        public bool visibleLineItem;
        private bool selected;
        #endregion Fields

        #region Properties

        public int Index { get => index; set => SetProperty(ref index, value); }
        public string Name { get => name; set => SetProperty(ref name, value); }
        public Color ColorTitle { get => colorTitle; set => SetProperty(ref colorTitle, value); }
        public Color BackgroundColor { get => backgroundColor; set => SetProperty(ref backgroundColor, value); }
        public bool VisibleLineItem { get => visibleLineItem; set => SetProperty(ref visibleLineItem, value); }
        public string FontTitle { get => fontTitle; set => SetProperty(ref fontTitle, value); }
        /// <summary>
        /// The flag is stored without SetProperty, so Selected itself raises no change event. Only
        /// the properties derived from it do.
        /// </summary>
        public bool Selected 
        { 
            get { return selected; }
            set 
            {selected = value;
                // When selected, both the title and the background use AccentColor. Otherwise the
                // title uses WkBlackLabel and the background is transparent.
                ColorTitle = selected ? Utilities.GetColorFromStyleKey("AccentColor") : Utilities.GetColorFromStyleKey("WkBlackLabel");
                FontTitle = selected ? "FI-Regular" : "FI-Regular";
                BackgroundColor = selected ? Utilities.GetColorFromStyleKey("AccentColor") : Color.Transparent;
                VisibleLineItem = selected;
            }
        }
        /// <summary>
        /// A plain auto-property with no change notification. Derived classes decide whether to set
        /// it.
        /// </summary>
        public bool MoreElements { get; set; }
        #endregion Properties
    }
}
