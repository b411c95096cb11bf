/*
 * Imports a mind-map XML file into the context as a tree of brains. The entry method deserializes
 * the whole file, then ImportTopic walks the topics depth-first. Each topic becomes a brain that
 * takes the topic's name, note, colours and links, and its child topics are imported first. Only
 * then is the brain added to the context and linked to its parent. A note either yields a file
 * attachment through TryAddAttachment or is handed to the context as raw XML, and Decode turns the
 * class's encoded string literals back into text at run time.
 */
using MMclasses;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;

namespace WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_ {
    /// <summary>
    /// Convert MindManager 6.5 files to a brain/collection.
    /// </summary>
    public class __xxxxx_x__x__xxxx_xx__ : _xx__xx_xx__xx_xxx_xxx {
        public override string ___xxx__xxx___x__xx__x_ {
            get { return Decode("öÅÛ\u00A0\u0081º´\u0085", "Nj\u008Am)"); }
        }

        public override bool _x__xxx_____x____x__x__x {
            get { return true; }
        }

        /// <summary>
        /// Reverses a character XOR: the seed is the sum of the key's first four characters, cut to
        /// a char, and character i is XORed with (seed + 7i) mod 255, because % binds tighter than
        /// ^. Each position's mask is 7 larger than the last, and the masks wrap so they stay below
        /// 255.
        /// </summary>
        static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public override string[] _xx__xxxx_xx_xxx_x__ {
            get { return new string[] { Decode("\u009F\u0094", "}ã\u008F\u0002LB") }; }
        }
        /// <summary>
        /// Builds a success result without reading the file. It uses a fresh id and the file name
        /// with no folder or extension as the name, so "C:\maps\Plan.xml" gives "Plan", plus one
        /// item tying that id to parentId; options is not used.
        /// </summary>
        public override _x_xxxxx_xx__x__xxx___x ___xxxxxxx____xxx__xxxx_(string fileName, string options, System.Guid parentId) {
            return _x_xxxxx_xx__x__xxx___x.__xxx_x__xx____x_x_x_x_x(Guid.NewGuid(), Path.GetFileNameWithoutExtension(fileName), parentId);
        }
        /// <summary>
        /// One logger shared by every instance; only the catch in TryAddAttachment writes to it.
        /// </summary>
        protected static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger _x__xxxxxxxxxx____ = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_._xx_x_____xx__x____x__xx(Decode("\u0010#7\u001B\u0012\u0006\u0007\u001BRÀåãý±âÌÀÚ\u0087±³¿¿\u008B\u008B\u0096ÔAf~a{WXVH2f\t$8\u0001&\u001B\u0017äÄáûêÆØÅÝÍ", ""));
        /// <summary>
        /// Deserializes the whole file and closes the stream before anything is imported, so
        /// deserialization errors reach the caller with nothing added yet. Import starts at the
        /// root topic with Guid.Empty as parent, so the root gets no parent link, and the result
        /// carries the root brain's id.
        /// </summary>
        public override ____xxx_xxxxxx__xxx_xxx _xx_xxxxx_xx_xx_xxx_x(_xxx_x____x_xx_xxxx___x_ context) {
            __x__xx____x_xxx_x_xx__ m;
            using (System.IO.FileStream stream = new System.IO.FileStream(context._xxxx_xx_xx_x___x____x, System.IO.FileMode.Open, System.IO.FileAccess.Read)) {
                XmlSerializer s = new XmlSerializer(typeof(__x__xx____x_xxx_x_xx__));
                m = (MMclasses.__x__xx____x_xxx_x_xx__)s.Deserialize(stream);
            }
            return ____xxx_xxxxxx__xxx_xxx._x____x__xx_x_xxx__xxx_x(ImportTopic(m.__x_xxx___xx__x_x___xxxx, Guid.Empty, context), 0);
        }
        /// <summary>
        /// Placeholder name for unnamed topics. ImportTopic later compares names against it to
        /// decide whether note text replaces the name or is appended, so a topic whose own name
        /// equals it is treated as unnamed too.
        /// </summary>
        private static readonly string DefaultName = Decode("\u001E8:\0", "1ìÍdbÒHqNµ");
        /// <summary>
        /// Returns the id of the brain made for topic. Children are imported before the context
        /// receives this brain, so brains are added bottom-up, and each child is linked to a parent
        /// id whose brain is added after it.
        /// </summary>
        System.Guid ImportTopic(_x_xx___xxx_x_xxx_xx_x__ topic, System.Guid parentId, _xxx_x____x_xx_xxxx___x_ context) {
            string name = topic.__x__x___x____x_x_xxx_x_;
            if (string.IsNullOrEmpty(name))
                name = DefaultName;

            var newBrain = __xx__xxx___xx_xxx___xx_(name, context.__xxxx_xxx__x__x_x_xx_xx);
            if (topic._x_x_x_xx__x____xxxx_xxx != null) {
                // If the note yields an attachment, the brain gets a shape setting and the note's
                // plain text is folded into its name; otherwise the raw note XML is handed to the
                // context under this brain's id.
                if (TryAddAttachment(topic._x_x_x_xx__x____xxxx_xxx.InnerXml, ((____xx_x___xx_x__xxxxx_x)newBrain).Id, context)) {
                    newBrain.___xxx____x__x_x__x__x_x =
                        new _xxxx___xxxxxxxx_xxxx_._xxx_x___x___x_x_x_x_x_x(__x__xx__xxxxx_xx___x_xx.Oval, _xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_._xxx_x___x_x__x_xxx_xx, 1, false, false, 0, null);
                    string noteText = ExtractNoteText(topic._x_x_x_xx__x____xxxx_xxx);
                    if (!string.IsNullOrWhiteSpace(noteText)) {
                        if (string.Equals(newBrain.Name, DefaultName))
                            newBrain.Name = noteText;
                        else
                            newBrain.Name += Decode("Ð", "\u000B\"wLÛTÆ0\u0087") + noteText;

                        // Caps the combined name at 1024 characters; for example, a 1030-character
                        // result keeps its first 1024.
                        if (newBrain.Name.Length > 1024)
                        {
                            newBrain.Name = newBrain.Name.Substring(0, 1024);
                        }
                    }
                } else {
                    context.___xxx_xxx_xx_xx_x_xxx_(topic._x_x_x_xx__x____xxxx_xxx.InnerXml, ((____xx_x___xx_x__xxxxx_x)newBrain).Id);
                }
            }
            // Either colour attribute may be missing, and ParseColor then gives null, leaving that
            // colour unset.
            newBrain.__xxxx_xxxxx_xx_x______ = ParseColor(topic._x_x___x_x_xx__x_xxx__xx);
            newBrain._xxx_x_xx_____x_____x_x = ParseColor(topic._x_x_x_x_xx__x_xx____x_x);

            // Now load in any "Links"  addendum to MindManager.
            if (topic._x_____x_xx___xx_x_xxx_ != null) {
                context.__xxxx_xxxx__x_x___x_xx_(topic._x_____x_xx___xx_x_xxx_, topic._x_____x_xx___xx_x_xxx_, ((____xx_x___xx_x__xxxxx_x)newBrain).Id, true);
            }
            // write all thoughts in this topic.
            if (topic._xx_xxx_x_xxx____x____ != null) {
                // Only topic objects are recursed into; any other kind of item in the list is
                // skipped.
                foreach (object item in topic._xx_xxx_x_xxx____x____) {
                    if (item is _x_xx___xxx_x_xxx_xx_x__) {
                        ImportTopic((MMclasses._x_xx___xxx_x_xxx_xx_x__)item, ((____xx_x___xx_x__xxxxx_x)newBrain).Id, context);
                    }
                }
            }
            context.___xxxxxxx___xxxxx_xx_xx(newBrain);
            // Guid.Empty marks the root call, so only nested topics get a link to a parent.
            if (parentId != Guid.Empty) {
                // So link this new brain to the parent topic!.
                context.___xx__x_xx__xx__x(parentId, ((____xx_x___xx_x__xxxxx_x)newBrain).Id, _xxx_xx_xx_x_x___xx_x_x.__x__x_____x_xxx_xxxxxx, _x__x__xxxx__x_x_.___x_x___x___x____, null, null, null, _x__x___x___x_x_xxx__xx.__x_x_x__xx______x_xx_xxx);
            }
            return ((____xx_x___xx_x__xxxxx_x)newBrain).Id;
        }

