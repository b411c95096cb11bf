using Keza.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// Converter for markdown files exported from Obsidian or other markdown-based note-taking apps.
    /// This converter handles markdown files with wikilinks, YAML frontmatter, and attachments.
    /// </summary>
    public class MarkdownFilesConverter : ConverterBase
    {
        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.DataExchange.Converters.MarkdownFilesConverter");

        // Regex patterns for markdown link parsing
        // Note: Wikilinks don't support anchors/links within wikilinks, we ignore anchors in the link
        // target and alias (wikilinks with links are image/emoji embeds)
        private static readonly Regex WikiLinkRegex = new(@"\[\[([^\]|#]+)(?:#[^\]|]*)?(\\|[^\]]+)?\]\]", RegexOptions.Compiled);
        // Markdown links only: exclude image embeds ![...](...) and external URLs (http/https)
        private static readonly Regex MarkdownLinkRegex = new(@"\[([^\]]+)\]\((?!https?://)([^)#]+\.md)(?:#[^)]*)?\)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Captures everything between "![[" and "]]", including any "#anchor" or "|size". Callers
        /// cut at "#", but a "|..." suffix stays part of the name.
        /// </summary>
        private static readonly Regex ImageEmbedRegex = new(@"!\[\[([^\]]+)\]\]", RegexOptions.Compiled);
        /// <summary>
        /// The first group is alt text, which may be empty. The second is everything up to the
        /// first ")", so paths that contain ")" are cut short.
        /// </summary>
        private static readonly Regex MarkdownImageRegex = new(@"!\[([^\]]*)\]\(([^)]+)\)", RegexOptions.Compiled);

        // Obsidian system folders to exclude
        private static readonly HashSet<string> ObsidianSystemFolders = new(StringComparer.OrdinalIgnoreCase)
        {
            ".obsidian",
            ".trash",
            ".git"
        };

        protected bool IsObsidian { get; set; }

        protected bool UseH1AsTitle { get; set; } = true;
        /// <summary>
        /// When true, a note named like its folder is merged into the folder item instead of
        /// becoming a separate item.
        /// </summary>
        public bool MergeFolderAndFile { get; set; } = true;
        /// <summary>
        /// Children makes note links ParentOf links that also mark targets as having parents. Jumps
        /// uses the Jumps relation. None creates no note links.
        /// </summary>
        public NoteLinkType NoteLinkCreation { get; set; } = NoteLinkType.Children;

        public override string Icon
        {
            get
            {
                return "fa-brands markdown";
            }
        }

        public override string DisplayName
        {
            get
            {
                return Localization.GetText("Import.MarkdownFiles");
            }
        }

        public override string Description
        {
            get
            {
                return Localization.GetText("Import.MarkdownFilesDescription");
            }
        }

        public override ImportType ImportType
        {
            get
            {
                return ImportType.MarkdownFiles;
            }
        }

        public override bool IsConversion
        {
            get
            {
                return true;
            }
        }

        public override string[] FileExtensions
        {
            get
            {
                // Empty because the source is picked as a folder.
                return [ ];  // Not used since IsFolder = true
            }
        }

        public override Microsoft.Maui.Storage.PickOptions FilePickOptions
        {
            get
            {
                // Default options, because the source is picked as a folder.
                return new Microsoft.Maui.Storage.PickOptions();  // Not used since IsFolder = true
            }
        }

        public MarkdownFilesConverter() : base()
        {
        }

        /// <summary>
        /// Preprocesses markdown content to handle Obsidian-specific syntax and exclusions.
        /// </summary>
        /// <param name="content">Raw markdown content</param>
        /// <param name="filePath">Path to the markdown file</param>
        /// <returns>Preprocessed markdown content</returns>
        protected virtual string PreprocessMarkdownContent(string content, string filePath)
        {
            // IsObsidian must be set by InitializeAsync before conversion, or Obsidian-specific
            // preprocessing is skipped.
            return MarkdownParseUtilities.PreprocessMarkdownContent(content, IsObsidian);
        }

        /// <summary>
        /// Extracts a title from the markdown content.
        /// </summary>
        /// <param name="content">Markdown content</param>
        /// <param name="defaultTitle">Default title to use if no title can be extracted</param>
        /// <returns>Extracted title or default</returns>
        private string ExtractTitleFromMarkdown(string content, string defaultTitle)
        {
            if (string.IsNullOrWhiteSpace(content))
            {
                return defaultTitle;
            }

            // Look for the first heading (# Title) - do NOT check YAML frontmatter
            string[] lines = content.Split(['\r', '\n'], StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length > 0)
            {
                string firstLine = lines[0].Trim();
                // Only the very first non-empty line counts. A note that opens with YAML
                // frontmatter "---" never yields an H1 title here.
                if (firstLine.StartsWith("# "))
                {
                    // Removes the "# " prefix.
                    string title = firstLine.Substring(2).Trim();
                    // Strip markdown links from the title, keeping only the link text
                    // Pattern: [text](url) -> text
                    return Regex.Replace(title, @"\[([^\]]+)\]\([^)]+\)", "$1");
                }
            }

            return defaultTitle;
        }

        /// <summary>
        /// Extracts notes content, excluding the first line if it is an H1 heading.
        /// </summary>
        /// <param name="content">Preprocessed markdown content</param>
        /// <returns>Notes content without title line</returns>
        private string ExtractNotesContent(string content)
        {
            if (string.IsNullOrWhiteSpace(content))
            {
                return string.Empty;
            }

            // Split content into lines to check the first line
            string[] lines = content.Split(['\r', '\n'], StringSplitOptions.None);

            // Check if first line is an H1 heading (# Title)
            if (lines.Length > 0 && lines[0].Trim().StartsWith("# "))
            {
                // Skip the first line, and any immediately following empty lines
                // (to avoid leaving leading blank lines in notes)
                int startIndex = 1;
                while (startIndex < lines.Length && string.IsNullOrWhiteSpace(lines[startIndex]))
                {
                    startIndex++;
                }

                if (startIndex < lines.Length)
                {
                    // Lines are rejoined with "\n".
                    return string.Join("\n", lines.Skip(startIndex));
                }
                else
                {
                    return string.Empty;
                }
            }

            // Without a leading H1, the content is returned byte for byte, line endings included.
            return content;
        }

        /// <summary>
        /// Extracts wikilinks and markdown links from markdown content.
        /// </summary>
        /// <param name="content">Markdown content</param>
        /// <returns>Set of note names referenced in links</returns>
        private HashSet<string> ParseLinksFromMarkdown(string content)
        {
            HashSet<string> links = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrWhiteSpace(content))
            {
                return links;
            }

            // Parse wikilinks: [[Note Name]] or [[Note Name|Display Text]]
            MatchCollection wikiMatches = WikiLinkRegex.Matches(content);
            foreach (Match match in wikiMatches)
            {
                if (match.Groups.Count > 1)
                {
                    // Skip image embeds - these should not be treated as regular links
                    int matchIndex = match.Index;
                    // A match directly after "!" is an embed handled as an attachment. Skipping it
                    // keeps image files out of note links and placeholders.
                    if (matchIndex > 0 && content[matchIndex - 1] == '!')
                    {
                        continue;
                    }

                    string noteName = match.Groups[1].Value.Trim();

                    // Remove .md extension if present (case-insensitive) for consistency with the note name keys
                    if (noteName.EndsWith(".md", StringComparison.OrdinalIgnoreCase))
                    {
                        // Strips ".md" so keys match noteNameToThoughtId, which stores names
                        // without the extension.
                        noteName = noteName.Substring(0, noteName.Length - 3);
                    }

                    // Normalize path separators for consistency
                    // Use forward slash as standard separator for internal matching
                    noteName = noteName.Replace('\\', '/');

                    links.Add(noteName);
                }
            }

            // Parse markdown links: [Display Text](note-name.md)
            // Match markdown links that point to .md files
            // Use the pre-compiled pattern, but ensure it excludes image embeds and URLs
            MatchCollection mdMatches = MarkdownLinkRegex.Matches(content);
            foreach (Match match in mdMatches)
            {
                if (match.Groups.Count > 2)
                {
                    // Skip image embeds - these should not be treated as regular links
                    int matchIndex = match.Index;
                    if (matchIndex > 0 && content[matchIndex - 1] == '!')
                    {
                        continue;
                    }

                    string linkTarget = match.Groups[2].Value.Trim();

                    // Unescape URI encoding
                    linkTarget = Uri.UnescapeDataString(linkTarget);

                    // Remove leading ./ if present
                    if (linkTarget.StartsWith("./"))
                    {
                        linkTarget = linkTarget.Substring(2);
                    }

                    // Remove .md extension for consistency
                    if (linkTarget.EndsWith(".md", StringComparison.OrdinalIgnoreCase))
                    {
                        linkTarget = linkTarget.Substring(0, linkTarget.Length - 3);
                    }

                    // Normalize path separators for consistency
                    // Use forward slash as standard separator for internal matching
                    linkTarget = linkTarget.Replace('\\', '/');

                    links.Add(linkTarget);
                }
            }

            return links;
        }


        /// <summary>
        /// Converts markdown links in a note text to brain-format links.
        /// </summary>
        /// <param name="markdown">Markdown text with links</param>
        /// <param name="noteNameToThoughtId">Mapping of note names to thought IDs</param>
        /// <param name="brainId">Brain ID for creating links</param>
        /// <returns>Updated markdown text with brain-format links</returns>
        private string ConvertMarkdownLinksToBrainLinks(string markdown, Dictionary<string, Guid> noteNameToThoughtId, Guid brainId)
        {
            if (string.IsNullOrWhiteSpace(markdown))
            {
                return markdown;
            }

            // Match wikilinks: [[Note Name]] or [[Note Name|Display Text]]
            markdown = WikiLinkRegex.Replace(markdown, match =>
            {
                string linkTarget = match.Groups[1].Value.Trim(); // Remove leading/trailing spaces
                // Display text defaults to the target. Group 2 is trimmed of a leading "|" so
                // "[[A|B]]" shows "B".
                string displayText = match.Groups.Count > 2 && match.Groups[2].Success ? match.Groups[2].Value.TrimStart('|').Trim() : linkTarget;

                // Handle .md extension and path normalization like ParseLinksFromMarkdown
                string normalizedLinkTarget = linkTarget;
                if (normalizedLinkTarget.EndsWith(".md", StringComparison.OrdinalIgnoreCase))
                {
                    normalizedLinkTarget = normalizedLinkTarget.Substring(0, normalizedLinkTarget.Length - 3);
                }

                // Normalize path separators for consistency (use forward slash for internal keys)
                normalizedLinkTarget = normalizedLinkTarget.Replace('\\', '/');

                // If display text contains path separators, use only the filename part for the display text
                if (displayText.Contains("/") || displayText.Contains("\\"))
                {
                    // Applied to display text only when it contains a separator. "[[a/b]]" shows
                    // "b".
                    displayText = Path.GetFileNameWithoutExtension(displayText);  // Remove .md extension from display text
                }

                // Look up the node by normalized note name
                if (noteNameToThoughtId.TryGetValue(normalizedLinkTarget, out Guid targetThoughtId))
                {
                    // Convert to brain-format link: [Display Text](brain://short GUID)
                    string brainLink = $"brain://{GuidUtility.ToShortGuid(targetThoughtId)}";
                    return $"[{displayText}]({brainLink})";
                }
                else
                {
                    // Note not found, leave the original link unchanged
                    return match.Value;
                }
            });

            // Match markdown links only: [Display Text](note-name.md)
            // Don't match image embeds (which start with !) or external URLs or anchors (within the path only)
            markdown = MarkdownLinkRegex.Replace(markdown, match =>
            {
                string displayText = match.Groups[1].Value;
                string linkTarget = match.Groups[2].Value.Trim();

                // Unescape URI encoding
                linkTarget = Uri.UnescapeDataString(linkTarget);

                // Remove leading ./ if present
                if (linkTarget.StartsWith("./"))
                {
                    linkTarget = linkTarget.Substring(2);
                }

                // Remove .md extension
                if (linkTarget.EndsWith(".md", StringComparison.OrdinalIgnoreCase))
                {
                    linkTarget = linkTarget.Substring(0, linkTarget.Length - 3);
                }

                // Normalize path separators
                linkTarget = linkTarget.Replace('\\', '/');

                // Look up the node by note name
                if (noteNameToThoughtId.TryGetValue(linkTarget, out Guid targetThoughtId2))
                {
                    // Convert to brain-format link: [Display Text](brain://short GUID)
                    string brainLink = $"brain://{GuidUtility.ToShortGuid(targetThoughtId2)}";
                    return $"[{displayText}]({brainLink})";
                }
                else
                {
                    // Note not found, leave the original link unchanged
                    return match.Value;
                }
            });

            return markdown;
        }

        /// <summary>
        /// Converts image embed syntax (![[file.png]] or ![alt](file.png)) to standard markdown images with attachment paths.
        /// </summary>
        /// <param name="markdown">Markdown text</param>
        /// <param name="fileAttachmentGuids">Mapping of file names, and of "thought id/file name", to attachment GUIDs and extensions</param>
        /// <param name="thoughtId">The thought whose note this is; its own attachment copy is used first</param>
        /// <returns>Updated markdown text with converted image embeds</returns>
        private string ConvertImageEmbedsToMarkdown(string markdown, Dictionary<string, Tuple<Guid, string>> fileAttachmentGuids, Guid thoughtId)
        {
            if (string.IsNullOrWhiteSpace(markdown))
            {
                return markdown;
            }

            // Convert Obsidian image embeds: ![[file.png]] -> ![file](.data/md-images/{GUID}.png)
            markdown = ImageEmbedRegex.Replace(markdown, match =>
            {
                string fileRef = match.Groups[1].Value.Trim();

                // Remove anchors from embed filenames: ![[file.png#anchor]]
                int anchorIndex = fileRef.IndexOf('#');
                if (anchorIndex >= 0)
                {
                    fileRef = fileRef.Substring(0, anchorIndex).Trim();
                }

                // Obsidian image embeds can reference:
                // 1. Just filename: ![[image.png]] - file assumed to be in vault
                // 2. Full relative path: ![[subfolder/image.png]]
                // Extract just the filename (last part after path separators)
                string fileName = Path.GetFileName(fileRef);
                string fileNameWithoutExt = Path.GetFileNameWithoutExtension(fileName);

                // Try to find the file by its actual filename
                if (fileAttachmentGuids.TryGetValue($"{thoughtId}/{fileName}", out Tuple<Guid, string> guidInfo) || fileAttachmentGuids.TryGetValue(fileName, out guidInfo))
                {
                    Guid attachmentGuid = guidInfo.Item1;
                    string extension = guidInfo.Item2;

                    // Check if this is an image file
                    if (IsImageFile(fileName))
                    {
                        // Convert to standard markdown image: ![alt](.data/md-images/{GUID}.{ext})
                        string attachmentPath = $".data/md-images/{attachmentGuid}{extension}";
                        return $"![{fileNameWithoutExt}]({attachmentPath})";
                    }
                    else
                    {
                        // Not an image, convert back to standard markdown link with actual extension
                        return $"![{fileNameWithoutExt}]({fileName})";
                    }
                }
                else
                {
                    // File not found in the imported files - log a warning
                    logger.Warn(LogMessage.Create($"Image embed references file '{fileName}' but the file was not found in the vault or failed to import"));
                    // Unresolved embeds stay in their original "![[...]]" form.
                    return match.Value;  // Keep original
                }
            });

            // Also handle standard markdown image syntax that references attachments by filename only: ![alt](file.png)
            // Look for image files in the attachments folder that we know about
            markdown = MarkdownImageRegex.Replace(markdown, match =>
            {
                string altText = match.Groups[1].Value;
                string imagePath = match.Groups[2].Value.Trim();

                // Skip if already points to .data/ (already correct)
                if (imagePath.StartsWith(".data/") || imagePath.StartsWith("http://") || imagePath.StartsWith("https://"))
                {
                    return match.Value;
                }

                // Get just the filename from the path
                string fileName = Path.GetFileName(Uri.UnescapeDataString(imagePath));

                // Check if we have this file as an attachment
                if (fileAttachmentGuids.TryGetValue($"{thoughtId}/{fileName}", out Tuple<Guid, string> guidInfo2) || fileAttachmentGuids.TryGetValue(fileName, out guidInfo2))
                {
                    Guid attachmentGuid = guidInfo2.Item1;
                    string extension = guidInfo2.Item2;

                    // Check if this is an image file
                    if (IsImageFile(fileName))
                    {
                        // Convert to .data/md-images/ path
                        string attachmentPath = $".data/md-images/{attachmentGuid}{extension}";
                        return $"![{altText}]({attachmentPath})";
                    }
                    else
                    {
                        // Not an image, reference the file by its name
                        return $"![{altText}]({fileName})";
                    }
                }

                // Not found in our attachments, leave as-is
                return match.Value;
            });

            return markdown;
        }

        /// <summary>
        /// Extracts file references from markdown content (wikilinks, image embeds, standard markdown images).
        /// </summary>
        /// <param name="content">Markdown content</param>
        /// <returns>List of tuples containing file names and whether they are images</returns>
        private List<Tuple<string, bool>> ExtractFileReferences(string content)
        {
            List<Tuple<string, bool>> references = new List<Tuple<string, bool>>();
            HashSet<string> foundFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            if (string.IsNullOrWhiteSpace(content))
            {
                return references;
            }

            // Extract from standard Markdown image syntax: ![alt](path/to/image.ext)
            foreach (Match match in MarkdownImageRegex.Matches(content))
            {
                if (match.Groups.Count > 2)
                {
                    string imagePath = match.Groups[2].Value.Trim();

                    // Skip if already points to .data/ or is external URL
                    if (!imagePath.StartsWith(".data/") &&
                        !imagePath.StartsWith("http://") &&
                        !imagePath.StartsWith("https://"))
                    {
                        // Extract just the filename from the path (could be relative path like "../attachments/file.ext")
                        string fileName = Path.GetFileName(Uri.UnescapeDataString(imagePath));
                        if (!string.IsNullOrWhiteSpace(fileName) &&
                            !fileName.EndsWith(".md", StringComparison.OrdinalIgnoreCase) &&
                            !foundFiles.Contains(fileName))
                        {
                            // Marked as an image based on the syntax alone. A non-image file
                            // behind "![](...)" is still stored as ImageAttachment.
                            references.Add(new Tuple<string, bool>(fileName, true)); // Standard Markdown images are always images
                            foundFiles.Add(fileName);
                        }
                    }
                }
            }

            // Extract from image embed syntax: ![[file.ext]] or ![[file.ext#anchor]]
            foreach (Match match in ImageEmbedRegex.Matches(content))
            {
                if (match.Groups.Count > 1)
                {
                    string fileRef = match.Groups[1].Value.Trim();
                    // Remove anchors from embed filenames: ![[file.ext#anchor]]
                    int anchorIndex = fileRef.IndexOf('#');
                    if (anchorIndex >= 0)
                    {
                        fileRef = fileRef.Substring(0, anchorIndex).Trim();
                    }

                    // Extract just the filename (image embeds should only reference filenames)
                    string fileName = Path.GetFileName(fileRef);

                    // Skip .md files (these are handled as links, not attachments)
                    if (!string.IsNullOrWhiteSpace(fileName) &&
                        !fileName.EndsWith(".md", StringComparison.OrdinalIgnoreCase) &&
                        !foundFiles.Contains(fileName))
                    {
                        bool isImage = IsImageFile(fileName);
                        references.Add(new Tuple<string, bool>(fileName, isImage));
                        foundFiles.Add(fileName);
                    }
                }
            }

            // Extract from markdown links pointing to attachments
            Regex markdownAttachmentPattern = new Regex(@"\[([^\]]+)\]\((attachments|md-images)/([^)]+)\)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            foreach (Match match in markdownAttachmentPattern.Matches(content))
            {
                if (match.Groups.Count > 3)
                {
                    string attachmentPath = match.Groups[3].Value.Trim();
                    if (!string.IsNullOrWhiteSpace(attachmentPath))
                    {
                        // The captured path may keep subfolders, for example "sub/x.pdf". Such a
                        // name never matches the bare file names used for lookup.
                        string fileName = Uri.UnescapeDataString(attachmentPath);

                        if (!foundFiles.Contains(fileName))
                        {
                            // Determine if it's an image based on the folder it references
                            bool isImage = match.Groups[2].Value.Equals("md-images", StringComparison.OrdinalIgnoreCase);
                            references.Add(new Tuple<string, bool>(fileName, isImage));
                            foundFiles.Add(fileName);
                        }
                    }
                }
            }

            return references;
        }

        /// <summary>
        /// Checks if a file is an image based on its extension.
        /// </summary>
        /// <param name="fileName">File name to check</param>
        /// <returns>True if the file is an image, false otherwise</returns>
        private bool IsImageFile(string fileName)
        {
            string extension = Path.GetExtension(fileName).ToLowerInvariant();
            // The comparison is case-insensitive because of ToLowerInvariant. Any other extension
            // counts as a non-image.
            return extension == ".png" || extension == ".jpg" || extension == ".jpeg" ||
                   extension == ".gif" || extension == ".bmp" || extension == ".svg" || extension == ".webp";
        }

        /// <summary>
        /// Parses inline hashtags from markdown content (excludes code blocks and inline code).
        /// </summary>
        /// <param name="content">Markdown content</param>
        /// <returns>Set of tag names found as inline hashtags</returns>
        private HashSet<string> ParseInlineTagsFromMarkdown(string content)
        {
            HashSet<string> tags = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrWhiteSpace(content))
            {
                return tags;
            }

            // Remove code blocks (``` ... ```) and inline code (` ... `) to avoid false positives
            string cleanedContent = Regex.Replace(
                Regex.Replace(content, @"```[\s\S]*?```", ""),
                @"`[^`]*`",
                ""
            );

            // Match hashtags: #tag_name, #parent/child, #parent/child/grandchild, etc.
            // Tags can contain letters, numbers, hyphens, underscores, and forward slashes
            // Match pattern: #[alphanumeric characters, hyphens, underscores, and forward slashes]
            // One or more segments separated by forward slashes
            MatchCollection matches = Regex.Matches(cleanedContent, @"(?<![^\s])#([a-zA-Z0-9_\-]+(?:/[a-zA-Z0-9_\-]+)*)");
            foreach (Match match in matches)
            {
                if (match.Groups.Count > 1)
                {
                    string tagName = match.Groups[1].Value;
                    tags.Add(tagName);
                }
            }

            return tags;
        }

        /// <summary>
        /// Parses YAML frontmatter tags from markdown content.
        /// Supports both inline array format (tags: [tag1, tag2]) and individual tag format (- tag1).
        /// </summary>
        /// <param name="content">Markdown content</param>
        /// <returns>Set of tag names found in frontmatter</returns>
        private HashSet<string> ParseYamlFrontmatterTags(string content)
        {
            HashSet<string> tags = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrWhiteSpace(content))
            {
                return tags;
            }

            // Check if content starts with YAML frontmatter
            if (!content.TrimStart().StartsWith("---"))
            {
                return tags;
            }

            // Split into lines
            string[] lines = content.Split(['\r', '\n'], StringSplitOptions.None);

            // Find the end of frontmatter (second occurrence of ---)
            int frontmatterStart = -1;
            int frontmatterEnd = -1;

            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Trim() == "---")
                {
                    if (frontmatterStart == -1)
                    {
                        frontmatterStart = i;
                    }
                    else
                    {
                        frontmatterEnd = i;
                        break;
                    }
                }
            }

            // Needs at least one line between the two markers. "---\n---" yields no tags.
            if (frontmatterStart == -1 || frontmatterEnd == -1 || frontmatterEnd <= frontmatterStart + 1)
            {
                // No closing marker means no frontmatter tags.
                return tags;
            }

            // Parse YAML frontmatter lines
            bool inTagsList = false;
            for (int i = frontmatterStart + 1; i < frontmatterEnd; i++)
            {
                string line = lines[i].Trim();

                // Check for tags: key
                if (line.StartsWith("tags:") || line.StartsWith("tag:"))
                {
                    // The value after the first colon. An inline list is split on commas, so a
                    // quoted tag that contains a comma splits in two.
                    string value = line.Substring(line.IndexOf(':') + 1).Trim();

                    // Check for inline array format: tags: [tag1, tag2] or tags: ["tag1", "tag2"]
                    if (value.StartsWith("[") && value.EndsWith("]"))
                    {
                        // Parse inline array
                        value = value.Substring(1, value.Length - 2);
                        string[] tagItems = value.Split(',');
                        foreach (string item in tagItems)
                        {
                            string tagName = item.Trim().Trim('"', '\'');
                            if (!string.IsNullOrWhiteSpace(tagName))
                            {
                                tags.Add(tagName);
                            }
                        }
                        inTagsList = false;
                    }
                    else if (!string.IsNullOrWhiteSpace(value))
                    {
                        // Single tag value without array brackets
                        tags.Add(value.Trim('"', '\''));
                        // Following "- " lines are still collected as tags.
                        inTagsList = true;  // There may be additional tags in list format
                    }
                    else
                    {
                        // No value after tags: - indicates list format follows
                        inTagsList = true;
                    }
                }
                else if (inTagsList && line.StartsWith("- "))
                {
                    // Individual tag format: - tag_name
                    string tagName = line.Substring(2).Trim().Trim('"', '\'');
                    if (!string.IsNullOrWhiteSpace(tagName))
                    {
                        tags.Add(tagName);
                    }
                }
                else if (inTagsList && !line.StartsWith("- "))
                {
                    // End of tags list
                    inTagsList = false;
                }
            }

            return tags;
        }

        /// <summary>
        /// Parses Dataview-style inline tags from markdown content.
        /// Supports formats like: tags:: tag1
        /// </summary>
        /// <param name="content">Markdown content</param>
        /// <returns>Set of tag names found in inline Dataview format</returns>
        private HashSet<string> ParseDataviewInlineTags(string content)
        {
            HashSet<string> tags = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrWhiteSpace(content))
            {
                return tags;
            }

            // Dataview format: tags:: tag_name
            // Match pattern: tags:: followed by comma-separated tag values (can include hierarchical tags with forward slashes)
            MatchCollection matches = Regex.Matches(content, @"tags::([^\n\r]+)", RegexOptions.IgnoreCase);
            foreach (Match match in matches)
            {
                if (match.Groups.Count > 1)
                {
                    string tagsValue = match.Groups[1].Value.Trim();
                    // Split by comma to get individual tags
                    string[] tagItems = tagsValue.Split(',');
                    foreach (string item in tagItems)
                    {
                        string tagName = item.Trim();
                        if (!string.IsNullOrWhiteSpace(tagName))
                        {
                            tags.Add(tagName);
                        }
                    }
                }
            }

            return tags;
        }

        /// <summary>
        /// Parses all tags from markdown content across multiple formats:
        /// - YAML frontmatter tags
        /// - Inline #tags
        /// - Dataview format tags::
        /// </summary>
        /// <param name="content">Markdown content</param>
        /// <returns>Set of all unique tag names found</returns>
        private HashSet<string> ParseAllTagsFromMarkdown(string content)
        {
            HashSet<string> allTags = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Parse from all three formats
            HashSet<string> inlineTags = ParseInlineTagsFromMarkdown(content);
            HashSet<string> yamlTags = ParseYamlFrontmatterTags(content);
            HashSet<string> dataviewTags = ParseDataviewInlineTags(content);

            // Combine all unique tags
            foreach (string tag in inlineTags)
            {
                allTags.Add(tag);
            }

            foreach (string tag in yamlTags)
            {
                allTags.Add(tag);
            }

            foreach (string tag in dataviewTags)
            {
                allTags.Add(tag);
            }

            return allTags;
        }

        /// <summary>
        /// Extracts all hierarchical tag segments for multi-level hierarchy creation.
        /// For example, "parent/child/grandchild" returns ["parent", "parent/child", "parent/child/grandchild"].
        /// </summary>
        /// <param name="tagName">Full tag name potentially with hierarchical path</param>
        /// <returns>List of hierarchical tag segments from top level down to the full tag</returns>
        private List<string> ExtractTagHierarchy(string tagName)
        {
            List<string> hierarchy = new List<string>();
            if (string.IsNullOrWhiteSpace(tagName))
            {
                return hierarchy;
            }

            // Build the hierarchical path segments
            string[] segments = tagName.Split('/');
            string currentPath = "";

            for (int i = 0; i < segments.Length; i++)
            {
                if (i == 0)
                {
                    currentPath = segments[i];
                }
                else
                {
                    currentPath = currentPath + "/" + segments[i];
                }
                hierarchy.Add(currentPath);
            }

            return hierarchy;
        }

        /// <summary>
        /// Checks if a folder name is an Obsidian system folder that should be excluded.
        /// </summary>
        /// <param name="folderName">Folder name to check</param>
        /// <returns>True if folder should be excluded</returns>
        private bool IsObsidianSystemFolder(string folderName)
        {
            return ObsidianSystemFolders.Contains(folderName);
        }

        /// <summary>
        /// Checks if a folder is in the Templates/ folder (case-insensitive).
        /// </summary>
        /// <param name="filePath">Path to check</param>
        /// <param name="basePath">Base path of the vault</param>
        /// <returns>True if file is in Templates/ folder</returns>
        private bool IsInTemplatesFolder(string filePath, string basePath)
        {
            string relativePath = Path.GetRelativePath(basePath, filePath);
            string[] parts = relativePath.Split([Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar], StringSplitOptions.RemoveEmptyEntries);
            // Any segment named Templates counts, at any depth. The file's own name is included,
            // so a note named "Templates" is excluded too.
            return parts.Any(part => part.Equals("Templates", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Strips leading emoji and surrounding whitespace from the given text.
        /// </summary>
        /// <param name="text">Text that may begin with an emoji.</param>
        /// <returns>Normalized text without leading emoji/whitespace.</returns>
        private string StripLeadingEmojiAndWhitespace(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            int index = 0;
            // Skips whitespace, symbols and any surrogate pair. Letters outside the BMP are
            // dropped as well, while emoji that include joiners or variation selectors stop the
            // scan on those characters.
            while (index < text.Length)
            {
                char c = text[index];

                // Skip leading whitespace
                if (char.IsWhiteSpace(c))
                {
                    index++;
                    continue;
                }

                // Handle emoji sequences (may be surrogate pairs)
                if (char.IsSurrogate(c))
                {
                    if (index + 1 < text.Length && char.IsSurrogatePair(c, text[index + 1]))
                    {
                        index += 2;
                        continue;
                    }

                    // A lone surrogate stops stripping, so broken text is returned unchanged from
                    // this point.
                    break;
                }
                
                if (char.IsSymbol(c) || char.GetUnicodeCategory(c) == UnicodeCategory.OtherSymbol)
                {
                    index++;
                    continue;
                }

                break;
            }

            // If all characters were removed, return empty string
            if (index >= text.Length)
            {
                return string.Empty;
            }

            // Return the remainder, preserving original casing and internal spacing
            return text.Substring(index);
        }

        /// <summary>
        /// Gets a numeric priority for special note names that should be selected as home thoughts.
        /// Lower values are higher priority.
        /// </summary>
        /// <param name="name">Name to evaluate (usually a normalized note title).</param>
        /// <returns>A numeric priority where lower values indicate higher precedence; int.MaxValue means no special priority.</returns>
        private int GetSpecialNamePriority(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                // Blank names never rank.
                return int.MaxValue;
            }

            string normalized = name.ToLowerInvariant();

            // Prefix matches, so "Homework" and "Starter" also count. Lower numbers win: home 1,
            // index 2, start 3.
            if (normalized.StartsWith("home"))
            {
                return 1;
            }

            if (normalized.StartsWith("index"))
            {
                return 2;
            }

            if (normalized.StartsWith("start"))
            {
                return 3;
            }

            return int.MaxValue;
        }

        /// <summary>
        /// Selects the appropriate home thought for welrelio.
        /// Prioritizes notes starting with special names (home/index/start), then falls back to
        /// the parentless note with the most children (oldest first on ties).
        /// </summary>
        /// <param name="basePath">Base path of the vault</param>
        /// <param name="filePathToThoughtId">Mapping from markdown file paths to thought IDs.</param>
        /// <param name="thoughtsWithParents">Set of thought IDs that already have links created (are children of other thoughts).</param>
        /// <param name="thoughtChildrenCount">Mapping of thought IDs to the count of child thoughts already attached.</param>
        /// <returns>The thought ID to use as the home/root thought for welrelio.</returns>
        private Guid SelectHomeThought(string basePath, Dictionary<string, Guid> filePathToThoughtId, HashSet<Guid> thoughtsWithParents, Dictionary<Guid, int> thoughtChildrenCount)
        {
            // First, look for special names (home/index/start) in both file and H1 names
            Guid specialThought = Guid.Empty;
            int highestPriority = int.MaxValue;
            string? specialName = null;

            // Every note file is read again here. Each read is independent of the cached content
            // in ConvertAsync.
            foreach (KeyValuePair<string, Guid> kvp in filePathToThoughtId)
            {
                string filePath = kvp.Key;
                Guid thoughtId = kvp.Value;

                if (IsInTemplatesFolder(filePath, basePath))
                {
                    continue;
                }

                string fileNameWithoutExt = Path.GetFileNameWithoutExtension(filePath);
                string fileNameNormalized = StripLeadingEmojiAndWhitespace(fileNameWithoutExt);
                int filePriority = GetSpecialNamePriority(fileNameNormalized);

                // Also check the H1 title
                string titleWithoutExt = fileNameWithoutExt;
                int titlePriority = int.MaxValue;
                try
                {
                    string content = File.ReadAllText(filePath, Encoding.UTF8);
                    content = PreprocessMarkdownContent(content, filePath);
                    titleWithoutExt = ExtractTitleFromMarkdown(content, fileNameWithoutExt);
                    string titleNormalized = StripLeadingEmojiAndWhitespace(titleWithoutExt);
                    titlePriority = GetSpecialNamePriority(titleNormalized);
                }
                catch (Exception ex)
                {
                    logger.Debug(LogMessage.Create($"Could not read file for H1 title check: {filePath}: {ex.Message}"));
                }

                // Use the higher precedence (lower numeric) of the two checks
                int currentPriority = Math.Min(filePriority, titlePriority);
                if (currentPriority < int.MaxValue)
                {
                    logger.Debug(LogMessage.Create($"Found special name candidate: '{fileNameWithoutExt}' / '{titleWithoutExt}' (priority: {currentPriority})"));
                }

                // A strict less-than keeps the first file at a given priority, which depends on
                // dictionary enumeration order.
                if (currentPriority < highestPriority)
                {
                    highestPriority = currentPriority;
                    specialThought = thoughtId;
                    specialName = filePriority < titlePriority ? fileNameWithoutExt : titleWithoutExt;
                }
            }

            // If we found a special name, return it
            if (specialThought != Guid.Empty && highestPriority < int.MaxValue)
            {
                // Only priorities 1 to 3 reach here, so the default arm maps to 3.
                string specialDescription = highestPriority switch
                {
                    2 => "index",
                    1 => "home",
                    _ => "start"
                };
                logger.Info(LogMessage.Create($"Selected home thought based on special name '{specialDescription}': {specialName}"));
                return specialThought;
            }

            // Otherwise, fall back to original logic:
            // find thoughts that don't have parents (and aren't in Templates/) and pick the one with the most children, then the oldest
            List<(string FilePath, Guid ThoughtId, int ChildCount, DateTime CreationDate)> candidateHomes = filePathToThoughtId
                .Where(entry => !thoughtsWithParents.Contains(entry.Value) && !IsInTemplatesFolder(entry.Key, basePath))
                .Select(entry => (
                    FilePath: entry.Key,
                    ThoughtId: entry.Value,
                    ChildCount: thoughtChildrenCount.ContainsKey(entry.Value) ? thoughtChildrenCount[entry.Value] : 0,
                    CreationDate: new FileInfo(entry.Key).CreationTimeUtc
                ))
                .OrderByDescending(item => item.ChildCount)
                .ThenBy(item => item.CreationDate)
                .ToList();

            // If no candidate found, use the oldest note in the vault (excluding Templates/)
            if (candidateHomes.Count == 0)
            {
                logger.Warn(LogMessage.Create("No candidate home thoughts found (all notes in vault are children of other thoughts)"));
                KeyValuePair<string, Guid> oldestNote = filePathToThoughtId
                    .Where(entry => !IsInTemplatesFolder(entry.Key, basePath))
                    .OrderBy(entry => new FileInfo(entry.Key).CreationTimeUtc)
                    .FirstOrDefault();

                // Key is null only when every note is under Templates/, or there are no notes at
                // all.
                if (oldestNote.Key != null)
                {
                    logger.Info(LogMessage.Create($"Selected home thought (fallback): {Path.GetFileName(oldestNote.Key)}"));
                    return oldestNote.Value;
                }

                // Should not happen, but return empty if no notes exist
                return Guid.Empty;
            }

            // Select the best home thought (highest child count, then oldest)
            var selectedHome = candidateHomes.First();
            logger.Info(LogMessage.Create($"Selected home thought: {Path.GetFileName(selectedHome.FilePath)} (children: {selectedHome.ChildCount}, created: {selectedHome.CreationDate})"));
            return selectedHome.ThoughtId;
        }

        /// <summary>
        /// Imports files referenced by markdown thoughts (attachments).
        /// </summary>
        /// <param name="conversionJob">Conversion job for tracking progress</param>
        /// <param name="basePath">Base path of the vault</param>
        /// <param name="fileReferences">Mapping of file names to list of tuples (thoughtId, isImage) that reference them</param>
        /// <param name="fileAttachmentGuids">Mapping of file names, and of "thought id/file name", to attachment GUIDs</param>
        /// <param name="folderPathToThoughtId">Mapping of folder paths to thought IDs (for adding links)</param>
        /// <param name="thoughtChildrenCount">Mapping of thought IDs to the count of child thoughts (for updating counts)</param>
        private async Task ImportReferencedFilesAsync(
            ConversionJob conversionJob,
            string basePath,
            Dictionary<string, List<Tuple<Guid, bool>>> fileReferences,
            Dictionary<string, Tuple<Guid, string>> fileAttachmentGuids,
            Dictionary<string, Guid> folderPathToThoughtId,
            Dictionary<Guid, int> thoughtChildrenCount)
        {
            // Find all non-markdown files in the vault
            string[] allFiles = System.IO.Directory.GetFiles(basePath, "*.*", System.IO.SearchOption.AllDirectories);
            var nonMdFiles = allFiles.Where(f =>
            {
                if (f.EndsWith(".md", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                // The same hidden-file and hidden-folder filter as the note scan, so attachments
                // under ".obsidian" are never imported.
                if (Path.GetFileName(f).StartsWith(".")) // Hidden files
                {
                    return false;
                }
                string[] relativeParts = Path.GetRelativePath(basePath, f).Split([Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar], StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < relativeParts.Length - 1; i++) // Skip the last part (filename itself)
                {
                    if (relativeParts[i].StartsWith(".")) // Hidden folder
                    {
                        return false;
                    }
                }
                return true;
            }).ToList();

            logger.Debug(LogMessage.Create($"ImportReferencedFiles: Found {nonMdFiles.Count} non-.md files after filtering (from {allFiles.Length} total files)"));

            // Import referenced files
            foreach (string filePath in nonMdFiles)
            {
                string fileName = Path.GetFileName(filePath);
                string relativePath = Path.GetRelativePath(basePath, filePath);
                logger.Debug(LogMessage.Create($"Found file in vault: '{fileName}' at '{relativePath}'"));

                // Matching is by bare file name only, because ExtractFileReferences strips every
                // path. "img/a.png" and "other/a.png" both match a reference to "a.png".
                if (fileReferences.TryGetValue(fileName, out List<Tuple<Guid, bool>> refInfoList))
                {
                    // For Obsidian vaults, import as a file thought for our own archive
                    if (IsObsidian)
                    {
                        try
                        {
                            // Create a file thought that contains the file as an attachment
                            string baseFileName = Path.GetFileNameWithoutExtension(fileName);
                            // Obsidian mode: one standalone item per referenced file, titled by
                            // its name without extension. Each referencing note gets its own copy
                            // below.
                            Thought fileThought = CreateSimpleThought(baseFileName, conversionJob.DestinationBrainId);
                            await conversionJob.AddEntityAsync(fileThought);

                            var attachmentInfo = new FileInfo(filePath);

                            // Attach the file to our own file thought (for our archive) - use File type for all files
                            Guid attachmentGuid = await conversionJob.AddInternalFileAttachmentAsync(
                                filePath,
                                fileName,
                                attachmentInfo.Length,
                                fileThought.Id,
                                AttachmentType.File
                            );
                            // An empty GUID signals that the attach step failed. Processing
                            // continues so the referencing notes can still get their copies.
                            if (attachmentGuid != Guid.Empty)
                            {
                                logger.Debug(LogMessage.Create($"Successfully attached file to file thought: '{fileName}' with GUID {attachmentGuid}"));
                            }
                            else
                            {
                                logger.Warn(LogMessage.Create($"Failed to attach file '{fileName}' to file thought - attachment GUID is empty"));
                            }

                            // Add link from parent folder thought to this file thought if folder exists
                            string? directoryPath = Path.GetDirectoryName(filePath);
                            // Path.GetDirectoryName returns the form that folder keys use. Files
                            // directly in the vault link to the root item only when SourcePath has
                            // the same form.
                            if (!string.IsNullOrEmpty(directoryPath) && folderPathToThoughtId.TryGetValue(directoryPath, out Guid parentFolderId))
                            {
                                try
                                {
                                    await conversionJob.AddLinkAsync(parentFolderId, fileThought.Id, LinkMeaning.Refinement, LinkRelation.ParentOf, null, null, null, LinkKind.Normal);

                                    if (!thoughtChildrenCount.ContainsKey(parentFolderId))
                                    {
                                        thoughtChildrenCount[parentFolderId] = 0;
                                    }
                                    thoughtChildrenCount[parentFolderId]++;
                                }
                                catch (Exception ex)
                                {
                                    logger.Debug(LogMessage.Create($"Link already exists or failed to create: {parentFolderId} -> {fileThought.Id}: {ex.Message}"));
                                }
                            }

                            // Also attach the file to each thought that references it (for links in notes)
                            // Use regular file attachments for regular links, image attachments for image embeds
                            Guid notesConversionAttachmentGuid = Guid.Empty;

                            foreach (var refInfo in refInfoList)
                            {
                                Guid referencingThoughtId = refInfo.Item1;
                                bool isImageReference = refInfo.Item2;

                                Guid referenceAttachmentGuid = await conversionJob.AddInternalFileAttachmentAsync(
                                    filePath,
                                    fileName,
                                    attachmentInfo.Length,
                                    referencingThoughtId,
                                    isImageReference ? AttachmentType.ImageAttachment : AttachmentType.File
                                );

                                // Each referencing note's embeds point at its own copy (keyed by
                                // "thought id/file name"); the first copy stays the fallback by name.
                                if (referenceAttachmentGuid != Guid.Empty && notesConversionAttachmentGuid == Guid.Empty)
                                {
                                    notesConversionAttachmentGuid = referenceAttachmentGuid;
                                }
                                if (referenceAttachmentGuid != Guid.Empty)
                                {
                                    fileAttachmentGuids[$"{referencingThoughtId}/{fileName}"] = new Tuple<Guid, string>(referenceAttachmentGuid, Path.GetExtension(fileName));
                                }

                                // Add link from calling thought to the file thought
                                try
                                {
                                    // Each referencing note gets a ParentOf link to the shared
                                    // file item. These links are not added to thoughtsWithParents,
                                    // so an attachment link never removes a note from the home
                                    // candidates.
                                    await conversionJob.AddLinkAsync(referencingThoughtId, fileThought.Id, LinkMeaning.Refinement, LinkRelation.ParentOf, null, null, null, LinkKind.Normal);

                                    if (!thoughtChildrenCount.ContainsKey(referencingThoughtId))
                                    {
                                        thoughtChildrenCount[referencingThoughtId] = 0;
                                    }
                                    thoughtChildrenCount[referencingThoughtId]++;
                                }
                                catch (Exception ex)
                                {
                                    logger.Debug(LogMessage.Create($"Link already exists or failed to create: {referencingThoughtId} -> {fileThought.Id}: {ex.Message}"));
                                }
                            }

                            // Track the GUID from the notes conversion for replacing references in notes
                            // Always use the notes conversion GUID (not our archive GUID) for image embeds
                            if (notesConversionAttachmentGuid != Guid.Empty)
                            {
                                // Store with the actual file extension
                                string extension = Path.GetExtension(fileName);
                                logger.Debug(LogMessage.Create($"Successfully imported file as thought: '{fileName}' with notes attachment GUID {notesConversionAttachmentGuid}"));
                                // Keyed by bare file name, case-insensitive. Two vault files with
                                // the same name in different folders share one key, and the one
                                // enumerated later overwrites the first.
                                fileAttachmentGuids[fileName] = new Tuple<Guid, string>(notesConversionAttachmentGuid, extension);
                            }

                            // Skips the per-reference import further down. That path is only
                            // reached when IsObsidian is false, or never after this block has run,
                            // because the catch below also continues.
                            continue;  // Skip the general import below
                        }
                        catch (Exception ex)
                        {
                            logger.Warn(LogMessage.Create($"Failed to import file as thought {fileName}: {ex.Message}"));
                            continue;
                        }
                    }

                    // For Capacities or other converters, import file to all referencing thoughts
                    var capacitiesAttachmentInfo = new FileInfo(filePath);
                    Guid capacitiesNotesConversionAttachmentGuid = Guid.Empty;

                    foreach (var refInfo in refInfoList)
                    {
                        Guid thoughtId = refInfo.Item1;
                        bool isImageReference = refInfo.Item2;

                        try
                        {
                            // Use ImageAttachment type if this is an image embed, otherwise use File type
                            AttachmentType attachmentType = isImageReference ? AttachmentType.ImageAttachment : AttachmentType.File;

                            Guid attachmentGuid = await conversionJob.AddInternalFileAttachmentAsync(
                                filePath,
                                fileName,
                                capacitiesAttachmentInfo.Length,
                                thoughtId,
                                attachmentType
                            );

                            if (attachmentGuid != Guid.Empty && capacitiesNotesConversionAttachmentGuid == Guid.Empty)
                            {
                                capacitiesNotesConversionAttachmentGuid = attachmentGuid;
                                logger.Debug(LogMessage.Create($"Successfully imported and tracked attachment: '{fileName}' with GUID {attachmentGuid}"));
                            }
                            if (attachmentGuid != Guid.Empty)
                            {
                                fileAttachmentGuids[$"{thoughtId}/{fileName}"] = new Tuple<Guid, string>(attachmentGuid, Path.GetExtension(fileName));
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure for one referencing item does not stop the others. The
                            // first success still becomes the GUID used in notes without a copy.
                            logger.Warn(LogMessage.Create($"Failed to import attachment {fileName} to thought {thoughtId}: {ex.Message}"));
                        }
                    }

                    // Track the attachment GUID so notes can reference it
                    if (capacitiesNotesConversionAttachmentGuid != Guid.Empty)
                    {
                        string extension = Path.GetExtension(fileName);
                        fileAttachmentGuids[fileName] = new Tuple<Guid, string>(capacitiesNotesConversionAttachmentGuid, extension);
                    }
                }
            }

            // Log any file references that were not found
            foreach (KeyValuePair<string, List<Tuple<Guid, bool>>> kvp in fileReferences)
            {
                // Names with no successful attachment are reported here. Their embeds stay in
                // original syntax in the notes.
                if (!fileAttachmentGuids.ContainsKey(kvp.Key))
                {
                    logger.Warn(LogMessage.Create($"Referenced file '{kvp.Key}' was not found in the vault"));
                }
            }
        }

        /// <summary>
        /// Imports non-markdown files that are not referenced as attachments in any note.
        /// Wraps each file in a new thought and links the thought to its parent folder (if applicable).
        /// </summary>
        /// <param name="conversionJob">Conversion job for tracking progress</param>
        /// <param name="basePath">Base path of the vault</param>
        /// <param name="fileReferences">Mapping of file names to thought IDs that reference them</param>
        /// <param name="folderPathToThoughtId">Mapping of folder paths to thought IDs (for adding links)</param>
        private async Task ImportUnreferencedFilesAsync(ConversionJob conversionJob, string basePath, Dictionary<string, List<Tuple<Guid, bool>>> fileReferences, Dictionary<string, Guid> folderPathToThoughtId, HashSet<Guid> thoughtsWithParents, Dictionary<Guid, int> thoughtChildrenCount)
        {
            // Find all non-markdown files in the vault
            string[] allFiles = System.IO.Directory.GetFiles(basePath, "*.*", System.IO.SearchOption.AllDirectories);
            var nonMdFiles = allFiles.Where(f =>
            {
                if (f.EndsWith(".md", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                if (Path.GetFileName(f).StartsWith(".")) // Hidden files
                {
                    return false;
                }
                string[] relativeParts = Path.GetRelativePath(basePath, f).Split([Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar], StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < relativeParts.Length - 1; i++) // Skip the last part (filename itself)
                {
                    if (relativeParts[i].StartsWith(".")) // Hidden folder
                    {
                        return false;
                    }
                }
                return true;
            }).ToList();

            logger.Debug(LogMessage.Create($"ImportUnreferencedFiles: Found {nonMdFiles.Count} non-.md files after filtering (from {allFiles.Length} total files)"));

            // Import unreferenced files
            foreach (string filePath in nonMdFiles)
            {
                string fileName = Path.GetFileName(filePath);
                // A file counts as referenced when any note named it, even if that import failed.
                // A file whose name appeared in a note is therefore never re-imported here as an
                // unreferenced item.
                if (!fileReferences.ContainsKey(fileName))
                {
                    // Create a thought to represent this file
                    try
                    {
                        string baseFileName = Path.GetFileNameWithoutExtension(fileName);
                        Thought fileThought = CreateSimpleThought(baseFileName, conversionJob.DestinationBrainId);
                        await conversionJob.AddEntityAsync(fileThought);

                        // Add link from parent folder thought to this file thought if folder exists
                        string? directoryPath = Path.GetDirectoryName(filePath);
                        // Files in excluded folders have no parent item and stay unlinked.
                        if (!string.IsNullOrEmpty(directoryPath) && folderPathToThoughtId.TryGetValue(directoryPath, out Guid parentFolderId))
                        {
                            try
                            {
                                await conversionJob.AddLinkAsync(parentFolderId, fileThought.Id, LinkMeaning.Refinement, LinkRelation.ParentOf, null, null, null, LinkKind.Normal);

                                if (!thoughtChildrenCount.ContainsKey(parentFolderId))
                                {
                                    thoughtChildrenCount[parentFolderId] = 0;
                                }
                                thoughtChildrenCount[parentFolderId]++;
                            }
                            catch (Exception ex)
                            {
                                logger.Debug(LogMessage.Create($"Link already exists or failed to create: {parentFolderId} -> {fileThought.Id}: {ex.Message}"));
                            }
                        }

                        // Attach the file to the thought
                        var attachmentInfo = new FileInfo(filePath);
                        // The returned GUID is discarded. Unreferenced files never appear in note
                        // text.
                        await conversionJob.AddInternalFileAttachmentAsync(
                            filePath,
                            fileName,
                            attachmentInfo.Length,
                            fileThought.Id,
                            AttachmentType.File  // Always use File type for unreferenced files
                        );
                    }
                    catch (Exception ex)
                    {
                        logger.Warn(LogMessage.Create($"Failed to create thought for unreferenced file {fileName}: {ex.Message}"));
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the converter with the source path.
        /// </summary>
        /// <param name="sourcePath">Path to the markdown folder</param>
        /// <param name="workingDirectory">Working directory for the conversion</param>
        /// <param name="userId">User ID for converted records</param>
        /// <returns>Result describing the new brain to create, or an error</returns>
        public override Task<InitializationResult> InitializeAsync(string sourcePath, string workingDirectory, Guid userId)
        {
            // A search over all subfolders that counts hidden ones too. A vault whose only notes
            // sit under ".obsidian" passes here but then imports no notes.
            if (System.IO.Directory.GetFiles(sourcePath, "*.md", System.IO.SearchOption.AllDirectories).Length == 0)
            {
                return Task.FromResult(InitializationResult.CreateError(Localization.GetText("Import.NoMarkdownFilesFound")));
            }

            // Detect Obsidian vault by checking for .obsidian folder before applying filters
            string obsidianDir = Path.Combine(sourcePath, ".obsidian");
            // Must run before ConvertAsync. IsObsidian decides whether referenced files become
            // standalone file items or are attached only to the notes that reference them.
            IsObsidian = Directory.Exists(obsidianDir);
            if (IsObsidian)
            {
                logger.Info(LogMessage.Create($"Detected Obsidian vault at: {sourcePath}"));
            }

            // Markdown conversion creates a new brain from the folder name 
            return Task.FromResult(InitializationResult.CreateSuccessWithNewUser(Guid.NewGuid(), new DirectoryInfo(sourcePath).Name, userId));
        }

        /// <summary>
        /// Performs the actual conversion of markdown files to dataset file contents.
        /// </summary>
        /// <param name="conversionJob">The conversion job to execute</param>
        /// <returns>Result containing the home thought GUID</returns>
        public override async Task<ConversionResult> ConvertAsync(ConversionJob conversionJob)
        {
            try
            {
                // Track markdown file -> thought mapping for link and image embed conversion
                Dictionary<string, Guid> noteNameToThoughtId = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);

                // Track file path -> thought ID mapping (for absolute path lookups)
                Dictionary<string, Guid> filePathToThoughtId = new Dictionary<string, Guid>();
                Dictionary<string, Guid> folderPathToThoughtId = new Dictionary<string, Guid>();

                // Track file name -> referencing thoughts (for attachment import and image embed conversion)
                Dictionary<string, List<Tuple<Guid, bool>>> fileReferences = new Dictionary<string, List<Tuple<Guid, bool>>>(StringComparer.OrdinalIgnoreCase);
                Dictionary<string, Tuple<Guid, string>> fileAttachmentGuids = new Dictionary<string, Tuple<Guid, string>>(StringComparer.OrdinalIgnoreCase);

                // Track links to create after all notes are written
                List<Tuple<Guid, string>> linksToCreate = new List<Tuple<Guid, string>>();

                // Track thoughtId -> note content for adding as notes after creation
                Dictionary<Guid, string> thoughtIdToNotes = new Dictionary<Guid, string>();

                // Track thought IDs that have links created (are children of other thoughts)
                // This helps identify the root thought(s) that don't have parents
                HashSet<Guid> thoughtsWithParents = new HashSet<Guid>();

                // Track the number of children (links with outgoing relationship as parent) for each thought
                Dictionary<Guid, int> thoughtChildrenCount = new Dictionary<Guid, int>();

                // Case-insensitive, matching the tag sets.
                Dictionary<string, Guid> tagNameToThoughtId = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
                Dictionary<Guid, HashSet<string>> thoughtIdToTags = new Dictionary<Guid, HashSet<string>>();

                // Track markdown content for each file to prevent re-reading
                Dictionary<string, string> filePathToContent = new Dictionary<string, string>();

                // Track folder hierarchy links to avoid re-creating markdown link links between folder thoughts
                HashSet<Tuple<Guid, Guid>> folderHierarchyLinks = new HashSet<Tuple<Guid, Guid>>();

                Guid homeThoughtId = Guid.Empty;

                string basePath = conversionJob.SourcePath;

                // Create a root thought for the selected folder as home level

                DirectoryInfo rootFolder = new DirectoryInfo(basePath);
                Thought homeThought = CreateSimpleThought(rootFolder.Name, conversionJob.DestinationBrainId);
                homeThoughtId = homeThought.Id;
                // The key is the raw SourcePath. Parent lookups compare against
                // DirectoryInfo.FullName and Path.GetDirectoryName strings, so a path that differs
                // in form, such as a trailing separator, leaves top-level items unlinked to the
                // root.
                folderPathToThoughtId[basePath] = homeThought.Id;  // Track for folder links
                await conversionJob.AddEntityAsync(homeThought);

                // After home thought creation, create thought for each sub-folder
                string[] allFolders = System.IO.Directory.GetDirectories(basePath, "*", System.IO.SearchOption.AllDirectories);
                logger.Debug(LogMessage.Create($"Found {allFolders.Length} total directories before filtering"));

                var folders = allFolders
                    .Where(d =>
                    {
                        string folderName = Path.GetFileName(d);
                        // Skip folders starting with '.'
                        if (folderName.StartsWith("."))
                        {
                            logger.Debug(LogMessage.Create($"Skipping hidden folder (starts with .): {folderName}"));
                            return false;
                        }
                        // Skip Obsidian system folders
                        if (IsObsidianSystemFolder(folderName))
                        {
                            logger.Debug(LogMessage.Create($"Skipping Obsidian system folder: {folderName}"));
                            return false;
                        }
                        // Also skip folders in vault that contain hidden parent folders
                        string relativeVaultPath = Path.GetRelativePath(basePath, d);
                        // Repeats the leading-dot test on every segment, so folders nested
                        // anywhere under a hidden folder are skipped. Their children would
                        // otherwise be orphaned, because their parent has no item.
                        if (relativeVaultPath.Split([Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar], StringSplitOptions.RemoveEmptyEntries).Any(part => part.StartsWith(".")))
                        {
                            logger.Debug(LogMessage.Create($"Skipping folder with hidden parent in vault path '{relativeVaultPath}': {folderName}"));
                            return false;
                        }
                        return true;
                    })
                    .OrderBy(d => d)
                    .ToList();
                logger.Info(LogMessage.Create($"Processing {folders.Count} directories after filtering"));

                foreach (string folder in folders)
                {
                    // Create a simple (blank) thought for this folder
                    var folderInfo = new DirectoryInfo(folder);
                    Thought folderThought = CreateSimpleThought(folderInfo.Name, conversionJob.DestinationBrainId);
                    folderPathToThoughtId[folder] = folderThought.Id;

                    // Add the thought to dataset
                    await conversionJob.AddEntityAsync(folderThought);

                    // Link to parent folder thought if it exists (unless it's the root folder)
                    string? parentFolderPath = folderInfo.Parent?.FullName;
                    // Parent lookup relies on the sort order above. A folder whose parent was
                    // filtered out is still created, but stays unlinked.
                    if (!string.IsNullOrEmpty(parentFolderPath) && folderPathToThoughtId.TryGetValue(parentFolderPath, out Guid parentFolderId))
                    {
                        try
                        {
                            await conversionJob.AddLinkAsync(
                                parentFolderId,
                                folderThought.Id,
                                LinkMeaning.Refinement,
                                LinkRelation.ParentOf,
                                null,
                                null,
                                null,
                                LinkKind.Normal
                            );
                            // Track folder hierarchy link to filter out note links for these thoughts
                            folderHierarchyLinks.Add(new Tuple<Guid, Guid>(parentFolderId, folderThought.Id));
                            // Update children count for parent thought
                            if (!thoughtChildrenCount.ContainsKey(parentFolderId))
                            {
                                // Every child link of a parent adds one, regardless of kind.
                                thoughtChildrenCount[parentFolderId] = 0;
                            }
                            thoughtChildrenCount[parentFolderId]++;
                        }
                        catch (Exception ex)
                        {
                            // Link may already exist or failed to create - log and continue
                            logger.Debug(LogMessage.Create($"Link already exists or failed to create: {parentFolderId} -> {folderThought.Id}: {ex.Message}"));
                        }
                    }
                }

                // Pre-process file/folder collisions to prevent duplicate thoughts
                Dictionary<string, string> folderFileCollisions = new Dictionary<string, string>();

                if (MergeFolderAndFile)
                {
                    // Track all folder paths and their corresponding file names to detect collisions
                    foreach (string folderPath in folderPathToThoughtId.Keys)
                    {
                        string folderName = new DirectoryInfo(folderPath).Name;
                        // A folder "Projects" containing "Projects.md" is a collision. The root
                        // folder is included here, so "<vault>/<vault>.md" merges into the home
                        // item.
                        string expectedFilePath = Path.Combine(folderPath, folderName + ".md");

                        if (System.IO.File.Exists(expectedFilePath))
                        {
                            folderFileCollisions[expectedFilePath] = folderPath;
                            string relPath = Path.GetRelativePath(basePath, folderPath);
                            string fileRelPath = Path.GetRelativePath(basePath, expectedFilePath);
                            logger.Debug(LogMessage.Create($"Detected folder/file collision: folder '{relPath}' has matching file '{fileRelPath}'"));
                        }
                    }
                }

                // After all folders are processed, process all individual note files
                string[] allMdFiles = System.IO.Directory.GetFiles(basePath, "*.md", System.IO.SearchOption.AllDirectories);
                logger.Debug(LogMessage.Create($"Found {allMdFiles.Length} total .md files before filtering"));

                var mdFiles = allMdFiles
                    .Where(f =>
                    {
                        string fileName = Path.GetFileName(f);
                        if (fileName.StartsWith("."))
                        {
                            logger.Debug(LogMessage.Create($"Skipping hidden file (starts with .): {fileName}"));
                            return false;
                        }
                        // Check for hidden folders in the vault path
                        string relativeVaultPath = Path.GetRelativePath(basePath, f);
                        string[] parts = relativeVaultPath.Split([Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar], StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < parts.Length - 1; i++) // Skip the last part (filename itself)
                        {
                            if (parts[i].StartsWith("."))
                            {
                                logger.Debug(LogMessage.Create($"Skipping file with hidden folder in vault path '{relativeVaultPath}': {fileName}"));
                                return false;
                            }
                        }
                        return true;
                    })
                    .OrderBy(f => f);
                logger.Info(LogMessage.Create($"Processing {mdFiles.Count()} markdown files after filtering"));

                foreach (string filePath in mdFiles)
                {
                    // Extract note name (filename without extension) as fallback
                    string noteName = Path.GetFileNameWithoutExtension(filePath);

                    // Read file content once to avoid multiple reads
                    string content = await File.ReadAllTextAsync(filePath, Encoding.UTF8);
                    // Preprocess markdown to handle Obsidian-specific syntax and handle any exclusions
                    content = PreprocessMarkdownContent(content, filePath);

                    // Store content for later use to avoid re-reading
                    filePathToContent[filePath] = content;

                    // Check if there's also a folder for this note (file/folder collision)
                    // If MergeFolderAndFile is true and a collision is detected, use the folder thought
                    Guid thoughtId;

                    // Merged notes reuse the folder item instead of getting a new one. That item
                    // keeps the folder name as its title, the H1 is ignored, and no parent-folder
                    // link is added for the file.
                    if (MergeFolderAndFile && folderFileCollisions.ContainsKey(filePath))
                    {
                        // Use the folder's thought for this markdown file instead of creating a new one
                        string folderPath = folderFileCollisions[filePath];
                        // Present because folderFileCollisions was built only from keys of
                        // folderPathToThoughtId.
                        thoughtId = folderPathToThoughtId[folderPath];
                        string relativeFolderPath = Path.GetRelativePath(basePath, filePath);
                        logger.Debug(LogMessage.Create($"Using folder thought for collision file: '{relativeFolderPath}' -> folder thought {thoughtId}"));

                        // Update mappings to use folder thought
                        noteNameToThoughtId[noteName] = thoughtId;
                        filePathToThoughtId[filePath] = thoughtId;
                        // Also add the relative path (without .md extension) to support alias lookups
                        if (!string.IsNullOrEmpty(relativeFolderPath) && relativeFolderPath != filePath)
                        {
                            // Normalize path separators for consistency (use forward slash for internal keys)
                            relativeFolderPath = relativeFolderPath.Replace('\\', '/');
                            string relativeWithoutExt = relativeFolderPath.EndsWith(".md", StringComparison.OrdinalIgnoreCase)
                                ? relativeFolderPath.Substring(0, relativeFolderPath.Length - 3)
                                : relativeFolderPath;

                            // The relative-path alias lets links such as [[Sub/Note]] resolve. The
                            // bare-name key above is overwritten by whichever file comes later in
                            // sort order when two folders hold notes with the same name.
                            noteNameToThoughtId[relativeWithoutExt] = thoughtId;
                        }
                    }
                    else
                    {
                        // Create a new thought for this note
                        string title = UseH1AsTitle ? ExtractTitleFromMarkdown(content, noteName) : noteName;
                        Thought thought = CreateSimpleThought(title, conversionJob.DestinationBrainId);
                        thoughtId = thought.Id;

                        // Track the mapping (store without .md extension for consistency with ParseLinksFromMarkdown)
                        noteNameToThoughtId[noteName] = thoughtId;
                        filePathToThoughtId[filePath] = thoughtId;  // Track by file path as well

                        // Also add the relative path (without .md extension) to support alias lookups
                        string relativePath = Path.GetRelativePath(basePath, filePath);
                        // GetRelativePath returns the input unchanged only when the two paths
                        // share no root. In that case the alias is skipped.
                        if (!string.IsNullOrEmpty(relativePath) && relativePath != filePath)
                        {
                            // Normalize path separators for consistency (use forward slash for internal keys)
                            relativePath = relativePath.Replace('\\', '/');
                            // Remove .md extension for consistency
                            string relativeWithoutExt = relativePath.EndsWith(".md", StringComparison.OrdinalIgnoreCase)
                                ? relativePath.Substring(0, relativePath.Length - 3)
                                : relativePath;

                            noteNameToThoughtId[relativeWithoutExt] = thoughtId;
                        }

                        // Add the thought
                        await conversionJob.AddEntityAsync(thought);

                        // Add link from parent folder thought to this note thought if folder exists
                        string? directoryPath = Path.GetDirectoryName(filePath);
                        if (!string.IsNullOrEmpty(directoryPath) && folderPathToThoughtId.TryGetValue(directoryPath, out Guid parentFolderId))
                        {
                            try
                            {
                                await conversionJob.AddLinkAsync(
                                    parentFolderId,
                                    thoughtId,
                                    LinkMeaning.Refinement,
                                    LinkRelation.ParentOf,
                                    null,
                                    null,
                                    null,
                                    LinkKind.Normal
                                );
                                // Track folder hierarchy link to filter out note links for these thoughts
                                folderHierarchyLinks.Add(new Tuple<Guid, Guid>(parentFolderId, thoughtId));
                                // Update children count for parent thought
                                if (!thoughtChildrenCount.ContainsKey(parentFolderId))
                                {
                                    thoughtChildrenCount[parentFolderId] = 0;
                                }
                                thoughtChildrenCount[parentFolderId]++;
                            }
                            catch (Exception ex)
                            {
                                // Link may already exist or failed to create - log and continue
                                logger.Debug(LogMessage.Create($"Link already exists or failed to create: {parentFolderId} -> {thoughtId}: {ex.Message}"));
                            }
                        }
                    }

                    // Extract and store note content (excluding a leading H1 title)
                    string notesContent = ExtractNotesContent(content);
                    if (!string.IsNullOrWhiteSpace(notesContent))
                    {
                        // Store for later - we'll add notes after successful import
                        thoughtIdToNotes[thoughtId] = notesContent;
                    }

                    // Extract and store links for later conversion
                    HashSet<string> links = ParseLinksFromMarkdown(content);
                    // The set is case-insensitive, so a note linking "A" twice yields one link.
                    foreach (string link in links)
                    {
                        linksToCreate.Add(new Tuple<Guid, string>(thoughtId, link));
                    }

                    // Extract and store all file references for import
                    List<Tuple<string, bool>> references = ExtractFileReferences(content);
                    foreach (Tuple<string, bool> refInfo in references)
                    {
                        string fileName = refInfo.Item1;
                        bool isImage = refInfo.Item2;
                        if (!fileReferences.ContainsKey(fileName))
                        {
                            fileReferences[fileName] = new List<Tuple<Guid, bool>>();
                        }
                        // A note that references a file both as an image and as a link produces
                        // one entry. ExtractFileReferences dedupes by name, keeping the first kind
                        // it found.
                        fileReferences[fileName].Add(new Tuple<Guid, bool>(thoughtId, isImage));
                    }
                }

                // Extract and create tag thoughts, then create links
                HashSet<string> allTags = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                // Iterate over the tracked content to avoid re-reading files
                foreach (KeyValuePair<string, string> entry in filePathToContent)
                {
                    string filePath = entry.Key;
                    string markdownContent = entry.Value;

                    // Look up the thought ID for this file path
                    if (filePathToThoughtId.TryGetValue(filePath, out Guid thoughtId))
                    {
                        // The union of inline, frontmatter and Dataview tags, case-insensitive.
                        HashSet<string> tags = ParseAllTagsFromMarkdown(markdownContent);

                        // Store which tags belong to this thought
                        if (tags.Count > 0)
                        {
                            thoughtIdToTags[thoughtId] = tags;

                            foreach (string tag in tags)
                            {
                                allTags.Add(tag);

                                // Also add parent hierarchy tags if this is a hierarchical tag
                                var hierarchyTags = ExtractTagHierarchy(tag);
                                foreach (string parentTagName in hierarchyTags)
                                {
                                    // Adds every ancestor so each level exists as an item. For
                                    // example "a/b/c" adds "a", "a/b" and "a/b/c", and "a" is
                                    // shared with any other "a/..." tag.
                                    allTags.Add(parentTagName);
                                }
                            }
                        }
                    }
                }

                // Create tag thoughts
                foreach (string tagName in allTags)
                {
                    // Create a thought for this tag with @ icon to mark it as a tag for WelreLio UI
                    // Extract just the tag name portion (after the last / if hierarchical)
                    string displayName = tagName;
                    if (tagName.Contains("/"))
                    {
                        // For hierarchical tags, use only the leaf name in the thought title
                        // The full hierarchical name is used as the key for linking
                        var tagParts = tagName.Split('/');
                        // Title is the leaf only. "work/urgent" and "home/urgent" become two items
                        // both titled "urgent", told apart only by their key.
                        displayName = tagParts[tagParts.Length - 1];
                    }

                    Thought tagThought = CreateSimpleThought(displayName, conversionJob.DestinationBrainId);
                    // ThoughtKind.Type plus the at-sign glyph is what marks the item as a tag.
                    // Plain items are created for everything else.
                    tagThought.Kind = ThoughtKind.Type;  // Set as Type kind so WelreLio UI recognizes it as a tag
                    tagThought.ThoughtIconInfo = new ThoughtIconInfo(ThoughtIconType.Glyph, GlyphIcon.AtSign);  // Mark as tag
                    // Keys are case-insensitive, so "Tag" and "tag" share one item. Its title
                    // takes the casing first added to allTags.
                    tagNameToThoughtId[tagName] = tagThought.Id;
                    await conversionJob.AddEntityAsync(tagThought);  // Just add the thought, don't create hierarchy links yet
                }

                // Create hierarchy links for hierarchical tags
                foreach (string tagName in allTags)
                {
                    if (tagName.Contains("/"))
                    {
                        // This is a hierarchical tag like "parent/child/grandchild"
                        // Split into hierarchy levels
                        var hierarchy = ExtractTagHierarchy(tagName);

                        // Create links for each level of the hierarchy (only between existing tags)
                        for (int i = 0; i < hierarchy.Count - 1; i++)
                        {
                            string parentTagName = hierarchy[i];
                            string childTagName = hierarchy[i + 1];

                            if (tagNameToThoughtId.TryGetValue(parentTagName, out Guid parentTagId) &&
                                tagNameToThoughtId.TryGetValue(childTagName, out Guid childTagId))
                            {
                                try
                                {
                                    await conversionJob.AddLinkAsync(
                                        parentTagId,
                                        childTagId,
                                        LinkMeaning.Child,
                                        LinkRelation.ParentOf,
                                        null,
                                        null,
                                        null,
                                        LinkKind.Normal
                                    );
                                }
                                catch (Exception ex)
                                {
                                    // Link may already exist or failed to create - log and continue
                                    logger.Debug(LogMessage.Create($"Tag hierarchy link already exists or failed: {parentTagName} -> {childTagName}: {ex.Message}"));
                                }
                            }
                        }
                    }
                }

                // Create links from thoughts to their associated tags
                foreach (KeyValuePair<Guid, HashSet<string>> thoughtTagEntry in thoughtIdToTags)
                {
                    Guid thoughtId = thoughtTagEntry.Key;
                    HashSet<string> tags = thoughtTagEntry.Value;

                    // Only the tags literally found in the note are linked, not their ancestors,
                    // so a note tagged "a/b" hangs under "a/b" alone.
                    foreach (string tagName in tags)
                    {
                        // Link type -> thought (type has micro-meaning relationship with thoughts of this time)
                        if (tagNameToThoughtId.TryGetValue(tagName, out Guid tagId))
                        {
                            try
                            {
                                await conversionJob.AddLinkAsync(
                                    tagId,           // tag is the association/label
                                    thoughtId,       // thought has micro-meaning
                                    LinkMeaning.Organization,
                                    LinkRelation.ParentOf,
                                    null,
                                    null,
                                    null,
                                    LinkKind.Normal
                                );
                                // Count this as a child of the tag thought
                                if (!thoughtChildrenCount.ContainsKey(tagId))
                                {
                                    thoughtChildrenCount[tagId] = 0;
                                }
                                // Tag child counts only feed home selection. A tag item can
                                // outrank notes there, since nothing excludes tags from
                                // candidates.
                                thoughtChildrenCount[tagId]++;
                            }
                            catch (Exception ex)
                            {
                                // Link may already exist or failed to create - log and continue
                                logger.Debug(LogMessage.Create($"Tag link already exists or failed: {tagName} -> thought: {ex.Message}"));
                            }
                        }
                    }
                }

                // Create links (after all thoughts are created)
                foreach (Tuple<Guid, string> linkInfo in linksToCreate)
                {
                    Guid sourceThoughtId = linkInfo.Item1;
                    // Targets are normalized names, not file paths.
                    string targetNoteName = linkInfo.Item2;

                    // Look up the target thought by note name
                    if (!noteNameToThoughtId.TryGetValue(targetNoteName, out Guid targetThoughtId))
                    {
                        // Target note doesn't exist, create a placeholder node for it
                        string placeholderName = targetNoteName;

                        // If the target name contains path separators (e.g., "Folder/Note"), 
                        // extract just the filename for the placeholder name
                        if (placeholderName.Contains("/"))
                        {
                            // The placeholder title keeps only the last segment. For example
                            // "Projects/Plan" becomes "Plan", while the map key stays
                            // "Projects/Plan".
                            placeholderName = Path.GetFileName(placeholderName);
                        }

                        Thought placeholderThought = CreateSimpleThought(placeholderName, conversionJob.DestinationBrainId);

                        targetThoughtId = placeholderThought.Id;
                        // Recorded so that later links to the same missing name reuse this
                        // placeholder. The key is the full normalized name, so "A/Note" and "Note"
                        // give two separate placeholders.
                        noteNameToThoughtId[targetNoteName] = targetThoughtId;  // Track for subsequent link creations
                        await conversionJob.AddEntityAsync(placeholderThought);
                    }

                    // Skip creating link if it's already represented as a folder hierarchy link
                    // Check both directions since folder hierarchy links were created as source -> target (parent -> child)
                    if (folderHierarchyLinks.Contains(new Tuple<Guid, Guid>(sourceThoughtId, targetThoughtId)) ||
                        folderHierarchyLinks.Contains(new Tuple<Guid, Guid>(targetThoughtId, sourceThoughtId)))
                    {
                        logger.Debug(LogMessage.Create($"Skipping markdown link creation between {sourceThoughtId} and {targetThoughtId} - already linked via folder hierarchy"));
                        continue;
                    }

                    // Skip creating link if NoteLinkCreation = None
                    if (NoteLinkCreation == NoteLinkType.None)
                    {
                        continue;  // Don't create any links between notes
                    }

                    // Determine link relationship meaning and relation based on NoteLinkCreation type
                    LinkMeaning linkMeaning = LinkMeaning.Refinement;
                    LinkRelation linkRelation = LinkRelation.ParentOf;

                    // For "Jumps" type, use a different relation to represent a traversable connection
                    if (NoteLinkCreation == NoteLinkType.Jumps)
                    {
                        // Meaning stays Refinement in every mode.
                        linkRelation = LinkRelation.Jumps;  // Specific relation for jumps
                    }

                    // Create the link
                    try
                    {
                        await conversionJob.AddLinkAsync(
                            sourceThoughtId,
                            targetThoughtId,
                            linkMeaning,
                            linkRelation,
                            null,
                            null,
                            null,
                            LinkKind.Normal
                        );

                        // Only track as having parent if link type is Children
                        if (NoteLinkCreation == NoteLinkType.Children)
                        {
                            thoughtsWithParents.Add(targetThoughtId);

                            // Update children count for source thought
                            if (!thoughtChildrenCount.ContainsKey(sourceThoughtId))
                            {
                                thoughtChildrenCount[sourceThoughtId] = 0;
                            }
                            thoughtChildrenCount[sourceThoughtId]++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Link may already exist or failed to create - log and continue
                        logger.Debug(LogMessage.Create($"Link already exists or failed to create: {sourceThoughtId} -> {targetThoughtId}: {ex.Message}"));
                    }
                }

                // Import referenced files now that we have thought IDs
                await ImportReferencedFilesAsync(conversionJob, basePath, fileReferences, fileAttachmentGuids, folderPathToThoughtId, thoughtChildrenCount);

                // Add notes to all tracked thoughts, replacing image references with actual markdown links
                // ALL image embeds must be converted to markdown links (even if attachment import fails)
                foreach (KeyValuePair<Guid, string> kvp in thoughtIdToNotes)
                {
                    Guid thoughtId = kvp.Key;
                    string markdown = kvp.Value;

                    // Convert image embeds to markdown links with attachment GUIDs
                    // This MUST happen regardless of whether the file was successfully imported
                    string convertedMarkdown = ConvertImageEmbedsToMarkdown(markdown, fileAttachmentGuids, thoughtId);

                    // Convert markdown links to brain-format links
                    convertedMarkdown = ConvertMarkdownLinksToBrainLinks(convertedMarkdown, noteNameToThoughtId, conversionJob.DestinationBrainId);

                    await conversionJob.AddNoteAsync(convertedMarkdown, thoughtId);
                }
                // Import unreferenced files (non-markdown files that aren't referenced by any note)
                await ImportUnreferencedFilesAsync(conversionJob, basePath, fileReferences, folderPathToThoughtId, thoughtsWithParents, thoughtChildrenCount);

                // The result names the root folder item as home.
                return ConversionResult.CreateSuccess(homeThoughtId);
            }
            catch (Exception ex)
            {
                // Any failure not caught per item aborts the whole conversion. Items already added
                // to the job are not rolled back here.
                logger.Error(LogMessage.Create($"Error converting markdown files: {ex}"));
                return ConversionResult.CreateError(ex.Message);
            }
        }
    }
}
