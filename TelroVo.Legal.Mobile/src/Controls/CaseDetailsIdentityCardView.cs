/*
 * Lays out one row of a case details card: a text label in the left column and an IdentityCardView
 * in the right. Every setting of the inner card is bound to this view's own bindable properties,
 * so callers set or bind properties here and the inner card follows. All bindings use source:
 * this, so they work whatever BindingContext the card inherits.
 */
using TelroVo.Legal.Mobile.Models;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    /// <summary>
    /// One labelled identity of the case details card: the label on the left, the identity's
    /// name and avatar on the right.
    /// </summary>
    public class CaseDetailsIdentityCardView : ContentView
    {
        public static BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(CaseDetailsIdentityCardView), string.Empty);
        /// <summary>
        /// CustomStyle has no default value, so the avatar style handed to IdentityCardView stays
        /// null until a style is set.
        /// </summary>
        public static BindableProperty CustomStyleProperty = BindableProperty.Create(nameof(CustomStyle), typeof(Style), typeof(CaseDetailsIdentityCardView));
        public static BindableProperty IdentityTypeProperty = BindableProperty.Create(nameof(IdentityType), typeof(IdentityType), typeof(CaseDetailsIdentityCardView), IdentityType.Neutral);
        public static BindableProperty InitialsProperty = BindableProperty.Create(nameof(Initials), typeof(string), typeof(CaseDetailsIdentityCardView), string.Empty);
        /// <summary>
        /// The default is the hex of white, which the inner card receives until a colour is set.
        /// </summary>
        public static BindableProperty ColorHexProperty = BindableProperty.Create(nameof(ColorHex), typeof(string), typeof(CaseDetailsIdentityCardView), Xamarin.Forms.Color.White.ToHex());
        public static BindableProperty FirstNameProperty = BindableProperty.Create(nameof(FirstName), typeof(string), typeof(CaseDetailsIdentityCardView), string.Empty);
        public static BindableProperty LastNameProperty = BindableProperty.Create(nameof(LastName), typeof(string), typeof(CaseDetailsIdentityCardView), string.Empty);

        public CaseDetailsIdentityCardView()
        {
            var label = new Label();
            // The source is this view, not the BindingContext, so the text always follows the
            // Label property.
            label.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding(nameof(Label), source: this));

            var identity = new IdentityCardView();
            // Column 1 is the wide 0.65-star column; the label has no column set, so it sits in
            // column 0.
            Grid.SetColumn(identity, 1);
            identity.SetBinding(IdentityCardView.AvatarStyleProperty, new Binding(nameof(CustomStyle), source: this));
            identity.SetBinding(IdentityCardView.IdentityTypeProperty, new Binding(nameof(IdentityType), source: this));
            identity.SetBinding(IdentityCardView.InitialsProperty, new Binding(nameof(Initials), source: this));
            identity.SetBinding(IdentityCardView.ColorHexProperty, new Binding(nameof(ColorHex), source: this));
            // The names are handed on one way: written back (IdentityCardView's are two-way), they replaced this card's own bindings.
            identity.SetBinding(IdentityCardView.FirstNameProperty, new Binding(nameof(FirstName), BindingMode.OneWay, source: this));
            identity.SetBinding(IdentityCardView.LastNameProperty, new Binding(nameof(LastName), BindingMode.OneWay, source: this));

            // The star weights split the width in a 35 to 65 ratio. For example, a 400-wide card
            // gives 140 to the label and 260 to the identity. The padding of (0, 8) adds only
            // vertical space, so it takes nothing from that width.
            Content = new Grid
            {
                Padding = new Thickness(0, 8),
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(0.35, GridUnitType.Star) }, new ColumnDefinition { Width = new GridLength(0.65, GridUnitType.Star) } },
                Children = { label, identity }
            };
        }

        /// <summary>
        /// Each wrapper only reads or writes its BindableProperty. Setting a value in code or
        /// binding it in XAML therefore both reach the bindings made in the constructor.
        /// </summary>
        public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
        public Style CustomStyle { get => (Style)GetValue(CustomStyleProperty); set => SetValue(CustomStyleProperty, value); }
        public IdentityType IdentityType { get => (IdentityType)GetValue(IdentityTypeProperty); set => SetValue(IdentityTypeProperty, value); }
        public string Initials { get => (string)GetValue(InitialsProperty); set => SetValue(InitialsProperty, value); }
        public string ColorHex { get => (string)GetValue(ColorHexProperty); set => SetValue(ColorHexProperty, value); }
        public string FirstName { get => (string)GetValue(FirstNameProperty); set => SetValue(FirstNameProperty, value); }
        public string LastName { get => (string)GetValue(LastNameProperty); set => SetValue(LastNameProperty, value); }
    }
}
