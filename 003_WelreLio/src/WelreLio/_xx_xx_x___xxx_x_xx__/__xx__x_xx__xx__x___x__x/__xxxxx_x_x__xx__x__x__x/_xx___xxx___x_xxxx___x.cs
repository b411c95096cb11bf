/*
 * Imports a zipped map document into the importer's thought graph and can also flatten it to plain
 * text. LoadMap extracts the archive and deserializes the map XML. The text method walks topics
 * with an explicit stack. The import walks them recursively through ImportTopic, creating one
 * thought per topic, linking children, floating topics and cross-relationships, and adding notes,
 * links, files and images read from the extracted folder. Constant strings are stored encoded and
 * passed through DecodeString where they are used. The import records the root thought id and the
 * unlinked ids on the instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__xxxxx_x_x__xx__x__x__x;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio.__xxx___xxxx_xxx_xxxx_xx;
using CSharpMath;
using MMAPclasses;

namespace WelreLio._xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__xxxxx_x_x__xx__x__x__x
{
    /// <summary>
    /// Plugs into the base type through overrides; import and text extraction share LoadMap but
    /// differ in whether the extracted files stay on disk.
    /// </summary>
    public class _xx___xxx___x_xxxx___x : _x__x____xxx_x_x_xxxx_xx
    {
        public override string _xx_xxxx_x____x_xxxxx___ =>
            DecodeString("¢\u009F\u0093aArt@OJD", "¾Sîîv¥\u001Dî\u00161LÌ\u0010ö");

        public override bool __x____x_x_xxxx__xx__x => true;

        public override string[] _x_xx__x_xxxxxx__xxxx__x =>
            new string[] { DecodeString("$=6.", "þ\tÑo\u001E|") };

        /// <summary>
        /// Creates the entry with a fresh GUID and takes the title from the file name without its
        /// extension, so a/b/plan.zip gives the title plan.
        /// </summary>
        public override _x_xxx_xxxx_________x__ __x_x_x_____x__xx___xx(string filePath, string name, Guid id) =>
            _x_xxx_xxxx_________x__._xx__xxx__xx___xx__x___x(System.Guid.NewGuid(), System.IO.Path.GetFileNameWithoutExtension(filePath), id);

        /// <summary>
        /// Set by ImportTopic to the id of the thought made from the topic that has no parent.
        /// </summary>
        private Guid _rootThoughtId;

        // An import keeps the files in the temp folder itself, where its attachments are read from.
        private Map LoadMap(Stream archiveStream, string tempFolder, bool keepFiles = false)
        {
            // Without keepFiles, each call extracts into its own new GUID-named subfolder, so
            // separate calls never share files and the whole subfolder can be deleted afterwards.
            string extractFolder = keepFiles ? tempFolder : Path.Combine(tempFolder, System.Guid.NewGuid().ToString());

            _x_x_xx_x__x___xx__x____._x_x_xx_xxxxx__xxx____xx(archiveStream, extractFolder);

            Map map;
            // The map document is opened by its fixed entry name inside the extracted folder; if
            // the archive lacks it, FileStream throws before any deletion happens.
            using (var map_input_stream = new FileStream(Path.Combine(extractFolder, MapDocumentName), FileMode.Open, FileAccess.Read))
            {
                var serializer = new XmlSerializer(typeof(Map));
                map = (Map)serializer.Deserialize(map_input_stream);
            }

            // remove extracted directory
            try
            {
                // Only the GUID subfolder is removed, recursively; the kept temp folder of an
                // import is never deleted here.
                if (!keepFiles) _x_x___xxxxx_x__x___x_x.__x__xx_xx___x_x_xxx_x.__xx_x_x___xx_xxx_x_x__x(extractFolder, true);
            }
            catch
            {
                // A failed delete is only logged with the folder path, so a locked leftover file
                // cannot make an otherwise successful load fail.
                _x_______x__xxx___x_x_xx._x_x__xxx_x_xxx_____xxxx(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(DecodeString("\u0012:\u000B\u0005\u0015\u0013^ñã³þÄÄÊÂØä¿·´\u0090\u0088\u009C\u0094\u008E}+vpRBMAS13q", "") + extractFolder + DecodeString("ä", "Øýñ\u00020(\u0010W-e")));
            }

            return map;
        }

        /// <summary>
        /// The seed is the sum of the key's first four chars, wrapping at 16 bits. Char i is XORed
        /// with (seed + 7i) mod 255, because % binds tighter than ^. With seed 250, char 0 uses
        /// mask 250 and char 1 uses 257 mod 255 = 2. Key chars past the fourth have no effect, and
        /// running the same call on the output with the same key restores the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Flattens the whole map to text using a throwaway extraction folder. A topic's own text
        /// is appended when it is popped, before any child it pushed, so every topic precedes its
        /// descendants. Children are pushed in order and popped last-first, so floating topics come
        /// out before sub-topics and siblings appear in reverse order.
        /// </summary>
        public string _x___x_x_xx_x_x______xx_(Stream mapStream, string tempFolder)
        {
            var map = LoadMap(mapStream, tempFolder);
            var text = new StringBuilder();
            var pending = new Stack<Topic>();
            pending.Push(map.OneTopic.Topic);
            while (!pending.IsEmpty())
            {
                var topic = pending.Pop();
                if (topic.SubTopics != null)
                {
                    foreach (var child in topic.SubTopics.Topic)
                    {
                        pending.Push(child);
                    }
                }
                if (topic.FloatingTopics != null)
                {
                    foreach (var child in topic.FloatingTopics.Topic)
                    {
                        pending.Push(child);
                    }
                }
                if (topic.Text != null)
                {
                    text.Append(topic.Text.PlainText + DecodeString("¸", ""));
                }
                // The null-conditional chain skips topics missing the notes group, the XHTML data,
                // the inner element or its XML; the helper gets different flags here than in
                // ImportTopic.
                if (topic.NotesGroup?.NotesXhtmlData?.Any?.InnerXml != null)
                {
                    var notes = Ixlerio.___xx__xxxx_x_xxx__x.__x___x___x__xxx_x_x_.___xx__x_xx__xx___x__x_(topic.NotesGroup.NotesXhtmlData.Any.InnerXml, false, false, true);
                    text.Append(notes + DecodeString("Z", "ëx¢Iyóþù"));
                }
                if (topic.Hyperlink?.Url != null)
                {
                    // Only hyperlinks with a URL add text; a null name is appended as empty by
                    // string concatenation.
                    text.Append(DecodeString("\u0012", "£ÁéùpN\u0005ü»K@") + topic.Hyperlink.Url + DecodeString("Ò¾", ";t\tÖ·\u0081Q¢ãå\u001D") + topic.Hyperlink.Name + DecodeString("1", "") + DecodeString("¡", "ã\u0018ÓÛç\u0088\ríÅ\tâ'È4¶¢"));
                }
                if (topic.AttachmentGroup?.AttachmentData != null)
                {
                    foreach (var attachment in topic.AttachmentGroup.AttachmentData)
                    {
                        // Only file-type attachments contribute, and only their file names.
                        if (attachment.Type == AttachmentData.TypeEnum.File)
                        {
                            text.Append(attachment.FileName + DecodeString("!", "\u008C¯\tåJ7"));
                        }
                    }
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Extracts into the importer's temp folder and keeps the files there, because ImportTopic
        /// later reads attachment and image files from that folder. All topics are imported before
        /// the cross-relationships are linked.
        /// </summary>
        public override _x__xx__xx_xx_x__x_xxxx_ _x_x__xx__xxxxxxx_x__xxx(______x_xx__x_xx___x importer)
        {
            Map map;
            using (var fs = File.OpenRead(importer.___xx___x_x_x__xxx___xx_))
            {
                map = LoadMap(fs, importer.__x__x___xxx__x_x___xx, true);
            }

            // The root gets an empty parent id, which ImportTopic uses to recognise it as the
            // root.
            var rootId = ImportTopic(map.OneTopic.Topic, System.Guid.Empty, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x_x_______xxx_xx_____.Root, importer);

            if (map.Relationships != null)
            {
                foreach (var relationship in map.Relationships.Relationship)
                {
                    // Endpoints go through the same id lookup that ImportTopic applies to each
                    // topic OId. Each relationship needs at least two connection groups and OIdRef
                    // values that parse as GUIDs, or the indexer or constructor throws.
                    var fromId = importer.____xx_xx__xx_x_x_x____x(new System.Guid(relationship.ConnectionGroup[0].Connection.ObjectReference.OIdRef));
                    var toId = importer.____xx_xx__xx_x_x_x____x(new System.Guid(relationship.ConnectionGroup[1].Connection.ObjectReference.OIdRef));
                    // Cross-relationships use the Child relation and the same kind and mode values
                    // as ordinary parent links.
                    importer._xx_x_x_x_____xx_x__xxx(fromId, toId, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___x_xx_xx__xx___x_xxxxx.Brain, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x_x_______xxx_xx_____.Child, null, null, null, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx__x_x___xx__x_______.Normal);
                }
            }

            // The result carries the root thought id and zero.
            return _x__xx__xx_xx_x__x_xxxx_.__x___xx__xxx_x____xxx_x(rootId, 0);

        }
        /// <summary>
        /// Creates one thought per topic and recurses. Floating topics are imported and linked
        /// before this thought is handed to the importer; sub-topics come after it, each as Child.
        /// Returns the thought id for the caller to link to.
        /// </summary>
        private Guid ImportTopic(Topic topic, System.Guid parentId, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x_x_______xxx_xx_____ relation, ______x_xx__x_xx___x importer)
        {
            var name = 
                topic.Text == null ? DefaultTopicName :
                    topic.Text.PlainText;
            WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x thought = _x_xx__xxxx__xxxxx_xx_x(name, importer._x_xxxx__x___xx_x_x_xxx);
            // The id comes from the importer's mapping of the topic OId, which must parse as a
            // GUID, and overwrites the id the thought was created with.
            thought.Id = importer.____xx_xx__xx_x_x_x____x(new System.Guid(topic.OId));

            // Text colour and fill colour are set only when present; each colour array needs at
            // least four bytes for ToColor.
            if (topic.Text != null && topic.Text.Font?.Color != null)
            {
                thought._x___x_____x_xxxx_x_xx_x = ToColor(topic.Text.Font.Color);
            }

            if (topic.Color != null && topic.Color.FillColor != null)
            {
                thought.___xxx___x_xxx__x_x__x = ToColor(topic.Color.FillColor);
            }
            
            // Notes, hyperlink, attachments and image share one try block. The first exception
            // skips the rest of them for this topic and is logged, but the thought is still added
            // and linked below.
            try
            {
                if (topic.NotesGroup != null)
                {
                    string notes = string.Empty;
                    // When the inner element's name equals a fixed decoded value, its XML is
                    // converted with all three flags set; any other element contributes only its
                    // inner text. Missing XHTML data or a missing inner element throws here and
                    // lands in the catch.
                    if (topic.NotesGroup.NotesXhtmlData.Any.Name == DecodeString(">)\t\u0007", ""))
                    {
                        notes = Ixlerio.___xx__xxxx_x_xxx__x.__x___x___x__xxx_x_x_.___xx__x_xx__xx___x__x_(topic.NotesGroup.NotesXhtmlData.Any.InnerXml, true, true, true);
                    }
                    else
                    {
                        notes = topic.NotesGroup.NotesXhtmlData.Any.InnerText;
                    }
                    importer.___x_x__xx_____x_xxx_xx(notes, thought.Id);
                }

                if (topic.Hyperlink != null)
                {
                    // The URL is passed as both of the first two arguments.
                    importer._xx___xx_xxx___x__xx_xx(topic.Hyperlink.Url, topic.Hyperlink.Url, thought.Id, true);
                }

                if (topic.AttachmentGroup != null)
                {
                    foreach (var attachment in topic.AttachmentGroup.AttachmentData)
                    {
                        if (attachment.Type == AttachmentData.TypeEnum.File)
                        {
                            var attachmentItem = (string)attachment.Item;
                            // The relative path starts at the first occurrence of a fixed marker
                            // in the item string and is joined to the temp folder. If the marker
                            // is absent, IndexOf returns -1, Substring throws and the catch ends
                            // this topic's extras.
                            var attachmentPath = Path.Combine(importer.__x__x___xxx__x_x___xx, attachmentItem.Substring(attachmentItem.IndexOf(DecodeString("i{w", ""))));
                            // Entries whose resolved path leaves the temp folder are skipped, and
                            // the loop goes on with the next attachment.
                            if (!IsInsideFolder(importer.__x__x___xxx__x_x___xx, attachmentPath))
                            {
                                continue;
                            }
                            // The size is the declared FileSize converted to Int64, not measured
                            // on disk.
                            importer.__xx_xx_x_xxxxxx_x_x_xx_(attachmentPath, attachment.FileName, System.Convert.ToInt64(attachment.FileSize), thought.Id, false);
                        }
                    }
                }
                if (topic.OneImage != null)
                {
                    // Only file-type images are read. The path is built the same way as for
                    // attachments, but the size is taken from the file on disk, so a missing file
                    // throws inside the try.
                    if (topic.OneImage.Image.ImageData.ImageType == ExternalObjectInst2002.ImageTypeEnum.File)
                    {
                        var imageItem = (string)topic.OneImage.Image.ImageData.Item;
                        var imagePath = Path.Combine(importer.__x__x___xxx__x_x___xx, imageItem.Substring(imageItem.IndexOf(DecodeString("wuM", "$1\u0003¼iRÂJ\r\u0019\"U²|%"))));
                        if (IsInsideFolder(importer.__x__x___xxx__x_x___xx, imagePath))
                        {
                            importer.__xx_xx_x_xxxxxx_x_x_xx_(imagePath, _x_x___xxxxx_x__x___x_x.__x__xx_xx___x_x_xxx_x._xxx____x__x_x__x__xx, new System.IO.FileInfo(imagePath).Length, thought.Id, true);
                        }
                    }
                }
            }
            catch (Exception)
            {
                _x_______x__xxx___x_x_xx._x_x__xxx_x_xxx_____xxxx(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(DecodeString("³\u009Dmgw}\0DA[J&8%11\u0001M\u001B\u0015ç©ÿñ¾ÑÄÖ\u009A¯§»³®Ë\u008A\u0086\u008D`kbxxPX\u001C", "")));
            }


            if (topic.FloatingTopics != null)
            {
                var floatingRelation = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x_x_______xxx_xx_____.Floating;
                // Floating topics of the root get the Root relation, which sends them to the
                // unlinked list below; under any other topic they are linked as Floating.
                if (parentId == System.Guid.Empty)
                {
                    floatingRelation = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x_x_______xxx_xx_____.Root;
                }
                foreach (var floatingTopic in topic.FloatingTopics.Topic)
                {
                    ImportTopic(floatingTopic, thought.Id, floatingRelation, importer);
                }
            }

            // The thought reaches the importer only after its floating topics have been imported
            // and linked to its id.
            importer.___xx_xxx______xx_xx(thought);

            // An empty parent id marks the root, whose id is stored instead of linked.
            if (parentId == System.Guid.Empty)
            {
                _rootThoughtId = thought.Id;
            }
            else
            {
                if (relation == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x_x_______xxx_xx_____.Root)
                {
                    _unlinkedThoughtIds.Add(thought.Id);
                }
                else
                {
                    importer._xx_x_x_x_____xx_x__xxx(parentId, thought.Id, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___x_xx_xx__xx___x_xxxxx.Brain, relation, null, null, null, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx__x_x___xx__x_______.Normal);
                }
            }

            // Sub-topics are imported depth first, in document order, after this thought has been
            // added.
            if (topic.SubTopics != null)
            {
                foreach (var subTopic in topic.SubTopics.Topic)
                {
                    ImportTopic(subTopic, thought.Id, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x_x_______xxx_xx_____.Child, importer);
                }
            }

            return thought.Id;
        }

        /// <summary>
        /// Resolves both paths to absolute form and requires the candidate to start with the base
        /// plus a trailing separator, ignoring case. With base /tmp/a, /tmp/a/x passes while
        /// /tmp/ab/x and /tmp/a/../b/x fail, and so does the base itself. An empty base means the
        /// current directory.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            string fullPath = Path.GetFullPath(path);
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar) ? basePath : basePath + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Passes the four array bytes to the colour factory in array order, index 0 first; a
        /// shorter array throws IndexOutOfRangeException.
        /// </summary>
        private WelreLio.__xxx___xxxx_xxx_xxxx_xx._xx_xx_x__xxxxxxxx__x_x ToColor(byte[] argb)
        {
            return WelreLio.__xxx___xxxx_xxx_xxxx_xx._xx_xx_x__xxxxxxxx__x_x.__x_xxxxx_x__x_xx_____(argb[0], argb[1], argb[2], argb[3]);
        }

        /// <summary>
        /// Collects the ids of non-root topics imported with the Root relation, which are the
        /// root's floating topics; they become thoughts but are never linked to a parent. The list
        /// is kept on the instance.
        /// </summary>
        private List<Guid> _unlinkedThoughtIds = new List<Guid>();

        /// <summary>
        /// Static logger for the delete and import failures reported in this class.
        /// </summary>
        protected static readonly ILogger _x_______x__xxx___x_x_xx = _xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(DecodeString("\u00ADimMd|ME\u001Cz/5+{\u0018\u0002\u001E\u0010=\u0007ååõõÅÌ\u009EôÑ«º¶¨\u0095\u008D\u009D\u0085ÓHarjbGA@X6?7+", ""));
        /// <summary>
        /// Title for topics that have no Text element.
        /// </summary>
        private static readonly string DefaultTopicName = DecodeString("qCCS\"", "");
        /// <summary>
        /// Entry name of the map XML inside the extracted archive, opened by LoadMap.
        /// </summary>
        private static readonly string MapDocumentName = DecodeString("ÎþûêËÈÚÏì±½»", "Ò8\u009Aä;w");
    }
}
