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
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
  public partial class WKDevExpressCollectionView : ContentView
  {
    private readonly double millisecAcceleratorVisibility = 1000d;

    /// <summary>
    /// DOCUMENTATION:
    /// <see cref="https://stackoverflow.com/a/70973262"/>
    /// </summary>
    private readonly System.Timers.Timer timer = new();

    public DataTemplate ItemTemplate
    {
      get => (DataTemplate)GetValue(ItemTemplateProperty);
      set => SetValue(ItemTemplateProperty, value);
    }
    public DataTemplate EmptyViewTemplate
    {
      get => (DataTemplate)GetValue(EmptyViewTemplateProperty);
      set => SetValue(EmptyViewTemplateProperty, value);
    }
    public DataTemplate HeaderTemplate
    {
      get => (DataTemplate)GetValue(HeaderTemplateProperty);
      set => SetValue(HeaderTemplateProperty, value);
    }
    public DataTemplate FooterTemplate
    {
      get => (DataTemplate)GetValue(FooterTemplateProperty);
      set => SetValue(FooterTemplateProperty, value);
    }
    public bool IsShowAccelerator
    {
      get => (bool)GetValue(IsShowAcceleratorProperty);
      set => SetValue(IsShowAcceleratorProperty, value);
    }
    public IEnumerable<ItemAcceleratorBase> AcceleratorSource
    {
      get => (IEnumerable<ItemAcceleratorBase>)GetValue(AcceleratorSourceProperty);
      set => SetValue(AcceleratorSourceProperty, value);
    }
    public IAsyncRelayCommand<object> AcceleratorCommand
    {
      get => (IAsyncRelayCommand<object>)GetValue(AcceleratorCommandProperty);
      set => SetValue(AcceleratorCommandProperty, value);
    }
    public string CharAcceleratorInfo
    {
      get => (string)GetValue(CharAcceleratorInfoProperty);
      set => SetValue(CharAcceleratorInfoProperty, value);
    }
    public bool IsVisibleAcceleratorInfo
    {
      get => (bool)GetValue(IsVisibleAcceleratorInfoProperty);
      set => SetValue(IsVisibleAcceleratorInfoProperty, value);
    }

    /// <remarks>
    /// This property contains the value of whether or not the active user has access to the specified claims in the <c>AuthorizationClaim</c> property.
    /// </remarks>
    public bool IsAuthorized
    {
      get => (bool)GetValue(IsAuthorizedProperty);
      set => SetValue(IsAuthorizedProperty, value);
    }

    /// <remarks>
    /// This property contains the value of the authorization claims to be consulted by the active user to be able to see this control.
    /// </remarks>
    public string AuthorizationClaim
    {
      get => (string)GetValue(AuthorizationClaimProperty);
      set => SetValue(AuthorizationClaimProperty, value);
    }

    public string UnauthorizedMessage
    {
      get { return (string)GetValue(UnauthorizedMessageProperty); }
      set { SetValue(UnauthorizedMessageProperty, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the page is busy.
    /// </summary>
    /// <remarks>This bindable property is for activity indicator use.</remarks>
    public bool IsBusy
    {
      get => (bool)GetValue(IsBusyProperty);
      set => SetValue(IsBusyProperty, value);
    }

    /// <summary>
    /// Required to display as a list component in a screen
    /// </summary>
    /// <remarks>
    /// <code>
    /// CustomStyle =
    /// new
    /// {
    ///   IsGroupBy = bool?, // Set <c>True</c> to show the item list grouped by identity category
    ///   IsGroupHeader = bool?, // Set <c>True</c> to show the grouped item list header for each item in the loaded collection
    ///   IsGroupFooter = bool?, // Set <c>True</c> to show the grouped item list footer for each item in the loaded collection
    ///   IsSplitItemSeperatorStyle = bool?, // Set <c>True</c> to show separator lines between each item in the list in addition to that lines required by the group header or footer
    ///   IsShowCheckButton = bool,
    ///   IsShowEyeButton = bool,
    ///   IsShowFloatButton = bool,
    ///   IsShowListFilterButton = bool,
    ///   IsShowFilterHeader = bool,
    ///   IsSwipeFavorite = bool?,
    ///   IsSwipeShare = bool?,
    ///   IsSwipeDelete = bool?,
    ///   IsShowAccelerator = bool?,
    ///   IsFlexLayout = bool?
    /// }
    /// </code>
    /// </remarks>
    public object CustomStyle
    {
      get { return GetValue(CustomStyleProperty); }
      set { SetValue(CustomStyleProperty, value); }
    }

    /// <summary>
    /// Gets or sets the item source for the collection/list.
    /// </summary>
    public IEnumerable<object> ItemsSource
    {
      get => (IEnumerable<object>)GetValue(ItemsSourceProperty);
      set => SetValue(ItemsSourceProperty, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether loading more items is enabled.
    /// </summary>
    public bool IsLoadMoreCommand
    {
      get => (bool)GetValue(IsLoadMoreCommandProperty);
      set => SetValue(IsLoadMoreCommandProperty, value);
    }

    /// <summary>
    /// Command used internally to load more items.
    /// </summary>
    public IAsyncRelayCommand LoadMoreInternalCommand
    {
      get => (IAsyncRelayCommand)GetValue(LoadMoreInternalCommandProperty);
      set => SetValue(LoadMoreInternalCommandProperty, value);
    }

    /// <summary>
    /// Gets or set the commmand to be invoked when the list has been scrolled to the end.
    /// </summary>
    public IAsyncRelayCommand LoadMoreCommand
    {
      get => (IAsyncRelayCommand)GetValue(LoadMoreCommandProperty);
      set => SetValue(LoadMoreCommandProperty, value);
    }

    /// <summary>
    /// Gets or sets if the list is filtered. Used to display the positioning of the list.
    /// </summary>
    public bool IsFiltered
    {
      get => (bool)GetValue(IsFilteredProperty);
      set => SetValue(IsFilteredProperty, value);
    }

    public bool ShowSkeletonTopMargin
    {
      get => (bool)GetValue(ShowSkeletonTopMarginProperty);
      set => SetValue(ShowSkeletonTopMarginProperty, value);
    }

    public bool HavePills
    {
      get => (bool)GetValue(HavePillsProperty);
      set => SetValue(HavePillsProperty, value);
    }

    public WKDevExpressCollectionView()
    {
      InitializeComponent();

      AcceleratorCommand = new AsyncRelayCommand<object>(AcceleratorAsync);

      // The command can run only while IsLoadMoreCommand is true. Its CanExecute is read when it
      // is queried, so a change to IsLoadMoreCommand does not by itself raise CanExecuteChanged.
      LoadMoreInternalCommand = new AsyncRelayCommand(LoadMoreAsync, () => IsLoadMoreCommand);

      // The interval is also reset on each tap, so the timer always runs for one second.
      timer.Interval = millisecAcceleratorVisibility;
      timer.Elapsed += ElapsedTimeAccelerator;
    }

    /// <summary>
    /// Forwards to the consumer's LoadMoreCommand and does nothing if that command is unset.
    /// </summary>
    private async Task LoadMoreAsync()
    {
      if (LoadMoreCommand != null)
      {
        await LoadMoreCommand.ExecuteAsync(null);
      }
    }

    private void WKDevExpressCollectionView_ScrollStateChanged(object sender, Syncfusion.ListView.XForms.ScrollStateChangedEventArgs e)
    {
      // A scroll while the bubble is already hidden drops the stale letter highlight and stops any
      // pending timer. Nothing happens while the bubble is still showing.
      if (IsShowAccelerator && IsVisibleAcceleratorInfo == false)
      {
        // Needs AcceleratorSource to be set whenever IsShowAccelerator is true; a null source
        // throws here.
        ItemAcceleratorBase? selectedAccelerator = AcceleratorSource.FirstOrDefault(it => it.IsSelected);
        if (selectedAccelerator != null)
        {
          selectedAccelerator.IsSelected = false;
          IsVisibleAcceleratorInfo = false;

          timer.Stop();
        }
      }
    }

    /// <summary>
    /// This runs on a System.Timers thread pool thread, not the UI thread, and hides the bubble
    /// on the UI thread once a second has passed.
    /// </summary>
    private void ElapsedTimeAccelerator(object? sender, ElapsedEventArgs e)
    {
      Device.BeginInvokeOnMainThread(() =>
      {
        IsVisibleAcceleratorInfo = false;
        timer.Stop();
      });
    }

    private Task AcceleratorAsync(object obj)
    {
      if (obj is ItemAcceleratorBase itemAccelerator)
      {
        string info = itemAccelerator.Description;

        var fromY = 0.035;
        var toY = 0.84;
        // Maps the letter's Id linearly onto a relative Y between 0.035 and 0.84. With 27
        // accelerators and Id 13: (0.84 - 0.035) / 26 * 13 = 0.4025, so the bubble sits at about
        // 0.4375. A source with a single item divides by zero and gives a non-finite position.
        var avgY = (toY - fromY) / (AcceleratorSource.Count() - 1) * itemAccelerator.Id;
        var newPosY = fromY + avgY;

        AbsoluteLayout.SetLayoutBounds(GridAcceleratorInfo, new Rectangle(0.8, newPosY, 60, 60));

        CharAcceleratorInfo = info;
        IsVisibleAcceleratorInfo = true;
        // Restarting the timer on each tap keeps the bubble visible for one full second after the
        // most recent tap.
        timer.Interval = millisecAcceleratorVisibility;
        timer.Start();

        // Marks only the tapped letter as selected, not the substituted one, so the highlight
        // stays on the letter the user touched.
        AcceleratorSource.ForEach(it => it.IsSelected = it.Id == itemAccelerator.Id);

        if (!itemAccelerator.IsFull)
        {
          // When the tapped letter has no items, each filled group is rebuilt with its signed
          // distance to the tapped Id, so positive values lie after the tapped letter and negative
          // values before it.
          var reducedItemsToPosNegAvailableIndex =
              AcceleratorSource
                  .Where(it => it.IsFull)
                  .Select(sel => new ItemAcceleratorBase(sel.Id, itemAccelerator.Id))
                  .ToList();

          // Picks the nearest filled group after the tapped letter (smallest positive distance)
          // and the nearest before it (negative distance closest to zero). A distance of zero is
          // never chosen, so a full group with the same Id is skipped.
          var maxPosValue = reducedItemsToPosNegAvailableIndex.Where(it => it.AvailableIndex > 0).OrderBy(or => or.AvailableIndex).FirstOrDefault();
          var minPosValue = reducedItemsToPosNegAvailableIndex.Where(it => it.AvailableIndex < 0).OrderByDescending(or => or.AvailableIndex).FirstOrDefault();

          // When no filled group exists on either side, itemAccelerator stays the tapped, empty
          // letter and the group lookup below finds nothing to scroll to.
          if (maxPosValue != null && minPosValue == null)
          {
            itemAccelerator = AcceleratorSource.First(it => it.Id == maxPosValue.Id);
          }
          else if (minPosValue != null && maxPosValue == null)
          {
            itemAccelerator = AcceleratorSource.First(it => it.Id == minPosValue.Id);
          }
          else if (maxPosValue?.AvailableIndex != null && minPosValue?.AvailableIndex != null)
          {
            // On a tie the earlier group wins, because the comparison uses <=.
            var approachToActual =
                Math.Abs(minPosValue.AvailableIndex) <= Math.Abs(maxPosValue.AvailableIndex)
                    ? minPosValue.Id
                    : maxPosValue.Id;

            itemAccelerator = AcceleratorSource.First(it => it.Id == approachToActual);
          }
        }

        // Jumping only works when ItemsSource is a Collection<Identity>; any other source just
        // shows the bubble and updates the selection without scrolling.
        if (ItemsSource is Collection<Identity> idCollection)
        {
          // The group header row is matched against the letter's Description with a
          // case-insensitive comparison. Rows whose GroupName is null never match.
          Identity? identity =
              idCollection
                  .Where(it => it.IsGroupName && it.GroupName?.ToUpper() == itemAccelerator.Description.ToUpper())
                  .FirstOrDefault();

          if (identity != null)
          {
            int indexOrigal = idCollection.IndexOf(identity);
            WKList.ScrollTo(indexOrigal);
          }
        }
      }

      return Task.CompletedTask;
    }

    static void OnEmptyViewTemplateChanged(BindableObject bindable, object oldValue, object newValue)
    {
    }

    static void OnAuthorizationChanged(BindableObject bindable, object oldValue, object newValue)
    {
      // A null or empty claim leaves IsAuthorized at whatever value it already had.
      if (newValue is string claims && !string.IsNullOrEmpty(claims))
      {
        // Resolves the service each time the claim changes, so the service must be registered
        // before this property is set.
        IAuthorizationService authService = ServiceHost.Services.Resolve<IAuthorizationService>();
        ((WKDevExpressCollectionView)bindable).IsAuthorized = authService.Contains(claims);
      }
    }

    /// <summary>
    /// Shared change handler: it reads all three flags again so that changing any one of them
    /// recomputes the skeleton margin from the current state.
    /// </summary>
    private static void UpdateIsFilteredChanged(BindableObject bindable, object oldValue, object newValue)
    {
      bool showSkeletonTopMargin = (bool)bindable.GetValue(ShowSkeletonTopMarginProperty);
      bool isFiltered = (bool)bindable.GetValue(IsFilteredProperty);
      bool havePills = (bool)bindable.GetValue(HavePillsProperty);
      ((WKDevExpressCollectionView)bindable).SkeletonGrid.Margin = GetSkeletonTopMargin(showSkeletonTopMargin, havePills, isFiltered);
    }

    /// <summary>
    /// The top margin pushes the loading placeholder below the filter or pill header. It is zero
    /// whenever ShowSkeletonTopMargin is false, regardless of the other flags.
    /// </summary>
    private static Thickness GetSkeletonTopMargin(bool showSkeletonTopMargin, bool havePills, bool isFiltered)
    {
      if (showSkeletonTopMargin)
      {
        // Showing pills and button filter
        if (havePills && isFiltered)
        {
          return new Thickness(0, 56, 0, 0);
        }
        // Showing only filter button
        else if (havePills && !isFiltered)
        {
          return new Thickness(0, 46, 0, 0);
        }
        // Default margin, any button or pill are being showing
        else
        {
          return new Thickness(0, 49, 0, 0);
        }
      }
      else
      {
        return new Thickness(0, 0, 0, 0);
      }
    }
  }
}
