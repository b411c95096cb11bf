using System.Text.RegularExpressions;

namespace WelreLio.Sys
{
    /// <summary>
    /// Clean-up of note HTML that comes from other programs.
    /// </summary>
    public static class HtmlUtility
    {
        /// <summary>
        /// Paragraph and break tags lose their attributes and get one plain form.
        /// </summary>
        public static string ConvertParagraphAndBreakTags(string s)
        {
            s = Regex.Replace(s, @"<p(\s[^>]*)?>", "<p>", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"</p\s*>", "</p>", RegexOptions.IgnoreCase);
            return Regex.Replace(s, @"<br\s*/?>", "<br/>", RegexOptions.IgnoreCase);
        }

        public static string RemoveClassesAndStyles(string s)
        {
            return Regex.Replace(s, @"\s(class|style)\s*=\s*(""[^""]*""|'[^']*')", "", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Two breaks in a row end a paragraph.
        /// </summary>
        public static string ConvertDoubleBreakToParagraph(string s)
        {
            return Regex.Replace(s, @"<br/>\s*<br/>", "</p><p>");
        }

        public static string ConvertNonbreakingSpaceCharacter(string s)
        {
            return s.Replace("\u00A0", "&nbsp;");
        }
    }
}
