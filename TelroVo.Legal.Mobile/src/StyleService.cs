/*
 * Maps a fixed set of style names to the control type each style is meant for, and returns the
 * type together with the name as a pair. The table is filled once by a static initializer and is
 * not changed afterwards.
 */
using System;
using System.Collections.Generic;
using Syncfusion.ListView.XForms;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.Controls.Search;

namespace TelroVo.Legal.Mobile
{
	public static class StyleService
	{
		/// <summary>
		/// Keys use ordinal, case-sensitive comparison, so a style name must match its entry
		/// exactly.
		/// </summary>
		static readonly Dictionary<string, Type> styles = new Dictionary<string, Type>
		{
            { "CaseItemStyle", typeof(SfListView) },
            { "CaseSelectorItemStyle", typeof(SfListView) },
            { "HearingItemStyle", typeof(Xamarin.Forms.ItemsView)},
            { "HearingCardItemStyle", typeof(SfListView)},
            { "CaseDetailsGeneralCardViewStyle",  typeof(CaseDetailsGeneralCardViewUI)},
            { "CaseDetailsCourtInfoCardViewStyle", typeof(CaseDetailsInfoCardView)},
            { "SubCaseItemStyle", typeof(SfListView) },
            { "ClientContactItemStyle", typeof(Xamarin.Forms.StackLayout) },
            { "BaseSearchCardViewStyle", typeof(BaseSearchCardViewUI) },
            { "IdentityItemStyle", typeof(SfListView) },
        };

        public static (Type type, string name) For(string styleName)
        {            
            // An unknown name makes the indexer throw KeyNotFoundException, and a null name throws
            // ArgumentNullException.
            return (styles[styleName], styleName);
        }
    }
}
