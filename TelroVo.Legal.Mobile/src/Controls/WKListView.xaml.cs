/*
 * Wraps a collection view named WKCollection in a reusable list control. Static property-changed
 * callbacks push the control's bindable values into that inner view, so callers bind templates and
 * sources on WKListView and WKCollection follows. IsGrouped picks which of two sources,
 * ItemsSource or ItemsGroupSource, the inner view shows. A strip of ItemAcceleratorBase entries
 * drives AcceleratorAsync, which shows a one-letter bubble, highlights the tapped entry, falls
 * back to a nearby full entry if needed, and scrolls to the matching group. A timer hides the
 * bubble after a second, and the next scroll clears the highlight.
 */
using Microsoft.Toolkit.Mvvm.Input;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using TinyHelpers.Extensions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using TelroVo.Core.Mobile.Abstractions.Models.Common;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;


namespace TelroVo.Legal.Mobile.Controls
{
    public partial class WKListView : ContentView
    {
        /// <summary>
        /// Read back by ItemTemplateChanged and copied to WKCollection; a null value is never
        /// copied.
        /// </summary>
        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public DataTemplate EmptyViewTemplate
        {
            get { return (DataTemplate)GetValue(EmptyViewTemplateProperty); }
            set { SetValue(EmptyViewTemplateProperty, value); }
        }

        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
            set { SetValue(HeaderTemplateProperty, value); }
        }

        public DataTemplate FooterTemplate
        {
            get { return (DataTemplate)GetValue(FooterTemplateProperty); }
            set { SetValue(FooterTemplateProperty, value); }
        }

        /// <summary>
        /// Selects which source feeds WKCollection: true shows ItemsGroupSource, false shows
        /// ItemsSource.
        /// </summary>
        public bool IsGrouped
        {
            get { return (bool)GetValue(IsGroupedProperty); }
            set { SetValue(IsGroupedProperty, value); }
        }

        /// <summary>
        /// Together with IsGrouped, this enables the scroll handler that clears the highlighted
        /// accelerator entry.
        /// </summary>
        public bool IsShowAccelerator
        {
            get { return (bool)GetValue(IsShowAcceleratorProperty); }
            set { SetValue(IsShowAcceleratorProperty, value); }
        }

        public DataTemplate GroupHeaderTemplate
        {
            get { return (DataTemplate)GetValue(GroupHeaderTemplateProperty); }
            set { SetValue(GroupHeaderTemplateProperty, value); }
        }

        public DataTemplate GroupFooterTemplate
        {
            get { return (DataTemplate)GetValue(GroupFooterTemplateProperty); }
            set { SetValue(GroupFooterTemplateProperty, value); }
        }

        /// <summary>
        /// AcceleratorAsync reads each entry's Id, Description and IsFull and rewrites every
        /// entry's IsSelected. An Id of Count-1 places the bubble at the bottom of its range.
        /// </summary>
        public IEnumerable<ItemAcceleratorBase> AcceleratorSource
        {
            get { return (IEnumerable<ItemAcceleratorBase>)GetValue(AcceleratorSourceProperty); }
            set { SetValue(AcceleratorSourceProperty, value); }
        }

        /// <summary>
        /// Assigned in the constructor so that it runs AcceleratorAsync with the tapped entry as
        /// its parameter.
        /// </summary>
        public IAsyncRelayCommand<object> AcceleratorCommand
        {
            get { return (IAsyncRelayCommand<object>)GetValue(AcceleratorCommandProperty); }
            set { SetValue(AcceleratorCommandProperty, value); }
        }

        public string CharAcceleratorInfo
        {
            get { return (string)GetValue(CharAcceleratorInfoProperty); }
            set { SetValue(CharAcceleratorInfoProperty, value); }
        }

        /// <summary>
        /// True while the bubble is shown; AcceleratorAsync sets it and the timer callback clears
        /// it on the main thread.
        /// </summary>
        public bool IsVisibleAcceleratorInfo
        {
            get { return (bool)GetValue(IsVisibleAcceleratorInfoProperty); }
            set { SetValue(IsVisibleAcceleratorInfoProperty, value); }
        }

