using System.Text.RegularExpressions;

namespace WelreLio.Core.DataExchange.Converters
{
    public static class MarkdownParseUtilities
    {
        // Obsidian comments: %% text %%, on one line or across several.
        private static readonly Regex ObsidianComment = new Regex(@"%%.*?%%", RegexOptions.Singleline | RegexOptions.Compiled);

        /// <summary>
        /// Readies a note's Markdown for parsing: line breaks become "\n", and in an Obsidian vault
        /// the comments are removed, so that nothing inside them becomes a link or a tag.
        /// </summary>
        public static string PreprocessMarkdownContent(string content, bool isObsidian)
        {
            if (string.IsNullOrEmpty(content))
                return content;
            content = content.Replace("\r\n", "\n").Replace('\r', '\n');
            if (isObsidian)
                content = ObsidianComment.Replace(content, "");
            return content;
        }
    }
}
