/*
 * Imports a mind map XML file as a tree of thoughts. Import deserializes the whole file into a map
 * object with XmlSerializer, then ImportNode walks its node tree recursively and creates one
 * thought per node. Each node's rich content becomes either an attached embedded file or note
 * HTML, and its colors and link are copied. Each node is linked to its parent with a one-way child
 * link. Children are added to the context before their parent, because the recursion runs before
 * AddEntity. Constant strings, including the static Logger name and DefaultName, are produced at
 * runtime by DecodeString.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Text.RegularExpressions;
using MMclasses;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Notes;
using WelreLio.Core.Storage;
using WelreLio.Drawing;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// Converter for mind map files
    /// </summary>
    public class MindMapConverter : ConverterBase
    {
        /// <summary>
        /// Converter name
        /// </summary>
        public override string Name
        {
            get
            {
                // The name is rebuilt by DecodeString on every access rather than cached.
                return DecodeString("çÚÊÓð\u00AD¥¶", "x__ 5T\u0015#");
            }
        }

        public override bool CanImport
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// List of supported file extensions
        /// </summary>
        public override string[] SupportedExtensions
        {
            get
            {
                // A new array is allocated on each call, so callers may modify it freely.
                return new string[]
                {
                    DecodeString("\u0082\u009B", "j\u0018püô\u0019")
                };
            }
        }
        /// <summary>
        /// Creates a new zipped record for the specified file
        /// </summary>
        /// <param name="filePath">File path to create the record from</param>
        /// <param name="password">Optional password</param>
        /// <param name="fileId">ID of the record file</param>
        /// <returns>A new record</returns>
        public override ConverterRecord CreateRecord(string filePath, string password, Guid fileId)
        {
            // Each call gets a fresh random record ID and a name taken from the file name without
            // its extension. The single Zip file entry ties that record ID to the given fileId.
            return ConverterRecord.CreateZipped(Guid.NewGuid(), Path.GetFileNameWithoutExtension(filePath), fileId);
        }
        /// <summary>
        /// Imports the mind map file of the context
        /// </summary>
        public override ImportResult Import(ImportContext context)
        {
            map mapData;
            // The file is opened read-only and closed as soon as deserialization finishes, before
            // the tree walk starts; XmlSerializer throws InvalidOperationException on malformed
            // XML, and it is not caught here.
            using (FileStream stream = new FileStream(
                context.FilePath, FileMode.Open, FileAccess.Read))
            {
                var serializer = new XmlSerializer(typeof(map));
                mapData = (map)serializer.Deserialize(stream);
            }

            // The root node gets Guid.Empty as its parent, so no link is created above it.
            return ImportResult.Create(ImportNode(mapData.node, Guid.Empty, context), 0);
        }

        /// <summary>
        /// Reads the first four key characters and sums them into a char, which wraps modulo 65536.
        /// It then XORs each text character with (sum + index * 7) % 255. For a sum of 300, index 0
        /// uses mask 45 and index 1 uses 52. Masks never exceed 254, so only the low byte of each
        /// character changes. Applying the function twice with the same key returns the input.
        /// </summary>
        static string DecodeString(string text, string key)
        {
            char int_key = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] text_chars = text.ToCharArray();


            for (int i = 0; i < text_chars.Length; i++)
            {
                text_chars[i] = (char)((text_chars[i]) ^ ((int_key + i * 7) % 255));
            }

            return new string(text_chars);

        }

        #region Import

        /// <summary>
        /// Returns the new thought's ID. The recursion depth equals the depth of the node tree.
        /// </summary>
        Guid ImportNode(node sourceNode,
            Guid parentId, ImportContext context)
        {
            // import node data
            string name = sourceNode.TEXT;
            if (string.IsNullOrEmpty(name))
                name = DefaultName;

            // Every thought is created under context.TargetId; the parent-child hierarchy exists
            // only through the links made below.
            Thought thought = CreateThought(name, context.TargetId);

            // note data
            if (sourceNode.Richcontent != null)
            {
                // If an embedded file is found, the note is marked Embedded and its text is folded
                // into the name. Otherwise the raw inner XML is stored as the note HTML.
                if (TryImportEmbeddedFile(sourceNode.Richcontent.InnerXml, thought.Id, context))
                {
                    thought.Note = new NoteInfo(NoteState.Embedded,
                        LocationType.Internal, 1, false, false, 0, null);

                    // add the rich content text to the name
                    string noteText = ExtractNoteText(sourceNode.Richcontent);
                    if (!string.IsNullOrWhiteSpace(noteText))
                    {
                        // DefaultName doubles as a marker here: a node that had no TEXT takes the
                        // note text as its whole name, and any other name gets the text appended
                        // after a separator.
                        if (thought.Name == DefaultName)
                            thought.Name = noteText;
                        else
                            thought.Name += DecodeString("þ", "") + noteText;

                        // The combined name is capped at 1024 characters.
                        if (thought.Name.Length > 1024)
                            thought.Name = thought.Name.Substring(0, 1024);
                    }
                }
                else
                {
                    // import rich content as the note
                    context.ImportNoteHtml(sourceNode.Richcontent.InnerXml, thought.Id);
                }
            }

            // import formatting
            thought.ForegroundColor = ParseColor(sourceNode.COLOR);
            // Either color is null when the attribute is absent.
            thought.BackgroundColor = ParseColor(sourceNode.BACKGROUND_COLOR);

            // import link
            if (sourceNode.LINK != null)
            {
                // The same LINK value is passed as both of the first two arguments.
                context.AddLinkAttachment(sourceNode.LINK, sourceNode.LINK,
                    thought.Id, true);
            }

            // import children
            if (sourceNode.Items != null)
            {
                // Items that are not nodes are skipped.
                foreach (var item in sourceNode.Items)
                {
                    var childNode = item as node;
                    if (childNode != null)
                    {
                        ImportNode(childNode, thought.Id, context);
                    }
                }
            }

            context.AddEntity(thought);

            // Only non-root nodes are linked, with the parent as the link source.
            if (parentId != Guid.Empty)
                context.CreateLink(parentId, thought.Id,
                    LinkRelation.Child, LinkDirection.OneWay,
                    null, null, null, LinkMeaning.Normal);

            return thought.Id;
        }

        /// <summary>
        /// Convert color string to number value
        /// </summary>
        ArgbColor? ParseColor(string colorText)
        {
            // The first character is dropped and the rest is parsed as hexadecimal. For example,
            // #ff0000 becomes ff0000, which is 16711680. A value that is not hex makes
            // Convert.ToInt32 throw FormatException.
            if (!(colorText == null || colorText == DecodeString("¡¹³\u0081", "2¼¯1\u001B\u0006Í")))
                return ArgbColor.FromInt32(Convert.ToInt32(colorText.Substring(1), 16));
            else
                return null;
        }

        /// <summary>
        /// Extract simple note text from complex rich content
        /// </summary>
        string ExtractNoteText(XmlElement richContent)
        {
            // read inner text
            string text = richContent.InnerText;
            RegexOptions options = RegexOptions.None;
            // The regex is built on every call; its pattern and replacement come from
            // DecodeString.
            Regex regex = new Regex(DecodeString("½Í©\u00801&l", ""), options);
            text = regex.Replace(text, DecodeString("\u008F", "L0\u008B§þ\u00137].\u008FÖÔ¾"));

            text = text.Replace(DecodeString("\u000F", ""), "");

            return text;
        }

        /// <summary>
        /// Detect an embedded file in the note content and attach it to the item
        /// </summary>
        bool TryImportEmbeddedFile(string html, Guid thoughtId, ImportContext context)
        {
            // Any failure is logged and returns false, including XML parse errors and a missing
            // file when FileInfo.Length is read. The caller then falls back to importing the
            // content as note HTML.
            try
            {
                var document = new System.Xml.XmlDocument();

                using (TextReader reader = new StringReader(DecodeString("\u0085²¨¡¡â", "©\u0089x\u000EL")
                    + html + DecodeString("}g=92\u0010U", "")))
                {
                    document.Load(reader);
                }


                // The first matching attribute whose resolved path lies inside the base folder
                // wins; any later matches are ignored.
                var elements = document.GetElementsByTagName(DecodeString("`}p", "ñÝ¶\u0082Cní×"));
                for (int elementIndex = 0; elementIndex < elements.Count; elementIndex++)
                {
                    var element = elements[elementIndex];
                    for (int attributeIndex = 0; attributeIndex < element.Attributes.Count; attributeIndex++)
                    {
                        if (element.Attributes[attributeIndex].Name == DecodeString(">&8", ""))
                        {
                            // save embedded file content
                            var baseFolder = Path.GetFullPath(Path.Combine(context.FilePath,
                                DecodeString("hc", "Úö?5¢v")));
                            var filePath = Path.GetFullPath(Path.Combine(baseFolder,
                                element.Attributes[attributeIndex].Value));
                            // A path outside the folder does not end the scan; the next attribute
                            // or element is tried.
                            if (!IsInsideFolder(filePath, baseFolder))
                                continue;
                            FileInfo fileInfo = new FileInfo(filePath);
                            context.AddFileAttachment(filePath,
                                LocationType.Internal,
                                fileInfo.Length, thoughtId, true);
                            return true;
                        }
                    }
                }
            }
            catch
            {
                Logger.Error(LogMessage.Format(
                    DecodeString("", "-ñ,-dÎ\u0013Mù")));
            }
            return false;
        }

        private static bool IsInsideFolder(string path, string folder)
        {
            // The trailing separator stops a sibling folder that shares the prefix from matching:
            // base C:\a must not accept C:\ab\x.
            string prefix = folder.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? folder
                : folder + Path.DirectorySeparatorChar;
            // Windows paths are compared case-insensitively, others case-sensitively.
            var comparison = OperatingSystem.IsWindows()
                ? StringComparison.OrdinalIgnoreCase
                : StringComparison.Ordinal;
            return path.StartsWith(prefix, comparison);
        }


        #endregion

        /// <summary>
        /// The static initializer decodes the logger name once for the type.
        /// </summary>
        protected static readonly ILogger Logger = LogManager.GetLogger(DecodeString(
            "\u0016!5\u0015,\u0004\u0005\u001DTÂçýó³àÊÆØ\u0085¿\u00AD½½\u008D\u008D\u0094ÖCh`cyQ^TJLh\u000B&>\u0007$\u0019\u0019\u001AÆãýìÄÚÛÓÏ",
            "¼9Öu\u008Aæ?*®ÄV\u0004"));

        /// <summary>
        /// Decoded once, then compared by value in ImportNode to tell whether a thought still has
        /// the fallback name.
        /// </summary>
        private static readonly string DefaultName = DecodeString("ÀúøÆ", "A\u0003=\rùÀ°µÉ");
    }

}
