/*
 * Imports an XMind mind map into a brain. The archive is unzipped into a temporary folder under
 * the job's working directory, parsed into a small intermediate tree of sheets, topics and
 * relationships, and then written out as thoughts, links, notes and attachments through the
 * ConversionJob. Parsing prefers content.json and falls back to content.xml, whose colors come
 * from styles.xml through the _legacyStyles field, which ParseLegacyXml fills before any
 * ParseLegacyTopic call. AddTopicAsync walks each topic tree depth first, creating a parent before
 * its children and passing line colors down. Sheet relationships become jump links only after
 * every sheet's topics exist, and once extraction is done the temporary folder is deleted in a
 * finally block.
 */
using System.Globalization;
using System.IO.Compression;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;
using Ixlerio.Core;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters;

/// <summary>
/// Keeps parse state in instance fields, which ParseLegacyXml and AddTopicAsync write during a
/// conversion.
/// </summary>
public class XMindConverter : ConverterBase
{
    protected static readonly ILogger logger = LogManager.GetLogger(typeof(XMindConverter).FullName);

    /// <summary>
    /// Namespace of the legacy content.xml elements: sheet, topic, title, notes, children, topics
    /// and relationships.
    /// </summary>
    private static readonly XNamespace NsContent = "urn:xmind:xmap:xmlns:content:2.0";
    /// <summary>
    /// Used only for the href attribute that carries a legacy topic's hyperlink.
    /// </summary>
    private static readonly XNamespace NsXLink = "http://www.w3.org/1999/xlink";
    /// <summary>
    /// Used for the img element of a legacy topic and, preferably, for its src attribute.
    /// </summary>
    private static readonly XNamespace NsXHtml = "http://www.w3.org/1999/xhtml";

    /// <summary>
    /// Title given to a thought whose topic has no title or only whitespace.
    /// </summary>
    private const string TOPIC_DEFAULT_NAME = "Topic";
    private const string CONTENT_JSON = "content.json";
    private const string CONTENT_XML = "content.xml";

    /// <summary>
    /// Receives ids of thoughts made for detached children of a topic with no parent; AddTopicAsync
    /// adds no link for them.
    /// </summary>
    private readonly List<Guid> _disconnectedTopics = new();
    /// <summary>
    /// Maps style ids to colors read from styles.xml. ParseLegacyXml replaces it before parsing
    /// topics, and ParseLegacyTopic looks ids up in it, so it must be loaded first.
    /// </summary>
    private Dictionary<string, ParsedStyle> _legacyStyles = new();

    public override string Icon => "diagram-project";
    public override string DisplayName => Localization.GetText("Import.XMind");
    public override string Description => Localization.GetText("Import.XMindDescription");
    public override ImportType ImportType => ImportType.XMind;

    public override bool IsConversion => true;

    public override string[] FileExtensions => [".xmind"];

    /// <summary>
    /// WinUI filters by the .xmind extension; the other platforms filter by the generic MIME type
    /// or type identifiers listed.
    /// </summary>
    public override PickOptions FilePickOptions =>
        new()
        {
            FileTypes = new FilePickerFileType(
                new Dictionary<DevicePlatform, IEnumerable<string>>
                {
                    { DevicePlatform.WinUI, [".xmind"] },
                    { DevicePlatform.Android, ["application/octet-stream"] },
                    { DevicePlatform.iOS, ["public.data"] },
                    { DevicePlatform.macOS, ["public.data"] },
                    { DevicePlatform.MacCatalyst, ["public.data"] },
                }
            ),
        };

    #region Internal parsed model

    /// <summary>
    /// One XMind sheet: its root topic tree plus the free relationships drawn between topics on it.
    /// </summary>
    private class ParsedSheet
    {
        public ParsedTopic RootTopic { get; set; }
        public List<ParsedRelationship> Relationships { get; } = new();
    }

    /// <summary>
    /// Format-neutral topic filled by both the JSON and the XML parser; ids are the XMind strings,
    /// and they are mapped to Guids only in AddTopicAsync.
    /// </summary>
    private class ParsedTopic
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Href { get; set; }
        public string NoteMarkdown { get; set; }
        public string ImageResourcePath { get; set; }
        public Color? ForegroundColor { get; set; }
        public Color? BackgroundColor { get; set; }
        public Color? LineColor { get; set; }

