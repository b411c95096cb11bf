/*
 * Reads an XML file describing a tree of nodes and turns it into items in the import context. The
 * whole file is deserialized into a map object, then ImportNode walks the tree depth-first,
 * creating one item per node, copying its colors and link, and linking it to its parent. Rich
 * content is first tried as an embedded image through TryAttachImage; when no image is found, the
 * raw inner XML is handed to the context instead. Unscramble decodes every literal string the
 * class uses, and DefaultNodeName serves both as a fallback name and as a sign that a node had no
 * text of its own.
 */
using MMclasses;
using System.IO;
using System.Xml;
using WelreLio.___x_x____xxx_x_____xx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__.__________x_x__x____xxx;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using System;
using System.Runtime.InteropServices;
using WelreLio._x_xxxx___xx_xx_xx_x_._xx__________x_x___x;
using WelreLio._x_xxxx___xx_xx_xx_x_._x_x_x_x__x_x____;
using WelreLio._xxxxxx__x_xxxxx__xxx__.___xxxxxx__x_x____;
using WelreLio._xxxx__xxx__xxx_xxxx__x___.__xxxxxx_x_x_x_x___.______x___xx___x_x___;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__._x___xxxx___xxx___xx_x_
{
    public class _x_x_x__xx_____x___xx___ : ______xxxx_x__x_xxxx____
    {
        public override string ______xx_____xxxx_xxx_x_ => Unscramble("9ôèñÖËÇÔ", "¸bÛ\u0088\\dnä");

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the first
        /// four key characters; for i = 2 the mask is (seed + 14) % 255. XOR is its own inverse, so
        /// the same call both encodes and decodes.
        /// </summary>
        private static string Unscramble(string text, string key) {char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);char[] chars = text.ToCharArray();for(int i = 0; i < chars.Length; i++){chars[i] = (char)(chars[i] ^ (((int)seed + i * 7) % 255));}return new string(chars);}
        
        public override bool _x__x_______x__xxxx_xx_x => true;
        
        public override string[] _x_x_x_x_x__x____x_xx_ => new string[]{ Unscramble("R+","\x0eeb\u2768\x2084") };

        /// <summary>
        /// The result carries a fresh Guid, the file name without folder or extension (a path
        /// ending in "Plan.mm" gives "Plan") and a single link to parentId; the name argument is
        /// not used.
        /// </summary>
        public override _xx_xxx___xx_x____x_xx_ _x_xxxxxx_x__xxx_xx___xx(string path, string name, Guid parentId) {
            return _xx_xxx___xx_x____x_xx_._x_x_______x_x_xx_x_xx_(Guid.NewGuid(), Path.GetFileNameWithoutExtension(path), parentId);
        }

        public override _xxxx__x__x__x_x_xxxx_x ___xx_x_xxx_xxx_xx_xxx__(__x_x_x__xxxxx______x_ context) {
            map map = null;
            // The using block closes the stream once deserialization finishes; a missing file or
            // malformed XML throws from here to the caller.
            using (var fs = new FileStream(context.__xx_xx___x_xxx_xxxx_xx_, FileMode.Open, FileAccess.Read)) {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(map));
                map = (map)serializer.Deserialize(fs);
            }
            // Only the root node is imported directly. Guid.Empty as its parent tells ImportNode
            // not to create a parent link, and recursion covers the rest of the tree.
            return _xxxx__x__x__x_x_xxxx_x.__x__x_xx__x_x__x_x____x(ImportNode(map.node, Guid.Empty, context), 0);
        }

        /// <summary>
        /// Returns the Id of the item created for mapNode. Children are imported, and their parent
        /// links recorded, before this item is passed to the context, so along any branch the
        /// deepest items are added first.
        /// </summary>
        private Guid ImportNode(node mapNode, Guid parentId, __x_x_x__xxxxx______x_ context) {
            string name = mapNode.TEXT;
            if (string.IsNullOrEmpty(name)) {
                name = DefaultNodeName;
            }
            __x___x_x_xxx_x_xx_x item = ____xx_x__x_____x__x_x_(name, context._____x_x____x_x__xxxxxxx);
            if (mapNode.Richcontent != null) {
                // Only when an image is attached does the rich content also add text to the name;
                // otherwise the whole inner XML goes to the context, keyed by the item Id.
                if (TryAttachImage(mapNode.Richcontent.InnerXml, ((__x___x__xx__x_____xx__)item).Id, context)) {
                    item._xx__x_xxxx_xx__________ = new __xx___xx___x____x__xx._xxxx_xxx_x_x_x____x_x__(__x_x_____xxx_x_____x_xx.________x_x__x___xxx_x__x_, __xx___xxxx__xx___xxx_x._xxx_x_xx_xxx___xx_xx_.____xx__xx_x__xxxxxxx__, 1, false, false, 0, null);
                    string text = ExtractRichText(mapNode.Richcontent);
                    if (!string.IsNullOrWhiteSpace(text)) {
                        // A name equal to DefaultNodeName means the node had no TEXT, so the rich
                        // text replaces it instead of being appended after the separator.
                        if (item.Name == DefaultNodeName) {
                            item.Name = text;
                        } else {
                            item.Name = item.Name + Unscramble("\x0019", "") + text;
                        }
                        // Names are capped at 1024 characters; a 1500-character combined name
                        // keeps only its first 1024.
                        if (item.Name.Length > 1024) {
                            item.Name = item.Name.Substring(0, 1024);
                        }
                    }
                } else {
                    context.__xx____x__x____x_x_x_x(mapNode.Richcontent.InnerXml, ((__x___x__xx__x_____xx__)item).Id);
                }
            }
            // A null or unset color leaves the property null.
            item._______xx_x__xx_____x__ = ParseColor(mapNode.COLOR);
            item.____x___xxxx_x_xx___xx = ParseColor(mapNode.BACKGROUND_COLOR);
            // The link value is passed as both of the first two arguments.
            if (mapNode.LINK != null) {
                context.______x__x_x_xxxxx_xxx__(mapNode.LINK, mapNode.LINK, ((__x___x__xx__x_____xx__)item).Id, true);
            }
            if (mapNode.Items != null) {
                // Items may hold other element types; only node instances are recursed into, and
                // the rest are skipped.
                foreach (object obj in mapNode.Items) {
                    if (obj is node child) {
                        ImportNode(child, ((__x___x__xx__x_____xx__)item).Id, context);
                    }
                }
            }
            context._x_____xxx__xx_xxx_(item);
            if (parentId != Guid.Empty) {
                context._x_xxx_xxx_x_xxxxxxxx_x_(parentId, ((__x___x__xx__x_____xx__)item).Id, _x__xx_xxx_xx____xxx.________x_x__x___xxx_x__x_, ___xxx__x___x_xx__xxxxx.________x_x__x___xxx_x__x_, null, null, null, __x_xx____xx_x_x_xx_xx_.____xx_x__x_____x__x____);
            }
            return ((__x___x__xx__x_____xx__)item).Id;
        }

        /// <summary>
        /// Drops the first character and reads the rest as hex, so "#ff0000" gives 0xFF0000 =
        /// 16711680. Null or one reserved value returns null; any other text that is not valid hex
        /// makes Convert.ToInt32 throw.
        /// </summary>
        private ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__? ParseColor(string color) {
            if (color != null && color != Unscramble("","\"~kZ[^")) {
                return ___x_x____xxx_x_____xx__._x___x__xx_x__x__xx_x__._xx_x_xxx______xxxxx_xx_(Convert.ToInt32(color.Substring(1), 16));
            }
            return null;
        }

        /// <summary>
        /// InnerText already drops the markup; a regex replacement and the removal of one more
        /// substring then clean the text.
        /// </summary>
        private string ExtractRichText(XmlElement richContent) {
            string text = richContent.InnerText;
            System.Text.RegularExpressions.RegexOptions options = System.Text.RegularExpressions.RegexOptions.None;
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(Unscramble("s\u000FkFvg/","!þL»þPmi\u0083Ná¹Æ"), options);
            text = regex.Replace(text, Unscramble("\u0096", ""));
            text = text.Replace(Unscramble("Y", "\u008B\u008DÅtV¬\""), "");
            return text;
        }

        /// <summary>
        /// Wraps innerXml in a decoded prefix and suffix so it loads as one document, then looks
        /// for elements of a given tag that carry a given attribute. The first match is registered
        /// with the context along with its byte length, and true is returned; later matches are
        /// ignored. Any exception, including malformed XML or a missing file when FileInfo.Length
        /// is read, is logged and yields false.
        /// </summary>
        private bool TryAttachImage(string innerXml, Guid itemId, __x_x_x__xxxxx______x_ context) {
            try {
                XmlDocument xmlDoc = new XmlDocument();
                using (TextReader reader = new StringReader(Unscramble("(iMFD\t", "&(ñÓ\u001C+¸CNC\u0098") + innerXml + Unscramble("","²\u0011%zXÐ\u000C;¸"))) {
                    xmlDoc.Load(reader);
                }
                XmlNodeList nodes = xmlDoc.GetElementsByTagName(Unscramble("",""));
                for (int nodeIndex = 0; nodeIndex < nodes.Count; nodeIndex++) {
                    XmlNode xmlNode = nodes[nodeIndex];
                    for (int attributeIndex = 0; attributeIndex < xmlNode.Attributes.Count; attributeIndex++) {
                        if (xmlNode.Attributes[attributeIndex].Name == Unscramble("","")) {
                            // Relative attribute values are resolved against a folder derived from
                            // the source file path, and GetFullPath collapses any ".." segments
                            // before the containment check.
                            string baseFolder = Path.GetFullPath(Path.Combine(context.__xx_xx___x_xxx_xxxx_xx_, Unscramble("\x0012m", "")));
                            string path = Path.GetFullPath(Path.Combine(baseFolder, xmlNode.Attributes[attributeIndex].Value));
                            // A value that resolves outside baseFolder is skipped, and the search
                            // goes on with the next attribute.
                            if (!IsInsideFolder(path, baseFolder)) {
                                continue;
                            }
                            FileInfo fileInfo = new FileInfo(path);
                            context._x__xxxx_x__x____xxx_x__(path, __xx___xxxx__xx___xxx_x._xxx_x_xx_xxx___xx_xx_.____xx__xx_x__xxxxxxx__, fileInfo.Length, itemId, true);
                            return true;
                        }
                    }
                }
            } catch {
                Log._xx_x_xx____xxxxxx_x_xx_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Unscramble("","Á§\u0011\u0013&óGÓRi(¤"), Array.Empty<object>()), 167);
            }
            return false;
        }

        /// <summary>
        /// Appending a separator before the ordinal prefix test stops a sibling folder with the
        /// same stem from matching: with folder "/a/img", "/a/img2/x.png" fails because the prefix
        /// is "/a/img/". The comparison is case-sensitive.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder) {
            string prefix = Path.EndsInDirectorySeparator(folder) ? folder : folder + Path.DirectorySeparatorChar;
            return path.StartsWith(prefix, StringComparison.Ordinal);
        }

        /// <summary>
        /// Shared by all instances; TryAttachImage writes to it when it swallows an exception.
        /// </summary>
        protected static readonly ILogger Log = ______xx_x__x___xxxx_xxx.__xxxx_x__xxxx_xx_x__xx(Unscramble("z]Y\u00018011H.\u001B\tç§ÔöêÄéËÙ©©¡±¸Ê¨\u009D\u0097wm}bxVX\u001C\u007F2\"+\u00185\r\u000E2\u0017\u0011ðèæïÇÛ", "J g\\|\u0013\u0013d\u00AD"));
        /// <summary>
        /// ImportNode compares item names against this by value to tell whether a node had its own
        /// text.
        /// </summary>
        private static readonly string DefaultNodeName = Unscramble("ÕÍÍÕ"," 0§£4Í9}gp");
    }
}
