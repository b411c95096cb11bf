/*
 * Imports a map document into the program's thoughts and links, and separately flattens it to
 * plain text. ReadMap has a helper fill a folder from the input stream and deserializes the
 * document file found there with XmlSerializer. It clears the folder unless the caller keeps it.
 * The import reads the map this way and walks the topic tree recursively through ImportTopic,
 * which adds thoughts, notes, hyperlinks and attachments through the context. It then adds one
 * link per relationship. ExtractText walks the same tree with a stack.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CSharpMath;
using Keza._xxx_xx___xxxxxxx_xx_x_;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using MMAPclasses;

namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.__x_x___xxxx___x____x__
{
    public class MindManagerConverter : __x_xxx___xx_____xx___xx
    {
        /// <summary>
        /// Set when ImportTopic handles the topic whose parentId is Guid.Empty; a later import on
        /// the same instance overwrites it.
        /// </summary>
        private Guid rootThoughtId;
        /// <summary>
        /// Ids of non-root thoughts imported with link kind None, which get no parent link; never
        /// cleared, so it grows across imports.
        /// </summary>
        private List<Guid> unlinkedThoughtIds = new List<Guid>();

        public override string ____x_x__xx__xx__x_xx_
        {
            get { return DecodeString("ÜññÂàÕÕ£®µ¥", " \u009DZy{\u0090û"); }
        }


        public override bool _____xx__xx_x__xxx__xxx
        {
            get { return true; }
        }

        /// <summary>
        /// A new one-element array is built on every read.
        /// </summary>
        public override string[] _x_x_xxx__x___x__xx_x_x
        {
            get { return new string[] { DecodeString("/$1'", "") }; }
        }

        /// <summary>
        /// Sums the key's first four characters into a 16-bit seed, then XORs character i with
        /// (seed + 7i) mod 255. For example, key "ABCD" gives seed 266, so index 0 uses 11 and
        /// index 1 uses 18. Later key characters are ignored, and applying it again with the same
        /// key restores the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^
                                  (seed + i * 7) %
                                  255);
            }

            return new string(chars);
        }

        protected static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger Log = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_._x__x__xx_xxx_x_x______(String.Empty);

        /// <summary>
        /// Creates the item with a fresh Guid, named after the file name without extension and
        /// owned by userId; options is not consulted.
        /// </summary>
        public override _____xx_xx_xxxx__xx___xx _x_x___xxxxxx_xxxxxx__x(string filePath, string options,
            Guid userId)
        {
            return _____xx_xx_xxxx__xx___xx._xxx_x____xxxx_xxxx_x_x_(Guid.NewGuid(),
                Path.GetFileNameWithoutExtension(filePath), userId);
        }

        /// <summary>
        /// With keepFiles false the files go into a new Guid-named subfolder of tempFolder, so each
        /// call gets its own folder.
        /// </summary>
        private MMAPclasses.Map ReadMap(Stream stream,
            string tempFolder, bool keepFiles = false)
        {
            // An import keeps the extracted files in its temp folder, where its attachments are read from.
            string extractFolder = keepFiles ? tempFolder :
                Path.Combine(tempFolder, Guid.NewGuid().ToString());
            _x___xxxx______xx_x_xx__.__x_xx__x___xx_____xx_x_(stream, extractFolder);

            MMAPclasses.Map xmlMap;
            // The using block closes the document file before the folder is handed to cleanup
            // below.
            using (var xmlStream =
                   new FileStream(Path.Combine(extractFolder, DocumentFileName),
                       FileMode.Open, FileAccess.Read))
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(MMAPclasses.Map));
                xmlMap = (MMAPclasses.Map)serializer.Deserialize(xmlStream);
            }

            // A failing cleanup is only logged; the deserialized map is still returned.
            try
            {
                if (!keepFiles) WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x.___xx_x_x_x_x__x_x_x_x__(extractFolder, true);
            }
            catch
            {
                Log._x_______xx_____x___xx(
                   WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("", "") + extractFolder + DecodeString("Ö", "ÔgdXä½»'\u000C")), 72);
            }

            return xmlMap;
        }

        /// <summary>
        /// Visits every topic reachable through subtopics and floating topics, depth first, in a
        /// fresh folder that is cleared afterwards. Each topic's text precedes its descendants.
        /// Because the stack is last-in first-out, siblings come out reversed: for children A then
        /// B, B and its subtree precede A.
        /// </summary>
        public string ExtractText(Stream stream, string tempFolder)
        {
            MMAPclasses.Map mmapFile = ReadMap(stream, tempFolder);

            var sb = new StringBuilder();
            var stack = new Stack<Topic>();
            stack.Push(mmapFile.OneTopic.Topic);
            while (!stack.IsEmpty())
            {
                Topic cur = stack.Pop();

                if (cur.SubTopics != null)
                    foreach (var t in cur.SubTopics.Topic)
                        stack.Push(t);

                if (cur.FloatingTopics != null)
                    foreach (var t in cur.FloatingTopics.Topic)
                        stack.Push(t);

                if (cur.Text != null)
                    sb.Append(cur.Text.PlainText + DecodeString("ý", "!N\u009Eé"));
                // Any link of the chain may be null; notes without XHTML content add nothing.
                if (cur.NotesGroup?.NotesXhtmlData?.Any?.InnerXml != null)
                {
                    String notesText = _xxx_xxx_xxxxx_xxxx_xx_.____xxxx__xx_x___x__xx__(cur.NotesGroup.NotesXhtmlData.Any.InnerXml,
                        false, false, true);
                    sb.Append(notesText + DecodeString("3", "~ôª\u001BÝÝÜ"));
                }

                if (cur.Hyperlink?.Url != null)
                {
                    sb.Append(DecodeString("ø", "¦ºîSµ\u0018\u001Cç") + cur.Hyperlink.Url + DecodeString("Û¥", "¥¾ÞC\u000EI§\u0088") + cur.Hyperlink.Name + DecodeString("|", "\u0085£Iâ0v\u000E") +
                              DecodeString("©", "y\u0088ÜÄ=@¤µ\u009AñõØ"));
                }

                // Only embedded attachments add their file name.
                if (cur.AttachmentGroup?.AttachmentData != null)
                {
                    foreach (var attachment in cur.AttachmentGroup.AttachmentData)
                    {
                        if (attachment.Type == AttachmentType.Embedded)
                        {
                            sb.Append(attachment.FileName + DecodeString("7", ""));
                        }
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Keeps the extracted files in the context's temp folder, where ImportTopic reads
        /// attachments and images. The root topic is imported with parent Guid.Empty and kind None,
        /// then each relationship becomes a Normal, Child link.
        /// </summary>
        public override ___xxxxxxx__xx_xx_xxxx_ ___xx_x__x_____x_xx_xx__(
            __x__xx__xxxx_x____x___x context)
        {
            MMAPclasses.Map mmapFile;
            using (var mmapStream = File.OpenRead(context._xx_x____x_x_xxx_xxx__x))
            {
                mmapFile = ReadMap(mmapStream, context.__xxxxxx_xxxx__x_xx_xx_x, true);
            }

            var rootId = ImportTopic(mmapFile.OneTopic.Topic, Guid.Empty, __xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x.None, context);

            if (mmapFile.Relationships != null)
            {
                foreach (var rel in mmapFile.Relationships.Relationship)
                {
                    // Endpoints go through the same context mapping ImportTopic applies to each
                    // topic's OId, so they resolve to imported thoughts. Only the first two
                    // connection groups are read. A non-Guid OIdRef makes the Guid constructor
                    // throw, uncaught here.
                    var oid1 =
                        context._xxx__xxxx___x_x_x_xx(new Guid(
                            rel.ConnectionGroup[0].Connection.ObjectReference.OIdRef));
                    var oid2 =
                        context._xxx__xxxx___x_x_x_xx(new Guid(
                            rel.ConnectionGroup[1].Connection.ObjectReference.OIdRef));
                    context._x__xxxxxxxx__xx_x___xx(oid1, oid2, __xxxx_x______x_x__xx_xx._____x_____xx_x__x_xxxx.Normal,
                        __xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x.Child, null, null, null,
                        __xxxx_x______x_x__xx_xx.___xx_x__x_x_____x_____x.Default);
                }
            }

            return ___xxxxxxx__xx_xx_xxxx_.____x_xxx_xxx___xxxxxx_x(rootId, 0);
        }

        /// <summary>
        /// Creates a thought for one topic and returns its id. Floating topics are imported before
        /// this thought is added and linked to its parent, and subtopics after. A root topic is
        /// recorded in rootThoughtId instead of being linked.
        /// </summary>
        private Guid ImportTopic(Topic topic,
            Guid parentId, __xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x linkKind,
            __x__xx__xxxx_x____x___x context)
        {
            var title = topic.Text == null
                ? DefaultTitle
                : topic.Text.PlainText;
            __xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ thought = _x_xx_x_x_xx_____xx___x_(title, context._x__xxxxxx_xxxxx_xx_x);
            ((__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)thought).Id =
                context._xxx__xxxx___x_x_x_xx(new Guid(topic.OId));
            // Colors are set outside the try block, so a bad color array throws out of the whole
            // import.
            if (topic.Text != null && topic.Text.Font?.Color != null)
            {
                thought._x_x__xx__x__xx_x_xxxx =
                    new __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_?(ToColor(topic.Text.Font.Color));
            }

            if (topic.Color != null && topic.Color.FillColor != null)
            {
                thought._xx_x____x_xxx__x_xx__x_ =
                    new __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_?(ToColor(topic.Color.FillColor));
            }

            // An exception here is logged and ends this topic's extra content only; the thought is
            // still added and its children imported. A NotesGroup without NotesXhtmlData throws,
            // since only NotesGroup is checked.
            try
            {
                if (topic.NotesGroup != null)
                {
                    string notesText = string.Empty;
                    // A notes element with a fixed name has its inner XML converted with all three
                    // flags true; any other uses its raw inner text.
                    if (topic.NotesGroup.NotesXhtmlData.Any.Name == DecodeString("äç÷Í", "q\u001EBº|g´\u009D"))
                        notesText = _xxx_xxx_xxxxx_xxxx_xx_.____xxxx__xx_x___x__xx__(
                            topic.NotesGroup.NotesXhtmlData.Any.InnerXml, true, true, true);
                    else
                        notesText = topic.NotesGroup.NotesXhtmlData.Any.InnerText;

                    context._x_xx_xxxx_xxx_____x_xx(notesText, thought.Id);
                }

                if (topic.Hyperlink != null)
                {
                    context.__xx___x_____x__xxxx____(topic.Hyperlink.Url, topic.Hyperlink.Url, thought.Id, true);
                }

                if (topic.AttachmentGroup != null)
                {
                    foreach (var attachment in topic.AttachmentGroup.AttachmentData)
                    {
                        if (attachment.Type == AttachmentType.Embedded)
                        {
                            var oldFileName = (string)attachment.Item;
                            // The stored name is cut at the first occurrence of a fixed marker. If
                            // the marker is missing, Substring(-1) throws, and the catch skips the
                            // remaining attachments and image.
                            var filePath = CombineInFolder(context.__xxxxxx_xxxx__x_xx_xx_x,
                                oldFileName.Substring(oldFileName.IndexOf(DecodeString("wuM", "\u000E¸´\u00994ÝKÖÖ"))));
                            // Size comes from the recorded FileSize, whereas the image below
                            // measures the extracted file.
                            context._x_x_xx_x_x_x____x_x(filePath, attachment.FileName,
                                Convert.ToInt64(attachment.FileSize), thought.Id, false);
                        }
                    }
                }

                if (topic.OneImage != null && topic.OneImage.Image.ImageData.ImageType == ImageType.Embedded)
                {
                    var oldFileName = (string)topic.OneImage.Image.ImageData.Item;
                    var filePath = CombineInFolder(context.__xxxxxx_xxxx__x_xx_xx_x,
                        oldFileName.Substring(oldFileName.IndexOf(DecodeString("¹\u008B\u0087", ""))));
                    context._x_x_xx_x_x_x____x_x(filePath, WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._xxx_xxxx___x______x_x_, new FileInfo(filePath).Length
                        , thought.Id, true);
                }
            }
            catch (Exception)
            {
                Log._x_______xx_____x___xx(
                   WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(DecodeString("-\u0013\u0010ìâêµÿÌÄÇÝÍ²¤º¼Â\u0086\u009E\u0092Þik4oJL\u0010YQ1) u\0\u001C\u001B\u0017\u001Eéå÷íÓ\u0089", "Ð\t¹×´4rÔ×\u009FÃ\u000C")), 225);
            }

            if (topic.FloatingTopics != null)
            {
                // Under the root, floating topics get kind None and land in unlinkedThoughtIds;
                // elsewhere a Jump link joins them.
                var floatingLinkKind = __xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x.Jump;
                if (parentId == Guid.Empty)
                {
                    floatingLinkKind = __xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x.None;
                }

                foreach (var floatingTopic in topic.FloatingTopics.Topic)
                {
                    ImportTopic(floatingTopic, thought.Id, floatingLinkKind, context);
                }
            }

            context._x_x__x_x__x_xxxxxxxxxx(thought);

            if (parentId == Guid.Empty)
            {
                rootThoughtId = thought.Id;
            }
            else
            {
                // None arrives here only from the root's floating topics, since subtopics always
                // pass Child.
                if (linkKind == __xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x.None)
                    unlinkedThoughtIds.Add(thought.Id);
                else
                    context._x__xxxxxxxx__xx_x___xx(parentId, thought.Id,
                        __xxxx_x______x_x__xx_xx._____x_____xx_x__x_xxxx.Normal, linkKind
                        , null, null, null,
                        __xxxx_x______x_x__xx_xx.___xx_x__x_x_____x_____x.Default);
            }

            if (topic.SubTopics != null)
            {
                foreach (Topic subTopic in topic.SubTopics.Topic)
                {
                    ImportTopic(subTopic, thought.Id, __xxxx_x______x_x__xx_xx._xx_xxxxx__xxx_xx_x_xx_x.Child,
                        context);
                }
            }

            return thought.Id;
        }

        /// <summary>
        /// Resolves relativePath under folder, or the current directory if folder is null or empty.
        /// It throws IOException unless the result lies inside, compared case-insensitively; for
        /// example, "tmp" with "../a.png" throws. It returns the unnormalized combination.
        /// </summary>
        private static string CombineInFolder(string folder, string relativePath)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            string fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));
            // The trailing separator stops a sibling like "tmp2" matching prefix "tmp".
            string prefix = Path.EndsInDirectorySeparator(basePath)
                ? basePath
                : basePath + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new IOException("The path lies outside the folder.");
            return Path.Combine(folder, relativePath);
        }

        /// <summary>
        /// Passes the first four bytes in order; fewer than four throws IndexOutOfRangeException.
        /// </summary>
        private __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ ToColor(byte[] argb)
        {
            return __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(argb[0], argb[1], argb[2], argb[3]);
        }

        private static readonly string DefaultTitle = DecodeString("MOWGV", "!\u00839;.0-}âÞ»\u0013á\u0094");
        private static readonly string DocumentFileName = DecodeString("è¯í¶âÿ×à", "\u0088°ÆÓÆ\u0087ì¸");
    }
}