        /// <summary>
        /// Attached children become simple links to this topic's thought; detached ones become jump
        /// links, or get no link when this topic has no parent.
        /// </summary>
        public List<ParsedTopic> AttachedChildren { get; } = new();
        public List<ParsedTopic> DetachedChildren { get; } = new();
    }

    /// <summary>
    /// Colors from one styles.xml entry; a null means the style did not set that color or the value
    /// failed ParseHexColor.
    /// </summary>
    private class ParsedStyle
    {
        public Color? ForegroundColor { get; set; }
        public Color? BackgroundColor { get; set; }
        public Color? LineColor { get; set; }
    }

    /// <summary>
    /// Free link between two topics by their XMind ids; either end may be null, and ConvertAsync
    /// then skips the relationship.
    /// </summary>
    private class ParsedRelationship
    {
        public string End1Id { get; set; }
        public string End2Id { get; set; }
        public string Title { get; set; }
    }

    #endregion

    #region Initialization

    /// <summary>
    /// The source is not opened here; the result carries a fresh Guid and the file name without
    /// extension, e.g. Plan.xmind gives Plan.
    /// </summary>
    public override Task<InitializationResult> InitializeAsync(string sourcePath, string workingDirectory,
        Guid userId)
    {
        return Task.FromResult(InitializationResult.CreateSuccessWithNewUser(Guid.NewGuid(),
            Path.GetFileNameWithoutExtension(sourcePath), userId));
    }

    #endregion

    #region Conversion

    public override async Task<ConversionResult> ConvertAsync(ConversionJob conversionJob)
    {
        // A fresh Guid-named subfolder keeps each extraction apart from others in the working
        // directory.
        var extractRoot = Path.Combine(conversionJob.WorkingDirectory, Guid.NewGuid().ToString());

        {
            // The inner block disposes the archive stream as soon as extraction ends, before the
            // extracted files are read.
            await using Stream zipStream = File.OpenRead(conversionJob.SourcePath);
            await FileUtility.UnzipAsync(zipStream, extractRoot);
        }

        try
        {
            var sheets = LoadSheets(extractRoot);
            // Zero sheets results when the file lists none or when every sheet lacks a usable root
            // topic.
            if (sheets.Count == 0)
            {
                throw new Exception("XMind file contains no sheets.");
            }

            var brainName = Path.GetFileNameWithoutExtension(conversionJob.SourcePath);

            Guid homeThoughtId;
            if (sheets.Count == 1)
            {
                // Single sheet: the sheet's root topic IS the home thought.
                homeThoughtId = await AddTopicAsync(sheets[0].RootTopic, Guid.Empty, LinkRelation.Simple, conversionJob, extractRoot, null);
            }
            else
            {
                // Multiple sheets: create an umbrella home thought
                // named after the file, with each sheet's root attached as a child.
                var rootThought = CreateSimpleThought(brainName, conversionJob.DestinationBrainId);
                await conversionJob.AddEntityAsync(rootThought);
                homeThoughtId = rootThought.Id;
                foreach (var sheet in sheets)
                {
                    // Each sheet root is linked under the umbrella thought, so its parent is not
                    // Guid.Empty and its detached children are linked as jumps rather than left
                    // unlinked.
                    await AddTopicAsync(sheet.RootTopic, rootThought.Id, LinkRelation.Simple, conversionJob, extractRoot, null);
                }
            }

            // Relationships are handled only after every sheet's topics have been added, so every
            // topic they name already has its thought.
            foreach (var sheet in sheets)
            {
                foreach (var rel in sheet.Relationships)
                {
                    // A relationship missing either end is dropped rather than linked.
                    if (string.IsNullOrEmpty(rel.End1Id) || string.IsNullOrEmpty(rel.End2Id))
                    {
                        continue;
                    }

                    // The same GetGuid mapping that AddTopicAsync applies to topic ids turns each
                    // end into a thought id.
                    var id1 = conversionJob.GetGuid(rel.End1Id);
                    var id2 = conversionJob.GetGuid(rel.End2Id);
                    // Each relationship becomes a jump link carrying its title and no color.
                    await conversionJob.AddLinkAsync(id1, id2, LinkMeaning.None, LinkRelation.Jump, rel.Title,
                        null, null, LinkKind.Normal);
                }
            }

            return ConversionResult.CreateSuccess(homeThoughtId);
        }
        finally
        {
            try
            {
                // Runs on success and failure alike; a failed delete is only logged, so it cannot
                // replace the conversion's own result or exception.
                FileManager.DeleteDirectory(extractRoot, true);
            }
            catch
            {
                logger.Warn(LogMessage.Create($"Failed to delete temporary directory {extractRoot}."));
            }
        }
    }

    /// <summary>
    /// Creates the thought for one topic with its note and attachments, links it to its parent,
    /// then recurses into attached and then detached children, depth first, and returns the new
    /// thought id. A Guid.Empty parent marks the top of the tree, which gets no link.
    /// </summary>
    private async Task<Guid> AddTopicAsync(
        ParsedTopic topic,
        Guid parentGuid,
        LinkRelation relation,
        ConversionJob conversionJob,
        string extractRoot,
        Color? inheritedLineColor)
    {
        var title = string.IsNullOrWhiteSpace(topic.Title) ? TOPIC_DEFAULT_NAME : topic.Title;
        var newThought = CreateSimpleThought(title, conversionJob.DestinationBrainId);

        // With an XMind id, the thought takes the Guid that GetGuid gives for it, which
        // relationships later resolve to; without one, it keeps the id CreateSimpleThought
        // assigned.
        if (!string.IsNullOrEmpty(topic.Id))
        {
            newThought.Id = conversionJob.GetGuid(topic.Id);
        }

        if (topic.ForegroundColor.HasValue)
        {
            newThought.ForegroundColor = topic.ForegroundColor.Value;
        }
        if (topic.BackgroundColor.HasValue)
        {
            newThought.BackgroundColor = topic.BackgroundColor.Value;
        }

        // Failures in notes or attachments are logged and swallowed, so the thought and its
        // subtree are still added.
        try
        {
            if (!string.IsNullOrWhiteSpace(topic.NoteMarkdown))
            {
                await conversionJob.AddNoteAsync(topic.NoteMarkdown, newThought.Id);
            }

            if (!string.IsNullOrEmpty(topic.Href))
            {
                // Web, ftp, file and mailto hrefs become external attachments with the href as
                // both target and name; other schemes that are not xap: add nothing.
                if (IsExternalUrl(topic.Href))
                {
                    await conversionJob.AddExternalAttachmentAsync(topic.Href, topic.Href, newThought.Id, true);
                }
                else if (IsXapResource(topic.Href))
                {
                    // Embedded files are attached only when the path resolves inside the
                    // extraction folder and the file exists.
                    var resolved = ResolveResourcePath(topic.Href, extractRoot);
                    if (resolved is not null && File.Exists(resolved))
                    {
                        var displayName = ChooseAttachmentFileName(topic.Title, resolved);
                        await conversionJob.AddInternalFileAttachmentAsync(resolved, displayName,
                            new FileInfo(resolved).Length, newThought.Id, AttachmentType.LegacyAttachment);
                    }
                }
            }

            // An image is attached the same way as an xap: href, so a topic with both gets two
            // attachments.
            if (!string.IsNullOrEmpty(topic.ImageResourcePath))
            {
                var resolved = ResolveResourcePath(topic.ImageResourcePath, extractRoot);
                if (resolved is not null && File.Exists(resolved))
                {
                    var displayName = ChooseAttachmentFileName(topic.Title, resolved);
                    await conversionJob.AddInternalFileAttachmentAsync(resolved, displayName,
                        new FileInfo(resolved).Length, newThought.Id, AttachmentType.LegacyAttachment);
                }
            }
        }
        catch (Exception ex)
        {
            logger.Warn(LogMessage.Create(
                $"Failed converting notes/attachments for topic {topic.Id}: {ex.Message}"));
        }

        // The thought is added after its note and attachments were added against its id, and
        // before any link or child refers to it.
        await conversionJob.AddEntityAsync(newThought);

        // The topic's own line color wins, else the nearest ancestor's: a root with a red
        // line-color and a child with none gives that child's link, and its children's links, red.
        var effectiveLineColor = topic.LineColor ?? inheritedLineColor;

        // Only a top topic has Guid.Empty as parent, so it gets no parent link.
        if (parentGuid != Guid.Empty)
        {
            // Other marks a detached child of the top topic: its id is recorded instead of being
            // linked.
            if (relation == LinkRelation.Other)
            {
                _disconnectedTopics.Add(newThought.Id);
            }
            else
            {
                await conversionJob.AddLinkAsync(parentGuid, newThought.Id, LinkMeaning.None, relation,
                    null, effectiveLineColor, null, LinkKind.Normal);
            }
        }

        foreach (var child in topic.AttachedChildren)
        {
            await AddTopicAsync(child, newThought.Id, LinkRelation.Simple, conversionJob, extractRoot, effectiveLineColor);
        }

        // Detached children link to this thought as jumps, except under the top topic, where they
        // get Other and no link.
        var detachedRelation = parentGuid == Guid.Empty ? LinkRelation.Other : LinkRelation.Jump;
        foreach (var child in topic.DetachedChildren)
        {
            await AddTopicAsync(child, newThought.Id, detachedRelation, conversionJob, extractRoot, effectiveLineColor);
        }

        return newThought.Id;
    }

    // ---- attachment href helpers ----

    private static bool IsExternalUrl(string href) =>
        href.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
        || href.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
        || href.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase)
        || href.StartsWith("file://", StringComparison.OrdinalIgnoreCase)
        || href.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Marks a path inside the archive, later resolved by ResolveResourcePath; the prefix check
    /// ignores case.
    /// </summary>
    private static bool IsXapResource(string href) =>
        href.StartsWith("xap:", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Chooses the display name for an embedded resource attached to a topic. The
    /// topic title is preferred; the source extension is appended when the title
    /// doesn't end with it, and the original filename is used if the title is empty.
    /// </summary>
    private static string ChooseAttachmentFileName(string title, string sourcePath)
    {
        var sourceExt = Path.GetExtension(sourcePath);
        var sourceFileName = Path.GetFileName(sourcePath);

        // A blank title falls back to the resource's own file name.
        if (string.IsNullOrWhiteSpace(title))
        {
            return sourceFileName;
        }

        var trimmed = title.Trim();
        // Invalid characters become underscores before the extension test, e.g. a/b becomes a_b.
        var sanitised = SanitizeFileName(trimmed);
        if (string.IsNullOrEmpty(sanitised))
        {
            return sourceFileName;
        }

        var titleExt = Path.GetExtension(sanitised);
        // Title Report with source a.pdf gives Report.pdf; Report.PDF stays as it is; notes.txt
        // with a .png source gives notes.txt.png.
        if (!string.IsNullOrEmpty(sourceExt)
            && !string.Equals(titleExt, sourceExt, StringComparison.OrdinalIgnoreCase))
        {
            sanitised = sanitised + sourceExt;
        }

        return sanitised;
    }

    private static string SanitizeFileName(string name)
    {
        // Replaces each character the platform rejects in file names with an underscore, so the
        // length is unchanged.
        var invalid = Path.GetInvalidFileNameChars();
        var sb = new StringBuilder(name.Length);
        foreach (var c in name)
        {
            sb.Append(Array.IndexOf(invalid, c) >= 0 ? '_' : c);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Maps an href or image path to a full path under extractRoot, or returns null when the input
    /// is empty or the path resolves outside it.
    /// </summary>
    private static string ResolveResourcePath(string href, string extractRoot)
    {
        if (string.IsNullOrEmpty(href))
        {
            return null;
        }

        var rel = href;
        if (rel.StartsWith("xap:", StringComparison.OrdinalIgnoreCase))
        {
            // Drops the four-character xap: prefix, so xap:resources/a.png becomes
            // resources/a.png.
            rel = rel[4..];
        }
        // Leading slashes are removed so Path.Combine does not treat the path as rooted and
        // discard extractRoot.
        rel = rel.TrimStart('/');

        var rootFull = Path.GetFullPath(extractRoot);
        // The trailing separator keeps a sibling folder whose name merely starts with the root's
        // name from passing the prefix test.
        var rootPrefix = Path.EndsInDirectorySeparator(rootFull)
            ? rootFull
            : rootFull + Path.DirectorySeparatorChar;
        // GetFullPath collapses .. segments, so xap:../x resolves to the parent of extractRoot and
        // fails the test below.
        var fullPath = Path.GetFullPath(Path.Combine(rootFull, rel));
        if (!fullPath.StartsWith(rootPrefix, StringComparison.Ordinal))
        {
            return null;
        }
        return fullPath;
    }

    #endregion

    #region Parsing dispatcher

    /// <summary>
    /// Loads sheets from the extracted XMind folder, preferring the modern Zen format
    /// (content.json) and falling back to the legacy XML format (content.xml).
    /// </summary>
    private List<ParsedSheet> LoadSheets(string extractRoot)
    {
        var jsonPath = Path.Combine(extractRoot, CONTENT_JSON);
        var xmlPath = Path.Combine(extractRoot, CONTENT_XML);

        // When both files exist, only content.json is read.
        if (File.Exists(jsonPath))
        {
            return ParseZenJson(jsonPath);
        }

        if (File.Exists(xmlPath))
        {
            return ParseLegacyXml(xmlPath);
        }

        throw new Exception("Unrecognized XMind file: neither content.json nor content.xml was found.");
    }

    #endregion

    #region Zen JSON parsing

    /// <summary>
    /// Parses the modern Zen format (<c>title</c>, <c>children</c>,
    /// <c>attached</c> / <c>detached</c> / <c>callout</c>). Attached and callout children are
    /// both treated as ordinary children of their parent.
    /// </summary>
    private List<ParsedSheet> ParseZenJson(string jsonPath)
    {
        using var stream = File.OpenRead(jsonPath);
        using var doc = JsonDocument.Parse(stream);

        JsonElement sheetsElement;
        var rootEl = doc.RootElement;
        // The top level may be the sheet array itself or an object whose sheet property holds it;
        // anything else aborts the import.
        if (rootEl.ValueKind == JsonValueKind.Array)
        {
            sheetsElement = rootEl;
        }
        else if (rootEl.ValueKind == JsonValueKind.Object
            && rootEl.TryGetProperty("sheet", out var maybeSheets)
            && maybeSheets.ValueKind == JsonValueKind.Array)
        {
            sheetsElement = maybeSheets;
        }
        else
        {
            throw new Exception(
                "Unexpected XMind Zen content.json shape: top level is neither an array nor an object with a \"sheet\" array.");
        }

        var sheets = new List<ParsedSheet>();
        foreach (var sheetEl in sheetsElement.EnumerateArray())
        {
            // Non-object entries and sheets without an object rootTopic are skipped, so the result
            // may be shorter than the array, or empty.
            if (sheetEl.ValueKind != JsonValueKind.Object)
            {
                continue;
            }
            if (!sheetEl.TryGetProperty("rootTopic", out var rootTopicEl)
                || rootTopicEl.ValueKind != JsonValueKind.Object)
            {
                continue;
            }

            var rootTopic = ParseZenTopic(rootTopicEl);
            var parsed = new ParsedSheet { RootTopic = rootTopic };

            // Relationships are optional; non-object entries are skipped, and missing or
            // non-string ids stay null for ConvertAsync to drop.
            if (sheetEl.TryGetProperty("relationships", out var relationsEl)
                && relationsEl.ValueKind == JsonValueKind.Array)
            {
                foreach (var relEl in relationsEl.EnumerateArray())
                {
                    if (relEl.ValueKind != JsonValueKind.Object)
                    {
                        continue;
                    }
                    parsed.Relationships.Add(new ParsedRelationship
                    {
                        End1Id = TryGetString(relEl, "end1Id"),
                        End2Id = TryGetString(relEl, "end2Id"),
                        Title = TryGetString(relEl, "title"),
                    });
                }
            }

            sheets.Add(parsed);
        }

        return sheets;
    }

    /// <summary>
    /// Builds a topic and, through AppendZenChildArray, its whole subtree recursively; missing or
    /// non-string fields stay null.
    /// </summary>
    private ParsedTopic ParseZenTopic(JsonElement topicEl)
    {
        var topic = new ParsedTopic
        {
            Id = TryGetString(topicEl, "id"),
            Title = TryGetString(topicEl, "title"),
            // Zen's hyperlink property is top-level "href".
            Href = TryGetString(topicEl, "href"),
        };

        var style = ReadZenStyle(topicEl);
        topic.ForegroundColor = style.Foreground;
        topic.BackgroundColor = style.Background;
        topic.LineColor = style.Line;

        // Plain note content is preferred; realHTML is read only when plain is missing or empty.
        if (topicEl.TryGetProperty("notes", out var notesEl) && notesEl.ValueKind == JsonValueKind.Object)
        {
            if (notesEl.TryGetProperty("plain", out var plainEl) && plainEl.ValueKind == JsonValueKind.Object)
            {
                topic.NoteMarkdown = TryGetString(plainEl, "content");
            }
            if (string.IsNullOrEmpty(topic.NoteMarkdown)
                && notesEl.TryGetProperty("realHTML", out var htmlEl)
                && htmlEl.ValueKind == JsonValueKind.Object)
            {
                var html = TryGetString(htmlEl, "content");
                if (!string.IsNullOrEmpty(html))
                {
                    try
                    {
                        // If HTML conversion throws, the raw HTML is kept as the note rather than
                        // losing it.
                        topic.NoteMarkdown = HtmlConverter.ConvertToMarkdown(html, true, true, true);
                    }
                    catch
                    {
                        topic.NoteMarkdown = html;
                    }
                }
            }
        }

        if (topicEl.TryGetProperty("image", out var imageEl) && imageEl.ValueKind == JsonValueKind.Object)
        {
            // The src is kept as written, e.g. an xap: path, and is resolved only when attached.
            topic.ImageResourcePath = TryGetString(imageEl, "src");
        }

        // Callout children are appended after the attached ones in the same list, so they become
        // ordinary simple-linked children.
        if (topicEl.TryGetProperty("children", out var childrenEl) && childrenEl.ValueKind == JsonValueKind.Object)
        {
            AppendZenChildArray(childrenEl, "attached", topic.AttachedChildren);
            AppendZenChildArray(childrenEl, "detached", topic.DetachedChildren);
            AppendZenChildArray(childrenEl, "callout", topic.AttachedChildren);
        }

        return topic;
    }

    /// <summary>
    /// Parses each object in the named array into bucket in array order; a missing key or a
    /// non-array value adds nothing.
    /// </summary>
    private void AppendZenChildArray(JsonElement childrenEl, string key, List<ParsedTopic> bucket)
    {
        if (!childrenEl.TryGetProperty(key, out var arrayEl) || arrayEl.ValueKind != JsonValueKind.Array)
        {
            return;
        }
        foreach (var childEl in arrayEl.EnumerateArray())
        {
            if (childEl.ValueKind != JsonValueKind.Object)
            {
                continue;
            }
            bucket.Add(ParseZenTopic(childEl));
        }
    }

    /// <summary>
    /// Returns null when the property is missing or holds a non-string value, such as a number.
    /// </summary>
    private static string TryGetString(JsonElement obj, string propertyName)
    {
        return obj.TryGetProperty(propertyName, out var el) && el.ValueKind == JsonValueKind.String
            ? el.GetString()
            : null;
    }

    #endregion

    #region Legacy XML parsing

    /// <summary>
    /// Parses the legacy XMind format. Topic styles are resolved through <c>styles.xml</c>.
    /// </summary>
    private List<ParsedSheet> ParseLegacyXml(string xmlPath)
    {
        var doc = XDocument.Load(xmlPath);
        var root = doc.Root;
        if (root is null)
        {
            throw new Exception("XMind content.xml has no root element.");
        }

        // styles.xml is looked for beside content.xml; a missing or unreadable file yields an
        // empty map and leaves topics uncolored.
        var stylesPath = Path.Combine(Path.GetDirectoryName(xmlPath) ?? string.Empty, "styles.xml");
        // Loaded before any topic is parsed, because ParseLegacyTopic resolves style ids from this
        // field.
        _legacyStyles = LoadLegacyStyles(stylesPath);

        var sheetEl = NsContent + "sheet";
        var topicEl = NsContent + "topic";
        var relsEl = NsContent + "relationships";
        var relEl = NsContent + "relationship";

        var sheets = new List<ParsedSheet>();
        // Only direct sheet children of the root in the content namespace are read; a sheet
        // without a topic element is skipped.
        foreach (var sheet in root.Elements(sheetEl))
        {
            var rootTopicEl = sheet.Element(topicEl);
            if (rootTopicEl is null)
            {
                continue;
            }

            var parsed = new ParsedSheet { RootTopic = ParseLegacyTopic(rootTopicEl) };

            var rels = sheet.Element(relsEl);
            if (rels is not null)
            {
                foreach (var rel in rels.Elements(relEl))
                {
                    // The end1 and end2 attributes are unqualified; the string casts give null
                    // when an attribute or the title is missing.
                    parsed.Relationships.Add(new ParsedRelationship
                    {
                        End1Id = (string)rel.Attribute("end1"),
                        End2Id = (string)rel.Attribute("end2"),
                        Title = (string)rel.Element(NsContent + "title"),
                    });
                }
            }

            sheets.Add(parsed);
        }

        return sheets;
    }

    /// <summary>
    /// Recursively parses one content.xml topic element and its subtree.
    /// </summary>
    private ParsedTopic ParseLegacyTopic(XElement topicEl)
    {
        var topic = new ParsedTopic
        {
            Id = (string)topicEl.Attribute("id"),
            Title = (string)topicEl.Element(NsContent + "title"),
            Href = (string)topicEl.Attribute(NsXLink + "href"),
        };

        // Colors come only through a style-id found in _legacyStyles; an unknown id leaves all
        // three colors null.
        var styleId = (string)topicEl.Attribute("style-id");
        if (!string.IsNullOrEmpty(styleId) && _legacyStyles.TryGetValue(styleId, out var style))
        {
            topic.ForegroundColor = style.ForegroundColor;
            topic.BackgroundColor = style.BackgroundColor;
            topic.LineColor = style.LineColor;
        }

        var img = topicEl.Element(NsXHtml + "img");
        if (img is not null)
        {
            // The XHTML-qualified src is preferred, with an unqualified src as the fallback.
            topic.ImageResourcePath = (string)img.Attribute(NsXHtml + "src") ?? (string)img.Attribute("src");
        }

        var notes = topicEl.Element(NsContent + "notes");
        if (notes is not null)
        {
            // HTML notes win over plain ones; plain is read only when no html element exists.
            var htmlEl = notes.Element(NsContent + "html");
            if (htmlEl is not null)
            {
                // Concatenates the serialized child nodes, so the markup inside html is passed on
                // without the html element itself.
                var innerXml = string.Concat(htmlEl.Nodes().Select(n => n.ToString()));
                try
                {
                    topic.NoteMarkdown = HtmlConverter.ConvertToMarkdown(innerXml, true, true, true);
                }
                catch
                {
                    // On conversion failure, only the text content is kept, without markup.
                    topic.NoteMarkdown = htmlEl.Value;
                }
            }
            else
            {
                var plainEl = notes.Element(NsContent + "plain");
                if (plainEl is not null)
                {
                    topic.NoteMarkdown = plainEl.Value;
                }
            }
        }

        var childrenEl = topicEl.Element(NsContent + "children");
        if (childrenEl is not null)
        {
            foreach (var group in childrenEl.Elements(NsContent + "topics"))
            {
                // A group without a type counts as attached, and any type other than detached,
                // compared ignoring case, also lands in the attached list.
                var type = (string)group.Attribute("type") ?? "attached";
                var bucket = string.Equals(type, "detached", StringComparison.OrdinalIgnoreCase)
                    ? topic.DetachedChildren
                    : topic.AttachedChildren;
                foreach (var child in group.Elements(NsContent + "topic"))
                {
                    bucket.Add(ParseLegacyTopic(child));
                }
            }
        }

        return topic;
    }

    /// <summary>
    /// Returns a map from style id to colors; a missing file, a parse failure (which is logged), no
    /// root or no styles element each give an empty map instead of an exception.
    /// </summary>
    private static Dictionary<string, ParsedStyle> LoadLegacyStyles(string stylesPath)
    {
        var styles = new Dictionary<string, ParsedStyle>();
        if (!File.Exists(stylesPath))
        {
            return styles;
        }

        XDocument doc;
        try
        {
            doc = XDocument.Load(stylesPath);
        }
        catch (Exception ex)
        {
            logger.Warn(LogMessage.Create($"Failed to parse XMind styles.xml: {ex.Message}"));
            return styles;
        }

        var root = doc.Root;
        if (root is null)
        {
            return styles;
        }

        var nsStyle = XNamespace.Get("urn:xmind:xmap:xmlns:style:2.0");
        var nsFo = XNamespace.Get("http://www.w3.org/1999/XSL/Format");
        var nsSvg = XNamespace.Get("http://www.w3.org/2000/svg");

        var stylesEl = root.Element(nsStyle + "styles");
        if (stylesEl is null)
        {
            return styles;
        }

        foreach (var styleEl in stylesEl.Elements(nsStyle + "style"))
        {
            // Styles without an id or without topic-properties are skipped.
            var id = (string)styleEl.Attribute("id");
            if (string.IsNullOrEmpty(id))
            {
                continue;
            }

            var props = styleEl.Element(nsStyle + "topic-properties");
            if (props is null)
            {
                continue;
            }

            // Foreground is fo:color, background is svg:fill, and line is the unqualified
            // line-color; each must be a #RRGGBB value to count.
            var parsed = new ParsedStyle
            {
                ForegroundColor = ParseHexColor(props.Attribute(nsFo + "color")?.Value),
                BackgroundColor = ParseHexColor(props.Attribute(nsSvg + "fill")?.Value),
                LineColor = ParseHexColor(props.Attribute("line-color")?.Value),
            };

            // Only styles that set at least one color are stored; a repeated id keeps the last
            // one.
            if (parsed.ForegroundColor.HasValue || parsed.BackgroundColor.HasValue || parsed.LineColor.HasValue)
            {
                styles[id] = parsed;
            }
        }

        return styles;
    }

    #endregion

    #region Style helpers

    /// <summary>
    /// Reads style.properties, whose keys carry their prefixes literally, such as fo:color; a
    /// missing or non-object style or properties gives three nulls.
    /// </summary>
    private static (Color? Foreground, Color? Background, Color? Line) ReadZenStyle(JsonElement topicEl)
    {
        if (!topicEl.TryGetProperty("style", out var styleEl) || styleEl.ValueKind != JsonValueKind.Object)
        {
            return (null, null, null);
        }
        if (!styleEl.TryGetProperty("properties", out var propsEl) || propsEl.ValueKind != JsonValueKind.Object)
        {
            return (null, null, null);
        }

        return (
            ParseHexColor(TryGetString(propsEl, "fo:color")),
            ParseHexColor(TryGetString(propsEl, "svg:fill")),
            ParseHexColor(TryGetString(propsEl, "line-color"))
        );
    }

    /// <summary>
    /// Accepts only a # followed by six hex digits; #FFF, an eight-digit value or a color name give
    /// null. For example, #1A2B3C yields 0x1A2B3C, so red 26, green 43 and blue 60, always fully
    /// opaque.
    /// </summary>
    private static Color? ParseHexColor(string hex)
    {
        if (string.IsNullOrWhiteSpace(hex) || hex.Length != 7 || hex[0] != '#')
        {
            return null;
        }
        if (!int.TryParse(hex.AsSpan(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var rgb))
        {
            return null;
        }
        var r = (rgb >> 16) & 0xFF;
        var g = (rgb >> 8) & 0xFF;
        var b = rgb & 0xFF;
        return Color.FromArgb(255, r, g, b);
    }

    #endregion
}
