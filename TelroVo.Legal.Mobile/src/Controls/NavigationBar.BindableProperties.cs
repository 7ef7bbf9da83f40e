using Microsoft.Toolkit.Mvvm.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    /// <summary>
    /// Control de barra de navegación
    /// </summary>
    public partial class NavigationBar : ContentView
    {
        #region Custom Bindable Properties

        #region Navigation Bar General Properties

        /// <summary>
        /// BindeableProperty para título
        /// </summary>
        public static BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(NavigationBar), default(string));

        /// <summary>
        /// BindeableProperty para subtítulo
        /// </summary>
        public static BindableProperty SubTitleProperty = BindableProperty.Create(nameof(SubTitle), typeof(string), typeof(NavigationBar), default(string));

        /// <summary>
        /// BindeableProperty para estilo de título
        /// </summary>
        public static BindableProperty StyleTitleProperty = BindableProperty.Create(nameof(StyleTitle), typeof(object), typeof(NavigationBar), default(object));

        /// <summary>
        /// BindeableProperty para estilo de subtítulo
        /// </summary>
        public static BindableProperty StyleSubTitleProperty = BindableProperty.Create(nameof(StyleSubTitle), typeof(object), typeof(NavigationBar), default(object));

        /// <summary>
        /// BindeableProperty para el botón de atrás
        /// </summary>
        public static BindableProperty HiddenBackButtonProperty = BindableProperty.Create(nameof(HiddenBackButton), typeof(bool), typeof(NavigationBar), true);

        /// <summary>
        /// BindeableProperty para el ícono de búsqueda
        /// </summary>
        public static BindableProperty ShowSearchIconProperty = BindableProperty.Create(nameof(ShowSearchIcon), typeof(bool), typeof(NavigationBar), false);

        /// <summary>
        /// BindeableProperty para el ícono de alarma
        /// </summary>
        public static BindableProperty ShowAlarmIconProperty = BindableProperty.Create(nameof(ShowAlarmIcon), typeof(bool), typeof(NavigationBar), false);

        /// <summary>
        /// BindeableProperty para la barra de búsqueda
        /// </summary>
        public static BindableProperty ShowSearchBarProperty = BindableProperty.Create(nameof(ShowSearchBar), typeof(bool), typeof(NavigationBar), false);

        /// <summary>
        /// BindeableProperty para el logo
        /// </summary>
        public static BindableProperty IsLogoVisibleProperty = BindableProperty.Create(nameof(IsLogoVisible), typeof(bool), typeof(NavigationBar), true);

        /// <summary>
        /// BindeableProperty para el avatar
        /// </summary>
        public static BindableProperty IsAvatarVisibleProperty = BindableProperty.Create(nameof(IsAvatarVisible), typeof(bool), typeof(NavigationBar), true);

        /// <summary>
        /// BindeableProperty botón derecho
        /// </summary>
        public static BindableProperty IsRightButtonVisibleProperty = BindableProperty.Create(nameof(IsRightButtonVisible), typeof(bool), typeof(NavigationBar), false);

        /// <summary>
        /// BindeableProperty subtítulo
        /// </summary>
        public static BindableProperty IsSubTitleVisibleProperty = BindableProperty.Create(nameof(IsSubTitleVisible), typeof(bool), typeof(NavigationBar), false);

        /// <summary>
        /// BindeableProperty estilo del botón derecho
        /// </summary>
        public static BindableProperty StyleRightButtonProperty = BindableProperty.Create(nameof(StyleRightButton), typeof(object), typeof(NavigationBar), default(object));

        /// <summary>
        /// BindeableProperty comando del botón derecho
        /// </summary>
        public static BindableProperty RightButtonCommandProperty = BindableProperty.Create(nameof(RightButtonCommand), typeof(IAsyncRelayCommand), typeof(NavigationBar));

        /// <summary>
        /// BindeableProperty comando para abrir la búsqueda
        /// </summary>
        public static BindableProperty OpenSearchCommandProperty = BindableProperty.Create(nameof(OpenSearchCommand), typeof(IAsyncRelayCommand), typeof(NavigationBar));

        /// <summary>
        /// BindeableProperty comando para abrir el avetencias
        /// </summary>
        public static BindableProperty OpenShowAlarmCommandProperty = BindableProperty.Create(nameof(OpenShowAlarmCommand), typeof(IAsyncRelayCommand), typeof(NavigationBar));
        #endregion

        #region Search Navigation Bar Properties

        /// <summary>
        /// BindeableProperty para el botón de atrás de la barra de búsqueda
        /// </summary>
        public static BindableProperty HiddenSearchBackButtonProperty = BindableProperty.Create(nameof(HiddenSearchBackButton), typeof(bool), typeof(NavigationBar), false);

        /// <summary>
        /// BindeableProperty de activación de búsqueda
        /// </summary>
        public static BindableProperty IsSearchingProperty = BindableProperty.Create(nameof(IsSearching), typeof(bool), typeof(NavigationBar), true);

        /// <summary>
        /// BindeableProperty para el focus de la barra de búsqueda
        /// </summary>
        public static BindableProperty IsFocusedSearchBarProperty = BindableProperty.Create(nameof(IsFocusedSearchBar), typeof(bool), typeof(NavigationBar), false);

        /// <summary>
        /// BindeableProperty para el placeholder de la barra de búsqueda
        /// </summary>
        public static BindableProperty PlaceholderSearchTextProperty = BindableProperty.Create(nameof(PlaceholderSearchText), typeof(string), typeof(NavigationBar), default(string));

        /// <summary>
        /// BindeableProperty para el texto de la barra de búsqueda
        /// </summary>
        public static BindableProperty SearchTextProperty = BindableProperty.Create(nameof(SearchText), typeof(string), typeof(NavigationBar), default(string));

        /// <summary>
        /// BindeableProperty del comando de cambio de texto
        /// </summary>
        public static BindableProperty SearchTextChangedCommadProperty = BindableProperty.Create(nameof(SearchTextChangedCommad), typeof(IAsyncRelayCommand), typeof(NavigationBar));

        /// <summary>
        /// BindeableProperty del comando para buscar
        /// </summary>
        public static BindableProperty SearchTextFocusedCommandProperty = BindableProperty.Create(nameof(SearchTextFocusedCommand), typeof(IAsyncRelayCommand), typeof(NavigationBar));

        /// <summary>
        /// BindeableProperty del comando unfocus de barra de búsqueda
        /// </summary>
        public static BindableProperty SearchTextUnfocusedCommandProperty = BindableProperty.Create(nameof(SearchTextUnfocusedCommand), typeof(IAsyncRelayCommand), typeof(NavigationBar));

        /// <summary>
        /// BindeableProperty del comando para limpiar texto
        /// </summary>
        public static BindableProperty ClearSearchTextCommandProperty = BindableProperty.Create(nameof(ClearSearchTextCommand), typeof(IAsyncRelayCommand), typeof(NavigationBar));

        /// <summary>
        /// BindeableProperty del comando para confirmar texto a buscar
        /// </summary>
        public static BindableProperty ConfirmSearchTextCommandProperty = BindableProperty.Create(nameof(ConfirmSearchTextCommand), typeof(IAsyncRelayCommand), typeof(NavigationBar));

        /// <summary>
        /// BindeableProperty del comando del botón de atrás
        /// </summary>
        public static BindableProperty BackButtonCommandProperty = BindableProperty.Create(nameof(BackButtonCommand), typeof(IAsyncRelayCommand), typeof(NavigationBar));

        #endregion

        #endregion
    }
}