        /// <summary>
        /// Set by OnAuthorizationChanged, and only from a non-empty claim value.
        /// </summary>
        public bool IsAuthorized
        {
            get { return (bool)GetValue(IsAuthorizedProperty); }
            set { SetValue(IsAuthorizedProperty, value); }
        }

        public string AuthorizationClaim
        {
            get { return (string)GetValue(AuthorizationClaimProperty); }
            set { SetValue(AuthorizationClaimProperty, value); }
        }

        public string UnauthorizedMessage
        {
            get { return (string)GetValue(UnauthorizedMessageProperty); }
            set { SetValue(UnauthorizedMessageProperty, value); }
        }


        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public object CustomStyle
        {
            get { return (object)GetValue(CustomStyleProperty); }
            set { SetValue(CustomStyleProperty, value); }
        }

        /// <summary>
        /// Typed as object and handed to WKCollection through an IEnumerable cast, so a
        /// non-enumerable value arrives there as null. AcceleratorAsync scrolls in it only when it
        /// is a Collection&lt;Models.Identity&gt;.
        /// </summary>
        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// AcceleratorAsync scrolls in this source only when the runtime object is a
        /// Collection&lt;ItemGroupBase&lt;Models.Identity&gt;&gt;.
        /// </summary>
        public IEnumerable<object> ItemsGroupSource
        {
            get { return (IEnumerable<object>)GetValue(ItemsGroupSourceProperty); }
            set { SetValue(ItemsGroupSourceProperty, value); }
        }

        public int RemainingItemsThreshold
        {
            get { return (int)GetValue(RemainingItemsThresholdProperty); }
            set { SetValue(RemainingItemsThresholdProperty, value); }
        }

        public IAsyncRelayCommand RemainingItemsThresholdReachedCommand
        {
            get { return (IAsyncRelayCommand)GetValue(RemainingItemsThresholdReachedCommandProperty); }
            set { SetValue(RemainingItemsThresholdReachedCommandProperty, value); }
        }

        /// <summary>
        /// One of three flags that UpdateIsFilteredChanged reads to pick the skeleton's top margin.
        /// </summary>
        public bool IsFiltered
        {
            get { return (bool)GetValue(IsFilteredProperty); }
            set { SetValue(IsFilteredProperty, value); }
        }

        public bool ShowSkeletonTopMargin
        {
            get { return (bool)GetValue(ShowSkeletonTopMarginProperty); }
            set { SetValue(ShowSkeletonTopMarginProperty, value); }
        }

        public bool HavePills
        {
            get { return (bool)GetValue(HavePillsProperty); }
            set { SetValue(HavePillsProperty, value); }
        }

        /// <summary>
        /// Bubble lifetime in milliseconds, reapplied to the timer on every accelerator tap.
        /// </summary>
        readonly double millisecAcceleratorVisibility = 1000;
        /// <summary>
        /// One timer shared by all taps, so the bubble hides one second after the most recent tap.
        /// </summary>
        readonly System.Timers.Timer timer = new System.Timers.Timer();

        public WKListView()
        {
            InitializeComponent();
            // Created here, so an accelerator strip can bind to the command without the page
            // supplying one.
            AcceleratorCommand = new AsyncRelayCommand<object>(AcceleratorAsync);
            // Scrolling is used to clear a stale highlight after the bubble has gone.
            WKCollection.Scrolled += WKCollection_Scrolled;
            timer.Interval = millisecAcceleratorVisibility;
            // The Elapsed handler also stops the timer, so it fires once per tap even though a
            // System.Timers.Timer repeats by default.
            timer.Elapsed += ElapsedTimeAccelerator;
        }

