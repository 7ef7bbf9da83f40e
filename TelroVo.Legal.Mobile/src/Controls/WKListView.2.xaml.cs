/*
 * Code-behind for a content view that loads its compiled XAML and briefly shows a skeleton
 * placeholder grid when its collection reports few remaining items.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using DevExpress.XamarinForms.CollectionView;

using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Core.Mobile.Abstractions.Resources;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using static TelroVo.Core.Mobile.Abstractions.Constants;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WKListView : ContentView
    {
        public WKListView()
        {
            InitializeComponent();
        }

        private void WKCollection_RemainingItemsThresholdReached(object sender, EventArgs e)
        {
            this.SkeletonGrid.IsVisible = true;
            // The hide is queued on the main thread so the handler returns at once, and the grid
            // hides after three seconds whether or not new items have arrived.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Task.Delay(3000);
                this.SkeletonGrid.IsVisible = false;
            });
        }
    }
}
