/*
 * Imports an XML document into a file model. The file at the model's path is deserialized into an
 * MMclasses.map, and its root node is converted recursively. Each node becomes an entry with its
 * name, colors, optional link and optional attached file, plus a parent-child link to its parent.
 * The root is converted with an empty parent identifier, so it alone gets no parent link. String
 * constants are kept encoded and decoded by DecodeString on each use.
 */
using MMclasses;
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using WelreLio.____xx__x__x__x__x._x__xxx_xx_x__xxxx_xx__x._xx__x_x__xx_x_xx_xxx_x;
using static WelreLio.____xx__x__x__x__x._x__xxx_xx_x__xxxx_xx__x._xx__x_x__xx_x_xx_xxx_x._xxx_xxxxx___x_x__xxx_x_;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;

namespace WelreLio.____xx__x__x__x__x._x__xxx_xx_x__xxxx_xx__x._xx__x_x__xx_x_xx_xxx_x
{
    public class _xxxx___x___xx______x_x_ : _xx____xx_x_x__x_xx__x_
    {
        protected static readonly _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger Logger = _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.__x__xx_xx__x_x__x_xx__(DecodeString("gR$\n=74\nE1\u0016òâ\u00A0Ñý×ËôÀÜ®¬º¼\u0087Ç³\u0098\u0090phfoG[C\u0019x7)6\u0017\u0008\u0006\u000B5\u0012êý÷ëÔÂÜ", "Ê\u001A''ÍÎæ\u0085¡Nt"));
        /// <summary>
        /// Fallback name for nodes without text, also compared in ConvertNode to decide whether a
        /// rich title replaces the name or is appended to it.
        /// </summary>
        private static readonly string DefaultNodeName = DecodeString("ÔÎÌÊ", "");

        public override string __xx_x______x___xxxxxx__ { get { return DecodeString("Ja\u007FDeFXY", "ÓäuÝU&²¯ò"); } } 
        /// <summary>
        /// If true the files are opened in WelreLio by clicking on them. Otherwise files are opened with the system handler application.
        /// </summary>
        public override bool __x_xxxxxx___x___xxxx__x { get { return true; } } 

        /// <summary>
        /// XORs each character with a mask that starts at the sum of the first four key characters,
        /// narrowed to char, and grows by 7 per position modulo 255, so only the low eight bits
        /// change. For a key starting "ABCD" the sum is 266, giving masks 11, 18 and 25 for the
        /// first three characters.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chrs = value.ToCharArray();
            for (int i = 0; i < chrs.Length; i++)
            {
                chrs[i] = (char)(chrs[i] ^ ((c + i * 7) % 255));
            }
            return new string(chrs);
        }

