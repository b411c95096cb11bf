/*
 * Reads MindManager map files, which arrive as zip archives, and either flattens them to plain
 * text or imports their topics into the given context as thoughts, links, notes, attachments and
 * images. ReadMap unzips the stream, deserializes the content file into a Map with XmlSerializer,
 * and removes the unzipped files unless the caller keeps them. ExtractText walks the topic tree
 * with an explicit stack, while the import recurses through AddTopic and then adds the map's
 * relationships. AddTopic fills the shared fields _rootThoughtId and _floatingThoughtIds as it
 * goes. The remaining classes are plain property holders with ranges, indexes, ids and
 * modification dates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using CSharpMath;

namespace WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x._xxxx_xx_x_x__x_xx_x_x__
{
    /// <summary>
    /// Adds a double Value to the Start and End range it inherits from JavaAttribute.
    /// </summary>
    public class DoubleJavaAttribute : JavaAttribute
    {
        public double Value { get; set; }

        #region ClassData
        #region ClassSerialization
        #endregion // ClassSerialization
        #endregion // ClassData

    } // End of DoubleJavaAttribute

/// <summary>
/// The Value is nullable, so a missing date is held as null rather than as DateTime.MinValue.
/// </summary>
public class DateJavaAttribute : JavaAttribute
{
    public DateTime? Value { get; set; }

    #region ClassData
    #region ClassSerialization
    #endregion // ClassSerialization
    #endregion // ClassData

} // End of DateJavaAttribute


/// <summary>
/// Adds a string Value to the inherited Start and End range.
/// </summary>
public class StringJavaAttribute : JavaAttribute
{
    public string Value { get; set; }

    #region ClassData
    #region ClassSerialization
    #endregion // ClassSerialization
    #endregion // ClassData

} // End of StringJavaAttribute


    /// <summary>
    /// Base for the typed attributes above. Start and End are plain ints, and nothing here checks
    /// that Start is not greater than End.
    /// </summary>
    public class JavaAttribute
    {
        public int Start { get; set; }
        public int End { get; set; }

        #region ClassData
        #region ClassSerialization
        #endregion // ClassSerialization
        #endregion // ClassData

    } // End of JavaAttribute



} // End of WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x._xxxx_xx_x_x__x_xx_x_x__

namespace WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x._xxxx_xx_x_x__x_xx_x_x__
{
    using MMAPclasses;


    /// <summary>
    /// Imports MindManager maps (.mmap) as thoughts with their notes, links, attachments and images
    /// </summary>
    public class MmapConverter : _x_xx_xx___xxx_xxx_____
    {
        public override string ___x_____xx_xxxx_xxxxxxx => "mm"; // No '.'

        public override bool __x_x_xxx_x___x_x___x => true;

        /// <summary>
        /// XORs each character with a mask that grows by 7 per position. For example, with a seed
        /// of 100, index 2 gets the mask (100 + 14) % 255 = 114. Because XOR undoes itself, running
        /// the result through again with the same key gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // Adds the first four key characters and truncates the sum to 16 bits with the char
            // cast. The key must have at least four characters, or indexing it throws
            // IndexOutOfRangeException.
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                // % binds tighter than ^, so the mask is (seed + index * 7) % 255 and always lies
                // in 0 to 254.
                chars[index] = (char) (chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        #region Overrides

        /// <summary>
        /// Set by AddTopic when it handles the topic that has no parent.
        /// </summary>
        private Guid _rootThoughtId;


        /// <summary>
        /// The getter builds a new one-element array on every read.
        /// </summary>
        public override string[] _xx_____x___xxx_xx____x_ => new[]
                                                             {
                                                                 Decode("ÁÞÛ±", "¾Ã\u000F\u001B\u000C\u0007ß·]çÃ\u0017}")
                                                             };


        /// <summary>
        /// Creates an instance with a new id, named after the given file.
        /// </summary>
        public override __xx_xx____x_x_x_x__xx ____x_xx____xx______x_(
            string fileName, string cultureName, Guid ownerId)
        {
            // A fresh Guid is made on every call, and the name drops folder and extension, so
            // "maps/plan.mmap" gives "plan".
            return __xx_xx____x_x_x_x__xx.__xxx_xx_x_xxx_x__xxxx_(
                Guid.NewGuid(), Path.GetFileNameWithoutExtension(fileName), ownerId);
        }


        /// <summary>
        /// Unzips the map file into a working folder and reads its content file
        /// (an import keeps the files in the working folder itself, where its attachments are read from)
        /// </summary>
        private Map ReadMap(Stream mapStream, string workingFolder, bool keepFiles = false)
        {
            /* 1. Unzip the file into a working directory */
            var unzipFolder = keepFiles ? workingFolder : Path.Combine(workingFolder, Guid.NewGuid().ToString());
            // When files are not kept, the archive goes into a new Guid-named subfolder, so its
            // contents never mix with other files already in workingFolder.
            WelreLio._xx_x__x__x_x__x_x_xx._x_xxxxx___x__x_xx_xx_x.__x____xxx__xx_xx____xxx(mapStream, unzipFolder);

            /* 2. Deserialize the content file into an object */
            Map map;
            // The using block closes the content file before step 3, because deleting a folder
            // that holds an open file would fail.
            using (var contentStream = new FileStream(
                Path.Combine(unzipFolder, ContentFileName),
                FileMode.Open,
                FileAccess.Read))
            {
                // The serializer is built for Map on every call, and any XML that does not fit Map
                // throws out of this method.
                var xmlSerializer = new XmlSerializer(typeof (Map));
                map = (Map) xmlSerializer.Deserialize(contentStream);
            }

            /* 3. Clean up working directory */
            // NOTE: If debugging using Visual Studio, may remove this block so you can manually inspect the unzipped content.
            try
            {
                // An import passes keepFiles as true, because AddTopic later reads attachment and
                // image files from this folder, so only text extraction deletes it.
                if (!keepFiles) WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._x_x_xxxxx___x_x_x_xxxxx(
                    unzipFolder, true);
            }

            catch
            {
                // A failed clean-up is only logged. The map is still returned, and the unzipped
                // folder stays behind.
                Logger.____xxxxx___xx__xx_x__x_(
                    WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                        Decode("]C@\\RZe8<z\u0005\r\u0003\u0013\tá«æüÍ×ÁÇÝ±³ñ¼¶\u0094\u0088\u0097\u008Flxh8", "øÄ\u001E?e#") + unzipFolder + Decode("þ", "i\u0016\u009Bµ=Ðb")),
                    72);
            }

            /* 4. Done - map contains the data */
            return map;
        }


        #region Text extraction

        /// <summary>
        /// Read the file and return the text contents
        /// </summary>
        public string ExtractText(Stream mapStream, string workingFolder)
        {
            // keepFiles is left false, so the unzipped files are gone before the walk, and
            // attachments contribute only their names.
            var map = ReadMap(mapStream, workingFolder);

            var text = new StringBuilder();
            // The walk is depth-first. A topic's own text is appended right after it is popped, so
            // a parent comes before its descendants. Children come out in reverse order: with sub
            // topics A and B, B is popped before A. Floating topics are pushed after sub topics,
            // so they come out before them.
            var topics = new Stack<Topic>();
            topics.Push(map.OneTopic.Topic);
            while (!topics.IsEmpty())
            {
                Topic topic = topics.Pop();

                if (topic.SubTopics != null)
                {
                    foreach (Topic subTopic in topic.SubTopics.Topic)
                    {
                        topics.Push(subTopic);
                    }
                }

                if (topic.FloatingTopics != null)
                {
                    foreach (Topic floatingTopic in topic.FloatingTopics.Topic)
                    {
                        topics.Push(floatingTopic);
                    }
                }

                // A topic without text adds no title, but its notes, hyperlink and attachments are
                // still added.
                if (topic.Text != null)
                {
                    text.Append(topic.Text.PlainText + Decode("ú", "\t\u001F¥#Å\u008Di@"));
                }

                // The null-conditional chain skips any topic that lacks a notes group, XHTML data
                // or inner XML.
                if (topic.NotesGroup?.NotesXhtmlData?.Any?.InnerXml != null)
                {
                    var notes =
                        Keza._x_x_x__x__x_x___x_xx_.___xx__x_xxxx_xx_xx__x_.__x_xxx___xx_xxxxxx_x_xx(
                            topic.NotesGroup.NotesXhtmlData.Any.InnerXml, false, false, true);
                    text.Append(notes + Decode("¶", "Öþ\u0092T¦¸6"));
                }

                // The entry is written only when Url is not null. A null Name is concatenated as
                // an empty string.
                if (topic.Hyperlink?.Url != null)
                {
                    text.Append(Decode("N", "") + topic.Hyperlink.Url + Decode("¡,", "") + topic.Hyperlink.Name + Decode("\u001F", "¡\u0017(U¹Z\u0098Ú") + Decode("\u000C", "AÁ\u0086|:ô\u009D\u00AD"));
                }

                if (topic.AttachmentGroup?.AttachmentData != null)
                {
                    foreach (
                        var attachment in
                            topic.AttachmentGroup.AttachmentData)
                    {
                        // Only attachments whose Type equals the enum's default value are listed.
                        // The others are left out without notice.
                        if (attachment.Type == default)
                        {
                            text.Append(attachment.FileName + Decode("ã", ""));
                        }
                    }
                }
            }

            return text.ToString();
        }

        #endregion

        #region Miscellniousssss

        /// <summary>
        /// Imports the map file: its topics with their contents, and its relationships
        /// </summary>
        /// <returns></returns>
        public override ___x__x_x_x____x_xxx__x_ _x_x__xx____x_x_x___xx(___x_x_____xxx___x___ context)
        {
            /* 1. Read the map from the file */
            Map map;
            // The file stream is disposed once ReadMap returns. The unzipped contents stay in the
            // context folder for AddTopic.
            using (Stream mapStream = File.OpenRead(context._xx_xx_x_xx_____x__x))
            {
                map = ReadMap(mapStream, context.____xxxx_x__x__x_xx_____, true);
            }

            /* 2. Recursively add the topics */
            Guid rootId = AddTopic(map.OneTopic.Topic, Guid.Empty,
                                   WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.None,
                                   context);

            // Relationships are handled only after the whole topic tree has been added, so both
            // ends already exist as thoughts.
            if (map.Relationships != null)
            {
                foreach (var relationship in map.Relationships.Relationship)
                {
                    // ConnectionGroup[0] is taken as the source and [1] as the target, so each
                    // relationship needs at least two connections. Both references go through the
                    // same context call that AddTopic applies to topic OIds, so the ends are
                    // translated the same way the topics were.
                    Guid fromId =
                        context._x__xx_x_x_xxxxxx__xxxx_(new Guid(relationship.ConnectionGroup[0].Connection.ObjectReference.OIdRef));

                    Guid toId =
                        context._x__xx_x_x_xxxxxx__xxxx_(new Guid(relationship.ConnectionGroup[1].Connection.ObjectReference.OIdRef));

                    context._________x____x_x__xxxx_(fromId, toId,
                                                   WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____.Normal,
                                                   WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.Child, null,
                                                   default(WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__?),
                                                   default(Guid?),
                                                   WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___xx_xx_xxx_xx__x_.Normal);
                }
            }

            // The result is built from the root thought's id and 0.
            return ___x__x_x_x____x_xxx__x_.___x_x________x_x___(rootId, 0);
        }

        #endregion

        #endregion


        /// <summary>
        /// Recursively adds a map topic with its notes, hyperlink, attachments and image,
        /// followed by its floating topics and sub topics.
        /// </summary>
        /// <returns>Guid of the current topic</returns>
        private Guid AddTopic(
            Topic topic, Guid parentId,
            WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_ relation,
            ___x_x_____xxx___x___ context)
        {
            // Create the new topic
            var name = (topic.Text == null) ?
                DefaultTopicName : topic.Text.PlainText;

            // The name falls back to DefaultTopicName when the topic has no text.
            var thought = __xxxx__x_xxxxxx_xxxxx_(
                name, context._xx__x__xxxx_______xxx_x);

            // The thought's id comes from the topic's OId through the context, so it lines up with
            // the relationship references translated in the import.
            thought.Id = context._x__xx_x_x_xxxxxx__xxxx_(new Guid(topic.OId));

            // Text colour is set only when a font colour exists. Otherwise the thought keeps
            // whatever the creation call gave it.
            if (topic.Text != null && topic.Text.Font?.Color != null)
            {
                thought.__x_____x___x__x = ToColor(topic.Text.Font.Color);
            }

            if (topic.Color != null && topic.Color.FillColor != null)
            {
                thought._xxx___xx___x_x_xx__x___ = ToColor(topic.Color.FillColor);
            }

            // Any exception while adding notes, the hyperlink, attachments or the image is logged
            // and the rest of this block is skipped. The thought itself, its links and its child
            // topics are still added below.
            try
            {
                if (topic.NotesGroup != null)
                {
                    string notes = string.Empty;
                    // Notes marked as html are converted from their inner XML. Any other root
                    // element contributes only its inner text. If NotesXhtmlData or Any is null,
                    // the exception lands in the catch below.
                    if (topic.NotesGroup.NotesXhtmlData.Any.Name == "html")
                    {
                        notes = Keza._x_x_x__x__x_x___x_xx_.___xx__x_xxxx_xx_xx__x_.__x_xxx___xx_xxxxxx_x_xx(
                            topic.NotesGroup.NotesXhtmlData.Any.InnerXml, true, true, true);
                    }
                    else
                    {
                        notes = topic.NotesGroup.NotesXhtmlData.Any.InnerText;
                    }
                    context._xx_x__x_x__x_xx_x___x_(notes, thought.Id);
                }

                if (topic.Hyperlink != null)
                {
                    // The Url is passed as both of the first two arguments.
                    context._xx_x_xxxxxxxxxx___x_x_(topic.Hyperlink.Url, topic.Hyperlink.Url,
                                thought.Id, true);
                }

                if (topic.AttachmentGroup != null)
                {
                    foreach (
                        AttachmentData attachment in topic.AttachmentGroup.AttachmentData)
                    {
                        if (attachment.Type == default)
                        {
                            // Item is cast to string, so an attachment whose Item is not a string
                            // throws here. Substring starts at the first match of the marker. If
                            // the marker is missing, IndexOf returns -1 and Substring throws,
                            // which the catch below handles.
                            var location = (string) attachment.Item;
                            var filePath =
                                Path.Combine(context.____xxxx_x__x__x_xx_____,
                                             location.Substring(location.IndexOf(Decode("\u001Cìâ", ""))));
                            // An attachment whose combined path resolves outside the working
                            // folder, for example through "..", is skipped and the loop moves on.
                            if (!IsInsideFolder(context.____xxxx_x__x__x_xx_____, filePath))
                            {
                                continue;
                            }

                            // The size comes from the map's FileSize value, not from the file on
                            // disk, and the last argument is false.
                            context.___xx_x_xx_x__x_x_x___x(filePath, attachment.FileName,
                                Convert.ToInt64(attachment.FileSize),
                                thought.Id, false);
                        }
                    }
                }

                // The image is taken only when its ImageType is the enum default. Unlike
                // attachments, its size is read from the extracted file and the last argument is
                // true.
                if (topic.OneImage != null                                                                            &&
                            topic.OneImage.Image.ImageData.ImageType == default)
                {
                    var location = (string) topic.OneImage.Image.ImageData.Item;
                    var filePath =
                        Path.Combine(context.____xxxx_x__x__x_xx_____,
                                     location.Substring(location.IndexOf(Decode("ôôÊ", "AÁÝµEÓ"))));

                    if (IsInsideFolder(context.____xxxx_x__x__x_xx_____, filePath))
                    {
                        context.___xx_x_xx_x__x_x_x___x(filePath,
                                WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._x_xx_____xxxxxx_xx__xx_,
                                new FileInfo(filePath).Length,
                                thought.Id, true);
                    }
                }
            }
            catch (Exception)
            {
                Logger.____xxxxx___xx__xx_x__x_(
                    WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                        Decode("\u008C°±³\u0083\u0089Ô\u0098ldg}mRDZ\\b&>2~\n\nS\u000Eéí¯øòÐÎÁ\u0096¡³º´¿\u008E\u0084\u0094\u008Cs)", "Ãüþ\u000B")),
                    225);
            }

            if (topic.FloatingTopics != null)
            {
                // Floating topics of any other topic are linked to it as Jump links.
                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_ floatingRelation = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.Jump;
                if (parentId == Guid.Empty)
                {
                    // Floating topics of the root topic are kept as floaters
                    floatingRelation = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.None;
                }

                foreach (var floatingTopic in topic.FloatingTopics.Topic)
                {
                    // Floating topics are added, recursively, before this thought is handed to the
                    // context.
                    AddTopic(floatingTopic, thought.Id, floatingRelation, context);
                }
            }

            // Add the thought
            context.__x___xx_x____xx__xxxx__<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>(thought);

            // The root topic
            if (parentId == Guid.Empty)
            {
                // The root gets no link. Its id is stored instead.
                _rootThoughtId = thought.Id;
            }
            else
            {
                if (relation ==
                    WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.None)
                {
                    // A topic reached with relation None gets no link and is recorded here
                    // instead. Only the root's floating topics are passed None.
                    _floatingThoughtIds.Add(thought.Id); // We add this as a floater
                }
                else
                {
                    // Add relationship
                    context._________x____x_x__xxxx_(
                        parentId,
                        thought.Id, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxx__xxx____x_x___x____.Normal,
                        relation, null,
                        default(WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__?),
                        default(Guid?),
                        WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___xx_xx_xxx_xx__x_.Normal);
                }
            }
            // Sub topics are added after this thought and its link exist, each linked as Child.
            if (topic.SubTopics != null)
            {
                foreach (var subTopic in topic.SubTopics.Topic)
                {
                    AddTopic(subTopic, thought.Id, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.Child, context);
                }
            }

            return thought.Id;
        }

        /// <summary>
        /// Tells whether the given path lies within the given folder.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // An empty or null folder means the current directory. A trailing separator is added
            // so that a folder such as "work2" is not taken as lying inside "work".
            var root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                root += Path.DirectorySeparatorChar;
            }
            // If path is already rooted, Path.Combine returns it unchanged, so absolute paths are
            // checked as they are.
            var fullPath = Path.GetFullPath(Path.Combine(root, path));
            // The comparison is ordinal, so it is case-sensitive even on file systems that are
            // not.
            return fullPath.StartsWith(root, StringComparison.Ordinal);
        }

        /// <summary>
        /// Converts a MindManager colour, given as four bytes, to a colour.
        /// </summary>
        private WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__ ToColor(byte[] colorBytes)
        {
            // The four bytes are passed through in the order they were stored. Fewer than four
            // bytes throws IndexOutOfRangeException.
            return WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__._x__xx___x__xx_xx__x(colorBytes[0], colorBytes[1],
                                                  colorBytes[2], colorBytes[3]);
        }

        /// <summary>
        /// A list of floating topics in this document.
        /// </summary>
        private readonly List<Guid> _floatingThoughtIds = new List<Guid>();

        #region ClassData

        #region ClassLogging
        /// <summary>
        /// Shared by every instance and created once, when the type initializes.
        /// </summary>
        protected static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Logger =
                            WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.__x_x__xxx___x_xx_xx_xx(Decode("è«¯\u0093ª¾\u008F\u0083Ú¸lxt6[GYU~:*860\u0002\t]9îæùóïÐÎÀÊî\u008A£´¬\u00A0\u0085\u009F\u008Eeuzpn", "5]\u0087¢âT"));
        #endregion // ClassLogging

        /// <summary>
        /// Decoded once when the type initializes and used for topics that have no text.
        /// </summary>
        private static readonly string DefaultTopicName = Decode("ùÛË«ª", "");

        /// <summary>
        /// Names the content file that ReadMap opens inside the unzipped folder.
        /// </summary>
        private static readonly string ContentFileName = Decode("", "G\u000Bk\u00AD\\Ú0È\u0011On");

        #endregion //ClassData

    } // End of MmapConverter
}


