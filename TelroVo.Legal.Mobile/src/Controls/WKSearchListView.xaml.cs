/*
 * Wraps an items view named WKCollection in a reusable control whose bindable properties supply
 * its templates, sources, commands and skeleton margin. Static property-changed callbacks pass
 * WKCollection either ItemsGroupSource (when IsGrouped is true) or ItemsSource (otherwise), and
 * pass on each non-null template. In grouped mode, AcceleratorCommand handles a tap on an index
 * accelerator. It shows the tapped Description in GridAcceleratorInfo at a height derived from its
 * Id and marks that entry selected. If the entry is not full, it moves to the nearest full entry,
 * then scrolls to the first group whose name starts with that entry's text. A shared timer hides
 * the popup after one second, scrolling while the popup is hidden clears the selection, and
 * further callbacks derive IsAuthorized from a claim and SkeletonGrid's top margin from three
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Microsoft.Toolkit.Mvvm.Input;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class WKSearchListView : ContentView
    {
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

        public bool IsGrouped
        {
            get { return (bool)GetValue(IsGroupedProperty); }
            set { SetValue(IsGroupedProperty, value); }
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
        /// AcceleratorAsync reads Id, Description, IsSelected and IsFull from each entry. It treats
        /// Id as a position from 0 to Count-1 when placing the popup, and Description as a
        /// case-insensitive prefix of a group name.
        /// </summary>
        public IEnumerable<ItemAcceleratorBase> AcceleratorSource
        {
            get { return (IEnumerable<ItemAcceleratorBase>)GetValue(AcceleratorSourceProperty); }
            set { SetValue(AcceleratorSourceProperty, value); }
        }

        /// <summary>
        /// The constructor assigns AcceleratorAsync here, which acts only when the parameter is an
        /// ItemAcceleratorBase and does nothing for any other value, null included.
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
        /// AcceleratorAsync sets this to true and the timer sets it back to false. While it is
        /// true, WKCollection_Scrolled keeps the current accelerator selection.
        /// </summary>
        public bool IsVisibleAcceleratorInfo
        {
            get { return (bool)GetValue(IsVisibleAcceleratorInfoProperty); }
            set { SetValue(IsVisibleAcceleratorInfoProperty, value); }
        }

        /// <summary>
        /// OnAuthorizationChanged writes this from the authorization service's answer, and only for
        /// a non-empty claim. A null or empty claim leaves the previous value in place.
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

        public bool HiddenSearchBackButton
        {
            get { return (bool)GetValue(HiddenSearchBackButtonProperty); }
            set { SetValue(HiddenSearchBackButtonProperty, value); }
        }

        public bool IsSearching
        {
            get { return (bool)GetValue(IsSearchingProperty); }
            set { SetValue(IsSearchingProperty, value); }
        }

        public bool ShowListSearchBar
        {
            get { return (bool)GetValue(ShowListSearchBarProperty); }
            set { SetValue(ShowListSearchBarProperty, value); }
        }

        public string PlaceholderSearchText
        {
            get { return (string)GetValue(PlaceholderSearchTextProperty); }
            set { SetValue(PlaceholderSearchTextProperty, value); }
        }

        public string SearchTextList
        {
            get { return (string)GetValue(SearchTextListProperty); }
            set { SetValue(SearchTextListProperty, value); }
        }

        public IAsyncRelayCommand SearchTextListChangedCommad
        {
            get { return (IAsyncRelayCommand)GetValue(SearchTextListChangedCommadProperty); }
            set { SetValue(SearchTextListChangedCommadProperty, value); }
        }

        public IAsyncRelayCommand SearchTextListFocusedCommand
        {
            get { return (IAsyncRelayCommand)GetValue(SearchTextListFocusedCommandProperty); }
            set { SetValue(SearchTextListFocusedCommandProperty, value); }
        }

        public IAsyncRelayCommand SearchTextListUnfocusedCommand
        {
            get { return (IAsyncRelayCommand)GetValue(SearchTextListUnfocusedCommandProperty); }
            set { SetValue(SearchTextListUnfocusedCommandProperty, value); }
        }

        public IAsyncRelayCommand ClearSearchTextCommand
        {
            get { return (IAsyncRelayCommand)GetValue(ClearSearchTextCommandProperty); }
            set { SetValue(ClearSearchTextCommandProperty, value); }
        }

        public IAsyncRelayCommand ConfirmSearchTextCommand
        {
            get { return (IAsyncRelayCommand)GetValue(ConfirmSearchTextCommandProperty); }
            set { SetValue(ConfirmSearchTextCommandProperty, value); }
        }

        public IAsyncRelayCommand BackButtonCommand
        {
            get { return (IAsyncRelayCommand)GetValue(BackButtonCommandProperty); }
            set { SetValue(BackButtonCommandProperty, value); }
        }
        
        public IAsyncRelayCommand RightButtonCommand
        {
            get { return (IAsyncRelayCommand)GetValue(RightButtonCommandProperty); }
            set { SetValue(RightButtonCommandProperty, value); }
        }
        
        public bool IsVisibleRightButton
        {
            get { return (bool)GetValue(IsVisibleRightButtonProperty); }
            set { SetValue(IsVisibleRightButtonProperty, value); }
        }
        
        public string RightButtonIcon
        {
            get { return (string)GetValue(RightButtonIconProperty); }
            set { SetValue(RightButtonIconProperty, value); }
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public object CustomStyle
        {
            get { return GetValue(CustomStyleProperty); }
            set { SetValue(CustomStyleProperty, value); }
        }

        /// <summary>
        /// Typed as object, but cast to System.Collections.IEnumerable whenever it is handed to
        /// WKCollection in ungrouped mode, so a value that is not enumerable fails at that cast.
        /// </summary>
        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// AcceleratorAsync can find and scroll to groups only when this is a
        /// Collection&lt;ItemGroupBase&lt;Identity&gt;&gt; or a subclass such as an
        /// ObservableCollection of that type. Any other sequence still displays, but accelerator
        /// taps then scroll nothing.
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
        /// Together with ShowSkeletonTopMargin and HavePills, this flag selects SkeletonGrid's top
        /// margin through GetSkeletonTopMargin.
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
        /// Internals
        /// </summary>
        private readonly double millisecAcceleratorVisibility = 1000;
        /// <summary>
        /// AcceleratorAsync starts this timer, while ElapsedTimeAccelerator and
        /// WKCollection_Scrolled stop it. So one popup countdown runs at a time, and a new tap
        /// restarts it.
        /// </summary>
        private readonly System.Timers.Timer timer = new System.Timers.Timer();

        public WKSearchListView()
        {
            // This must run before anything that touches WKCollection or GridAcceleratorInfo,
            // because the XAML-named elements are assigned here.
            InitializeComponent();
            CreateTemplates();

            AcceleratorCommand = new AsyncRelayCommand<object>(AcceleratorAsync);

            WKCollection.Scrolled += WKCollection_Scrolled;

            // Each tap also resets Interval before Start, so the popup always stays visible for
            // millisecAcceleratorVisibility milliseconds.
            timer.Interval = millisecAcceleratorVisibility;
            timer.Elapsed += ElapsedTimeAccelerator;
        }

        /// <summary>
        /// Only grouped mode uses accelerators. While the popup is hidden, any scroll deselects the
        /// highlighted entry. Scrolls during the one-second popup window, including the one
        /// ScrollTo causes, keep it selected. This path expects AcceleratorSource to be set
        /// whenever IsGrouped is true.
        /// </summary>
        private void WKCollection_Scrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            if (this.IsGrouped)
            {
                if (!this.IsVisibleAcceleratorInfo)
                {
                    // Only the first selected entry is cleared; AcceleratorAsync marks at most one
                    // entry (the one with the tapped Id) as selected.
                    var actualAccelerator = this.AcceleratorSource.FirstOrDefault(it => it.IsSelected);

                    if (actualAccelerator != null)
                    {
                        actualAccelerator.IsSelected = false;
                        this.IsVisibleAcceleratorInfo = false;
                        this.timer.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so this bindable property is
        /// set on the UI thread through MainThread.
        /// </summary>
        private void ElapsedTimeAccelerator(object sender, ElapsedEventArgs e)
        {
            // A System.Timers.Timer repeats by default, so stopping it here makes the hide run
            // once per tap instead of every second.
            this.timer.Stop();
            MainThread.BeginInvokeOnMainThread(() => this.IsVisibleAcceleratorInfo = false);
        }

        /// <summary>
        /// Everything here runs synchronously and returns a completed task. Popup text, position
        /// and selection always follow the tapped entry, but the scroll target may move to a
        /// different, full entry.
        /// </summary>
        private Task AcceleratorAsync(object obj)
        {
            if (obj is ItemAcceleratorBase itemAccelerator)
            {
                ///Calcular posiciones en Y para mover mi popUp de Char.
                var yMin = 0.035;

                // The gap between popup slots spreads the entries evenly from 0.035 to 0.84. For
                // example, with 27 entries the gap is 0.805 / 26 ≈ 0.031, so Id 0 lands at 0.035,
                // Id 13 at about 0.4375, and Id 26 at 0.84.
                var yDiv = (0.84 - yMin) / (this.AcceleratorSource.Count() - 1);

                var yPos = yDiv * itemAccelerator.Id;

                var YPosBounds = yMin + yPos;

                // The popup keeps x = 0.8 and a 60 by 60 size; only its y changes with the tapped
                // entry.
                AbsoluteLayout.SetLayoutBounds(this.GridAcceleratorInfo, new Rectangle(0.8, YPosBounds, 60, 60));

                this.CharAcceleratorInfo = itemAccelerator.Description;

                this.IsVisibleAcceleratorInfo = true;

                //Contar 1 segundo y ocultar la letra en CharAcceleratorInfo
                this.timer.Interval = this.millisecAcceleratorVisibility;
                this.timer.Start();
                //Fin timer one segundo

                //Seteo el que fue clickeado [IsSelected = true]
                this.AcceleratorSource.ForEach(it => it.IsSelected = (it.Id == itemAccelerator.Id));

                // An entry that is not full is redirected. Each full entry is wrapped in a new
                // ItemAcceleratorBase built from its Id and the tapped Id, and the wrapper's
                // AvailableIndex is used as a signed offset for choosing the nearest one.
                if (!itemAccelerator.IsFull)
                {
                    // Itero en las disponibles para ir a un attachment
                    var availableIndexes = this.AcceleratorSource.Where(it => it.IsFull)
                                                                 .Select(sel => new ItemAcceleratorBase(sel.Id, itemAccelerator.Id))
                                                                 .ToList();

                    // This picks the smallest positive AvailableIndex, and the next line picks the
                    // negative one closest to zero. A value of exactly 0 falls into neither, and
                    // with no full entries both stay null and the tapped entry is kept.
                    var maxPosValue = availableIndexes.Where(it => it.AvailableIndex > 0).OrderBy(it => it.AvailableIndex).FirstOrDefault();
                    var minPosValue = availableIndexes.Where(it => it.AvailableIndex < 0).OrderByDescending(it => it.AvailableIndex).FirstOrDefault();

                    if (maxPosValue != null && minPosValue == null)
                    {
                        itemAccelerator = this.AcceleratorSource.First(it => it.Id == maxPosValue.Id);
                    }
                    else if (minPosValue != null && maxPosValue == null)
                    {
                        itemAccelerator = this.AcceleratorSource.First(it => it.Id == minPosValue.Id);
                    }
                    else if (maxPosValue != null && minPosValue != null)
                    {
                        // When both sides exist, the closer one by absolute value wins, and a tie
                        // goes to the negative side. For example, offsets -1 and 2 choose the -1
                        // entry, and offsets -2 and 2 also choose the -2 entry.
                        var indexToFind = Math.Abs(minPosValue.AvailableIndex) <= Math.Abs(maxPosValue.AvailableIndex) ? minPosValue.Id : maxPosValue.Id;

                        itemAccelerator = this.AcceleratorSource.First(it => it.Id == indexToFind);
                    }
                }

                // The type pattern also matches subclasses of Collection, so an
                // ObservableCollection of the same element type is searched too.
                if (ItemsGroupSource is Collection<ItemGroupBase<Identity>> lstGroup)
                {
                    // Both sides are upper-cased, so "a" matches a group named "Alpha". The first
                    // matching group in collection order wins, and no match leaves the scroll
                    // position unchanged.
                    var attachment = lstGroup.Where(it => it.GroupName.ToUpper().StartsWith(itemAccelerator.Description.ToUpper())).FirstOrDefault();

                    if (attachment != null)
                    {
                        // The scroll jumps, without animation, to the group's first item at the
                        // top of the view. This requires the matched group to hold at least one
                        // item, since First() throws on an empty group.
                        this.WKCollection.ScrollTo(attachment.First(), attachment, ScrollToPosition.Start, false);
                    }
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Whichever source matches the new IsGrouped value is handed to WKCollection. This lets
        /// both sources be held at once and swapped by toggling the flag.
        /// </summary>
        private static void UpdateGroupedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (((WKSearchListView)bindable).IsGrouped)
            {
                ((WKSearchListView)bindable).WKCollection.ItemsSource = ((WKSearchListView)bindable).ItemsGroupSource;
            }
            else
            {
                ((WKSearchListView)bindable).WKCollection.ItemsSource = (System.Collections.IEnumerable)((WKSearchListView)bindable).ItemsSource;
            }
        }

        /// <summary>
        /// A new group source in ungrouped mode is stored but not shown until IsGrouped becomes
        /// true.
        /// </summary>
        private static void UpdateGroupSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (((WKSearchListView)bindable).IsGrouped)
            {
                ((WKSearchListView)bindable).WKCollection.ItemsSource = ((WKSearchListView)bindable).ItemsGroupSource;
            }
        }

        /// <summary>
        /// The mirror of UpdateGroupSourceChanged: a new flat source reaches WKCollection only
        /// while IsGrouped is false.
        /// </summary>
        private static void UpdateSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!((WKSearchListView)bindable).IsGrouped)
            {
                ((WKSearchListView)bindable).WKCollection.ItemsSource = (System.Collections.IEnumerable)((WKSearchListView)bindable).ItemsSource;
            }
        }

        /// <summary>
        /// The value is read back from the bindable rather than from newValue. A null template
        /// leaves the previously forwarded template on WKCollection.
        /// </summary>
        private static void ItemTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable.GetValue(ItemTemplateProperty) is DataTemplate dataTemplate)
            {
                ((WKSearchListView)bindable).WKCollection.ItemTemplate = dataTemplate;
            }
        }

        private static void EmptyViewTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Besides the template, EmptyView is bound to WKCollection's own BindingContext. The
            // template then renders with that context as its data; header and footer below follow
            // the same pattern.
            if (bindable.GetValue(EmptyViewTemplateProperty) is DataTemplate dataTemplate)
            {
                ((WKSearchListView)bindable).WKCollection.EmptyViewTemplate = dataTemplate;
                ((WKSearchListView)bindable).WKCollection.SetBinding(ItemsView.EmptyViewProperty, new Binding("."));
            }
        }

        private static void HeaderTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable.GetValue(HeaderTemplateProperty) is DataTemplate dataTemplate)
            {
                ((WKSearchListView)bindable).WKCollection.HeaderTemplate = dataTemplate;
                ((WKSearchListView)bindable).WKCollection.SetBinding(StructuredItemsView.HeaderProperty, new Binding("."));
            }
        }

        private static void FooterTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable.GetValue(FooterTemplateProperty) is DataTemplate dataTemplate)
            {
                ((WKSearchListView)bindable).WKCollection.FooterTemplate = dataTemplate;
                ((WKSearchListView)bindable).WKCollection.SetBinding(StructuredItemsView.FooterProperty, new Binding("."));
            }
        }

        /// <summary>
        /// A null or empty claim skips the lookup, so IsAuthorized keeps whatever value it already
        /// had.
        /// </summary>
        private static void OnAuthorizationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is string authorizationClaim && !string.IsNullOrEmpty(authorizationClaim))
            {
                // The service is resolved from ServiceHost on every claim change instead of being
                // cached.
                var authorizationService = ServiceHost.Services.Resolve<IAuthorizationService>();
                ((WKSearchListView)bindable).IsAuthorized = authorizationService.Contains(authorizationClaim);
            }
        }

        /// <summary>
        /// Paging requests are forwarded only in ungrouped mode and only when a command is bound;
        /// the command always receives null as its parameter.
        /// </summary>
        async void WKCollection_RemainingItemsThresholdReached(object sender, EventArgs e)
        {
            if (this.RemainingItemsThresholdReachedCommand != null && !WKCollection.IsGrouped)
            {
                await this.RemainingItemsThresholdReachedCommand.ExecuteAsync(null);
            }
        }

        private static void UpdateIsFilteredChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // All three flags are read back from the bindable, not taken from newValue. The margin
            // therefore reflects the current combination, whichever of the three flags just
            // changed.
            var showSkeletonTopMargin = (bool)bindable.GetValue(WKSearchListView.ShowSkeletonTopMarginProperty);
            var isFiltered = (bool)bindable.GetValue(WKSearchListView.IsFilteredProperty);
            var havePills = (bool)bindable.GetValue(WKSearchListView.HavePillsProperty);

            var skeletonTopMargin = GetSkeletonTopMargin(showSkeletonTopMargin, havePills, isFiltered);

            ((WKSearchListView)bindable).SkeletonGrid.Margin = skeletonTopMargin;
        }

        /// <summary>
        /// The result is a top-only margin, or zero when the skeleton margin is off. With
        /// showSkeletonTopMargin true: pills and filtered give 56, pills alone give 46, and no
        /// pills gives 49 whether filtered or not.
        /// </summary>
        private static Thickness GetSkeletonTopMargin(bool showSkeletonTopMargin, bool havePills, bool isFiltered)
        {
            if (showSkeletonTopMargin)
            {
                // The non-short-circuit & on two bools gives the same result as && here.
                if (havePills & isFiltered)
                {
                    return new Thickness(0, 56, 0, 0); //Filtrode
                }
                else if (havePills && !isFiltered)
                {
                    return new Thickness(0, 46, 0, 0); //pill
                }

                // This is reached only when havePills is false, because both pill combinations
                // return earlier.
                return new Thickness(0, 49, 0, 0); //normal
            }

            return new Thickness(0);
        }
    }
}
