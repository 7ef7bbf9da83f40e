/*
 * Declares the bindable properties of a searchable list control built as a ContentView. The
 * properties cover the item source (flat or grouped), the templates, a threshold and command for
 * nearing the end of the list, a letter accelerator, authorization, busy and search state, the
 * search bar's commands and header buttons. Some properties register a change callback that runs
 * when their value changes. The others only hold a value until it is read or bound. Properties
 * declared with a command type accept only that interface, so the bound view model must expose
 * those commands as that type.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class WKSearchListView : ContentView
    {
        /// <summary>
        /// Holds the busy flag. There is no default or callback, so it starts as false and a change
        /// triggers no code of its own.
        /// </summary>
        public static BindableProperty IsBusyProperty = BindableProperty.Create(
            nameof(IsBusy),
            typeof(bool),
            typeof(WKSearchListView));
        /// <summary>
        /// The source is declared as object, so any value passes the type check, unlike
        /// ItemsGroupSource below. UpdateSourceChanged runs on each change, including a change to
        /// null.
        /// </summary>
        public static BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource),
            returnType: typeof(object),
            declaringType: typeof(WKSearchListView),
            propertyChanged: UpdateSourceChanged);
        /// <summary>
        /// Declared as IEnumerable&lt;object&gt;, so a value must be an enumerable of reference
        /// types. An enumerable of value types such as int does not match through covariance.
        /// UpdateGroupSourceChanged runs on each change.
        /// </summary>
        public static BindableProperty ItemsGroupSourceProperty = BindableProperty.Create(
            nameof(ItemsGroupSource),
            returnType: typeof(IEnumerable<object>),
            declaringType: typeof(WKSearchListView),
            propertyChanged: UpdateGroupSourceChanged);
        /// <summary>
        /// Reaches the control through EmptyViewTemplateChanged rather than only through a binding,
        /// so replacing the template at runtime takes effect through that callback.
        /// </summary>
        public static BindableProperty EmptyViewTemplateProperty = BindableProperty.Create(
            nameof(EmptyViewTemplate),
            returnType: typeof(DataTemplate),
            declaringType: typeof(WKSearchListView),
            propertyChanged: EmptyViewTemplateChanged);

        /// <summary>
        /// Each item template change goes through ItemTemplateChanged. The default is null until a
        /// template is assigned.
        /// </summary>
        public static BindableProperty ItemTemplateProperty = BindableProperty.Create(
            nameof(ItemTemplate),
            returnType: typeof(DataTemplate),
            declaringType: typeof(WKSearchListView),
            propertyChanged: ItemTemplateChanged);

        /// <summary>
        /// HeaderTemplateChanged runs whenever the header template is replaced, including when it
        /// is cleared to null.
        /// </summary>
        public static BindableProperty HeaderTemplateProperty = BindableProperty.Create(
            nameof(HeaderTemplate),
            returnType: typeof(DataTemplate),
            declaringType: typeof(WKSearchListView),
            propertyChanged: HeaderTemplateChanged);

        /// <summary>
        /// FooterTemplateChanged runs whenever the footer template is replaced, including when it
        /// is cleared to null.
        /// </summary>
        public static BindableProperty FooterTemplateProperty = BindableProperty.Create(
            nameof(FooterTemplate),
            returnType: typeof(DataTemplate),
            declaringType: typeof(WKSearchListView),
            propertyChanged: FooterTemplateChanged);

        /// <summary>
        /// Starts as false, the bool default. UpdateGroupedChanged runs only when the value
        /// actually flips, not when the same value is set again.
        /// </summary>
        public static BindableProperty IsGroupedProperty = BindableProperty.Create(
            nameof(IsGrouped),
            returnType: typeof(bool),
            declaringType: typeof(WKSearchListView),
            propertyChanged: UpdateGroupedChanged);

        /// <summary>
        /// Has no change callback, unlike the item, header and footer templates. A new group header
        /// template is picked up only where this value is read or bound.
        /// </summary>
        public static BindableProperty GroupHeaderTemplateProperty = BindableProperty.Create(
            nameof(GroupHeaderTemplate),
            returnType: typeof(DataTemplate),
            declaringType: typeof(WKSearchListView));

        /// <summary>
        /// Like the group header template, this has no change callback, so a replacement is seen
        /// only where the value is read or bound.
        /// </summary>
        public static BindableProperty GroupFooterTemplateProperty = BindableProperty.Create(
            nameof(GroupFooterTemplate),
            returnType: typeof(DataTemplate),
            declaringType: typeof(WKSearchListView));

        /// <summary>
        /// Typed as object, so any style-like value is accepted without a type check. It has no
        /// callback.
        /// </summary>
        public static BindableProperty CustomStyleProperty = BindableProperty.Create(
            nameof(CustomStyle),
            returnType: typeof(object),
            declaringType: typeof(WKSearchListView));

        /// <summary>
        /// Defaults to -1 rather than 0. This keeps an unset threshold distinct from a threshold of
        /// zero remaining items.
        /// </summary>
        public static BindableProperty RemainingItemsThresholdProperty = BindableProperty.Create(
            nameof(RemainingItemsThreshold),
            returnType: typeof(int),
            declaringType: typeof(WKSearchListView),
            defaultValue: -1);

        /// <summary>
        /// Declared as IAsyncRelayCommand, so a bound command must implement that interface. A
        /// plain ICommand does not match the declared type.
        /// </summary>
        public static BindableProperty RemainingItemsThresholdReachedCommandProperty = BindableProperty.Create(
            nameof(RemainingItemsThresholdReachedCommand),
            returnType: typeof(IAsyncRelayCommand),
            declaringType: typeof(WKSearchListView));

        /// <summary>
        /// Propiedad que sirve para agregar el acelerador de letras al control WKSearchListView 
        /// para ello seteamos dicha propiedad con <see cref="ItemAcceleratorBase"/>
        /// del viewModal
        /// </summary>
        public static BindableProperty AcceleratorSourceProperty = BindableProperty.Create(
            nameof(AcceleratorSource),
            returnType: typeof(IEnumerable<ItemAcceleratorBase>),
            declaringType: typeof(WKSearchListView));

        /// <summary>
        /// Comando que se ejecuta desde el acelerador.
        /// </summary>
        public static BindableProperty AcceleratorCommandProperty = BindableProperty.Create(
            nameof(AcceleratorCommand),
            returnType: typeof(IAsyncRelayCommand<object>),
            declaringType: typeof(WKSearchListView));




        /// <summary>
        /// Almacenara la categoria por la cual se navega en el accelerador
        /// </summary>
        public static BindableProperty CharAcceleratorInfoProperty = BindableProperty.Create(
            nameof(CharAcceleratorInfo),
            returnType: typeof(string),
            declaringType: typeof(WKSearchListView));

        /// <summary>
        /// Visibilidad de la informacion del acelerador, por defecto es false.
        /// </summary>
        public static BindableProperty IsVisibleAcceleratorInfoProperty = BindableProperty.Create(
            nameof(IsVisibleAcceleratorInfo),
            returnType: typeof(bool),
            declaringType: typeof(WKSearchListView));

        #region Authorization Properties

        /// <summary>
        /// Defaults to true, so the control counts as authorized until something sets this to
        /// false. It has no callback of its own.
        /// </summary>
        public static BindableProperty IsAuthorizedProperty =
            BindableProperty.Create(nameof(IsAuthorized),
                                    typeof(bool),
                                    typeof(WKSearchListView),
                                    true);
        /// <summary>
        /// Default is null. OnAuthorizationChanged runs when the claim string changes, so setting
        /// the same claim again triggers nothing.
        /// </summary>
        public static BindableProperty AuthorizationClaimProperty =
            BindableProperty.Create(nameof(AuthorizationClaim),
                                    typeof(string),
                                    typeof(WKSearchListView),
                                    default(string),
                                    propertyChanged: OnAuthorizationChanged);
        /// <summary>
        /// Defaults to an empty string rather than null, so reading it without a binding yields a
        /// non-null string. It has no callback.
        /// </summary>
        public static BindableProperty UnauthorizedMessageProperty =
            BindableProperty.Create(nameof(UnauthorizedMessage),
                                    typeof(string),
                                    typeof(WKSearchListView),
                                    "");
        #endregion

        /// <summary>
        /// The explicit false default matches the bool default. UpdateIsFilteredChanged runs only
        /// on a real change between true and false.
        /// </summary>
        public static BindableProperty IsFilteredProperty = BindableProperty.Create(
           nameof(IsFiltered),
           returnType: typeof(bool),
           declaringType: typeof(WKSearchListView),
           defaultValue: false,
           propertyChanged: UpdateIsFilteredChanged);
        /// <summary>
        /// Plain flag defaulting to false with no callback. Its effect depends only on where it is
        /// bound.
        /// </summary>
        public static BindableProperty ShowSkeletonTopMarginProperty =  BindableProperty.Create(
            nameof(ShowSkeletonTopMargin),
            returnType: typeof(bool),
            declaringType: typeof(WKSearchListView),
            defaultValue: false);

        /// <summary>
        /// Plain flag defaulting to false with no callback.
        /// </summary>
        public static BindableProperty HavePillsProperty = BindableProperty.Create(
            nameof(HavePills),
            returnType: typeof(bool),
            declaringType: typeof(WKSearchListView),
            defaultValue: false);

        /// <summary>
        /// Plain flag defaulting to false with no callback.
        /// </summary>
        public static BindableProperty HiddenSearchBackButtonProperty = BindableProperty.Create(
            nameof(HiddenSearchBackButton),
            returnType: typeof(bool),
            declaringType: typeof(WKSearchListView),
            defaultValue: false);

        /// <summary>
        /// Unlike the other flags in this group, this one defaults to true. A control with no
        /// binding therefore starts in the searching state.
        /// </summary>
        public static BindableProperty IsSearchingProperty = BindableProperty.Create(
            nameof(IsSearching),
            returnType: typeof(bool),
            declaringType: typeof(WKSearchListView),
            defaultValue: true);
        
        /// <summary>
        /// Defaults to false, so the list's own search bar state is off unless a value is set.
        /// </summary>
        public static BindableProperty ShowListSearchBarProperty = BindableProperty.Create(
            nameof(ShowListSearchBar),
            returnType: typeof(bool),
            declaringType: typeof(WKSearchListView),
            defaultValue: false);

        /// <summary>
        /// Holds the placeholder text for the search bar. It defaults to null and has no callback.
        /// </summary>
        public static BindableProperty PlaceholderSearchTextProperty = BindableProperty.Create(
            nameof(PlaceholderSearchText),
            returnType: typeof(string),
            declaringType: typeof(WKSearchListView));

        /// <summary>
        ///  Delegado para el evento onchange en el control de barra de busqueda <see cref="WKSearchListView"/> 
        ///  el control es para busqueda instantanea
        /// </summary>
        public static BindableProperty SearchTextListChangedCommadProperty = BindableProperty.Create(
           nameof(SearchTextListChangedCommad),
           returnType: typeof(IAsyncRelayCommand),
           declaringType: typeof(WKSearchListView));

        /// <summary>
        ///  Delegado para el evento de foco en el control de barra de busqueda <see cref="WKSearchListView"/> 
        /// </summary>
        public static BindableProperty SearchTextListFocusedCommandProperty = BindableProperty.Create(
           nameof(SearchTextListFocusedCommand),
           returnType: typeof(IAsyncRelayCommand),
           declaringType: typeof(WKSearchListView));

        /// <summary>
        /// Delegado para el evento de perdida de foco en el control de barra de busqueda
        /// <see cref="WKSearchListView"/>
        /// </summary>
        public static BindableProperty SearchTextListUnfocusedCommandProperty = BindableProperty.Create(
           nameof(SearchTextListUnfocusedCommand),
           returnType: typeof(IAsyncRelayCommand),
           declaringType: typeof(WKSearchListView));


        /// <summary>
        /// Declared without a binding mode, so it uses the default one-way mode. Text typed into
        /// the control does not flow back to a view model unless the binding itself asks for
        /// two-way mode.
        /// </summary>
        public static BindableProperty SearchTextListProperty = BindableProperty.Create(
           nameof(SearchTextList),
           returnType: typeof(string),
           declaringType: typeof(WKSearchListView));


        /// <summary>
        /// delgado que limpia el control de barra de busqueda <see cref="WKSearchListView"/> para
        /// que realice una busqueda institantanea
        /// </summary>
        public static BindableProperty ClearSearchTextCommandProperty = BindableProperty.Create(
           nameof(ClearSearchTextCommand),
           returnType: typeof(IAsyncRelayCommand),
           declaringType: typeof(WKSearchListView));

        /// <summary>
        /// delgado que confirma el texto de la barra de busqueda <see cref="WKSearchListView"/>
        /// </summary>
        public static BindableProperty ConfirmSearchTextCommandProperty = BindableProperty.Create(
           nameof(ConfirmSearchTextCommand),
           returnType: typeof(IAsyncRelayCommand),
           declaringType: typeof(WKSearchListView));

        /// <summary>
        /// Delgado que regresara el el detalle de una lista o un catalogo
        /// en <see cref="WKSearchListView"/>.
        /// </summary>
        public static BindableProperty BackButtonCommandProperty = BindableProperty.Create(
           nameof(BackButtonCommand),
           returnType: typeof(IAsyncRelayCommand),
           declaringType: typeof(WKSearchListView));

        /// <summary>
        /// Delgado que se usara en el boton derecho del header, que es visible unicamente cuando 
        /// <see cref="IsVisibleRightButton"/> es true.
        /// </summary>
        public static BindableProperty RightButtonCommandProperty = BindableProperty.Create(
           nameof(RightButtonCommand),
           returnType: typeof(IAsyncRelayCommand),
           declaringType: typeof(WKSearchListView));


        /// <summary>
        /// Propiedad para mostrar el botton de la derecha que
        /// apoyara para lanzar a un detalle.
        /// </summary>
        public static BindableProperty IsVisibleRightButtonProperty = BindableProperty.Create(
           nameof(IsVisibleRightButton),
           returnType: typeof(bool),
           declaringType: typeof(WKSearchListView),
           defaultValue: false);


        /// <summary>
        /// Propiedad para mostrar el icono personalizado
        /// </summary>
        public static BindableProperty RightButtonIconProperty = BindableProperty.Create(
           nameof(RightButtonIcon),
           returnType: typeof(string),
           declaringType: typeof(WKSearchListView));

    }
}
