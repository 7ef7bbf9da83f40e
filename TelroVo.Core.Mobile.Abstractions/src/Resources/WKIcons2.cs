/*
 * Gathers named single-character string constants, most of them code points from U+E900 to U+E931,
 * so callers refer to a glyph by name instead of its escape sequence. Being const, each value is
 * copied into the calling assembly at compile time, so changing one here needs those callers
 * rebuilt.
 */
namespace TelroVo.Core.Mobile.Abstractions.Resources
{
    public static class WKIcons2
    {
        /// <summary>
        /// The first three lie outside the E9xx run: the Unicode replacement character, a control
        /// character and a plain space.
        /// </summary>
        public const string Icon1 = "\uFFFD";
        public const string Icon2 = "\u0001";
        public const string Icon3 = " ";
        public const string Icon4 = "\uE900";
        public const string CircleBackArrow = "\uE901";
        public const string Icon6 = "\uE902";
        public const string Icon7 = "\uE903";
        public const string Icon8 = "\uE904";
        public const string Icon9 = "\uE905";
        public const string Icon10 = "\uE906";
        public const string Memo = "\uE907";
        public const string Icon12 = "\uE908";
        public const string Text = "\uE909";
        public const string Zip = "\uE90A";
        public const string Icon15 = "\uE90B";
        public const string JuraAttachment = "\uE90C";
        public const string JuraFile = "\uE90D";
        public const string JuraSearch = "\uE90E";
        /// <summary>
        /// Code points E90F through E911 have no constant; the run resumes at E912.
        /// </summary>
        public const string Icon19 = "\uE912";
        public const string Icon20 = "\uE913";
        public const string Icon21 = "\uE914";
        public const string Icon22 = "\uE915";
        public const string NoData = "\uE916";
        public const string provision = "\uE917";
        public const string safebox = "\uE918";
        /// <summary>
        /// E919 is skipped here, and E920 before Urgent.
        /// </summary>
        public const string Icon26 = "\uE91A";
        public const string Icon27 = "\uE91B";
        public const string Icon28 = "\uE91C";
        public const string Icon29 = "\uE91D";
        public const string Icon30 = "\uE91E";
        public const string Icon31 = "\uE91F";
        public const string Urgent = "\uE921";
        public const string Icon33 = "\uE922";
        /// <summary>
        /// Skype sits out of code-point order; its value E927 falls between Icon37 and Icon38.
        /// </summary>
        public const string Skype = "\uE927";
        public const string Icon34 = "\uE923";
        public const string Icon35 = "\uE924";
        public const string Icon36 = "\uE925";
        public const string Icon37 = "\uE926";
        public const string Icon38 = "\uE928";
        public const string Icon39 = "\uE92A";
        public const string Icon40 = "\uE92B";
        public const string Icon41 = "\uE92C";
        public const string Icon42 = "\uE92D";
        public const string Icon43 = "\uE92E";
        public const string Icon44 = "\uE92F";
        public const string Icon45 = "\uE930";
        public const string Icon46 = "\uE931";
    }
}
