using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TelroVo.Legal.Mobile.Models;

namespace TelroVo.Legal.Mobile.Controls;

/// <summary>
/// Provides an Identity Card View.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class IdentityCardView : ContentView
{
    #region Bindable Properties

    /// <summary>
    /// Identity Type Bindable Property
    /// </summary>
    public static BindableProperty IdentityTypeProperty = BindableProperty.Create("IdentityType", typeof(IdentityType), typeof(IdentityCardView), IdentityType.Neutral, BindingMode.TwoWay);

    /// <summary>
    /// Initials Bindable Property
    /// </summary>
    public static BindableProperty InitialsProperty = BindableProperty.Create("Initials", typeof(string), typeof(IdentityCardView), string.Empty, BindingMode.TwoWay);

    /// <summary>
    /// Color Bindable Property
    /// </summary>
    public static BindableProperty ColorHexProperty = BindableProperty.Create("ColorHex", typeof(string), typeof(IdentityCardView), Xamarin.Forms.Color.White.ToHex(), BindingMode.TwoWay);

    /// <summary>
    /// FirstName Bindable Property
    /// </summary>
    public static BindableProperty FirstNameProperty = BindableProperty.Create("FirstName", typeof(string), typeof(IdentityCardView), string.Empty, BindingMode.TwoWay);

    /// <summary>
    /// MiddleName Bindable Property
    /// </summary>
    public static BindableProperty MiddleNameProperty = BindableProperty.Create("MiddleName", typeof(string), typeof(IdentityCardView), string.Empty, BindingMode.TwoWay);

    /// <summary>
    /// LastName Bindable Property
    /// </summary>
    public static BindableProperty LastNameProperty = BindableProperty.Create("LastName", typeof(string), typeof(IdentityCardView), string.Empty, BindingMode.TwoWay);

    /// <summary>
    /// Last Name Style Bindable Property
    /// </summary>
    public static BindableProperty LastNameStyleProperty = BindableProperty.Create("LastNameStyle", typeof(Style), typeof(IdentityCardView), null, BindingMode.TwoWay);

    /// <summary>
    /// First and Middle Name Style Bindable Property
    /// </summary>
    public static BindableProperty FirstMiddleNameStyleProperty = BindableProperty.Create("FirstMiddleNameStyle", typeof(Style), typeof(IdentityCardView), null, BindingMode.TwoWay);

    /// <summary>
    /// Avatar Style Bindable Property
    /// </summary>
    public static BindableProperty AvatarStyleProperty = BindableProperty.Create("AvatarStyle", typeof(Style), typeof(IdentityCardView), null, BindingMode.TwoWay, propertyChanged: OnFilterItemsCountPropertyChanged);

    /// <summary>
    /// Show Line Style Property.
    /// </summary>
    public static BindableProperty ShowLineProperty = BindableProperty.Create("ShowLine", typeof(bool), typeof(IdentityCardView), false, BindingMode.TwoWay);

    #endregion

    #region Private Methods
    
    /// <summary>
    /// Runs when AvatarStyle changes. The style is not applied to the badge. Only its HeightRequest
    /// and FontSize setter values are copied onto the named avatar elements.
    /// </summary>
    static void OnFilterItemsCountPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is IdentityCardView identityCardView)
        {
            // A null or non-Style value changes nothing, so the badge keeps whatever size and font
            // size it had from the previous style.
            if (newValue is Style style && style != null)
            {
                // If Setters is null, the null-conditional Count makes the comparison false. The
                // style is then skipped the same way as one with no setters.
                if (style.Setters?.Count > 0)
                {
                    // Only the first setter targeting HeightRequest is used. Any later setters for
                    // the same property are ignored.
                    var HeightSetter = style?.Setters.FirstOrDefault(it => it.Property.PropertyName == "HeightRequest");

                    // The value is read back through ToString and parsed. A value that does not
                    // parse leaves every avatar size unchanged rather than throwing.
                    if (HeightSetter?.Value is object && float.TryParse(HeightSetter.Value.ToString(), out var  HeightRequest))
                    {
                        // Height is used for both dimensions so the badge stays square.
                        identityCardView.AvatarGrid.HeightRequest = HeightRequest;
                        identityCardView.AvatarGrid.WidthRequest = HeightRequest;
                        identityCardView.AvatarBackground.HeightRequest = HeightRequest;
                        identityCardView.AvatarBackground.WidthRequest = HeightRequest;
                        // A radius of half the side turns the square frame into a circle. For
                        // example, a HeightRequest of 40 gives a 40 by 40 frame with a corner
                        // radius of 20.
                        identityCardView.AvatarBackground.CornerRadius = HeightRequest / 2;
                    }

                    var FontSizeSetter = style?.Setters.FirstOrDefault(it => it.Property.PropertyName == "FontSize");

                    // Font size is parsed as an int, so a fractional value such as 14.5 fails and
                    // the label keeps its current size.
                    if (FontSizeSetter?.Value is object && int.TryParse(FontSizeSetter.Value.ToString(), out var fontSize))
                    {
                        identityCardView.AvatarLabel.FontSize = fontSize;
                    }
                }
            }
        }
    }

    #endregion Private Methods

    #region Public Properties

    /// <summary>
    /// Gets or Sets the Identity Type.
    /// </summary>
    public IdentityType IdentityType
    {
        get { return (IdentityType)GetValue(IdentityTypeProperty); }
        set { SetValue(IdentityTypeProperty, value); }
    }

    /// <summary>
    /// Gets or Sets the Initials.
    /// </summary>
    public string Initials
    {
        get { return (string)GetValue(InitialsProperty); }
        set { SetValue(InitialsProperty, value); }
    }

    /// <summary>
    /// Gets or Sets the Color.
    /// </summary>
    public string ColorHex
    {
        get { return (string)GetValue(ColorHexProperty); }
        set { SetValue(ColorHexProperty, value); }
    }

    /// <summary>
    /// Gets or Sets the FirstName.
    /// </summary>
    public string FirstName
    {
        get
        {
            // The value comes straight from the bindable property. Bindings on this property
            // therefore see the raw value, while the XAML span reads this trimmed getter.
            var fulltnameString = (string)GetValue(FirstNameProperty);
            // Null, empty or whitespace-only names yield an empty span, so a missing name adds no
            // stray space.
            if (string.IsNullOrWhiteSpace(fulltnameString)) return string.Empty;
            // The trailing space separates this span from the next one in the formatted label. For
            // example, "  Ann " becomes "Ann ".
            return fulltnameString.TrimStart().TrimEnd() + " ";
        }
        set { SetValue(FirstNameProperty, value); }
    }

    /// <summary>
    /// Gets or Sets the MiddleName.
    /// </summary>
    public string MiddleName
    {
        get
        {
            var fulltnameString = (string)GetValue(MiddleNameProperty);
            // Same rule as FirstName. A blank middle name collapses to nothing, so first and last
            // names are separated by a single space.
            if (string.IsNullOrWhiteSpace(fulltnameString)) return string.Empty;
            return fulltnameString.TrimStart().TrimEnd() + " ";
        }
        set { SetValue(MiddleNameProperty, value); }
    }

    /// <summary>
    /// Gets or Sets the LastName.
    /// </summary>
    public string LastName
    {
        get
        {
            var lastString = (string)GetValue(LastNameProperty);
            if (string.IsNullOrWhiteSpace(lastString)) return string.Empty;
            // No trailing space is added here because this is the final span in the label.
            return lastString.TrimStart().TrimEnd();
        }
        set { SetValue(LastNameProperty, value); }
    }

    /// <summary>
    /// Gets or Sets the FirstMiddleNameStyle.
    /// </summary>
    public object FirstMiddleNameStyle
    {
        // The value is returned as Style even though the property is typed object. The bindable
        // property is declared with type Style.
        get { return (Style)GetValue(FirstMiddleNameStyleProperty); }
        set { SetValue(FirstMiddleNameStyleProperty, value); }
    }

    /// <summary>
    /// Gets or Sets the LastNameStyle.
    /// </summary>
    public object LastNameStyle
    {
        get { return (Style)GetValue(LastNameStyleProperty); }
        set { SetValue(LastNameStyleProperty, value); }
    }

    /// <summary>
    /// Gets or Sets the AvatarStyle.
    /// </summary>
    public object AvatarStyle
    {
        // Setting this triggers OnFilterItemsCountPropertyChanged, which resizes the avatar.
        get { return (Style)GetValue(AvatarStyleProperty); }
        set { SetValue(AvatarStyleProperty, value); }
    }

    /// <summary>
    /// Gets or Sets the ShowLine.
    /// </summary>
    public bool ShowLine
    {
        get { return (bool)GetValue(ShowLineProperty); }
        set { SetValue(ShowLineProperty, value); }
    }

    #endregion Public Properties

    #region Constructors

    /// <summary>
    /// Initializes a new instance of <see cref="IdentityCardView"/> class.
    /// </summary>
    public IdentityCardView()
    {
        // The named elements (AvatarGrid, AvatarBackground, AvatarLabel) exist only after this
        // call. They are used by the AvatarStyle change handler.
        InitializeComponent();
    }

    #endregion
}
