/*
 * Registers the bindable properties of a partial `ContentView` list control so that XAML bindings
 * and styles can set its data, templates, busy state, accelerator, load-more, authorization and
 * filter inputs. Each field is a static `BindableProperty` keyed to a CLR property of the same
 * name through `nameof`. Only `AuthorizationClaim` and `IsFiltered` attach change callbacks, so
 * writes to the other properties run no handler here.
 */
using Microsoft.Toolkit.Mvvm.Input;
using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Models;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using ContentView = Xamarin.Forms.ContentView;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class WKDevExpressCollectionView : ContentView
    {
        /// <summary>
        /// Every property here defaults to `TwoWay` binding, so a value the control writes to
        /// itself is pushed back to the bound view-model property.
        /// </summary>
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(WKDevExpressCollectionView), defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<object>), typeof(WKDevExpressCollectionView), defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// The four template properties share the same shape: they default to a null `DataTemplate`
        /// and are typed to accept a template rather than a view.
        /// </summary>
        public static readonly BindableProperty EmptyViewTemplateProperty = BindableProperty.Create(nameof(EmptyViewTemplate), typeof(DataTemplate), typeof(WKDevExpressCollectionView), default(DataTemplate), BindingMode.TwoWay);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(WKDevExpressCollectionView), default(DataTemplate), BindingMode.TwoWay);
        public static readonly BindableProperty HeaderTemplateProperty = BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(WKDevExpressCollectionView), default(DataTemplate), BindingMode.TwoWay);
        public static readonly BindableProperty FooterTemplateProperty = BindableProperty.Create(nameof(FooterTemplate), typeof(DataTemplate), typeof(WKDevExpressCollectionView), default(DataTemplate), BindingMode.TwoWay);
        public static readonly BindableProperty IsShowAcceleratorProperty = BindableProperty.Create(nameof(IsShowAccelerator), typeof(bool), typeof(WKDevExpressCollectionView), defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty CustomStyleProperty = BindableProperty.Create(nameof(CustomStyle), typeof(object), typeof(WKDevExpressCollectionView), defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// The default is given explicitly as `false`, unlike `IsBusy` and `IsShowAccelerator`,
        /// which pass no default value.
        /// </summary>
        public static readonly BindableProperty IsLoadMoreCommandProperty = BindableProperty.Create(nameof(IsLoadMoreCommand), typeof(bool), typeof(WKDevExpressCollectionView), false, BindingMode.TwoWay);
        /// <summary>
        /// This property and `LoadMoreCommand` share the `IAsyncRelayCommand` type, so either one
        /// can hold the same command object.
        /// </summary>
        public static readonly BindableProperty LoadMoreInternalCommandProperty = BindableProperty.Create(nameof(LoadMoreInternalCommand), typeof(IAsyncRelayCommand), typeof(WKDevExpressCollectionView), defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty LoadMoreCommandProperty = BindableProperty.Create(nameof(LoadMoreCommand), typeof(IAsyncRelayCommand), typeof(WKDevExpressCollectionView), defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// The accelerator items must derive from `ItemAcceleratorBase`. A collection typed to some
        /// other element type does not match the declared type.
        /// </summary>
        public static readonly BindableProperty AcceleratorSourceProperty = BindableProperty.Create(nameof(AcceleratorSource), typeof(IEnumerable<ItemAcceleratorBase>), typeof(WKDevExpressCollectionView), defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// The generic command takes an `object` parameter, so any value can be passed when it is
        /// executed.
        /// </summary>
        public static readonly BindableProperty AcceleratorCommandProperty = BindableProperty.Create(nameof(AcceleratorCommand), typeof(IAsyncRelayCommand<object>), typeof(WKDevExpressCollectionView), defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty CharAcceleratorInfoProperty = BindableProperty.Create(nameof(CharAcceleratorInfo), typeof(string), typeof(WKDevExpressCollectionView), defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty IsVisibleAcceleratorInfoProperty = BindableProperty.Create(nameof(IsVisibleAcceleratorInfo), typeof(bool), typeof(WKDevExpressCollectionView), defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// Starts as `true`, so the control counts as authorized until a binding or callback sets
        /// it to `false`.
        /// </summary>
        public static readonly BindableProperty IsAuthorizedProperty = BindableProperty.Create(nameof(IsAuthorized), typeof(bool), typeof(WKDevExpressCollectionView), true, BindingMode.TwoWay);
        /// <summary>
        /// `OnAuthorizationChanged` runs only when the new claim differs from the old one. Setting
        /// the same string twice fires it once.
        /// </summary>
        public static readonly BindableProperty AuthorizationClaimProperty = BindableProperty.Create(nameof(AuthorizationClaim), typeof(string), typeof(WKDevExpressCollectionView), null, BindingMode.TwoWay, propertyChanged: OnAuthorizationChanged);
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public static readonly BindableProperty UnauthorizedMessageProperty = BindableProperty.Create(nameof(UnauthorizedMessage), typeof(string), typeof(WKDevExpressCollectionView), "", BindingMode.TwoWay);
        /// <summary>
        /// `UpdateIsFilteredChanged` runs only when the value actually changes. With the default of
        /// `false`, setting `false` again does not call it.
        /// </summary>
        public static readonly BindableProperty IsFilteredProperty = BindableProperty.Create(nameof(IsFiltered), typeof(bool), typeof(WKDevExpressCollectionView), false, BindingMode.TwoWay, propertyChanged: UpdateIsFilteredChanged);
        /// <summary>
        /// Both this and `HavePills` start as `false`.
        /// </summary>
        public static readonly BindableProperty ShowSkeletonTopMarginProperty = BindableProperty.Create(nameof(ShowSkeletonTopMargin), typeof(bool), typeof(WKDevExpressCollectionView), false, BindingMode.TwoWay);
        public static readonly BindableProperty HavePillsProperty = BindableProperty.Create(nameof(HavePills), typeof(bool), typeof(WKDevExpressCollectionView), false, BindingMode.TwoWay);
    }
}
