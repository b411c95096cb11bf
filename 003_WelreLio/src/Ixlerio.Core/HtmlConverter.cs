using ReverseMarkdown;

namespace Ixlerio.Core
{
    public static class HtmlConverter
    {
        /// <summary>
        /// HTML as Markdown: GitHub-flavoured or plain, with or without the HTML comments, and
        /// with links written in their shortest form when smartHrefHandling is set.
        /// </summary>
        public static string ConvertToMarkdown(string html, bool githubFlavored, bool removeComments, bool smartHrefHandling)
        {
            var converter = new Converter(new Config
            {
                GithubFlavored = githubFlavored,
                RemoveComments = removeComments,
                SmartHrefHandling = smartHrefHandling,
                UnknownTags = Config.UnknownTagsOption.Bypass
            });
            return converter.Convert(html).Trim();
        }
    }
}
