/*
 * Holds several plain data classes and one converter that reads a zipped map document and either
 * flattens it to text or imports it as linked thoughts. ReadMap unpacks the stream into a folder
 * and deserializes one XML entry into an MMAPclasses.Map. The text method then walks that map with
 * an explicit stack. The import method instead recurses through ImportTopic, which creates each
 * thought, attaches notes, links, files and images through the context, and links it to its
 * parent. After the whole tree exists, relationships are linked in a second pass. During an
 * import, rootThoughtId and floatingThoughtIds collect state on the converter instance, so one
 * instance accumulates ids across imports.
 */
namespace WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x.____xxx___x__x______x
{
    /// <summary>
    /// A property bag with no behaviour: two integers, a value of a data-model type and two Guids.
    /// </summary>
    public class _xxx__xx_____xx___xxx_x_
    {
        public int __xxxxx__x_x___x_xxxx___ { get; set; }
        public int _x_x___xx_xx____xx_x__xx { get; set; }
        public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ _____x_xxx_x_x_xxxxx__x_ { get; set; }
        public System.Guid __xx__x_x_x___x_xx_____x { get; set; }
        public System.Guid _xxxxx_x__x__xxx_xx_x { get; set; }
    }
    /// <summary>
    /// A property bag; the Guid is a public field rather than a property, so code that reflects
    /// over properties only will not see it.
    /// </summary>
    public class __xx___xxx_x___x_xxx
    {
        public System.Guid ____x_xxxxx_xxx___xx_x;
        public int _x____xx_x_x__x_x_xxx_x { get; set; }
        public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ _x_xx__x_xx___xx___x_x { get; set; }
        public System.DateTime? _______xxxx____x__x_xxx_ { get; set; }
        public bool _x__xxx_xx_x____x_xx_x { get; set; }
    }
    /// <summary>
    /// A property bag whose Guid is also a public field, next to six integers, a model value and an
    /// optional date.
    /// </summary>
    public class __x_xxxxxxxx_x__xx___xx_
    {
        public System.Guid _xx____xxx___xxxxx__xx_;
        public int __xxxx_x_x_xxx__x_x___xx { get; set; }
        public int _xxx_x___xxx_xxxx_xx_x { get; set; }
        public int ____x____xx_x_____xxxx { get; set; }
        public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x __xx____xxx__x_xx_x__ { get; set; }
        public System.DateTime? _x___xx_x_x__xxx_x_x__x_ { get; set; }
        public int ____x_x___xxx___x__xx_ { get; set; }
        public int _x___x______xxx_x_x__xx_ { get; set; }
        public int _xxxx_x_x__x____xx____x { get; set; }
    }
    public class __x____xx_x__x__x_x_xxx_
    {
        public int _x___xxxx_xx__xx_______x { get; set; }
        public int __x__x_x_xx___xx____x___ { get; set; }
    }
    /// <summary>
    /// A property bag of an integer, a Guid, a model value, an optional date and a string.
    /// </summary>
    public class ____xxxxx_xxxxx__xx_x_x
    {
        public int _x_x__xx____xxxxxx__x { get; set; }
        public System.Guid ___xx_x__xx_xxxxxxx_xxx_ { get; set; }
        public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ _x_xxx_xxx____xx__xx_xxx { get; set; }
        public System.DateTime? _x________x___xxx____x { get; set; }
        public string ______xxxxx__x____x__x_ { get; set; }
    }
    /// <summary>
    /// Base class whose two integers are shared by the three derived classes below, each of which
    /// adds exactly one value of its own type (double, nullable DateTime, string).
    /// </summary>
    public class JavaAttribute
    {
        public int __x_xx____x_xx_xxxx___x_ { get; set; }
        public int __xx__x_xxx_x__xx_xxxx_x { get; set; }
    }
    public class ___x_x____x___xxx_x_____ : JavaAttribute
    {
        public double __xxx_____xxxxxx__xxxx { get; set; }
    }
    public class _x_xx_x__xx____x__xxxx : JavaAttribute
    {
        public System.DateTime? _x_xx___x___x___xx__xx_x { get; set; }
    }
    public class __xxx_x___xx___xx______ : JavaAttribute
    {
        public string _x__xxxxx__xxxxxx_xx__x { get; set; }
    }
    /// <summary>
    /// Converter for map documents. Its text export and its import both start from ReadMap, and the
    /// import keeps per-instance state in rootThoughtId and floatingThoughtIds.
    /// </summary>
    public class __xx_xx_xxx__xx___x___x_ : _xx__xxx_xx__xx_x___xxxx
    {
        /// <summary>
        /// Set by ImportTopic to the Id of the thought imported with an empty parent id, which is
        /// the map's central topic.
        /// </summary>
        private System.Guid rootThoughtId;
        public override string ________xxx_x_x____x___x { get { return DecodeString("", "·ê>ò{\u0014¾.Ã··ø\u009Avã\u0002;"); } }
        public override bool __xxxx____x__x_xxx__xxx { get { return true; } }
        public override string[] _xxxx__xxx_x___xxx__xxx_ { get { return new string[] { DecodeString("ÏÄÑÇ", "2#+\"eÌYp3}*)\u001D") }; } }