        /// <summary>
        /// Acts only while the bubble is hidden. The accelerator's own ScrollTo runs after the
        /// bubble is made visible, so it keeps the highlight. Once the bubble is gone, the first
        /// scroll deselects the highlighted entry.
        /// </summary>
        private void WKCollection_Scrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            if (IsShowAccelerator || IsGrouped)
            {
                if (!IsVisibleAcceleratorInfo)
                {
                    // AcceleratorSource is read without a null check, so it must be set whenever
                    // IsShowAccelerator or IsGrouped is true.
                    var selected = AcceleratorSource.FirstOrDefault(it => it.IsSelected);
                    if (selected != null)
                    {
                        selected.IsSelected = false;
                        IsVisibleAcceleratorInfo = false;
                        timer.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Timers.Timer raises Elapsed on a pool thread, so this bindable property is set on the
        /// UI thread.
        /// </summary>
        private void ElapsedTimeAccelerator(object sender, System.Timers.ElapsedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                IsVisibleAcceleratorInfo = false;
                timer.Stop();
            });
        }

        /// <summary>
        /// Handles a tap on an index entry and ignores any parameter that is not an
        /// ItemAcceleratorBase. All work is synchronous, so it returns an already completed task.
        /// </summary>
        private Task AcceleratorAsync(object obj)
        {
            var itemAccelerator = obj as ItemAcceleratorBase;
            if (itemAccelerator != null)
            {
                string valueSelected = itemAccelerator.Description;

                // Vertical bubble position as a fraction: 0.035 plus an equal share of 0.805 per
                // Id step. With 27 entries and Id 13, 0.805 / 26 * 13 = 0.4025, and adding 0.035
                // gives 0.4375. Id 0 gives 0.035 and Id 26 gives 0.84.
                double marginTop = 0.035;
                double marginBottom = .84 - marginTop;
                double percent = marginBottom / (AcceleratorSource.Count() - 1) * itemAccelerator.Id;
                double percentTotal = marginTop + percent;

                AbsoluteLayout.SetLayoutBounds(
                    bindable: GridAcceleratorInfo,
                    bounds: new Rectangle(
                        x: .8,
                        y: percentTotal,
                        width: 60,
                        height: 60));

                // Captured before any fallback below, so the bubble shows the tapped letter even
                // when the scroll target moves to another entry.
                CharAcceleratorInfo = valueSelected;
                IsVisibleAcceleratorInfo = true;

                // Reassigning Interval on a running System.Timers.Timer restarts its countdown. A
                // tap while the bubble is up therefore extends it by a full second from now.
                timer.Interval = millisecAcceleratorVisibility;
                timer.Start();

                // Highlights only the tapped Id and clears every other entry, before the fallback,
                // so the highlight stays on what was tapped.
                AcceleratorSource.ForEach(it => it.IsSelected = it.Id == itemAccelerator.Id);

                // A tapped entry that is not full is swapped for a full one. Each full entry is
                // wrapped in a new ItemAcceleratorBase built from its Id and the tapped Id. The
                // sign of AvailableIndex splits the candidates: the smallest positive value wins
                // on one side, and the negative value closest to zero wins on the other.
                if (!itemAccelerator.IsFull)
                {
                    var acceleratorsSelected = AcceleratorSource
                            .Where(it => it.IsFull)
                            .Select(sel => new ItemAcceleratorBase(sel.Id, itemAccelerator.Id)).ToList();

                    var maxPosValue = acceleratorsSelected.Where(it => it.AvailableIndex > 0).OrderBy(or => or.AvailableIndex).FirstOrDefault();
                    var minPosValue = acceleratorsSelected.Where(it => it.AvailableIndex < 0).OrderByDescending(or => or.AvailableIndex).FirstOrDefault();

                    // If only one side has a candidate, that one is used. If both do, the smaller
                    // absolute AvailableIndex wins, and a tie goes to the negative side, so -3
                    // against 3 picks -3. With no full entries, or only zero values, the tapped
                    // entry stays the target.
                    if (maxPosValue != null && minPosValue == null)
                    {
                        // Maps from the wrapper back to the entry in AcceleratorSource by Id,
                        // because Description is read from that entry below.
                        itemAccelerator = AcceleratorSource.First(it => it.Id == maxPosValue.Id);
                    }
                    else if (minPosValue != null && maxPosValue == null)
                    {
                        itemAccelerator = AcceleratorSource.First(it => it.Id == minPosValue.Id);
                    }
                    else if (maxPosValue != null && minPosValue != null)
                    {
                        var indexToFind = Math.Abs(minPosValue.AvailableIndex) <= Math.Abs(maxPosValue.AvailableIndex) ? minPosValue.Id : maxPosValue.Id;
                        itemAccelerator = AcceleratorSource.First(it => it.Id == indexToFind);
                    }
                }

                // Grouped scroll: takes the first group whose name starts with the entry's
                // Description, both upper-cased, and scrolls to its first item at the top without
                // animation. With no match, nothing scrolls.
                if (ItemsGroupSource is System.Collections.ObjectModel.Collection<ItemGroupBase<Models.Identity>> auxGroup)
                {
                    var firstGroup = auxGroup.Where(it => it.GroupName.ToUpper().StartsWith(itemAccelerator.Description.ToUpper())).FirstOrDefault();
                    if (firstGroup != null)
                    {
                        WKCollection.ScrollTo(firstGroup.First(), firstGroup, ScrollToPosition.Start, false);
                    }
                }

                // Flat scroll: the list holds header rows flagged IsGroupName, matched on the
                // whole upper-cased GroupName. A null GroupName never matches.
                if (ItemsSource is System.Collections.ObjectModel.Collection<Models.Identity> auxSource)
                {
                    var isItemGroup = auxSource.Where(it => it.IsGroupName && it.GroupName?.ToUpper() == itemAccelerator.Description.ToUpper()).FirstOrDefault();
                    if (isItemGroup != null)
                    {
                        // Android scrolls to the header row itself, while iOS scrolls to the row
                        // after it. Other platforms do not scroll.
                        if (Device.RuntimePlatform == Device.Android)
                        {
                            WKCollection.ScrollTo(isItemGroup, null, ScrollToPosition.Start, false);
                        }
                        else if (Device.RuntimePlatform == Device.iOS)
                        {
                            // The header at index 4 leads to row 5, and only if Count is at least
                            // 6; a header in last place scrolls nowhere.
                            var index = auxSource.IndexOf(isItemGroup) + 1;
                            if (auxSource.Count() > index)
                            {
                                var itemTo = auxSource[index];
                                WKCollection.ScrollTo(itemTo, null, ScrollToPosition.Start, false);
                            }
                        }
                    }
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Both sources are kept on the control, and toggling IsGrouped swaps which one
        /// WKCollection shows.
        /// </summary>
        static void UpdateGroupedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bindable as WKListView).IsGrouped)
            {
                (bindable as WKListView).WKCollection.ItemsSource = (bindable as WKListView).ItemsGroupSource as IEnumerable;
            }
            else
            {
                (bindable as WKListView).WKCollection.ItemsSource = (bindable as WKListView).ItemsSource as IEnumerable;
            }
        }

        /// <summary>
        /// ItemsGroupSource changes reach WKCollection only while IsGrouped is true; otherwise they
        /// wait until grouping is turned on.
        /// </summary>
        static void UpdateGroupSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bindable as WKListView).IsGrouped)
            {
                (bindable as WKListView).WKCollection.ItemsSource = (bindable as WKListView).ItemsGroupSource as IEnumerable;
            }
        }

        /// <summary>
        /// Ungrouped counterpart: ItemsSource changes are applied only while IsGrouped is false.
        /// </summary>
        static void UpdateSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable as WKListView).IsGrouped)
            {
                (bindable as WKListView).WKCollection.ItemsSource = (bindable as WKListView).ItemsSource as IEnumerable;
            }
        }

        /// <summary>
        /// A null template is ignored, so WKCollection keeps whatever template it had before.
        /// </summary>
        static void ItemTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var templateValue = (DataTemplate)bindable.GetValue(ItemTemplateProperty);
            if (templateValue != null)
            {
                (bindable as WKListView).WKCollection.ItemTemplate = templateValue;
            }
        }

        /// <summary>
        /// Besides setting the template, binds EmptyView to the inner view's own binding context
        /// through the "." path, so the template gets that context as its data. A null template
        /// changes nothing.
        /// </summary>
        static void EmptyViewTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var templateValue = (DataTemplate)bindable.GetValue(EmptyViewTemplateProperty);
            if (templateValue != null)
            {
                (bindable as WKListView).WKCollection.EmptyViewTemplate = templateValue;
                (bindable as WKListView).WKCollection.SetBinding(ItemsView.EmptyViewProperty, ".");
            }
        }

        /// <summary>
        /// Same pattern as the empty view: set the template, then bind with "." so the header's
        /// data is the binding context.
        /// </summary>
        static void HeaderTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var templateValue = (DataTemplate)bindable.GetValue(HeaderTemplateProperty);
            if (templateValue != null)
            {
                (bindable as WKListView).WKCollection.HeaderTemplate = templateValue;
                (bindable as WKListView).WKCollection.SetBinding(StructuredItemsView.HeaderProperty, ".");
            }
        }

        /// <summary>
        /// Footer counterpart of HeaderTemplateChanged, with the same null handling.
        /// </summary>
        static void FooterTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var templateValue = (DataTemplate)bindable.GetValue(FooterTemplateProperty);
            if (templateValue != null)
            {
                (bindable as WKListView).WKCollection.FooterTemplate = templateValue;
                (bindable as WKListView).WKCollection.SetBinding(StructuredItemsView.FooterProperty, ".");
            }
        }

        /// <summary>
        /// Resolves IAuthorizationService from ServiceHost on each non-empty claim and sets
        /// IsAuthorized to whether the service contains that claim. A null or empty claim leaves
        /// IsAuthorized as it was.
        /// </summary>
        static void OnAuthorizationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var claimValue = newValue as string;
            if (claimValue != null && !string.IsNullOrEmpty(claimValue))
            {
                var authorizationService = ServiceHost.Services.Resolve<IAuthorizationService>();
                (bindable as WKListView).IsAuthorized = authorizationService.Contains(claimValue);
            }
        }

        /// <summary>
        /// Forwards the inner view's threshold event to the bound command only when a command is
        /// set and WKCollection itself is not grouped. As an async void event handler, nothing
        /// awaits its completion.
        /// </summary>
        private async void WKCollection_RemainingItemsThresholdReached(object sender, EventArgs e)
        {
            if (RemainingItemsThresholdReachedCommand != null && !WKCollection.IsGrouped)
                await RemainingItemsThresholdReachedCommand.ExecuteAsync(null);
        }

        /// <summary>
        /// Reads all three flags from the control instead of using newValue, so the margin stays
        /// consistent with every flag whichever one changed.
        /// </summary>
        static void UpdateIsFilteredChanged(BindableObject bindable, object oldValue, object newValue)
        {

            var showSkeletonTopMargin = (bool)bindable.GetValue(ShowSkeletonTopMarginProperty);
            var isFiltered = (bool)bindable.GetValue(IsFilteredProperty);
            var havePills = (bool)bindable.GetValue(HavePillsProperty);

            (bindable as WKListView).SkeletonGrid.Margin = GetSkeletonTopMargin(showSkeletonTopMargin, havePills, isFiltered);
        }

        /// <summary>
        /// Returns 0 when showSkeletonTopMargin is false. Otherwise it returns 56 with pills and a
        /// filter, 46 with pills and no filter, and 49 without pills whether filtered or not. The
        /// single &amp; on two bools evaluates both sides but gives the same result as &amp;&amp;.
        /// </summary>
        private static Thickness GetSkeletonTopMargin(bool showSkeletonTopMargin, bool havePills, bool isFiltered)
        {
            if (showSkeletonTopMargin)
            {
                if (havePills & isFiltered)
                {
                    return new Thickness(0, 56, 0, 0);
                }
                else if (havePills && !isFiltered)
                {
                    return new Thickness(0, 46, 0, 0);
                }
                return new Thickness(0, 49, 0, 0);
            }
            return new Thickness(0, 0, 0, 0);
        }
    }
}
