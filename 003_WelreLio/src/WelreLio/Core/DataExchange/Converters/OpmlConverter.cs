/*
 * Reads an OPML file with LINQ to XML and writes its outline tree into a conversion job as
 * thoughts joined by parent links, with notes and URL attachments. InitializeAsync reads no file
 * and only reports success with a new id and the file name. ConvertAsync loads the document, finds
 * the body, picks a home thought and hands each top-level outline to AddOutlineAsync.
 * AddOutlineAsync creates the thought, links it to its parent and recurses depth-first into its
 * children. Element names are matched ignoring case, but attribute names must match exactly.
 */
using System.Xml.Linq;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// Converts an OPML outline file into a WelreLio brain.
    /// Each OPML <c>outline</c> element becomes a thought; nesting within the body
    /// becomes parent/child links. Supported attributes per outline:
    ///   text/title  -> thought name
    ///   _note/note  -> note attached to the thought
    ///   htmlUrl/url -> link attachment (URL)
    ///   xmlUrl      -> link attachment to the RSS/JSON source
    /// Unknown attributes are ignored on import.
    /// </summary>
    public class OpmlConverter : ConverterBase
    {
        /// <summary>
        /// Used as the thought name when an outline's text and title attributes are both missing,
        /// empty or whitespace.
        /// </summary>
        private const string TOPIC_DEFAULT_NAME = "Outline";
        protected static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.DataExchange.Converters.OpmlConverter");

        public override string Icon => "list-tree";

        public override string DisplayName => Localization.GetText("Import.Opml");

        public override string Description => Localization.GetText("Import.OpmlDescription");

        public override ImportType ImportType => ImportType.Opml;

        public override bool IsConversion => true;

        public override string[] FileExtensions => new string[] { ".opml" };

        public override PickOptions FilePickOptions
        {
            get
            {
                // Only WinUI filters by extension; the other platforms use generic data types, so
                // the picker there does not limit the choice to .opml files.
                var filetypes = new FilePickerFileType(new Dictionary<DevicePlatform, IEnumerable<string>>
                {
                    { DevicePlatform.WinUI, new[] { ".opml" } },
                    { DevicePlatform.Android, new[] { "application/octet-stream" } },
                    { DevicePlatform.iOS, new[] { "public.data" } },
                    { DevicePlatform.macOS, new[] { "public.data" } },
                    { DevicePlatform.MacCatalyst, new[] { "public.data" } },
                });
                return new PickOptions { FileTypes = filetypes };
            }
        }

        public override Task<InitializationResult> InitializeAsync(string sourcePath, string workingDirectory, Guid userId)
        {
            // The new user id is a fresh Guid and the name is the file name without extension, so
            // "reading.opml" gives "reading".
            return Task.FromResult(InitializationResult.CreateSuccessWithNewUser(Guid.NewGuid(),
                Path.GetFileNameWithoutExtension(sourcePath),
                userId));
        }

        public override async Task<ConversionResult> ConvertAsync(ConversionJob conversionJob)
        {
            // XDocument.Load throws on malformed XML; nothing here catches it, so the exception
            // reaches the caller.
            var doc = XDocument.Load(conversionJob.SourcePath);
            var root = doc.Root;
            if (root == null)
            {
                throw new Exception("OPML file has no root element.");
            }

            // XName.Get("body") has no namespace, so a namespaced or differently cased body is
            // missed here and found only by the fallback below.
            var body = root.Element(XName.Get("body"));
            if (body == null)
            {
                // Fall back to a case-insensitive match of the <body> element name.
                body = root.Elements().FirstOrDefault(e => string.Equals(e.Name.LocalName, "body", StringComparison.OrdinalIgnoreCase));
            }
            if (body == null)
            {
                throw new Exception("OPML file has no <body> element.");
            }

            // Use the <head><title> as the root topic title if present.
            var title = (string?)root.Element(XName.Get("head"))?.Element(XName.Get("title"));
            var rootTitle = !string.IsNullOrWhiteSpace(title) ? title! : Path.GetFileNameWithoutExtension(conversionJob.SourcePath);

            // Only direct outline children of the body count; any other elements there are
            // ignored.
            var topLevel = body.Elements().Where(e => string.Equals(e.Name.LocalName, "outline", StringComparison.OrdinalIgnoreCase)).ToList();
            if (topLevel.Count == 0)
            {
                throw new Exception("OPML file contains no outlines.");
            }

            Guid homeThoughtId;
            // With one top-level outline "Projects", that thought is the home and rootTitle is
            // unused; with three, a new root named rootTitle becomes the home and the three become
            // its children.
            if (topLevel.Count == 1)
            {
                // Single root outline becomes the home thought directly.
                homeThoughtId = await AddOutlineAsync(topLevel[0], Guid.Empty, conversionJob);
            }
            else
            {
                var rootThought = CreateSimpleThought(rootTitle, conversionJob.DestinationBrainId);
                await conversionJob.AddEntityAsync(rootThought);
                homeThoughtId = rootThought.Id;
                foreach (var outline in topLevel)
                {
                    await AddOutlineAsync(outline, rootThought.Id, conversionJob);
                }
            }

            return ConversionResult.CreateSuccess(homeThoughtId);
        }

        private async Task<Guid> AddOutlineAsync(XElement outlineEl, Guid parentGuid, ConversionJob conversionJob)
        {
            var outlineText = (string?)outlineEl.Attribute(XName.Get("text"))
                        ?? (string?)outlineEl.Attribute(XName.Get("title"));
            var title = string.IsNullOrWhiteSpace(outlineText) ? TOPIC_DEFAULT_NAME : outlineText!;
            var thoughtCreate = CreateSimpleThought(title, conversionJob.DestinationBrainId);
            await conversionJob.AddEntityAsync(thoughtCreate);

            // Guid.Empty marks a top-level outline with no parent, so no link is added.
            if (parentGuid != Guid.Empty)
            {
                await conversionJob.AddLinkAsync(parentGuid, thoughtCreate.Id, LinkMeaning.Normal, LinkRelation.Parent, null, null, null, LinkKind.Standard);
            }

            // Notes/comments and URL attachments.
            try
            {
                // A failure in any of these steps is only logged: the thought and its parent link
                // stay, later attachments in this block are skipped, and the children below are
                // still processed.
                var noteText = (string?)outlineEl.Attribute(XName.Get("_note")) ?? (string?)outlineEl.Attribute(XName.Get("note"));
                if (!string.IsNullOrWhiteSpace(noteText))
                {
                    await conversionJob.AddNoteAsync(noteText!, thoughtCreate.Id);
                }

                var htmlUrl = (string?)outlineEl.Attribute(XName.Get("htmlUrl")) ?? (string?)outlineEl.Attribute(XName.Get("url"));
                if (!string.IsNullOrWhiteSpace(htmlUrl))
                {
                    await conversionJob.AddExternalAttachmentAsync(htmlUrl!, htmlUrl!, thoughtCreate.Id, true);
                }

                var xmlUrl = (string?)outlineEl.Attribute(XName.Get("xmlUrl"));
                // The feed URL is skipped when it equals the page URL ignoring case, so one
                // address is not attached twice.
                if (!string.IsNullOrWhiteSpace(xmlUrl) && !string.Equals(xmlUrl, htmlUrl, StringComparison.OrdinalIgnoreCase))
                {
                    await conversionJob.AddExternalAttachmentAsync(xmlUrl!, xmlUrl!, thoughtCreate.Id, true);
                }
            }
            catch (Exception exc)
            {
                logger.Warn(LogMessage.Create($"Failed converting OPML attachments for outline '{title}': {exc.Message}"));
            }

            // Recurse into child outlines.
            foreach (var child in outlineEl.Elements().Where(e => string.Equals(e.Name.LocalName, "outline", StringComparison.OrdinalIgnoreCase)))
            {
                await AddOutlineAsync(child, thoughtCreate.Id, conversionJob);
            }

            // ConvertAsync uses this id as the home thought when there is a single top-level
            // outline.
            return thoughtCreate.Id;
        }
    }
}
