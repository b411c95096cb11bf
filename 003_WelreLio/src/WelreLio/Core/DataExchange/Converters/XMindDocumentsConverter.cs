/*
 * Unzips a map archive, reads its XML document entry into the MMAPclasses.Map model, and either
 * flattens the topic tree into search text or imports it into an ImportContext as thoughts, links,
 * notes, web links and attachments. ExtractDocument is shared by both paths: ExtractSearchText
 * lets it delete its private temporary folder, while Import makes it extract straight into the
 * context's temp folder so attachment and image paths can still be resolved afterwards. Import
 * walks the tree recursively through ImportTopic, then adds the map's relationships as extra
 * links. ImportTopic writes the root id and unlinked thought ids into instance fields, which this
 * class never clears.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using CSharpMath;
using WelreLio.Sys.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Graphics;
using WelreLio.Sys;
using System.Text;



namespace WelreLio.Core.DataExchange.Converters
{
    #region Records

    public class LinkRecord
    {
        public int Id { get; set; }

        public int Version { get; set; }

        public Link.LinkDirection Direction { get; set; }

        public Guid FirstThoughtId { get; set; }

        public Guid SecondThoughtId { get; set; }
    }

    public class ThoughtRecord
    {
        public Guid Id;

        public int Version { get; set; }

        public Thought Thought { get; set; }

        public DateTime? ModificationDateTime { get; set; }

        public bool IsDeleted { get; set; }
    }

    public class AttachmentRecord
    {
        public Guid Id;

        public int Version { get; set; }

        public int Index { get; set; }

        public int Flags { get; set; }

        public Attachment Attachment { get; set; }

        public DateTime? ModificationDateTime { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public int Scale { get; set; }
    }

    public class VersionInfo
    {
        public int Major { get; set; }

        public int Minor { get; set; }
    }

    public class LinkLabelRecord
    {
        public int Version { get; set; }

        public Guid Id { get; set; }

        public Link Link { get; set; }

        public DateTime? ModificationDateTime { get; set; }

        public string Label { get; set; }
    }

    #endregion

    #region Attributes

    /// <summary>
    /// Base of the simple attribute values
    /// </summary>
    public class JavaAttribute
    {

        public int Id { get; set; }
        /// <summary>
        /// Attribute version
        /// </summary>
        public int Version { get; set; }
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <remarks>Used by serialization</remarks>
        public JavaAttribute()
        {
            // Every attribute starts at version 0 unless a serializer or caller assigns another
            // value after construction.
            Version = 0;
        }
    }

    public class DoubleAttribute : JavaAttribute
    {
        public double Value { get; set; }
        
    }

    public class DateTimeAttribute : JavaAttribute
    {

        /// <summary>
        /// Null stands for "no date" and is the default for a new instance.
        /// </summary>
        public DateTime? Value { get; set; } = null;
    }

    public class StringAttribute : JavaAttribute
    {
        public string Value { get; set; }

    }

    #endregion

    #region Document Converter

    /// <summary>
    /// Converter from MindManager document.
    /// </summary>
    public class MindManagerDocumentConverter : BaseDocumentConverter
    {

        #region General Static members

        /// <summary>
        /// Logger.
        /// </summary>
        protected static readonly ILogger Logger = LogFactory.GetLogger(DecodeString("", ""));

        /// <summary>
        /// Text used for a topic without text.
        /// </summary>
        private static readonly String DefaultTopicText = DecodeString("ûÙÍ\u00AD¨", "êy\u0003H\u0085Û");

        /// <summary>
        /// Name of the document file inside the archive.
        /// </summary>
        private static readonly String DocumentFileName = DecodeString("", "\u0015©Ã¸");

        #endregion

        #region Converter interface implementation


        ///<summary>
        ///Returns the connection type of this DocumentConverter
        ///</summary>
        public override String ConnectionType
        {
            // Decodes the same fixed string on every read; nothing is cached.
            get { return DecodeString("", "ç\u0096~ÇAÝL\u0001{\u000C"); }
        }

        ///<summary>
        ///Returns if this DocumentConverter supports synchonization (make a copu of data between memory and persistent data store)
        ///</summary>
        public override Boolean SupportsSynchronization { get { return true; } }

        ///<summary>
        ///Return the typical file extention supported by this DocumentConverter 
        ///</summary>
        public override String[] FileExtensions { get { return new string[] { DecodeString("\u0096nka", "(ÞL¨ö\u001A\u001BÂ\u0014\u009CÚ3Q") }; } }

        ///<summary>
        ///Create a memory database 
        ///</summary>
        public override MemoryDatabase CreateDatabase(String fileName, String password, Guid brainId)
        {
            // Creates a database with a fresh id each time, named after the file name without
            // folder or extension, so "/data/plan.bin" gives "plan".
            return MemoryDatabase.Create(Guid.NewGuid(), Path.GetFileNameWithoutExtension(fileName), brainId);
        }

        /// <summary>
        /// Extacts the archive to a new folder below tempFolder (to tempFolder itself when the files are kept,
        /// as an import reads its attachments from there) and returns the deserialized document
        /// </summary>
        private MMAPclasses.Map ExtractDocument(Stream archiveStream, String tempFolder, bool keepFiles = false)
        {

            // When files are kept they go directly into tempFolder, so later path lookups can
            // combine tempFolder with the archive-relative paths; otherwise a new Guid subfolder
            // keeps concurrent extractions apart and can be deleted as a whole.
            var extractionFolder = keepFiles ? tempFolder : Path.Combine(tempFolder, Guid.NewGuid().ToString());

            // The document entry must exist in the extracted folder, or the FileStream below
            // throws and the exception leaves this method before the cleanup step.
            WelreLio.Sys.ZipHelper.Extract(archiveStream, extractionFolder);

            MMAPclasses.Map map;

            using (var documentStream = new FileStream(Path.Combine(extractionFolder, DocumentFileName), FileMode.Open, FileAccess.Read))
            {
                // Deserialization errors propagate to the caller; the stream is still closed by
                // the using block.
                var obj = new XmlSerializer(typeof(MMAPclasses.Map));
                map = (MMAPclasses.Map)obj.Deserialize(documentStream);
            }

            // Delete the extracted content
            try
            {
                // A kept extraction is left in place for the caller, because Import reads
                // attachment and image files from it.
                if (!keepFiles) WelreLio.Core.Files.FileHelper.DeleteDirectory(extractionFolder, true);
            }
            catch (Exception)
            {
                // A failed delete is only logged as a warning, so the already-read map is still
                // returned.
                Logger
                    .Warn(LogMessage.Format(DecodeString("ÚÂÃÝÝÛæ¹»û\u0086\u008C\u009C\u0092\u008Ac-`~OY_E_75s>\u0008\u001A\n\u0015\tëùë¹", "") + extractionFolder + DecodeString("X", "X&2Å\u0015¹H\u0097")), 71);
            }

            // Return the document
            return map;
        }


        /// <summary>
        /// Collects the plain text, converted notes, hyperlinks and file attachment names of every
        /// topic reachable from the root through subtopics and floating topics, using an explicit
        /// stack instead of recursion so deep trees cannot overflow the call stack.
        /// </summary>
        public String ExtractSearchText(Stream archiveStream, String tempFolder)
        {
            MMAPclasses.Map map = ExtractDocument(archiveStream, tempFolder);

            StringBuilder text = new StringBuilder();

            Stack<MMAPclasses.Topic> topics = new Stack<MMAPclasses.Topic>();

            // The root topic is the only starting point; a map without OneTopic.Topic would fail
            // on the first Pop's member access.
            topics.Push(map.OneTopic.Topic);

            while (!topics.IsEmpty())
            {
                // Children are pushed in order and popped last-first, so with subtopics A and B
                // under the root the text of B comes before A's.
                var topic = topics.Pop();

                if (topic.SubTopics != null)
                {
                    foreach (MMAPclasses.Topic subTopic in topic.SubTopics.Topic)
                    {
                        topics.Push(subTopic);
                    }
                }

                if (topic.FloatingTopics != null)
                {
                    foreach (MMAPclasses.Topic floatingTopic in topic.FloatingTopics.Topic)
                    {
                        topics.Push(floatingTopic);
                    }
                }

                if (topic.Text != null)
                {
                    text.Append(topic.Text.PlainText + DecodeString("Y", ""));
                }

                // The null-conditional chain skips topics whose notes group, XHTML data or XML
                // content is missing, instead of throwing.
                if (topic.NotesGroup?.NotesXhtmlData?.Any?.InnerXml != null)
                {
                    // Notes are stored as XHTML, so they are converted to plain text before being
                    // appended.
                    var notes = Keza.Html.HtmlToText.Convert(topic.NotesGroup.NotesXhtmlData.Any.InnerXml, false, false, true);
                    text.Append(notes + DecodeString("R", "Æ$ýo&þâd\u0085\u009E)"));
                }

                // Only topics with a URL add a hyperlink entry; the name is appended even when it
                // is null, which adds nothing for that part.
                if (topic.Hyperlink?.Url != null)
                {
                    text.Append(DecodeString("+", "O\u000EÙ9,ô ") + topic.Hyperlink.Url + DecodeString("É³", "#öK/é«g\u001AïlÎ") + topic.Hyperlink.Name + DecodeString("Û", "") + DecodeString("Â", "~·\u009A÷\u008FKq¥Ð"));
                }

                if (topic.AttachmentGroup?.AttachmentData != null)
                {
                    foreach (MMAPclasses.AttachmentData attachment in topic.AttachmentGroup.AttachmentData)
                    {
                        // if type is file, not a image store as file type
                        if (attachment.Type == MMAPclasses.TypeEnum.file)
                        {
                            text.Append(attachment.FileName + DecodeString("\u0001", "n7U\u0010S"));
                        }
                    }
                }
            }

            // Pieces are appended in visiting order with the decoded separators between them.
            return text.ToString();
        }

        /// <summary>
        /// Extracts with keepFiles set so the files stay under context.TempFolder while ImportTopic
        /// resolves attachment and image paths, then builds all thoughts before adding
        /// relationships.
        /// </summary>
        public override ImportResult Import(ImportContext context)
        {
            MMAPclasses.Map map;

            using (var fileStream = File.OpenRead(context.FilePath))
            {
                map = ExtractDocument(fileStream, context.TempFolder, true);
            }

            // Guid.Empty as parent marks the root, which ImportTopic stores in _rootThoughtId
            // rather than linking.
            var root = ImportTopic(map.OneTopic.Topic, Guid.Empty, Relation.None, context);
            if (map.Relationships != null)
            {
                foreach (MMAPclasses.Relationship relation in map.Relationships.Relationship)
                {
                    // The first connection is taken as the source and the second as the target;
                    // both object references go through context.GetMappedId, as ImportTopic does
                    // with topic OIds, so the relationship ends point at the imported thoughts'
                    // ids.
                    var sourceId = context.GetMappedId(new Guid(relation.ConnectionGroup[0].Connection.ObjectReference.OIdRef));
                    var targetId = context.GetMappedId(new Guid(relation.ConnectionGroup[1].Connection.ObjectReference.OIdRef));

                    // Every relationship becomes a Normal link with Relation.Child, whatever its
                    // kind in the map.
                    context.CreateLink(sourceId, targetId, LinkKind.Normal, Relation.Child, null, null, null, LinkMeaning.Normal);
                }
            }
            // The root id from the recursive import is returned together with 0.
            return ImportResult.Create(root, 0);
        }

        /// <summary>
        /// Creates one thought per topic, adds its extras, imports floating topics before adding
        /// the thought and subtopics after, and links each thought to its parent unless it is the
        /// root or an unlinked floating topic.
        /// </summary>
        private Guid ImportTopic(MMAPclasses.Topic topic, Guid parentId, Relation relation, ImportContext context)
        {
            // Topics without text get the shared default name, so no thought is created without a
            // name.
            var name = topic.Text == null ? DefaultTopicText : topic.Text.PlainText;

            var thought = CreateThought(name, context.BrainId);

            // The topic's OId must parse as a Guid; the mapped id replaces the id CreateThought
            // assigned.
            thought.Id = context.GetMappedId(new Guid(topic.OId));

            // Colors are read as four bytes each; a shorter array throws here, outside the try
            // block, and so aborts the import.
            if (topic.Text != null && topic.Text.Font?.Color != null)
                thought.ForegroundColor = ColorFromBytes(topic.Text.Font.Color);

            if (topic.Color != null && topic.Color.FillColor != null)
                thought.BackgroundColor = ColorFromBytes(topic.Color.FillColor);

            // Read notes.
            try
            {
                // Any failure among notes, hyperlink, attachments or image is logged once, and the
                // remaining extras of this topic are skipped while the thought itself is still
                // imported.
                if (topic.NotesGroup != null)
                    context.AddNotes(topic.NotesGroup.NotesXhtmlData.Any.InnerXml, thought.Id);
                // The URL is passed both as the link's name and as its address.
                if (topic.Hyperlink != null)
                    context.AddWebLink(topic.Hyperlink.Url, topic.Hyperlink.Url, thought.Id, true);
                if (topic.AttachmentGroup != null)
                {
                    foreach (MMAPclasses.AttachmentData attachment in topic.AttachmentGroup.AttachmentData)
                    {
                        // if type is file, not a image store as file type
                        if (attachment.Type == MMAPclasses.TypeEnum.file)
                        {
                            string itemPath = (string)attachment.Item;
                            // The archive path is cut at the decoded marker; if IndexOf finds no
                            // marker it returns -1, Substring throws, and the catch below takes
                            // over.
                            string filePath = CombineInFolder(context.TempFolder, itemPath.Substring(itemPath.IndexOf(DecodeString("ôôÊ", "Þ/)_'K0²(×\u0003\u0011"))));

                            context.AddAttachment(filePath, attachment.FileName,
                                Convert.ToInt64(attachment.FileSize), thought.Id, false);
                        }
                    }
                }
                if (topic.OneImage != null)
                {
                    if (topic.OneImage.Image.ImageData.ImageType == MMAPclasses.TypeEnum.file)
                    {
                        string itemPath = (string)topic.OneImage.Image.ImageData.Item;
                        string filePath = CombineInFolder(context.TempFolder, itemPath.Substring(itemPath.IndexOf(DecodeString("TT*", "9\u0011÷óó"))));
                        // The image's size comes from the extracted file on disk, which exists
                        // only because Import kept the extraction.
                        context.AddAttachment(filePath, WelreLio.Core.Files.FileHelper.ImageFileName, new FileInfo(filePath).Length, thought.Id, true);
                    }
                }
            }
            catch (Exception)
            {
                // The warning carries no topic details, only the numeric code passed with it.
                Logger.Warn(LogMessage.Format(DecodeString("", "æe_\u000B²$©Cüü")), 216);
            }

            if (topic.FloatingTopics != null)
            {
                var floatingRelation = Relation.Jump;

                // Floating topics directly under the root get no link and end up in
                // _unlinkedThoughtIds; deeper ones are joined to their parent by a Jump link.
                if (parentId == Guid.Empty) floatingRelation = Relation.None;

                foreach (MMAPclasses.Topic floatingTopic in topic.FloatingTopics.Topic)
                {
                    ImportTopic(floatingTopic, thought.Id, floatingRelation, context);
                }
            }
            // The thought is added after its floating topics have been imported and before its
            // subtopics, so floating descendants are added to the context first.
            context.Add(thought);
            // Only the root call passes Guid.Empty, so the last imported root overwrites
            // _rootThoughtId.
            if (parentId == Guid.Empty)
            {
                _rootThoughtId = thought.Id;
            }
            else
            {
                // Relation.None reaches here only for floating topics of the root, which are
                // recorded instead of being linked.
                if (relation == Relation.None)
                {
                    _unlinkedThoughtIds.Add(thought.Id);
                }
                else
                {
                    context.CreateLink(parentId, thought.Id, LinkKind.Normal, relation, null, null, null, LinkMeaning.Normal);
                }
            }
            // Subtopics are always linked as children of this thought, recursively, so their depth
            // is bounded only by the call stack.
            if (topic.SubTopics != null)
            {
                foreach (MMAPclasses.Topic subTopic in topic.SubTopics.Topic)
                {
                    ImportTopic(subTopic, thought.Id, Relation.Child, context);
                }
            }
            return thought.Id;
        }

        /// <summary>
        /// Joins an archive-relative path to the extraction folder, refusing any result that would
        /// resolve outside that folder.
        /// </summary>
        private static string CombineInFolder(string folder, string relativePath)
        {
            // An empty or null folder is treated as the current directory for the check.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            string fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));
            // The trailing separator keeps a sibling such as "/tmp/xy" from passing as inside
            // "/tmp/x"; "../y" under "/tmp/x" resolves to "/tmp/y" and is rejected.
            string prefix = Path.EndsInDirectorySeparator(basePath) ? basePath : basePath + Path.DirectorySeparatorChar;
            // The comparison ignores case, so a path differing only in letter case from the folder
            // still counts as inside.
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new IOException("The path lies outside the folder.");
            // The returned path is the unnormalized combination with the original folder, not the
            // full path used for the check.
            return Path.Combine(folder, relativePath);
        }

        private ArgbColor ColorFromBytes(Byte[] bytes)
        {
            // The first four bytes are passed to ArgbColor.FromArgb in array order; any further
            // bytes are ignored.
            return ArgbColor.FromArgb(bytes[0], bytes[1], bytes[2], bytes[3]);
        }
        #endregion

        /// <summary>
        /// Reverses a per-character XOR: the key is the sum of the first four characters of
        /// keyText, and each character of text is XORed with a mask that grows by 7 per position.
        /// </summary>
        private static String DecodeString(String text, String keyText)
        {
            // The sum is truncated to a char, so keyText "ABCD" gives 65 + 66 + 67 + 68 = 266.
            char key = (Char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] data = text.ToCharArray();
            for (int i = 0; i < data.Length; ++i)
                data[i] = (Char)(data[i] ^ (key + i * 7) % 255);

            return new string(data);
        }


        /// <summary>
        /// Set by ImportTopic for each root it imports.
        /// </summary>
        private Guid _rootThoughtId;

        /// <summary>
        /// Receives the ids of the root's floating topics, which get no link; entries are only ever
        /// added.
        /// </summary>
        private List<Guid> _unlinkedThoughtIds = new List<Guid>();
    }

    #endregion
}
