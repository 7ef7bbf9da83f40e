/*
 * Turns documents, folder entries, follow-up states and chart values into the glyphs, font
 * families, colours and numbers that views bind to. DocumentKind holds the shared rules: it reads
 * an extension from any of three model types, drops its leading dots and lowercases it, then picks
 * a glyph and a colour from the same three groups, so an icon and its colour always agree for a
 * given file. The folder converters test for a folder first and pass everything else to those
 * rules.
 */
using System;
using System.Globalization;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.FollowUps;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace Kleos.Mobile.Converters
{
    /// <summary>
    /// The kind of file a document, a follow-up's document or a folder entry is, by its extension.
    /// </summary>
    internal static class DocumentKind
    {
        /// <summary>
        /// Returns null for any other type and for a follow-up without a document. A null extension
        /// then falls through to the default glyph and colour, so a FollowUp whose Document is null
        /// gives no exception.
        /// </summary>
        public static string Extension(object value) => value switch
        {
            FolderAndDocument folderAndDocument => folderAndDocument.Extension,
            Document document => document.Extension,
            FollowUp followUp => followUp.Document?.Extension,
            _ => null
        };

        /// <summary>
        /// TrimStart removes every leading dot and ToLowerInvariant ignores case, so ".PDF", "pdf"
        /// and "..Pdf" all match the first arm. An empty or unknown extension, or null, takes the
        /// last glyph.
        /// </summary>
        public static string Icon(object value) => Extension(value)?.TrimStart('.').ToLowerInvariant() switch
        {
            "pdf" => "\uEA01",
            "doc" or "docx" or "rtf" => "\uEA02",
            "xls" or "xlsx" or "csv" => "\uEA03",
            _ => "\uE407"
        };

        /// <summary>
        /// Uses the same extension groups as Icon. Anything outside them takes the WkDarkGray
        /// resource, or plain Gray when that lookup yields null.
        /// </summary>
        public static Color Color(object value) => Extension(value)?.TrimStart('.').ToLowerInvariant() switch
        {
            "pdf" => Xamarin.Forms.Color.FromHex("#E5202E"),
            "doc" or "docx" or "rtf" => Xamarin.Forms.Color.FromHex("#2B579A"),
            "xls" or "xlsx" or "csv" => Xamarin.Forms.Color.FromHex("#217346"),
            _ => (Color)(AppResource.Get("WkDarkGray") ?? Xamarin.Forms.Color.Gray)
        };
    }

    public class DocumentToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => DocumentKind.Icon(value);

        /// <summary>
        /// One-way only: a binding that writes back through this converter gets
        /// NotImplementedException, and the same holds for every ConvertBack below.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    public class DocumentToFontFamilyConverter : IValueConverter
    {
        /// <summary>
        /// Returns the same family name for every value, null included; the value is never read.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => "ICO-Wk";

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    public class DocumentToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => DocumentKind.Color(value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    /// <summary>
    /// A folder shows the folder glyph, a document the glyph of its file kind.
    /// </summary>
    public class FolderAndDocumentToIcon : IValueConverter
    {
        /// <summary>
        /// Only a FolderAndDocument whose IsDocument is false gets the folder glyph. A document
        /// entry, a Document, a FollowUp or null goes through DocumentKind.Icon.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is FolderAndDocument { IsDocument: false } ? "\uE3F5" : DocumentKind.Icon(value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    public class FolderAndDocumentToIconFontFamily : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => "ICO-Wk";

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    public class FolderAndDocumentToIconColor : IValueConverter
    {
        /// <summary>
        /// Folders take the AccentColor resource as it is returned, without the Gray fallback that
        /// DocumentKind.Color applies to unknown files.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is FolderAndDocument { IsDocument: false } ? AppResource.Get("AccentColor") : DocumentKind.Color(value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    /// <summary>
    /// An empty folder is drawn in gray, everything else in black.
    /// </summary>
    public class FolderAndDocumentToTitleColor : IValueConverter
    {
        /// <summary>
        /// All three conditions must hold, so a folder with 0 documents and 1 subfolder is black. A
        /// document entry is always black whatever its counts, and so is null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            AppResource.Get(value is FolderAndDocument { IsDocument: false, NrOfDocuments: 0, NrOfFolders: 0 } ? "WkDarkGray" : "WkBlack");

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    /// <summary>
    /// The count of a folder is drawn in the accent colour when it holds something.
    /// </summary>
    public class FolderAndDocumentToCountingColor : IValueConverter
    {
        /// <summary>
        /// IsDocument is not tested, so the sum decides for documents too. Example: 0 documents and
        /// 2 folders sum to 2, which is above 0, so AccentColor; null gives WkDarkGray.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            AppResource.Get(value is FolderAndDocument folder && folder.NrOfDocuments + folder.NrOfFolders > 0 ? "AccentColor" : "WkDarkGray");

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    /// <summary>
    /// Only a high-priority follow-up shows its priority mark.
    /// </summary>
    public class FollowUpPriorityVisbileConverter : IValueConverter
    {
        /// <summary>
        /// Returns a boxed bool. Only a FollowUpPriority equal to High yields true; null or any
        /// other value yields false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is FollowUpPriority.High;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    public class FollowUpStatusToIconConverter : IValueConverter
    {
        /// <summary>
        /// Closed and Cancelled each have their own glyph. Open, any other status, null and values
        /// that are not a status all share the last one.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value switch
        {
            FollowUpStatus.Closed => "\uEB9F",
            FollowUpStatus.Cancelled => "\uEBA0",
            _ => "\uEB5A"
        };

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    public class FollowUpStatusToColorConverter : IValueConverter
    {
        /// <summary>
        /// Only Open is accented; Closed, Cancelled and null all get WkDarkGray.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            AppResource.Get(value is FollowUpStatus.Open ? "AccentColor" : "WkDarkGray");

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    /// <summary>
    /// A bar of the hours chart takes its ColorRange when it has hours, and is not drawn otherwise.
    /// </summary>
    public class LineaProgressRangeToColorConverter : IValueConverter
    {
        public Color ColorRange { get; set; }

        /// <summary>
        /// The cast needs GreaterThanZeroConverter to return a bool for this value. True gives
        /// ColorRange and false gives Transparent.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            (bool)new GreaterThanZeroConverter().Convert(value, targetType, parameter, culture) ? ColorRange : Color.Transparent;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    /// <summary>
    /// The step of the hours chart's axis: the largest value in four steps, at least one.
    /// </summary>
    public class TimesheetChartIntervalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null is read as 0. Strings are parsed with the invariant culture, so "12.5" reads as
            // twelve and a half whatever the device language. A value that cannot be converted
            // throws.
            double maximum = value == null ? 0 : System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            // Example: a maximum of 10 gives 10 / 4 = 2.5, rounded up to 3. A maximum of 2 gives
            // 0.5, rounded up to 1. A maximum of 0, a null or a negative maximum also ends at the
            // floor of 1.
            return Math.Max(1d, Math.Ceiling(maximum / 4));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