        public override string[] ___xxxxxxxx__xx_x__xx___ { get { return new string[] { DecodeString("\u0013è", "SixIàSà")}; } } 
        public override _xxx_xxxxx___x_x__xxx_x_ _xxxxxx_xx__xx_xxxx_x_x(string filePath, string sourceName, Guid ownerId)
        {
            // Each call gets a fresh identifier, a name taken from the file name without
            // extension, and a single Included link to ownerId.
            return ___xx_xx__x____xx__xxx_(Guid.NewGuid(), Path.GetFileNameWithoutExtension(filePath), ownerId);
        }
        public override ____xx_x__x_x_xxx_x__xx _xx_x_xx_______xx_x_xxx_(_x_x_xx____x_xx__xx___x fileModel)
        {
            MMclasses.map map;
            // The stream is closed before conversion starts, so the whole map is held in memory; a
            // missing file throws here and is not caught in this method.
            using (var stream = new FileStream(fileModel.__x_x_x_xx___x____, FileMode.Open, FileAccess.Read))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(MMclasses.map));
                map = (MMclasses.map)serializer.Deserialize(stream);
            }

            ____xx_x__x_x_xxx_x__xx model;

            // The root gets an empty parent so no parent link is made for it, and its returned
            // identifier is passed on with 0.
            model = ____xx_x__x_x_xxx_x__xx._____x_x_x_____x__xxx(ConvertNode(map.node, Guid.Empty, fileModel), 0);
            return model;

        }

        /// <summary>
        /// Converts the MindManager node and child nodes to WelreLio targets and writes them into the passed file model.
        /// </summary>
        /// <param name="thisNode">The MindManager node to convert</param>
        /// <param name="parentID">The parent of <paramref name="thisNode"/> to link it to</param>
        /// <param name="model">The file model that receives the converted nodes</param>
        private Guid ConvertNode(MMclasses.node thisNode, Guid parentID, _x_x_xx____x_xx__xx___x model)
        {
            string nodeName = thisNode.TEXT;
            if (string.IsNullOrEmpty(nodeName))
                nodeName = DefaultNodeName;

            __x_xxxxxx_xxxx___x___.___x______x_xx__x__x__ node = ___x_x_xxxx_xxx___x_x__(nodeName, model._xx_xxxxxxxxxxxx_x_x__xx);

            if (thisNode.Richcontent != null)
            {
                // When a file is found in the rich content, the node gets a file reference and a
                // title from the rich text; when none is found or loading fails, the raw XML is
                // kept on the model instead.
                if ((AttachRichContentFile(thisNode.Richcontent.InnerXml, node.Id, model)))
                {
                    node.__x_x_xx__xx_xx___xxxx__ = new __x_xxxxxx_xxxx___x___._x__x_xx___x_xx_____x._xxx____xxxx_____xx___xx(__x_xxxxxx_xxxx___x___._x___x_xxx__x__x_x___x_.File, _xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._____xxx___x_xxx_x_x_x__, 1, false, false, 0, null);
                    string richTitle = ExtractRichText(thisNode.Richcontent);
                    if (!string.IsNullOrWhiteSpace(richTitle))
                    {
                        if (node.Name == DefaultNodeName)
                        {
                            node.Name = richTitle;
                        }
                        else
                        {
                            node.Name = node.Name + DecodeString("è", "¤Pmf\u001DÎ`«7¬~") + richTitle;
                        }

                        // The 1024-character cap applies only on this path, so a long name taken
                        // from the node text alone is not truncated.
                        if (node.Name.Length > 1024)
                        {
                            node.Name = node.Name.Substring(0, 1024);
                        }
                    }
                }
                else
                {
                    //Store the xml to restore the content later on request, for example for FreeMind exports
                    model._x__xx____x_x__x_x_xxx(thisNode.Richcontent.InnerXml, node.Id);
                }
            }
            node._xxxx____x__xx_xxxx_x___ = ParseColor(thisNode.COLOR);
            node._x_x___xx_x_xx_xx__x_x__ = ParseColor(thisNode.BACKGROUND_COLOR);
            if (thisNode.LINK != null)
            {
                model._x_x__xxxxx__xxx_xxxx___(thisNode.LINK, thisNode.LINK, node.Id, true);
            }
            if (thisNode.Items != null)
            {

                // Children are converted depth-first before this node is added, so every
                // descendant reaches the model before its ancestor; items that are not
                // MMclasses.node are skipped.
                foreach (var subnode in thisNode.Items)
                {
                    if (subnode is MMclasses.node)
                    {
                        ConvertNode((MMclasses.node)subnode, node.Id, model);
                    }
                }
            }

            model.___xx_____x__xx____xx_x_<__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__>(node);

            //Link to parent
            if (parentID != Guid.Empty)
            {
                model._xx__x_xx_xx____x_x_x_x_(parentID, node.Id, __x_xxxxxx_xxxx___x___._xxx_xx____xx____xxx_x_x.Parentchildlink, __x_xxxxxx_xxxx___x___._______x___x_xx____x_x_.Default, null, null, null, __x_xxxxxx_xxxx___x___._x___x_xxx_x_xx_xx_x_xx_.Created);
            }

            return node.Id;
        }

        /// <summary>
        /// Colors from Mindmanager are "#FFFFFF" or int
        /// </summary>
        private Nullable<__xx_xxxxx__x_____x__x_x.__x__xxx_xx__________xx> ParseColor(string color)
        {
            // Skips null and one decoded value, drops the first character and parses the rest as
            // hexadecimal, so "#FF0000" becomes 16711680. Invalid hex throws FormatException,
            // which is not caught here.
            if (color != null && color != DecodeString("êäüü", "qtÕÈ\u009D"))
            {
                return __xx_xxxxx__x_____x__x_x.__x__xxx_xx__________xx._____x___x__xxx__xxx__(Convert.ToInt32(color.Substring(1), 16));
            }
            return new Nullable<__xx_xxxxx__x_____x__x_x.__x__xxx_xx__________xx>();
        }

        private string ExtractRichText(System.Xml.XmlElement content)
        {
            // InnerText joins the text of all descendants without markup, and the replacements
            // below act on that plain text.
            string result = content.InnerText;

            System.Text.RegularExpressions.RegexOptions options = System.Text.RegularExpressions.RegexOptions.None;
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(DecodeString("Ò°Êå\u0097\u0080Î", "ôÝeQ\u001C\u001Fçzp]"), options);

            result = regex.Replace(result, DecodeString("s", "Æî¢úäñ"));

            result = result.Replace(DecodeString("Þ", "Ò\u0007º@\u0084"), "");

            return result;
        }

        /// <summary>
        /// Loads the file named in the rich content and attaches it to the node.
        /// Returns true if the node modified to contain a file link.
        /// </summary>
        private bool AttachRichContentFile(string contentXml, Guid nodeId, _x_x_xx____x_xx__xx___x fileModel)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // The fragment is wrapped between a decoded prefix and suffix so it loads as one
                // document; malformed XML throws into the catch below.
                using (System.IO.TextReader streamReader =
                    new System.IO.StringReader(DecodeString("Fóçàâ£", "Ôü\u000E\u009A-%øÄv") + contentXml + DecodeString("", "±(þ÷QéÚ7òüA\u0083\u009F\u008Bæ")))
                {
                    doc.Load(streamReader);
                }

                System.Xml.XmlNodeList descriptionNodes = doc.GetElementsByTagName(DecodeString("óÌÏ", "\u0082\u0001JÌ)"));
                for (int j = 0; j < descriptionNodes.Count; j++)
                {
                    System.Xml.XmlNode descriptionNode = descriptionNodes[j];

                    // The method returns once a file is registered, so only the first matching
                    // attribute is used; with no match it falls through to false.
                    for (int ii = 0; ii < descriptionNode.Attributes.Count; ii++)
                    {
                        if (descriptionNode.Attributes[ii].Name == DecodeString("×ÙÑ", ""))
                        {
                            string filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(fileModel.__x_x_x_xx___x____,
                                DecodeString("\u0003\u001A", "I\u001D\u008A<"), descriptionNode.Attributes[ii].Value));

                            // Reading Length throws for a missing file, which leaves the node
                            // without a file reference.
                            System.IO.FileInfo fi = new System.IO.FileInfo(filePath);

                            fileModel._xxxxx__x_xxxxx____xxxx_(
                                filePath,
                                _xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._____xxx___x_xxx_x_x_x__,
                                fi.Length,
                                nodeId,
                                true);
                            return true;
                        }
                    }
                }
            }
            catch
            {
                // Every exception is logged and swallowed, so the caller only sees false and keeps
                // the raw XML.
                Logger._xx_x___xx__xxx____x(_xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("¾anbpx\u0003I^VI#? 2\u000C\u000EP\u0018\u0010à¬üü\u0081ÜÇÓ\u009D\u00AD¦³¾\u0085Ç\u009E\u0094\u0088lx<", "")));
            }
            return false;
        }
    }
}
