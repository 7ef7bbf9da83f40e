/*
 * Declares the bindable properties of a Xamarin.Forms ContentView wrapper around a Syncfusion
 * list, so pages can bind data, templates, loading state, paging commands, accelerator data and
 * authorization text to it from XAML. Each property is a static BindableProperty registered
 * against WKSfListView, and the values are stored per instance by the Forms binding system. Only
 * AuthorizationClaim and IsFiltered register change callbacks, so only those two react on
 * assignment; the rest are read when something asks for them.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Toolkit.Mvvm.Input;
using Syncfusion.DataSource;
using Syncfusion.ListView.XForms;
using Syncfusion.ListView.XForms.Control.Helpers;
using System.Collections.Generic;
using Syncfusion.ListView.XForms.Control.Helper;
using TelroVo.Core.Mobile.Abstractions.Common;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using TelroVo.Core.Mobile.Abstractions.ViewModels;
using TelroVo.Core.Mobile.Abstractions.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class WKSfListView : ContentView
    {
        #region Bindable Properties

        /// <summary>
        /// The name string is the key that XAML bindings and styles use, so it has to stay in step
        /// with the matching public instance property.
        /// </summary>
        public static BindableProperty IsBusyProperty =
        BindableProperty.Create("IsBusy", typeof(bool), typeof(WKSfListView), null);

        public static BindableProperty ItemsSourceProperty =
        BindableProperty.Create("ItemsSource", typeof(IEnumerable<object>), typeof(WKSfListView), null);

        public static BindableProperty EmptyViewTemplateProperty =
        BindableProperty.Create("EmptyViewTemplate", typeof(DataTemplate), typeof(WKSfListView), null);

        /// <summary>
        /// Defaults to true, unlike most flags here, so a page opts out of the empty view instead
        /// of opting in.
        /// </summary>
        public static BindableProperty ShowEmtyViewProperty =
        BindableProperty.Create("ShowEmtyView", typeof(bool), typeof(WKSfListView), true);

        public static BindableProperty ItemTemplateProperty =
        BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(WKSfListView), null);

        public static BindableProperty HeaderTemplateProperty =
        BindableProperty.Create("HeaderTemplate", typeof(DataTemplate), typeof(WKSfListView), null);

        public static BindableProperty FooterTemplateProperty =
        BindableProperty.Create("FooterTemplate", typeof(DataTemplate), typeof(WKSfListView), null);

        public static BindableProperty IsShowAcceleratorProperty =
        BindableProperty.Create("IsShowAccelerator", typeof(bool), typeof(WKSfListView), null);

        public static BindableProperty CustomStyleProperty =
        BindableProperty.Create("CustomStyle", typeof(object), typeof(WKSfListView), null);

        public static BindableProperty RemainingItemsThresholdProperty =
        BindableProperty.Create("RemainingItemsThreshold", typeof(int), typeof(WKSfListView), null);

        /// <summary>
        /// Typed as IAsyncRelayCommand from the MVVM Toolkit, so a bound command must implement
        /// that async interface; a plain ICommand does not fit the declared type.
        /// </summary>
        public static BindableProperty LoadMoreInternalCommandProperty =
        BindableProperty.Create("LoadMoreInternalCommand", typeof(IAsyncRelayCommand), typeof(WKSfListView), null);

        public static BindableProperty RemainingItemsThresholdReachedCommandProperty =
        BindableProperty.Create("RemainingItemsThresholdReachedCommand", typeof(IAsyncRelayCommand), typeof(WKSfListView), null);

        /// <summary>
        /// Holds ItemAcceleratorBase items; any enumerable of that base type or a derived type can
        /// be bound.
        /// </summary>
        public static BindableProperty AcceleratorSourceProperty =
        BindableProperty.Create("AcceleratorSource", typeof(IEnumerable<ItemAcceleratorBase>), typeof(WKSfListView), null);

        /// <summary>
        /// Generic form with an object argument, so the command receives whatever parameter the
        /// invoking code passes.
        /// </summary>
        public static BindableProperty AcceleratorCommandProperty =
        BindableProperty.Create("AcceleratorCommand", typeof(IAsyncRelayCommand<object>), typeof(WKSfListView), null);

        public static BindableProperty CharAcceleratorInfoProperty =
        BindableProperty.Create("CharAcceleratorInfo", typeof(string), typeof(WKSfListView), null);

        public static BindableProperty IsVisibleAcceleratorInfoProperty =
        BindableProperty.Create("IsVisibleAcceleratorInfo", typeof(bool), typeof(WKSfListView), null);

        /// <summary>
        /// Defaults to true and has no change callback, so setting it does not by itself run any
        /// logic in this type.
        /// </summary>
        public static BindableProperty IsAuthorizedProperty =
        BindableProperty.Create(propertyName: nameof(IsAuthorized),
                                returnType: typeof(bool),
                                defaultValue: true,
                                declaringType: typeof(WKSfListView));

        /// <summary>
        /// No default is given, so the claim starts as null. OnAuthorizationChanged runs only when
        /// the value actually changes, and it is static, so it receives the bindable instance along
        /// with the old and new values.
        /// </summary>
        public static BindableProperty AuthorizationClaimProperty =
        BindableProperty.Create(propertyName: nameof(AuthorizationClaim),
                                returnType: typeof(string),
                                propertyChanged: OnAuthorizationChanged,
                                declaringType: typeof(WKSfListView));

        /// <summary>
        /// The empty-string default means bindings read "" rather than null until a page sets a
        /// title.
        /// </summary>
        public static BindableProperty TitlePageNotAuthorizedProperty =
        BindableProperty.Create(propertyName: nameof(TitlePageNotAuthorized),
                                returnType: typeof(string),
                                defaultValue: string.Empty,
                                declaringType: typeof(WKSfListView));

        public static BindableProperty UnauthorizedMessageProperty = 
        BindableProperty.Create(propertyName: nameof(UnauthorizedMessage),
                                returnType: typeof(string),
                                defaultValue: string.Empty,
                                declaringType: typeof(WKSfListView));

        /// <summary>
        /// Because the default is false, assigning false first causes no change and does not call
        /// UpdateIsFilteredChanged; only a real change to true or back triggers it.
        /// </summary>
        public static BindableProperty IsFilteredProperty = BindableProperty.Create(
           propertyName: nameof(IsFiltered),
           returnType: typeof(bool),
           declaringType: typeof(WKSfListView),
           propertyChanged: UpdateIsFilteredChanged,
           defaultValue: false);

        /// <summary>
        /// Plain flag defaulting to false, with no callback.
        /// </summary>
        public static BindableProperty ShowSkeletonTopMarginProperty = BindableProperty.Create(
           propertyName: nameof(ShowSkeletonTopMargin),
           returnType: typeof(bool),
           declaringType: typeof(WKSfListView),
           defaultValue: false);

        public static BindableProperty HavePillsProperty = BindableProperty.Create(
            propertyName: nameof(HavePills),
            returnType: typeof(bool),
            declaringType: typeof(WKSfListView),
            defaultValue: false);
        #endregion
    }
}
