/*
 * Imports an XML document from a folder into the context object passed to the converter.
 * MmapV0Converter deserializes the file and walks its topic tree depth-first through ImportTopic,
 * then adds the source-to-target links listed at document level. ImportTopic creates one thought
 * per topic, copies its colors, notes and file attachments, and links it to its parent. Floating
 * topics get a Jump link, or are left unlinked when they hang off the root. Attachment paths go
 * through CombineWithinFolder, so only files under the import folder are passed on; the record
 * classes are plain settable data holders.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace WelreLio.___xx_x_x_x_x__xx____x__.DataExchange.Converters
{
    public class FileFormatRecord
    {
        public int Version
        {
            get;
            set;
        }
        public int Revision
        {
            get;
            set;
        }
        public WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____ Kind
        {
            get;
            set;
        }
        public System.Guid Id
        {
            get;
            set;
        }
        public System.Guid RootId
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Id is a public field rather than a property, unlike the other members, so code that reflects
    /// only over properties will not see it.
    /// </summary>
    public class ThoughtRecord
    {
        public System.Guid Id;
        
        public int Index
        {
            get;
            set;
        }
        public WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ Thought
        {
            get;
            set;
        }
        /// <summary>
        /// Nullable, so a record can carry no modification time instead of a default DateTime.
        /// </summary>
        public System.Nullable<System.DateTime> ModificationDateTime
        {
            get;
            set;
        }
        public bool IsDeleted
        {
            get;
            set;
        }
    }

    public class MemoryRecord
    {
        public System.Guid Id;
        
        public int Index
        {
            get;
            set;
        }
        public int Count
        {
            get;
            set;
        }
        public int Offset
        {
            get;
            set;
        }
        public WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x___________x_x__x__xxx Kind
        {
            get;
            set;
        }
        public System.Nullable<System.DateTime> Timestamp
        {
            get;
            set;
        }
        public int X
        {
            get;
            set;
        }
        public int Y
        {
            get;
            set;
        }
        public int Z
        {
            get;
            set;
        }
    }

    public class MarkerRecord
    {
        public int Position
        {
            get;
            set;
        }
        public int Length
        {
            get;
            set;
        }
    }

    public class NoteRecord
    {
        public int Index
        {
            get;
            set;
        }
        public System.Guid ThoughtId
        {
            get;
            set;
        }
        public WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x Note
        {
            get;
            set;
        }
        public System.Nullable<System.DateTime> ModificationDateTime
        {
            get;
            set;
        }
        public string Text
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Base of a small hierarchy: Key and Kind are shared, and each subclass adds a Value of one
    /// type (double, nullable DateTime or string).
    /// </summary>
    public class JavaAttribute
    {

        public int Key
        {
            get;
            set;
        }

        public int Kind
        {
            get;
            set;
        }
    }

    public class NumberJavaAttribute : JavaAttribute
    {

        public double Value
        {
            get;
            set;
        }
    }

    public class DateTimeJavaAttribute : JavaAttribute
    {

        public System.Nullable<System.DateTime> Value
        {
            get;
            set;
        }
    }

    public class StringJavaAttribute : JavaAttribute
    {

        public string Value
        {
            get;
            set;
        }
    }

    public class MmapV0Converter : ___xxx_x_xxx_x__x_x___
    {

        private System.Guid rootThoughtId;

        public override string ___xx__xxxxx__xxx_____xx
        {
            get
            {
                return Decode("\"\u001F\u0013àÆó÷ÁÀËÇ", "RÎ*$I]\u000B\u0005òiràæJrèð");
            }

        }

        public override bool _x_x___x______xx__xx_x_
        {
            get { return true; }

        }

        public override string[] ___x___xx_xx__xxxxx_x__
        {
            get { return new string[] { Decode("", "m\u0090äöÂõWd") }; }

        }

        /// <summary>
        /// Takes the display name from the file path without its extension, pairs it with a freshly
        /// generated Guid and passes the supplied id through.
        /// </summary>
        public override _xxx__x__x___xxx__xx___ __xx_xx__x_x__xxxx__xxx(string filePath, string name, System.Guid id)
        {
            return _xxx__x__x___xxx__xx___._____xx__x_xx_x_x_x__xx_(System.Guid.NewGuid(), System.IO.Path.GetFileNameWithoutExtension(filePath), id);
        }

        public override _xxxxx__xxxx_x__x_xx_x__ _x___xxx__xx_x___xxx_x_(_xxx_xxxx_x_xx_x_xx_x_ context)
        {
            WelreLio._xxxxxx__xx__xx_xxxxxx.__xx_x__x_x_xx__________._x_xxxx_x___xxx__x____(context._xxx_x_xx__xx_xx__xx_x_x, context.__x_x_x__x_x_xx__xx_xxx, false);
            MMAPclasses._xx______x__x___x___xxx mmapv0;
            // FileMode.Open throws if the document is missing; nothing here catches that, so the
            // whole import fails. The using block closes the stream as soon as deserialization
            // ends.
            using (FileStream stream = new FileStream(Path.Combine(context.__x_x_x__x_x_xx__xx_xxx, DocumentFileName), FileMode.Open))
            {
                XmlSerializer xs = new XmlSerializer(typeof(MMAPclasses._xx______x__x___x___xxx));
                mmapv0 = (MMAPclasses._xx______x__x___x___xxx)xs.Deserialize(stream);
            }

            // The root topic is imported with an empty parent id and no relation, which makes
            // ImportTopic record it as the root instead of linking it.
            var root_id = ImportTopic(mmapv0.__x___x_x_xx___xx_x_x_x.___xxxxxxxxx___xx_, Guid.Empty, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x.None, context);

            // Relations are defined here rather than in the thought, because the target may not be imported at the time.
            if (mmapv0._xx____x_x__xxx__x_x_x_x != null)
            {
                foreach (MMAPclasses.____x_x__x_xxx_x_x___ relationship in mmapv0._xx____x_x__xxx__x_x_x_x._x__x_xx_x_xxxxx_xxx___)
                {
                    // Each relationship must have at least two entries, the first read as source
                    // and the second as target, each holding a Guid string; a malformed string
                    // makes new Guid throw, and that is not caught here. Both ids go through the
                    // same context call that ImportTopic applies to each topic id.
                    var source_id = context.____x_xxxx__xx__x_x_xxx_(new Guid(relationship._x___xxx___x__xxx___x_[0].___x___xx_____x___xx__xx._x_x_x_x_x_x___x___x___.__xxxxx_____xxxx__xxx_));
                    var target_id = context.____x_xxxx__xx__x_x_xxx_(new Guid(relationship._x___xxx___x__xxx___x_[1].___x___xx_____x___xx__xx._x_x_x_x_x_x___x___x___.__xxxxx_____xxxx__xxx_));
                    context._x_x__xxxx___x_x_x___x_(source_id, target_id, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xxxxxx_xx_x__xx__.requires, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x.Child, null, null, null, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.___xx_xx____x__x_____xx.Automatic);
                }
            }

            return _xxxxx__xxxx_x__x_xx_x__._xx_x__x_______xx_xx__x(root_id, 0);
        }

        private System.Guid ImportTopic(MMAPclasses.__xx_xxxx__xxx___xxx__ topic, System.Guid parentId, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x relation, _xxx_xxxx_x_xx_x_xx_x_ context)
        {
            // A topic without this element gets DefaultTitle, and the colour lookup just below is
            // skipped for it.
            string title = (topic._xx_xx__xxxx__x__xxxx_ == null) ? DefaultTitle : topic._xx_xx__xxxx__x__xxxx_._x_xx___x_xxxxx_xx_____x;
            WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ thought = ___xx_x_____x__xxx_x__x(title, context.__x_x__x_xx__x_xx_x_xxx);
            thought.Id = context.____x_xxxx__xx__x_x_xxx_(new Guid(topic.__xxx_x__xxxxx_x_x__xx_));
            if (topic._xx_xx__xxxx__x__xxxx_ != null && topic._xx_xx__xxxx__x__xxxx_._____xx_xx_x_x__x_x_._xx_xxxx__x_xx___xx_xxx != null)
            {
                // ToColor reads bytes 0 to 3, so the array needs at least four entries; this call
                // sits outside the try block, so a short array aborts the import.
                thought.____x____x__xxx_xx_xx_xx = ToColor(topic._xx_xx__xxxx__x__xxxx_._____xx_xx_x_x__x_x_._xx_xxxx__x_xx___xx_xxx);
            }
            if (topic._xx_x__xxx_x___x_x___xxx != null && topic._xx_x__xxx_x___x_x___xxx._xxxxx_xxxx___x_xx__x___ != null)
            {
                thought._xxxx___x___x_x_xx_x____ = ToColor(topic._xx_x__xxx_x___x_x___xxx._xxxxx_xxxx___x_xx__x___);
            }
            // Any exception while adding notes or attachments is logged, and the rest of that
            // block is skipped for this topic. Floating topics, the parent link and subtopics are
            // still processed afterwards.
            try
            {
                if (topic.___x_x_xxx_x_xxxxx_x__x != null)
                {
                    context._xxx_x__xx_xxx__x___xx(topic.___x_x_xxx_x_xxxxx_x__x._x_x___x__x__xx_x____._xxxxxxx____xxx_.InnerXml.ToString(), thought.Id);
                }
                if (topic._xxx__xxxx___xx_x_x_xx_x != null)
                {
                    context.__x__xx_x_x_____x_x_x__x(topic._xxx__xxxx___xx_x_x_xx_x.__x_x_x__x__x_x_x___x, topic._xxx__xxxx___xx_x_x_xx_x.__x_x_x__x__x_x_x___x, thought.Id, true);
                }
                if (topic._xx_____x_x__x__x_xxx_ != null)
                {
                    foreach (MMAPclasses._x_x__x_xx_x_xxxx___x_x attachment in topic._xx_____x_x__x__x_xxx_.__x_____x__x_xxx_x__x__)
                    {
                        // Only attachments whose kind converts to 0 are imported; all others are
                        // ignored.
                        if ((int)attachment._x____x_x_x___xx____xxx_ == 0)
                        {
                            string filename = (string)attachment._x__xx_xxx_x_x___xxxx_xx;
                            // The path keeps everything from the first match of the decoded marker
                            // onward. If the marker is absent, IndexOf returns -1 and Substring
                            // throws, which lands in the catch below.
                            string filepath = CombineWithinFolder(context.__x_x_x__x_x_xx__xx_xxx, filename.Substring(filename.IndexOf(Decode("¶²\u008C", "6\u009FB¼Ñ¯æ´î"))));
                            // A null result means the resolved path left the import folder, so the
                            // attachment is silently skipped.
                            if (filepath != null)
                            {
                                // Here the size comes from the attachment record, while the image
                                // branch below reads the size of the file on disk.
                                context._xxx____xxxx_xx__x_x_(filepath, attachment.__xx_xxx__x_xx_xxx_x_, Convert.ToInt64(attachment.__xxx_xx__xx_x__xxxx_x_x), thought.Id, false);
                            }
                        }
                    }
                }
                // An image is imported only when its kind converts to 0; it is added with a fixed
                // type and a true flag, where plain attachments pass false.
                if (topic.___x_xx_x_xx_____xx__ != null && (int)topic.___x_xx_x_xx_____xx__.___x_xx__x___x_x____x_xx._x_x_x_x_x_xx__xx___x_x_.__x_____x__xx_x_x_xxx__x == 0)
                {
                    string filename = (string)topic.___x_xx_x_xx_____xx__.___x_xx__x___x_x____x_xx._x_x_x_x_x_xx__xx___x_x_._x__xx_xxx_x_x___xxxx_xx;
                    string filepath = CombineWithinFolder(context.__x_x_x__x_x_xx__xx_xxx, filename.Substring(filename.IndexOf(Decode("ÂÎÀ", "ÑK\u009BçqÄ8\u008EY\u00A0"))));
                    if (filepath != null)
                    {
                        context._xxx____xxxx_xx__x_x_(filepath, WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.______x_____xx_xxx___._xxxxx__xxxx_____x__x___, new FileInfo(filepath).Length, thought.Id, true);
                    }
                }
            }
            catch (Exception)
            {
                Log._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode(")\u0017\u0014èîö¹ÃÈÀÃÙ±¾¸¶¸Æ\u0082\u009A\u009E#ew8kNH\u0014U-=5$q\u0004\u0018\u0007\u001Bâåáóé×\u0085", ">«\u009Cèó©M\u0083ñs8á")), 145);
            }
            if (topic.__xxxx__x_xx_xx__x_x__ != null)
            {
                // Example: for child C of the root, each floating topic G is linked C to G as
                // Jump. For the root itself, parentId is empty, so its floating topics get None
                // and land in unlinkedThoughtIds.
                WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x floatingRelation = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x.Jump;
                if (parentId == Guid.Empty)
                {
                    floatingRelation = WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x.None;
                }
                foreach (MMAPclasses.__xx_xxxx__xxx___xxx__ floatingTopic in topic.__xxxx__x_xx_xx__x_x__.__________xxxx_xx_xx__x_)
                {
                    // Floating topics recurse before this thought is added to the context, so
                    // their links from this thought are requested while it is still pending.
                    ImportTopic(floatingTopic, thought.Id, floatingRelation, context);
                }
            }
            // The thought is added only after its floating topics are processed but before the
            // parent link and the subtopics, so child links always name a thought already added.
            context._x_x___x_x_x_xx__x__x__x(thought);
            if (parentId == Guid.Empty)
            {
                // parent is root
                this.rootThoughtId = thought.Id;
            }
            else if (relation == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x.None)
            {
                unlinkedThoughtIds.Add(thought.Id);
            }
            else
            {
                context._x_x__xxxx___x_x_x___x_(parentId, thought.Id, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xxxxxx_xx_x__xx__.requires, relation, null, null, null, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.___xx_xx____x__x_____xx.Automatic);
            }
            // Subtopics recurse with Child, giving a depth-first import in document order; deep
            // nesting deepens the call stack one frame per level.
            if (topic._x_x_____x__xx_xxxxxx_x_ != null)
            {
                foreach (MMAPclasses.__xx_xxxx__xxx___xxx__ subTopic in topic._x_x_____x__xx_xxxxxx_x_.__________xxxx_xx_xx__x_)
                {
                    ImportTopic(subTopic, thought.Id, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x.Child, context);
                }
            }
            return thought.Id;
        }

        /// <summary>
        /// Expects the bytes in order alpha, red, green, blue at indexes 0 to 3, each widened to
        /// int.
        /// </summary>
        private WelreLio._xx___________xx_xx.__xxxx_xxxxx_x____ ToColor(byte[] argb)
        {
            return WelreLio._xx___________xx_xx.__xxxx_xxxxx_x____._____x__xx__xx___x_x___((int)argb[0], (int)argb[1], (int)argb[2], (int)argb[3]);
        }

        /// <summary>
        /// Returns the combined path only when its full form lies inside folder, else null. The
        /// trailing separator on prefix stops a sibling such as C:\database from matching C:\data;
        /// relative parts like ..\x that climb out give null. A rooted relativePath replaces folder
        /// in Path.Combine and is checked the same way. A null or empty folder is checked against
        /// the current directory.
        /// </summary>
        private static string CombineWithinFolder(string folder, string relativePath)
        {
            string combined = Path.Combine(folder ?? string.Empty, relativePath);
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(combined);
            // Ordinal, case-insensitive comparison: casing differences between folder and file
            // paths do not cause a rejection.
            return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? combined : null;
        }

        private static string Decode(string text, string key)
        {
            // The key must have at least four characters, otherwise indexing throws. Their sum is
            // cast to char, so it wraps modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask for position i is (seed + 7i) mod 255. With a seed of 100, positions 0
                // and 1 are XORed with 100 and 107. XOR makes the same call its own inverse.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Collects ids of thoughts imported with relation None under a non-empty parent, instead
        /// of linking them.
        /// </summary>
        private System.Collections.Generic.List<System.Guid> unlinkedThoughtIds = new System.Collections.Generic.List<System.Guid>();

        public MmapV0Converter()
        {
        }

        /// <summary>
        /// Static fields initialize in textual order, and Decode is a static method, so these
        /// initializers can call it before any instance exists.
        /// </summary>
        protected static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger Log = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.____x_______xx___x_xx_x(Decode("\u0012KC\u0086", "=\u001Dí\n\u009FB£TÀÝ-"));

        private static readonly string DefaultTitle = Decode(":\u001A\u000Cêé", "Y¹\u0012IÓT\u0006Í");
        /// <summary>
        /// Resolved against the folder from the context when the document is opened.
        /// </summary>
        private static readonly string DocumentFileName = Decode("M\u007FtkHI]No0\":", "§´\u0085'\u009E");
    }

}
