/*
 * A reusable card view that passes a label, an array of User identities, an optional style and a
 * line-visibility flag to its compiled XAML layout through bindable properties, so they can be set
 * by data binding.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Legal.Mobile.Models;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CaseDetailsIdentitiesCardsView : ContentView
    {
        /// <summary>
        /// Defaults to an empty string, so Label reads empty rather than null until it is set.
        /// </summary>
        public static BindableProperty LabelProperty = BindableProperty.Create(
            nameof(Label), typeof(string), typeof(CaseDetailsIdentitiesCardsView), string.Empty);
        /// <summary>
        /// No default value is given, so Identities reads null until it is assigned.
        /// </summary>
        public static BindableProperty IdentitiesProperty = BindableProperty.Create(
            nameof(Identities), typeof(User[]), typeof(CaseDetailsIdentitiesCardsView));
        public static BindableProperty CustomStyleProperty = BindableProperty.Create(
            nameof(CustomStyle), typeof(Style), typeof(CaseDetailsIdentitiesCardsView));
        public static BindableProperty ShowLineProperty = BindableProperty.Create(
            nameof(ShowLine), typeof(bool), typeof(CaseDetailsIdentitiesCardsView), true);

        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        /// <summary>
        /// Typed as object, but the getter casts the stored value to Style.
        /// </summary>
        public object CustomStyle
        {
            get => (Style)GetValue(CustomStyleProperty);
            set => SetValue(CustomStyleProperty, value);
        }

        public bool ShowLine
        {
            get => (bool)GetValue(ShowLineProperty);
            set => SetValue(ShowLineProperty, value);
        }

        public User[] Identities
        {
            get => (User[])GetValue(IdentitiesProperty);
            set => SetValue(IdentitiesProperty, value);
        }                       

        public CaseDetailsIdentitiesCardsView()
        {
			// Builds the child layout from the compiled XAML.
			InitializeComponent();
        }
    }

}
