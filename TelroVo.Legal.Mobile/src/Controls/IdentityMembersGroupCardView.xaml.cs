/*
 * A card view that exposes a bindable Name string, with its layout built from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IdentityMembersGroupCardView : ContentView
    {
        /// <summary>
        /// Defaults to an empty string and binds one way, so changes inside the card never flow
        /// back to the source.
        /// </summary>
        public static BindableProperty NameProperty = BindableProperty.Create(nameof(Name), typeof(string), typeof(IdentityMembersGroupCardView), string.Empty, BindingMode.OneWay, null);
        public string Name
        {
            get => (string)base.GetValue(NameProperty);
            set => base.SetValue(NameProperty, value);
        }
        public IdentityMembersGroupCardView()
        {
            // Builds the XAML-defined content; without this call the card shows nothing.
            InitializeComponent();
        }
    }
}