        /// <summary>
        /// Builds the result from a fresh Guid, the brain id and the file name stripped of
        /// directory and extension, so "maps/plan.zip" yields "plan".
        /// </summary>
        public override ___x_______xx_xx__x__x__ __x____x__x__x__x_x__xx_(string fileName, string name, System.Guid brainId)
        {
            return ___x_______xx_xx__x__x__._xx__x___x________xx_xxx(System.Guid.NewGuid(), System.IO.Path.GetFileNameWithoutExtension(fileName), brainId);
        }
        /// <summary>
        /// Static and created once per type, so every converter instance logs through the same
        /// logger.
        /// </summary>
        protected static readonly WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger Logger = WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.__x_x____xxxx____xx__xx_(DecodeString("", "®ÌXA\u0011Bê[@»W\u00999Æ\u000Eù'"));
        /// <summary>
        /// Both strings are decoded once, when the type is initialised, and are reused for every
        /// topic and every read.
        /// </summary>
        private static readonly string DefaultTopicName = DecodeString("\u0093¡¥µ\u0080", "\r¦â1p");
        private static readonly string DocumentEntryName = DecodeString("PtA\\]RP1b+7\r", "");
        /// <summary>
        /// Unpacks the archive stream into a folder, deserializes the document entry into a Map
        /// and, unless keepFiles is set, deletes that folder again. With keepFiles false a
        /// Guid-named subfolder is used, so parallel reads in one work folder do not collide.
        /// </summary>
        private MMAPclasses.Map ReadMap(System.IO.Stream stream, string workFolder, bool keepFiles = false)
        {
            // An import keeps the extracted files in its work folder, where its attachments are read from.
            string extractFolder = keepFiles ? workFolder : System.IO.Path.Combine(workFolder, System.Guid.NewGuid().ToString());
            WelreLio._x_x_xxx__xx__x_xxx_x___._x__x__x___xx___x_xx____.__xxxxxx_x_xx_x__x_x____(stream, extractFolder);
            MMAPclasses.Map map;
            // The using block closes the entry file before the folder is deleted below; an open
            // handle could make the recursive delete fail.
            using (System.IO.FileStream documentStream = new System.IO.FileStream(System.IO.Path.Combine(extractFolder, DocumentEntryName), System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(MMAPclasses.Map));
                map = (MMAPclasses.Map)serializer.Deserialize(documentStream);
            }
            // A failed clean-up is only logged, so the caller still receives the map even when the
            // temporary folder stays behind.
            try
            {
                if (!keepFiles) WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._____xx_x__xx_______(extractFolder, true);
            }
            catch
            {
                Logger.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(DecodeString("nN_Q!/r-\u000FG\n\u0010\u0010æþô¸ëÃÀÄÔ°¨¢®þ\u0081\u0085\u0081\u009Fa}\u007Feg\u0005", "") + extractFolder + DecodeString("B", "Uù\\À²6")));
            }
            return map;
        }
        /// <summary>
        /// Flattens the map into one string. The text, notes, link and file attachment names of
        /// every topic are appended, each piece followed by a decoded separator. ReadMap runs
        /// without keepFiles, so nothing extracted outlives the call.
        /// </summary>
        public string _xx_x_xxx_x____xx_x_xx_x(System.IO.Stream stream, string workFolder)
        {
            MMAPclasses.Map map = ReadMap(stream, workFolder);
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            System.Collections.Generic.Stack<MMAPclasses.Topic> pending = new System.Collections.Generic.Stack<MMAPclasses.Topic>();
            pending.Push(map.OneTopic.Topic);
            // Depth-first walk with a stack: a topic's children are pushed before its own text is
            // appended. Subtopics are pushed before floating topics, so floating topics pop first
            // and siblings come out in reverse order. For a root with subtopics A and B the output
            // order is root, B, A.
            while (!CSharpMath.Extensions.IsEmpty(pending))
            {
                MMAPclasses.Topic topic = pending.Pop();
                if (topic.SubTopics != null)
                {
                    foreach (MMAPclasses.Topic subTopic in topic.SubTopics.Topic)
                    {
                        pending.Push(subTopic);
                    }
                }
                if (topic.FloatingTopics != null)
                {
                    foreach (MMAPclasses.Topic floatingTopic in topic.FloatingTopics.Topic)
                    {
                        pending.Push(floatingTopic);
                    }
                }
                if (topic.Text != null)
                {
                    text.Append(topic.Text.PlainText + DecodeString("½", "\u007F¥p\"\u0090"));
                }
                // The null-conditional chain skips topics whose notes lack any level of the XHTML
                // wrapper instead of throwing.
                if (topic.NotesGroup?.NotesXhtmlData?.Any?.InnerXml != null)
                {
                    string notes = Keza._xxx__xxxx__x_x_xx____.____x_x_____xx_xx_x___x._xxxx____xxxx_xxxx____x_(topic.NotesGroup.NotesXhtmlData.Any.InnerXml, false, false, true);
                    text.Append(notes + DecodeString("Ú", "&\u0090°i(z\u007Fãxì\u0001Ñû+Ý\u0085Quj"));
                }
                if (topic.Hyperlink?.Url != null)
                {
                    // Emitted only when a URL exists; a null link name concatenates as an empty
                    // string.
                    text.Append(DecodeString("ß", "") + topic.Hyperlink.Url + DecodeString("Ä\u0088", "") + topic.Hyperlink.Name + DecodeString("\u007F", "") + DecodeString("\u0095", "¦ËÑ[ùUãþÔA"));
                }
                if (topic.AttachmentGroup?.AttachmentData != null)
                {
                    foreach (MMAPclasses.AttachmentData attachment in topic.AttachmentGroup.AttachmentData)
                    {
                        // Only file-type attachments contribute their file name; other embedded
                        // object types are ignored.
                        if (attachment.Type == MMAPclasses.EmbeddedObjectType.File)
                        {
                            text.Append(attachment.FileName + DecodeString("ý", ""));
                        }
                    }
                }
            }
            return text.ToString();
        }
        /// <summary>
        /// Sums the key's first four characters into a char seed, then XORs each character with
        /// (seed + 7·index) mod 255. With a seed of 100, the character at index 2 is XORed with
        /// 114. Applying the same key twice gives back the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
        /// <summary>
        /// Opens the source file and reads it with keepFiles true, so attachments and images stay
        /// on disk in the work folder for ImportTopic. The tree is imported from the central topic
        /// down, and then each relationship is linked. The result is built from the root thought
        /// id.
        /// </summary>
        public override __xx____xx____xx____x_x _xx__xxx___x_x_x_x_xx_x_(____xx_xx__xxxxxx___xx__ context)
        {
            MMAPclasses.Map map = default(MMAPclasses.Map);
            using (System.IO.Stream stream = System.IO.File.OpenRead(context.____xxx___x_x_xxx____xxx))
            {
                map = ReadMap(stream, context.__xxx_xx_xxxx_xxxxx_x__x, true);
            }
            System.Guid rootId = ImportTopic(map.OneTopic.Topic, System.Guid.Empty, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.__xx_xxxx___x______x_, context);
            if (map.Relationships != null)
            {
                foreach (MMAPclasses.Relationship relationship in map.Relationships.Relationship)
                {
                    System.Guid fromId = context._xx___x___xx_x_x_____x_x(new System.Guid(relationship.ConnectionGroup[0].Connection.ObjectReference.OIdRef));
                    System.Guid toId = context._xx___x___xx_x_x_____x_x(new System.Guid(relationship.ConnectionGroup[1].Connection.ObjectReference.OIdRef));
                    context.___xx___xx_xx___x_x_(fromId, toId, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx__x_____x__xx__.__xxx_x___xx____xxx_xx___, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Child, null, null, null, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_x_xx___xx___x.Normal);
                }
            }
            return __xx____xx____xx____x_x.___xx_x_xxx_____xx_____(rootId, 0);
        }
        /// <summary>
        /// Creates the thought for one topic and recurses into its floating topics before the
        /// thought is added, then into its subtopics afterwards. The thought's Id comes from
        /// mapping the topic's own id through the context, and the method returns that Id.
        /// </summary>
        private System.Guid ImportTopic(MMAPclasses.Topic topic, System.Guid parentId, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_ relation, ____xx_xx__xxxxxx___xx__ context)
        {
            // A topic without a text element gets the decoded default name rather than a null
            // name.
            string name = topic.Text == null ? DefaultTopicName : topic.Text.PlainText;
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought = _xxxx_xx___x___x__xxx(name, context._x_x_____xx_xx_x___x____);
            ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxxxxxxxxxxx____x__x_)thought).Id = context._xx___x___xx_x_x_____x_x(new System.Guid(topic.OId));
            if (topic.Text != null && topic.Text.Font?.Color != null)
            {
                thought._xx_x__x_x___x____xx_xx_ = ToColor(topic.Text.Font.Color);
            }
            if (topic.Color != null && topic.Color.FillColor != null)
            {
                thought._xxxx_x_xxxxx___xx__x___ = ToColor(topic.Color.FillColor);
            }
            // Any failure while attaching notes, links, files or the image is logged and
            // swallowed, so the thought is still added and linked, possibly without some of its
            // extras.
            try
            {
                if (topic.NotesGroup != null)
                {
                    string notes = string.Empty;
                    // Notes whose root element matches the decoded name go through the XHTML
                    // converter; any other notes content is taken as its raw inner text.
                    if (topic.NotesGroup.NotesXhtmlData.Any.Name == DecodeString("adzr", ""))
                    {
                        notes = Keza._xxx__xxxx__x_x_xx____.____x_x_____xx_xx_x___x._xxxx____xxxx_xxxx____x_(topic.NotesGroup.NotesXhtmlData.Any.InnerXml, true, true, true);
                    }
                    else
                    {
                        notes = topic.NotesGroup.NotesXhtmlData.Any.InnerText;
                    }
                    context._______xx____x_xxxxx_(notes, ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxxxxxxxxxxx____x__x_)thought).Id);
                }
                if (topic.Hyperlink != null)
                {
                    context.___xxxxxxx__xxx_xx__xx_x(topic.Hyperlink.Url, topic.Hyperlink.Url, ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxxxxxxxxxxx____x__x_)thought).Id, true);
                }
                if (topic.AttachmentGroup != null)
                {
                    foreach (MMAPclasses.AttachmentData attachment in topic.AttachmentGroup.AttachmentData)
                    {
                        if (attachment.Type == MMAPclasses.EmbeddedObjectType.File)
                        {
                            string item = (string)attachment.Item;
                            // The stored item is cut from the first occurrence of a decoded
                            // marker. If the marker is missing, IndexOf returns -1 and Substring
                            // throws, which the catch below absorbs. CombineWithinFolder also
                            // throws for paths that escape the work folder.
                            string attachmentPath = CombineWithinFolder(context.__xxx_xx_xxxx_xxxxx_x__x, item.Substring(item.IndexOf(DecodeString("", "îð¯Tm¼À\u0089"))));
                            context._xx____xxx__x_xxxxx(attachmentPath, attachment.FileName, System.Convert.ToInt64(attachment.FileSize), ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxxxxxxxxxxx____x__x_)thought).Id, false);
                        }
                    }
                }
                if (topic.OneImage != null && topic.OneImage.Image.ImageData.ImageType == MMAPclasses.EmbeddedObjectType.File)
                {
                    string imageItem = (string)topic.OneImage.Image.ImageData.Item;
                    // Same marker-based trimming as for attachments, but the size comes from the
                    // extracted file on disk instead of the document's stated size.
                    string imagePath = CombineWithinFolder(context.__xxx_xx_xxxx_xxxxx_x__x, imageItem.Substring(imageItem.IndexOf(DecodeString("~JD", "Ðp\u001B¿\u009D"))));
                    context._xx____xxx__x_xxxxx(imagePath, WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x.__xx_x___x__x___xxxx, new System.IO.FileInfo(imagePath).Length, ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxxxxxxxxxxx____x__x_)thought).Id, true);
                }
            }
            catch (System.Exception)
            {
                Logger.__xxx__xxxxxxx_x___x____(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(DecodeString("ü\u00A0¡£³¹Ä\u0088\u009D\u0097wm}btJL\u0012V.\"n::C\u001E\u0019\u001D_èâàþÑ\u0086ÑÃÊ¤¯¾´\u0084\u009C\u009CØ", "\u000E÷ãÐ?\u0010b!µ")));
            }
            // Floating topics under the central topic get the same relation the root was imported
            // with, which routes them into floatingThoughtIds instead of a parent link. Floating
            // topics anywhere else are linked to this thought with Jump.
            if (topic.FloatingTopics != null)
            {
                WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_ floatingRelation = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Jump;
                if (parentId == System.Guid.Empty)
                {
                    floatingRelation = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.__xx_xxxx___x______x_;
                }
                foreach (MMAPclasses.Topic floatingTopic in topic.FloatingTopics.Topic)
                {
                    ImportTopic(floatingTopic, ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxxxxxxxxxxx____x__x_)thought).Id, floatingRelation, context);
                }
            }
            context.__xxx_____xxxx_x_x_xxxx(thought);
            // Example: a root R with floating topic F and subtopic S. F is stored in
            // floatingThoughtIds without a link, R becomes rootThoughtId, and S is later linked
            // from R as a Child.
            if (parentId == System.Guid.Empty)
            {
                rootThoughtId = ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxxxxxxxxxxx____x__x_)thought).Id;
            }
            else if (relation == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.__xx_xxxx___x______x_)
            {
                floatingThoughtIds.Add(((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxxxxxxxxxxx____x__x_)thought).Id);
            }
            else
            {
                context.___xx___xx_xx___x_x_(parentId, ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxxxxxxxxxxx____x__x_)thought).Id, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx__xxx__x_____x__xx__.__xxx_x___xx____xxx_xx___, relation, null, null, null, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xx_x_xx___xx___x.Normal);
            }
            if (topic.SubTopics != null)
            {
                foreach (MMAPclasses.Topic subTopic in topic.SubTopics.Topic)
                {
                    ImportTopic(subTopic, ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxxxxxxxxxxx____x__x_)thought).Id, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Child, context);
                }
            }
            return ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxxxxxxxxxxx____x__x_)thought).Id;
        }
        /// <summary>
        /// Joins the relative path onto the base folder and throws an IOException unless the
        /// resolved full path lies under the base. The unresolved combination is returned. An empty
        /// base means the current directory.
        /// </summary>
        private static string CombineWithinFolder(string baseFolder, string relativePath)
        {
            string combined = System.IO.Path.Combine(baseFolder, relativePath);
            string basePath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            // The trailing separator stops a sibling such as "C:\work2" from passing as inside
            // "C:\work". With base "C:\work", the path "..\x" resolves to "C:\x" and is rejected.
            string basePrefix = System.IO.Path.EndsInDirectorySeparator(basePath) ? basePath : basePath + System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(combined);
            // Windows paths compare case-insensitively and other systems case-sensitively,
            // matching how each file system treats names.
            System.StringComparison comparison = System.OperatingSystem.IsWindows() ? System.StringComparison.OrdinalIgnoreCase : System.StringComparison.Ordinal;
            if (!fullPath.StartsWith(basePrefix, comparison))
            {
                throw new System.IO.IOException("Embedded file path lies outside the work folder.");
            }
            return combined;
        }
        /// <summary>
        /// Passes the first four bytes, in array order, as integers to the colour factory; an array
        /// shorter than four bytes throws IndexOutOfRangeException.
        /// </summary>
        private WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ ToColor(byte[] colorBytes)
        {
            return WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_((int)colorBytes[0], (int)colorBytes[1], (int)colorBytes[2], (int)colorBytes[3]);
        }
        /// <summary>
        /// Filled by ImportTopic with the ids of floating topics under the central topic. It is
        /// never cleared, so ids from earlier imports on the same instance remain.
        /// </summary>
        private System.Collections.Generic.List<System.Guid> floatingThoughtIds = new System.Collections.Generic.List<System.Guid>();
    }
}