namespace WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x._xxxx_xx_x_x__x_xx_x_x__
{
    /// <summary>
    /// A plain holder tying an item id and type to its owner, with an index and an order value.
    /// </summary>
    public class ItemReference
    {
        public int Index { get; set; }

        public int Order { get; set; }

        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x ItemType { get; set; }

        public Guid ItemId { get; set; }

        public Guid OwnerId { get; set; }
    } // End of ItemReference.

    /// <summary>
    /// Id is a public field rather than a property. XmlSerializer still writes public fields, so it
    /// is serialized with the properties.
    /// </summary>
    public class ThoughtEntry
    {
        public Guid Id;
        #region ClassData

        #region ClassSerialization

        public int Index { get; set; }

        /// <summary>
        /// IsDeleted marks an entry as removed while keeping it in the data.
        /// </summary>
        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx Thought { get; set; }

        public DateTime? ModificationDate { get; set; }

        public bool IsDeleted { get; set; }

        #endregion ClassSerialization

        #endregion // ClassData
    } // End of ThoughtEntry.

    /// <summary>
    /// A link entry whose ends are held as the ints FromIndex and ToIndex rather than as ids. Kind
    /// and Direction are plain ints.
    /// </summary>
    public class LinkEntry
    {
        public Guid Id;
        public int Index { get; set; }

        public int FromIndex { get; set; }

        public int ToIndex { get; set; }

        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.___xx_xxxx_xxxx___x_ Link { get; set; }

        public DateTime? ModificationDate { get; set; }

        public int Kind { get; set; }

        public int Direction { get; set; }

        public int Order { get; set; }

    } // End of LinkEntry.

   
/// <summary>
/// A plain pair of ints with no rule tying First to Second.
/// </summary>
public class IndexPair
{
    public int First { get; set; }

    public int Second { get; set; }
    #region ClassData

    #region ClassSerialization
    #endregion // ClassSerialization
    #endregion // ClassData
} // End of IndexPair

/// <summary>
/// Holds an attachment with its owner, an index, a location string and an optional modification
/// date.
/// </summary>
public class AttachmentEntry
{
    public int Index { get; set; }

    public Guid OwnerId { get; set; }

    public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx Attachment { get; set; }

    public DateTime? ModificationDate { get; set; }

    public string Location { get; set; }
    #region ClassData

    #region ClassSerialization
    #endregion // ClassSerialization
    #endregion // ClassData

} // End of AttachmentEntry

}