        /// <summary>
        /// Null or the one sentinel value means no colour. Otherwise the first character is dropped
        /// and the rest is read as hex, so "#FF8000" gives 0xFF8000 = 16744448. A remainder that is
        /// not hex makes Convert throw, and nothing here catches it.
        /// </summary>
        WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___? ParseColor(string value) {
            if (null != value && value != Decode("{sMO", "")) {
                return WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___.__x__x_x__x_______xx__x(Convert.ToInt32(value.Substring(1), 16));
            } else
                return null;
        }
        /// <summary>
        /// InnerText drops all markup. Then one regex replacement is applied and one character is
        /// removed wherever it occurs, and the caller ignores a result that is only whitespace.
        /// </summary>
        string ExtractNoteText(XmlElement element) {
            string text = element.InnerText;
            RegexOptions options = new RegexOptions();

            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(Decode("ee\u0011(hM\u0015", ""),
                options);

            text = regex.Replace(text,
                Decode("é", "É\u0012h\u00852"));
            text = text.Replace(Decode("\u0089", "u\u000EEº\u0010jj"), "");
            return text;
        }
        /// <summary>
        /// Returns true once the first matching file reference in the note is registered. Returns
        /// false when none qualifies or when anything throws.
        /// </summary>
        bool TryAddAttachment(string noteXml, System.Guid thoughtId, _xxx_x____x_xx_xxxx___x_ context) {

            // The article is in the embedded note. Add that and wrap in an html envelope.

            try {
                System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities.
                document.XmlResolver = null;

                // Make document from recovered text.
                using (TextReader reader = new StringReader(
                    Decode("×\u0080\u0096n|1", "") + noteXml + Decode("\u008C\u0098Ìª£§ä", ""))) {
                    document.Load(reader);
                }
                // if there is a [a href=(URL to store)] element then create a child brain and store the URL there.
                XmlNodeList anchors = document.GetElementsByTagName(Decode("ÞÓ¢", "Å²\u0001>þ££"));
                for (int i = 0; i < anchors.Count; i++) {
                    System.Xml.XmlNode anchor = anchors[i];
                    // Get {xlink}href element
                    for (int j = 0; j < anchor.Attributes.Count; j++) {
                        if (anchor.Attributes[j].Name == Decode("zbt", "\u0016m®ÖÈTdáoÃ¦\u0092\u0008%ê")) {
                            // Both paths go through GetFullPath, so any ".." segments in the
                            // attribute value are resolved before the containment check. A
                            // reference that lands outside the folder is skipped, and the scan
                            // goes on to the next one.
                            string folder = System.IO.Path.GetFullPath(System.IO.Path.Combine(context._xxxx_xx_xx_x___x____x,
                                Decode("ßÖ", "")));
                            string path = System.IO.Path.GetFullPath(System.IO.Path.Combine(context._xxxx_xx_xx_x___x____x,
                                Decode("ßÖ", ""),
                                anchor.Attributes[j].Value));
                            if (!IsInsideFolder(path, folder))
                                continue;

                            // FileInfo.Length throws for a missing file, and the catch below turns
                            // that into a false return.
                            System.IO.FileInfo info = new System.IO.FileInfo(path);
                            context.___xxxxx___x__xxx___xx(path, WelreLio.____x___xxxxx_x_xx_xxxx._xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_._xxx_x___x_x__x_xxx_xx, info.Length, thoughtId, true);
                            // Since we have the actual attachment do not add fallback.
                            return true;
                        }
                    }
                }
            } catch {
                // ignore the error. Attachment is non mandatory.
                _x__xxxxxxxxxx____.___xxxxx_xxxxxxxx___x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("óÝª¦´¼ÿ\u0085\u0082\u009A\u008DfxeqqA\r[U'i?1~\u0011\u0004\u0016Zèåîñø\u0084ÛÓÍ¨´à", "L\\\u0086\u0086DË\n#Ï")));
            }
            // This embedded note did not catch, flag it for caller.
            return false;
        }

        /// <summary>
        /// Adds a trailing separator before the prefix test so that folder "C:\a\b" does not match
        /// a sibling such as "C:\a\bc\f"; the comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder) {
            string prefix = folder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())
                ? folder
                : folder + System.IO.Path.DirectorySeparatorChar;
            return path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }
    }
}
