namespace TelroVo.Core.Mobile.Abstractions.Resources
{
    /// <summary>
    /// Font families of the icon fonts that WKIcons' glyph codes are meant for.
    /// </summary>
    public static class Fonts
    {
        public const string WkSymbolsFontFamily = "wk-icons.ttf";

        public const string IcomoonSymbolsFontFamily = "icomoon.ttf";
    }
}
