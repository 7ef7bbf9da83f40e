/*
 * WKSfListView wraps a list (WKList), a grid of skeleton placeholder rows and a tappable strip of
 * accelerator items, and exposes their templates, busy, empty, filter and authorization state as
 * bindable properties for XAML. Tapping an accelerator runs AcceleratorAsync. It selects that
 * item, shows a bubble with the item's Description near its position, and scrolls the list to the
 * group header whose name matches. If the tapped item is not full, it first moves to the nearest
 * full item. A shared timer hides the bubble one second after the last tap, and scrolling clears
 * the selection once the bubble is gone. Load-more requests from the list pass through
 * LoadMoreInternalCommand to the consumer's RemainingItemsThresholdReachedCommand.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using Syncfusion.ListView.XForms;
using TinyHelpers.Extensions;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;
using ScrollToPosition = Syncfusion.ListView.XForms.ScrollToPosition;

namespace TelroVo.Legal.Mobile.Controls;

public partial class WKSfListView : ContentView
{
    /// <summary>
    /// Each bindable property here registers Refresh as its propertyChanging callback, so the
    /// layout is invalidated before the new value is stored, not after.
    /// </summary>
    public static BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(WKSfListView), false,
        propertyChanging: Refresh);

    /// <summary>
    /// The default is an empty sequence rather than null. AcceleratorAsync scrolls only when the
    /// source is a Collection&lt;Identity&gt;; with any other sequence a tap still shows the bubble
    /// but does not scroll.
    /// </summary>
    public static BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<object>), typeof(WKSfListView), Enumerable.Empty<object>(),
        propertyChanging: Refresh);

    /// <summary>
    /// With no template set, the first read calls defaultValueCreator, which looks up this
    /// control's own Resources using the enum member's name as the key. The `as` cast yields null
    /// if that resource is not a DataTemplate.
    /// </summary>
    public static BindableProperty EmptyViewTemplateProperty = BindableProperty.Create(nameof(EmptyViewTemplate), typeof(DataTemplate), typeof(WKSfListView), default(DataTemplate),
        defaultValueCreator: bindable =>
        {
            var wkListView = bindable as WKSfListView;
            return wkListView.Resources[EmptyViewStyles.EmptyView.ToString()] as DataTemplate;
        },
        propertyChanged: OnEmptyViewTemplateChanged,
        propertyChanging: Refresh);
    public static BindableProperty ShowEmtyViewProperty = BindableProperty.Create(nameof(ShowEmtyView), typeof(bool), typeof(WKSfListView), false,
        propertyChanging: Refresh);

    public static BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(WKSfListView), default(DataTemplate),
        propertyChanging: Refresh);

    public static BindableProperty HeaderTemplateProperty = BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(WKSfListView), default(DataTemplate),
        propertyChanging: Refresh);

    public static BindableProperty FooterTemplateProperty = BindableProperty.Create(nameof(FooterTemplate), typeof(DataTemplate), typeof(WKSfListView), default(DataTemplate),
        propertyChanging: Refresh);

    /// <summary>
    /// When false, WKSfListView_ScrollStateChanged does nothing, so accelerator selection survives
    /// scrolling.
    /// </summary>
    public static BindableProperty IsShowAcceleratorProperty = BindableProperty.Create(nameof(IsShowAccelerator), typeof(bool), typeof(WKSfListView), false,
        propertyChanging: Refresh);

    public static BindableProperty CustomStyleProperty = BindableProperty.Create(nameof(CustomStyle), typeof(object), typeof(WKSfListView), default(object),
        propertyChanging: Refresh);

    /// <summary>
    /// -1 is the value that disables load-more: the canExecute delegate set up in the constructor
    /// returns false while the threshold is -1, its default.
    /// </summary>
    public static BindableProperty RemainingItemsThresholdProperty = BindableProperty.Create(nameof(RemainingItemsThreshold), typeof(int), typeof(WKSfListView), -1,
        propertyChanging: Refresh);

    /// <summary>
    /// The constructor assigns this, so a binding that sets it from outside replaces the internal
    /// forwarding to RemainingItemsThresholdReachedCommand.
    /// </summary>
    public static BindableProperty LoadMoreInternalCommandProperty = BindableProperty.Create(nameof(LoadMoreInternalCommand), typeof(IAsyncRelayCommand), typeof(WKSfListView), default(IAsyncRelayCommand),
        propertyChanging: Refresh);

    /// <summary>
    /// Consumer-supplied command that LoadMoreAsync awaits with a default (null) parameter. If it
    /// is null, load-more does nothing.
    /// </summary>
    public static BindableProperty RemainingItemsThresholdReachedCommandProperty = BindableProperty.Create(nameof(RemainingItemsThresholdReachedCommand), typeof(IAsyncRelayCommand), typeof(WKSfListView), default(IAsyncRelayCommand),
        propertyChanging: Refresh);

    /// <summary>
    /// Items shown in the accelerator strip. AcceleratorAsync uses their Id both for the bubble
    /// position and to match items, and their Description to find the group header.
    /// </summary>
    public static BindableProperty AcceleratorSourceProperty = BindableProperty.Create(nameof(AcceleratorSource), typeof(IEnumerable<ItemAcceleratorBase>), typeof(WKSfListView), Enumerable.Empty<ItemAcceleratorBase>(),
        propertyChanging: Refresh);

    /// <summary>
    /// The constructor replaces the null default with a command that runs AcceleratorAsync.
    /// </summary>
    public static BindableProperty AcceleratorCommandProperty = BindableProperty.Create(nameof(AcceleratorCommand), typeof(IAsyncRelayCommand<object>), typeof(WKSfListView), default(IAsyncRelayCommand<object>),
        propertyChanging: Refresh);

    /// <summary>
    /// Text shown in the bubble. AcceleratorAsync copies the tapped item's Description into it
    /// before any move to a full item, so the bubble shows what was tapped.
    /// </summary>
    public static BindableProperty CharAcceleratorInfoProperty = BindableProperty.Create(nameof(CharAcceleratorInfo), typeof(string), typeof(WKSfListView), default(string),
        propertyChanging: Refresh);

    /// <summary>
    /// Bubble visibility. AcceleratorAsync sets it to true, the timer callback sets it to false,
    /// and the scroll handler only acts while it is false.
    /// </summary>
    public static BindableProperty IsVisibleAcceleratorInfoProperty = BindableProperty.Create(nameof(IsVisibleAcceleratorInfo), typeof(bool), typeof(WKSfListView), default,
        propertyChanging: Refresh);

    /// <summary>
    /// Defaults to true, so the list is authorized until a non-empty AuthorizationClaim is
    /// evaluated.
    /// </summary>
    public static BindableProperty IsAuthorizedProperty = BindableProperty.Create(nameof(IsAuthorized), typeof(bool), typeof(WKSfListView), true,
        propertyChanging: Refresh);

    /// <summary>
    /// Setting a non-empty claim asks the authorization service and stores the answer in
    /// IsAuthorized. A null or empty claim leaves IsAuthorized at its current value, which defaults
    /// to true, as in the other lists: a list that names no claim is shown.
    /// </summary>
    public static BindableProperty AuthorizationClaimProperty = BindableProperty.Create(nameof(AuthorizationClaim), typeof(string), typeof(WKSfListView), default(string),
        propertyChanged: OnAuthorizationChanged,
        propertyChanging: Refresh);

    public static BindableProperty TitlePageNotAuthorizedProperty = BindableProperty.Create(nameof(TitlePageNotAuthorized), typeof(string), typeof(WKSfListView), string.Empty,
        propertyChanging: Refresh);

    public static BindableProperty UnauthorizedMessageProperty = BindableProperty.Create(nameof(UnauthorizedMessage), typeof(string), typeof(WKSfListView), string.Empty,
        propertyChanging: Refresh);

    /// <summary>
    /// IsFiltered, ShowSkeletonTopMargin and HavePills share one changed handler, because the
    /// skeleton margin depends on all three together.
    /// </summary>
    public static BindableProperty IsFilteredProperty = BindableProperty.Create(nameof(IsFiltered), typeof(bool), typeof(WKSfListView), false,
        propertyChanged: UpdateIsFilteredChanged,
        propertyChanging: Refresh);
    public static BindableProperty ShowSkeletonTopMarginProperty = BindableProperty.Create(nameof(ShowSkeletonTopMargin), typeof(bool), typeof(WKSfListView), false,
        propertyChanged: UpdateIsFilteredChanged,
        propertyChanging: Refresh);
    public static BindableProperty HavePillsProperty = BindableProperty.Create(nameof(HavePills), typeof(bool), typeof(WKSfListView), false,
        propertyChanged: UpdateIsFilteredChanged,
        propertyChanging: Refresh);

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

    public bool ShowEmtyView
    {
        get { return (bool)GetValue(ShowEmtyViewProperty); }
        set { SetValue(ShowEmtyViewProperty, value); }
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

    public bool IsShowAccelerator
    {
        get { return (bool)GetValue(IsShowAcceleratorProperty); }
        set { SetValue(IsShowAcceleratorProperty, value); }
    }

    public IEnumerable<ItemAcceleratorBase> AcceleratorSource
    {
        get { return (IEnumerable<ItemAcceleratorBase>)GetValue(AcceleratorSourceProperty); }
        set { SetValue(AcceleratorSourceProperty, value); }
    }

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

    public bool IsVisibleAcceleratorInfo
    {
        get { return (bool)GetValue(IsVisibleAcceleratorInfoProperty); }
        set { SetValue(IsVisibleAcceleratorInfoProperty, value); }
    }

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

    public string TitlePageNotAuthorized
    {
        get { return (string)GetValue(TitlePageNotAuthorizedProperty); }
        set { SetValue(TitlePageNotAuthorizedProperty, value); }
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
        get { return GetValue(CustomStyleProperty); }
        set { SetValue(CustomStyleProperty, value); }
    }

    public IEnumerable<object> ItemsSource
    {
        get { return (IEnumerable<object>)GetValue(ItemsSourceProperty); }
        set { SetValue(ItemsSourceProperty, value); }
    }


    public int RemainingItemsThreshold
    {
        get { return (int)GetValue(RemainingItemsThresholdProperty); }
        set { SetValue(RemainingItemsThresholdProperty, value); }
    }

    public IAsyncRelayCommand LoadMoreInternalCommand
    {
        get { return (IAsyncRelayCommand)GetValue(LoadMoreInternalCommandProperty); }
        set { SetValue(LoadMoreInternalCommandProperty, value); }
    }

    public IAsyncRelayCommand RemainingItemsThresholdReachedCommand
    {
        get { return (IAsyncRelayCommand)GetValue(RemainingItemsThresholdReachedCommandProperty); }
        set { SetValue(RemainingItemsThresholdReachedCommandProperty, value); }
    }

    /// <summary>
    /// The bubble stays visible for this many milliseconds after the last tap. AcceleratorAsync
    /// writes the value back into the timer's Interval on each tap.
    /// </summary>
    readonly double millisecAcceleratorVisibility = 1000;
    /// <summary>
    /// The same timer instance is shared by AcceleratorAsync, which starts it,
    /// ElapsedTimeAccelerator, which stops it and hides the bubble, and the scroll handler, which
    /// stops it.
    /// </summary>
    readonly System.Timers.Timer timer = new System.Timers.Timer();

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
    
    public WKSfListView()
    {
        InitializeComponent();
        BindableLayout.SetItemTemplate(AcceleratorList, new DataTemplate(LoadAcceleratorTemplate));
        BindableLayout.SetItemTemplate(SkeletonGrid, new DataTemplate(LoadSkeletonTemplate));
        // Always shows ten placeholder rows, whatever the size of ItemsSource.
        BindableLayout.SetItemsSource(SkeletonGrid, Enumerable.Range(0, 10));
        AcceleratorCommand = new AsyncRelayCommand<object>(AcceleratorAsync);
        // The canExecute delegate reads RemainingItemsThreshold each time the command is queried,
        // so load-more stays blocked while the threshold keeps its default of -1.
        LoadMoreInternalCommand = new AsyncRelayCommand(LoadMoreAsync, () => RemainingItemsThreshold != -1);

        WKList.ScrollStateChanged += WKSfListView_ScrollStateChanged;

        timer.Interval = millisecAcceleratorVisibility;
        // Elapsed is raised on a thread-pool thread. ElapsedTimeAccelerator therefore marshals the
        // UI change to the main thread.
        timer.Elapsed += ElapsedTimeAccelerator;
    }

    /// <summary>
    /// Lets the list's load-more hook stay bound to one internal command, while the command that
    /// actually runs can be swapped or left unset by the consumer.
    /// </summary>
    async Task LoadMoreAsync()
    {
        if (RemainingItemsThresholdReachedCommand != null)
        {
            await RemainingItemsThresholdReachedCommand.ExecuteAsync(default);
        }
    }

    /// <summary>
    /// After a tap, the accelerator stays selected until the list scrolls. The selection is cleared
    /// only if the bubble is already hidden, and the timer is also stopped so no pending hide
    /// fires.
    /// </summary>
    private void WKSfListView_ScrollStateChanged(object sender, ScrollStateChangedEventArgs e)
    {
        if (IsShowAccelerator)
        {
            if (!IsVisibleAcceleratorInfo)
            {
                var selectedTtem = AcceleratorSource.FirstOrDefault(it => it.IsSelected);
                if (selectedTtem != null)
                {
                    selectedTtem.IsSelected = false;
                    IsVisibleAcceleratorInfo = false;
                    timer.Stop();
                }
            }
        }
    }

    /// <summary>
    /// Hides the bubble one second after the last tap. System.Timers.Timer raises Elapsed on a
    /// thread-pool thread, so this bindable property is set on the main thread.
    /// </summary>
    private void ElapsedTimeAccelerator(object sender, System.Timers.ElapsedEventArgs e)
    {
        timer.Stop();
        Device.BeginInvokeOnMainThread(() =>
        {
            // A tap between Elapsed and this callback restarts the timer, so Enabled is true again
            // and the new bubble is not hidden early.
            if (!timer.Enabled)
                IsVisibleAcceleratorInfo = false;
        });
    }

    /// <summary>
    /// Arguments that are not ItemAcceleratorBase are ignored. The method does all its work
    /// synchronously and returns an already completed task.
    /// </summary>
    Task AcceleratorAsync(object obj)
    {
        if (obj is ItemAcceleratorBase itemAccelerator)
        {
            string charAccelleratorInfo = itemAccelerator.Description;

            // The bubble's vertical position is spread linearly over the fraction range 0.035 to
            // 0.84 by the item's Id. For example, with 27 items and Id 13: (0.84 − 0.035) / 26 ×
            // 13 = 0.4025, so y = 0.4375. Id 0 gives 0.035 and Id 26 gives 0.84.
            double marginInitial = 0.035;
            double top = (0.84 - marginInitial) / (AcceleratorSource.Count() - 1) * itemAccelerator.Id;
            double y = marginInitial + top;

            // The bubble is placed at x 0.8 with y computed above, and is 60 by 60 in size.
            AbsoluteLayout.SetLayoutBounds(GridAcceleratorInfo, new Rectangle(0.8, y, 60, 60));
            CharAcceleratorInfo = charAccelleratorInfo;
            IsVisibleAcceleratorInfo = true;

            // Setting Interval on a running System.Timers.Timer resets its count, so every tap
            // gives the bubble a full second again.
            timer.Interval = millisecAcceleratorVisibility;
            timer.Start();

            // Exactly the tapped Id becomes selected and every other item is deselected. This
            // happens before any move to a full item, so the highlight stays on what the user
            // touched.
            AcceleratorSource.ForEach(it => it.IsSelected = it.Id == itemAccelerator.Id);

            // A tap on an item that is not full scrolls to a nearby full item instead. The
            // selection and bubble from the steps above stay unchanged.
            if (!itemAccelerator.IsFull)
            {
                // Builds a temporary ItemAcceleratorBase for each full item from its Id and the
                // tapped Id. AvailableIndex comes from that constructor, and its sign splits the
                // candidates into two groups.
                var titems = AcceleratorSource.Where(it => it.IsFull).Select(sel => new ItemAcceleratorBase(sel.Id, itemAccelerator.Id)).ToList();

                // maxPosValue is the candidate with the smallest positive AvailableIndex, and
                // minPosValue the one with the negative AvailableIndex closest to zero. A
                // candidate whose index is zero falls in neither group.
                var maxPosValue = titems.Where(it => it.AvailableIndex > 0).OrderBy(or => or.AvailableIndex).FirstOrDefault();
                var minPosValue = titems.Where(it => it.AvailableIndex < 0).OrderByDescending(or => or.AvailableIndex).FirstOrDefault();

                // If no full item exists on either side, itemAccelerator stays the tapped item.
                // The header search then uses its own Description.
                if (maxPosValue != null && minPosValue == null)
                {
                    itemAccelerator = AcceleratorSource.First(it => it.Id == maxPosValue.Id);
                }
                else if (minPosValue != null && maxPosValue == null)
                {
                    itemAccelerator = AcceleratorSource.First(it => it.Id == minPosValue.Id);
                }
                else if (maxPosValue != null && minPosValue != null)
                {
                    // Picks the side whose AvailableIndex is closer to zero; a tie goes to the
                    // negative side. For example, -2 against 3 picks minPosValue, and -3 against 3
                    // also picks minPosValue.
                    var indexToFind = Math.Abs(minPosValue.AvailableIndex) <= Math.Abs(maxPosValue.AvailableIndex) ? minPosValue.Id : maxPosValue.Id;
                    itemAccelerator = AcceleratorSource.First(it => it.Id == indexToFind);
                }
            }

            var itemsSource = ItemsSource as Collection<Identity>;
            if (itemsSource != null)
            {
                // Only group-name rows are searched, comparing names in upper case so the match
                // ignores case. A row with a null GroupName never matches, and if no row matches
                // the list does not scroll.
                var toSearchItem = itemsSource.Where(it => it.IsGroupName).FirstOrDefault(it =>
                                    it.GroupName?.ToUpper() == itemAccelerator.Description.ToUpper());
                if (toSearchItem != null)
                    WKList.ScrollTo(toSearchItem, ScrollToPosition.Start, false);
            }
        }
        return Task.CompletedTask;
    }

    /// <summary>
    /// Any change of what the list shows lays it out again.
    /// </summary>
    static void Refresh(BindableObject bindable, object oldValue, object newValue)
    {
        (bindable as WKSfListView)?.InvalidateLayout();
    }

    static void OnEmptyViewTemplateChanged(BindableObject bindable, object oldValue, object newValue)
    {
    }

    /// <summary>
    /// The authorization service is resolved again on each change. IsAuthorized is overwritten only
    /// for a non-empty claim, so clearing the claim keeps the last answer.
    /// </summary>
    static void OnAuthorizationChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (newValue is string strNewValue && !string.IsNullOrEmpty(strNewValue))
        {
            var authorizationService = ServiceHost.Services.Resolve<IAuthorizationService>();
            (bindable as WKSfListView).IsAuthorized = authorizationService.Contains(strNewValue);
        }
    }

    /// <summary>
    /// Reads all three values from the bindable object instead of using newValue, since any one of
    /// the three properties may be the one that changed.
    /// </summary>
    static void UpdateIsFilteredChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var showSkeletonTopMargin = (bool)bindable.GetValue(ShowSkeletonTopMarginProperty);
        var isFiltered = (bool)bindable.GetValue(IsFilteredProperty);
        var havePills = (bool)bindable.GetValue(HavePillsProperty);
        (bindable as WKSfListView).SkeletonGrid.Margin = GetSkeletonTopMargin(showSkeletonTopMargin, havePills, isFiltered);
    }
    /// <summary>
    /// Top margin for the skeleton: 56 with pills and a filter, 46 with pills and no filter, and 49
    /// without pills whether filtered or not. When ShowSkeletonTopMargin is false the margin is 0
    /// whatever the other two values are.
    /// </summary>
    static Thickness GetSkeletonTopMargin(bool showSkeletonTopMargin, bool havePills, bool isFiltered)
    {
        if (showSkeletonTopMargin)
        {
            if (havePills && isFiltered)
            {
                return new Thickness(0, 56, 0, 0);
            }
            else if (havePills && !isFiltered)
            {
                return new Thickness(0, 46, 0, 0);
            }
            else
                return new Thickness(0, 49, 0, 0);
        }
        else
            return new Thickness(0, 0, 0, 0);
    }
}
