/*
 * Declares the bindable properties of the list control so that XAML and view models can bind to
 * its data sources, templates, grouping, accelerator, authorization, filtering and layout options.
 * Every property uses two-way binding mode by default. Some properties register a static change
 * handler, which Xamarin.Forms calls with the old and new values when the stored value changes.
 * The rest only hold values for bindings to read. Each string name passed to Create should match
 * the property's name, since XAML and bindings look properties up by that name.
 */
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using Xamarin.Forms.Shapes;
using Style = Xamarin.Forms.Style;
using Color = Xamarin.Forms.Color;
using TelroVo.Legal.Mobile.Helpers;
using Microsoft.Toolkit.Mvvm.Input;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class WKListView : ContentView
    {
        /// <summary>
        /// No change handler is registered, so a change to this value runs no code in the control
        /// directly; only bindings that read it react.
        /// </summary>
        public static readonly BindableProperty IsBusyProperty =
            BindableProperty.Create("IsBusy", typeof(bool), typeof(WKListView), null, BindingMode.TwoWay, null, null, null, null, null);

        /// <summary>
        /// Typed as object rather than IEnumerable, so any value passes the type check on
        /// assignment; each change goes to UpdateSourceChanged.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
             BindableProperty.Create("ItemsSource", typeof(object), typeof(WKListView), null, BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(UpdateSourceChanged), null, null, null);

        /// <summary>
        /// Unlike ItemsSource, only values assignable to IEnumerable&lt;object&gt; are accepted;
        /// each change goes to UpdateGroupSourceChanged.
        /// </summary>
        public static readonly BindableProperty ItemsGroupSourceProperty =
             BindableProperty.Create("ItemsGroupSource", typeof(IEnumerable<object>), typeof(WKListView), null, BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(UpdateGroupSourceChanged), null, null, null);

        /// <summary>
        /// Each of the four template properties from here to FooterTemplate has its own change
        /// handler, so a template swapped at runtime reaches that handler instead of going
        /// unnoticed.
        /// </summary>
        public static readonly BindableProperty EmptyViewTemplateProperty =
             BindableProperty.Create("EmptyViewTemplate", typeof(DataTemplate), typeof(WKListView), null, BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(EmptyViewTemplateChanged), null, null, null);

        public static readonly BindableProperty ItemTemplateProperty =
             BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(WKListView), null, BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(ItemTemplateChanged), null, null, null);

        public static readonly BindableProperty HeaderTemplateProperty =
             BindableProperty.Create("HeaderTemplate", typeof(DataTemplate), typeof(WKListView), null, BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(HeaderTemplateChanged), null, null, null);

        public static readonly BindableProperty FooterTemplateProperty =
             BindableProperty.Create("FooterTemplate", typeof(DataTemplate), typeof(WKListView), null, BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(FooterTemplateChanged), null, null, null);

        /// <summary>
        /// A change to the grouping flag goes to UpdateGroupedChanged, so switching between flat
        /// and grouped display happens in that handler.
        /// </summary>
        public static readonly BindableProperty IsGroupedProperty =
         BindableProperty.Create("IsGrouped", typeof(bool), typeof(WKListView), null, BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(UpdateGroupedChanged), null, null, null);

        public static readonly BindableProperty IsShowAcceleratorProperty =
         BindableProperty.Create("IsShowAccelerator", typeof(bool), typeof(WKListView), null, BindingMode.TwoWay, null, null, null, null, null);

        /// <summary>
        /// Unlike the item, header and footer templates, the group templates have no change
        /// handler.
        /// </summary>
        public static readonly BindableProperty GroupHeaderTemplateProperty =
             BindableProperty.Create("GroupHeaderTemplate", typeof(DataTemplate), typeof(WKListView), null, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty GroupFooterTemplateProperty =
             BindableProperty.Create("GroupFooterTemplate", typeof(DataTemplate), typeof(WKListView), null, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty CustomStyleProperty =
         BindableProperty.Create("CustomStyle", typeof(object), typeof(WKListView), null, BindingMode.TwoWay, null, null, null, null, null);
      
        /// <summary>
        /// Defaults to -1 rather than 0; Xamarin.Forms' CollectionView uses -1 to mean that no
        /// remaining-items threshold is set.
        /// </summary>
        public static readonly BindableProperty RemainingItemsThresholdProperty =
                BindableProperty.Create("RemainingItemsThreshold", typeof(int), typeof(WKListView), -1, BindingMode.TwoWay, null, null, null, null, null);


        /// <summary>
        /// Typed as IAsyncRelayCommand, so a plain ICommand that does not implement it will not be
        /// accepted as the value.
        /// </summary>
        public static readonly BindableProperty RemainingItemsThresholdReachedCommandProperty =
            BindableProperty.Create("RemainingItemsThresholdReachedCommand", typeof(IAsyncRelayCommand), typeof(WKListView), null, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty AcceleratorSourceProperty =
         BindableProperty.Create("AcceleratorSource", typeof(IEnumerable<ItemAcceleratorBase>), typeof(WKListView), null, BindingMode.TwoWay, null, null, null, null, null);

        /// <summary>
        /// Typed as IAsyncRelayCommand&lt;object&gt;, so the bound command must take an object
        /// parameter.
        /// </summary>
        public static readonly BindableProperty AcceleratorCommandProperty =
                BindableProperty.Create("AcceleratorCommand", typeof(IAsyncRelayCommand<object>), typeof(WKListView), null, BindingMode.TwoWay, null, null, null, null, null);


        public static readonly BindableProperty CharAcceleratorInfoProperty =
                BindableProperty.Create("CharAcceleratorInfo", typeof(string), typeof(WKListView), null, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty IsVisibleAcceleratorInfoProperty =
                BindableProperty.Create("IsVisibleAcceleratorInfo", typeof(bool), typeof(WKListView), null, BindingMode.TwoWay, null, null, null, null, null);

        /// <summary>
        /// Defaults to true, so the control counts as authorized until something sets this to
        /// false.
        /// </summary>
        public static readonly BindableProperty IsAuthorizedProperty =
                 BindableProperty.Create("IsAuthorized", typeof(bool), typeof(WKListView), defaultValue: true, BindingMode.TwoWay, null, null, null, null, null);

        /// <summary>
        /// Only a change to the claim reaches OnAuthorizationChanged; setting IsAuthorized or
        /// UnauthorizedMessage calls no handler.
        /// </summary>
        public static readonly BindableProperty AuthorizationClaimProperty =
                    BindableProperty.Create("AuthorizationClaim", typeof(string), typeof(WKListView), null, BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(OnAuthorizationChanged), null, null, null);

        /// <summary>
        /// Defaults to an empty string instead of null, so bindings that read it receive a string
        /// even when no message is set.
        /// </summary>
        public static readonly BindableProperty UnauthorizedMessageProperty =
                      BindableProperty.Create("UnauthorizedMessage", typeof(string), typeof(WKListView), "", BindingMode.TwoWay, null, null, null, null, null);

        /// <summary>
        /// Defaults explicitly to false; changes go to UpdateIsFilteredChanged.
        /// </summary>
        public static readonly BindableProperty IsFilteredProperty =
             BindableProperty.Create("IsFiltered", typeof(bool), typeof(WKListView), false, BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(UpdateIsFilteredChanged), null, null, null);

        /// <summary>
        /// This flag and HavePills have no handler, so they take effect only through bindings that
        /// read them.
        /// </summary>
        public static readonly BindableProperty ShowSkeletonTopMarginProperty =
            BindableProperty.Create("ShowSkeletonTopMargin", typeof(bool), typeof(WKListView), default(bool), BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty HavePillsProperty =
            BindableProperty.Create("HavePills", typeof(bool), typeof(WKListView), default(bool), BindingMode.TwoWay, null, null, null, null, null);
    }
}
