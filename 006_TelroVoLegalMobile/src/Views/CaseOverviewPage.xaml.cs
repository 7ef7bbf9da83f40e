using System;
using System.Linq.Expressions;
using DevExpress.XamarinForms.CollectionView;
using DevExpress.XamarinForms.Editors;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Views
{
    /// <summary>
    /// Case Overview page
    /// </summary>
    [WKView("CaseOverview", typeof(CaseOverviewViewModel))]
    public partial class CaseOverviewPage : WKContentPageBase
    {
        public CaseOverviewPage()
        {
            // Creates MoreFinancialData and ChevronMoreFinancialData from the XAML, which the tap
            // handler uses.
            InitializeComponent();
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The chevron's text is the only record of expanded or collapsed state. Any text other
            // than this glyph counts as expanded, so the tap collapses the details.
            if( ChevronMoreFinancialData?.Text == "\xeaf3")
            {
                MoreFinancialData.IsVisible = true;
                ChevronMoreFinancialData.Text = "\xeaf4";
            }
            else
            {
                MoreFinancialData.IsVisible = false;
                ChevronMoreFinancialData.Text = "\xeaf3";
            }
        }
    }
}
