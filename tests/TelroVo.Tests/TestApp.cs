using System;
using System.Globalization;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;

namespace TelroVo.Tests
{
    /// <summary>
    /// A running app for the controls under test: a shell showing a blank home page, with the
    /// resource keys that the tested controls' XAML looks up.
    /// </summary>
    internal static class TestApp
    {
        // The resource keys that the controls' XAML names, until the app's own dictionary is in the build
        private static readonly string[] Colors =
        {
            "AccentColor", "ELDETEC.Palette.Background.Basic.Card", "ELDETEC.Palette.Background.Site.Default",
            "SecondaryAccentColor", "WkBadgeColor", "WkBlack", "WkBlackAlpha", "WkDarkGray", "WkErrorColor",
            "WkGray3", "WkGray4", "WkGray5", "WkLightBlue2", "WkBlue1", "WkBlackLabel",
        };

        /// <summary>
        /// Converter keys that resolve to a converter returning null for every value.
        /// </summary>
        private static readonly string[] Converters =
        {
            "ActionMenuItemHeightConverter", "BackgroundColorButtonConverter", "BoxServerMessageToBKColorConverter",
            "BoxServerMessageToColorConverter", "BoxServerMessageToIconConverter",
            "BoxServerMessageToTitleConverter", "ComboBoxMarginArrowConverter", "DocumentToColorConverter",
            "DocumentToFontFamilyConverter", "DocumentToIconConverter", "FileSizeToStringConverter",
            "IdentityInfoVisibleToTypeConverter", "LocalDateTimeConverter_dd_MMM_yyy",
            "LocalDateTimeConverter_dd_MMM_yyy_hh_mm_today", "OpenedComboBoxToIconConverter",
            "PlaceholderPathComboBoxConverter", "SelectedMenuItemToColorConverter",
            "SelectedMenuItemToIconConverter",
        };

        /// <summary>
        /// Style keys that resolve to an empty style, so the XAML finds them and sets nothing.
        /// </summary>
        private static readonly string[] Styles =
        {
            "AvatarViewSize24EndStyle", "AvatarViewSize24Style", "AvatarViewSize32Style", "CaseCourtIconStyle",
            "DX.Header.Styles.H1", "FrameShimmerContentStyle", "Grid.Screen", "GridAcceleratorInfo",
            "HorizontalSeparatorStyle", "IcomoonSymbolLabelStyle", "IdentityCardViewPadding16Style",
            "IdentityCardViewSelectorStyle", "Label.Empty.Description", "Label.Empty.Title", "LabelAcceleratorInfo",
            "SfButtonBackArrowNavigationStyle", "SfButtonUpArrowNavigationStyle", "SfCardButtonStyle",
            "WKCheckBoxStyle", "WKFormMandateryLabelStarStyle", "WKFormMandateryLabelStyle",
            "WKFormSingleStackLayoutStyle", "WKFormSubjectLabelStyle", "WKFormTextEditStyle",
            "WkBaseLabelRegular14BlackStyle", "WkCaseOverviewMedium18BlackStyle", "WkCaseOverviewRegular12GrayStyle",
            "WkComboBoxClearIcon", "WkContextualMenuIconFontGrayStyle", "WkContextualMenuIconFontStyle",
            "WkContextualMenuIconFontWhiteStyle", "WkContextualMenuMedium16WhiteStyle",
            "WkContextualMenuRegular14BlackStyle", "WkContextualMenuRegular14WhiteStyle",
            "WkContextualMenuRegular16WhiteStyle", "WkDetailsGeneralDescriptionRegular14GrayStyle",
            "WkDetailsGeneralLastnameMedium14BlackEndStyle", "WkDetailsGeneralLastnameMedium14BlackSpanStyle",
            "WkDetailsGeneralNameRegular14BlackEndStyle", "WkDetailsGeneralNameRegular14BlackSpanStyle",
            "WkDetailsGeneralNameRegular14BlackStyle", "WkDetailsGeneralStackLayoutStyle",
            "WkDetailsGeneralTitleMedium16BlackStyle", "WkDetailsGeneralValueRegular14BlackStyle",
            "WkEmptyItemIcon16AccentStyle", "WkEmptyItemMedium20DarkGrayStyle", "WkEmptyItemRegular14BlackHCStyle",
            "WkEmptyItemRegular14GrayHCStyle", "WkEmptyItemRegular16AccentStyle",
            "WkEmptyItemRegular16AccentVCStyle", "WkFilterMenuIconFontStyle20Size", "WkFormItemRegularLabel",
            "WkItemCaseOverviewMedium11WhiteStyle", "WkItemCaseOverviewMedium14BlackStyle",
            "WkItemCaseOverviewRegular12GrayStyle", "WkItemCaseOverviewRegular14BlackStyle",
            "WkItemCaseOverviewRegular14BlackStyleNoTruncation", "WkItemCaseOverviewRegular14DarkGrayStyle",
            "WkLabelMedium16BlackStyle", "WkMultiLineEditStyle", "WkSfEffectsViewStyle", "WkSymbolLabelStyle",
        };

        public static Shell Start()
        {
            // These converters return real results, because their output drives visibility and
            // enabled states the tests read.
            var resources = new ResourceDictionary
            {
                { "BooleanNegationConverter", new InvertedBoolConverter() },
                { "InvertedBooleanConverter", new InvertedBoolConverter() },
                { "IsNotNullOrEmptyConverter", new IsNotNullOrEmptyConverter() },
                { "GreaterThanZeroConverter", new FuncConverter(value => System.Convert.ToDouble(value) > 0) },
            };
            // Add throws on a duplicate key, so a name must not appear twice across these lists or
            // the explicit entries above.
            foreach (var key in Converters)
            {
                resources.Add(key, new FuncConverter(value => null));
            }
            foreach (var key in Colors)
            {
                resources.Add(key, Color.Gray);
            }
            foreach (var key in Styles)
            {
                // A style targeting BindableObject can be applied to any element, so one empty
                // style suits every control.
                resources.Add(key, new Style(typeof(BindableObject)));
            }

            var shell = new Shell();
            // Registered under the route "home" so the shell has a page to show and navigate from.
            shell.Items.Add(new ShellContent { Route = "home", Content = new ContentPage() });
            var app = new Application();
            // Merged rather than assigned, so these keys resolve through the application's own
            // resources.
            app.Resources.MergedDictionaries.Add(resources);
            app.MainPage = shell;
            return shell;
        }

        /// <summary>
        /// Wraps a delegate as a one-way converter.
        /// </summary>
        private sealed class FuncConverter : IValueConverter
        {
            private readonly Func<object, object> convert;

            public FuncConverter(Func<object, object> convert) => this.convert = convert;

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => convert(value);

            /// <summary>
            /// Converting back always throws, so no binding through these converters can write a
            /// value back to its source.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
        }
    }
}
