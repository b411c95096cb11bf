/*
 * Reads an XML map file into a tree of items created through the import context. The import method
 * deserializes the whole file with XmlSerializer, and ImportTopic then walks the topics depth
 * first from the root. For each topic it creates one item, copies two colours and handles the
 * notes element, either as an attached image or as raw markup handed to the context, then recurses
 * into the child topics. Registration comes after the child loop, so each child is registered and
 * linked to its parent before the parent itself is registered. Most fixed strings are rebuilt at
 * run time by Decode.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using MMclasses;
using WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using WelreLio._xx___________xx_xx;

namespace WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx.___xx_xx____xxx__
{
    public class _x___x_x__x_x_xx__ : ___xxx_x_xxx_x__x_x___
    {
        public override string ___xx__xxxxx__xxx_____xx
        {
            get
            {
                return Decode("", "");
            }
        }
        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where the seed is the sum of the
        /// key's first four characters, so the key needs at least four characters. For example, a
        /// seed of 100 masks position 0 with 100 and position 1 with 107. XOR is its own inverse,
        /// so the same key both encodes and decodes.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(((int)key[0]) + ((int)key[1]) + ((int)key[2]) + ((int)key[3]));
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(((int)chars[i]) ^ (int)((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Always true, whatever the input.
        /// </summary>
        public override bool _x_x___x______xx__xx_x_
        {
            get
            {
                return true;
            }
        }

        public override string[] ___x___xx_xx__xxxxx_x__
        {
            get
            {
                return new string[]{
                    Decode("B[", "")};
            }
        }

        /// <summary>
        /// Holds no instance state: the logger and the default name are static.
        /// </summary>
        public _x___x_x__x_x_xx__()
        {
        }

        /// <summary>
        /// Reads no file content: it makes a fresh id, takes the file name without its extension as
        /// the name, and uses the result factory that links the new id to parentId.
        /// </summary>
        public override _xxx__x__x___xxx__xx___ __xx_xx__x_x__xxxx__xxx(string filePath, string options, Guid parentId)
        {
            return _xxx__x__x___xxx__xx___._____xx__x_xx_x_x_x__xx_(Guid.NewGuid(), Path.GetFileNameWithoutExtension(filePath), parentId);
        }

        /// <summary>
        /// The path the context exposes here is the same one that TryAttachImage joins its image
        /// folder onto. The stream is disposed before the topic walk starts, so the walk works only
        /// on the deserialized object graph.
        /// </summary>
        public override _xxxxx__xxxx_x__x_xx_x__ _x___xxx__xx_x___xxx_x_(_xxx_xxxx_x_xx_x_xx_x_ context)
        {
            __x_xx_xx____xx__xx_____ map;
            using (FileStream stream = new FileStream(context._xxx_x_xx__xx_xx__xx_x_x, FileMode.Open, FileAccess.Read))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(__x_xx_xx____xx__xx_____));
                map = (__x_xx_xx____xx__xx_____)serializer.Deserialize(stream);
            }
            // The root is imported with Guid.Empty, so it gets no parent link, and its id becomes
            // the result together with 0.
            return _xxxxx__xxxx_x__x_xx_x__._xx_x__x_______xx_xx__x(ImportTopic(map._xxxxxxx_xxxxx_xxx_x__, Guid.Empty, context), 0);
        }

        /// <summary>
        /// Returns the new item's id so that the recursive call for each child can link the child
        /// to this item.
        /// </summary>
        private Guid ImportTopic(_xx_x_x____x_xx__x__xx topic, Guid parentId, _xxx_xxxx_x_xx_x_xx_x_ context)
        {
            string name = topic.__xx_xxxx_xxx_x_xx___xxx;
            // Null or empty topic names fall back to DefaultName, which the notes merge below
            // later recognises by equality.
            if (string.IsNullOrEmpty(name))
            {
                name = DefaultName;
            }
            _xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ thought = ___xx_x_____x__xxx_x__x(name, context.__x_x__x_xx__x_xx_x_xxx);
            if (topic._xx_x_x___x_xx__x_x___ != null)
            {
                // If an image is attached, the notes contribute only their cleaned text to the
                // name. Otherwise the whole notes markup is passed to the context unchanged.
                if (TryAttachImage(topic._xx_x_x___x_xx__x_x___.InnerXml, ((_xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)thought).Id, context))
                {
                    thought.___x_xxx_x______xx_x_x_ = new _xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx.___x_xx__xx_x_xx____(_xxx___xx_xxx__xxxx_._x__x_xxx_x_xxxx_xxx__xx.__xxxx___xxx_xx___, _x_xx__xx__x___x___x_x_.______x_____xx_xxx___._xxxxx__xxxx_____x__x___, 1, false, false, 0, null);
                    string notesText = GetNotesText(topic._xx_x_x___x_xx__x_x___);
                    if (!string.IsNullOrWhiteSpace(notesText))
                    {
                        // A name still equal to the default is replaced outright by the notes
                        // text; any other name gets a separator and the text appended.
                        if (thought.Name == DefaultName)
                        {
                            thought.Name = notesText;
                        }
                        else
                        {
                            thought.Name = thought.Name + Decode("\u0080", "¥¾CøkÃ(\u0093F<o\u0087") + notesText;
                        }
                        // The merged name is capped at 1024 characters.
                        if (thought.Name.Length > 1024)
                        {
                            thought.Name = thought.Name.Substring(0, 1024);
                        }
                    }
                }
                else
                {
                    context._xxx_x__xx_xxx__x___xx(topic._xx_x_x___x_xx__x_x___.InnerXml, ((_xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)thought).Id);
                }
            }
            // A missing colour attribute, or one equal to the sentinel ParseColor checks for,
            // leaves the property null.
            thought.____x____x__xxx_xx_xx_xx = ParseColor(topic.__x_x_x___x______xxxx_xx);
            thought._xxxx___x___x_x_xx_x____ = ParseColor(topic._xx_____x____xxx__xx____);
            if (topic._x_xxx____xx_____xxx___x != null)
            {
                context.__x__xx_x_x_____x_x_x__x(topic._x_xxx____xx_____xxx___x, topic._x_xxx____xx_____xxx___x, ((_xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)thought).Id, true);
            }
            if (topic._xx___x_x__x__xxxx__xxx_ != null)
            {
                // Only elements of the topic type are imported; any other object in the children
                // collection is skipped.
                foreach (object child in topic._xx___x_x__x__xxxx__xxx_)
                {
                    if (child is _xx_x_x____x_xx__x__xx)
                    {
                        ImportTopic((_xx_x_x____x_xx__x__xx)child, ((_xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)thought).Id, context);
                    }
                }
            }
            // Registration happens after the children have been processed, so descendants are
            // registered before their ancestors.
            context._x_x___x_x_x_xx__x__x__x<_xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>(thought);
            if (parentId != Guid.Empty)
            {
                context._x_x__xxxx___x_x_x___x_(parentId, ((_xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)thought).Id, _xxx___xx_xxx__xxxx_.__xxxxxx_xx_x__xx__.__xxxx__xx__x_x__x___xxx, _xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x.__xxxx__xx__x_x__x___xxx, null, null, null, _xxx___xx_xxx__xxxx_.___xx_xx____x__x_____xx.__xx_xx__xxx_xxxx__xx);
            }
            return ((_xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)thought).Id;
        }

        /// <summary>
        /// Drops the first character and parses the rest as hexadecimal, so a remainder of "FF8000"
        /// gives 16744448. A value that is not valid hex throws FormatException from
        /// Convert.ToInt32.
        /// </summary>
        private _xx___________xx_xx.__xxxx_xxxxx_x____? ParseColor(string value)
        {
            if (value != null && value != Decode("éáûù", "ÒþôÀUì;§"))
            {
                return _xx___________xx_xx.__xxxx_xxxxx_x____._____x__xx__xx___x_x___(Convert.ToInt32(value.Substring(1), 16));
            }
            return null;
        }

        /// <summary>
        /// Takes only the element's text content, so markup is dropped, then applies one regex
        /// replacement and removes one fixed substring.
        /// </summary>
        private string GetNotesText(XmlElement notes)
        {
            string text = notes.InnerText;
            RegexOptions options = RegexOptions.None;
            Regex regex = new Regex(Decode("ê\u0098â½ÿø¦", ""), options);
            text = regex.Replace(text, Decode("E", ""));
            text = text.Replace(Decode("Î", ""), "");
            return text;
        }

        /// <summary>
        /// Static, so a single logger is shared by all instances.
        /// </summary>
        protected static readonly ILogger _xxx_x_x___xxxx___x_xx_ = __x_xx__x_x____x____x_x_.____x_______xx___x_xx_x(Decode("ÅðúäßÕÒ¬ç\u0093¸¬\u0080Â·\u009BvhUo}MM]]$f\u000C93\u0012\u000E\0\råõý»ÚÑÏÔõÖ¨©\u0097´\u008C\u009F\u0095\u0085\u008Ac\u007F", "0åè\u0092Fr÷"));
        private static readonly string DefaultName = Decode("\u0002<>\u0004", "");

        /// <summary>
        /// Returns true at the first element with the matching attribute whose resolved path stays
        /// inside the image folder. Any exception, including a missing file when its length is
        /// read, is logged and yields false, and the caller then falls back to passing the raw
        /// markup.
        /// </summary>
        private bool TryAttachImage(string notesXml, Guid thoughtId, _xxx_xxxx_x_xx_x_xx_x_ context)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, XmlDocument does not fetch external entities or DTDs named in
                // the notes markup.
                document.XmlResolver = null;
                XmlNodeList nodes;
                // The notes markup is wrapped between two fixed strings before it is loaded.
                using (TextReader reader = new StringReader(Decode("®ëÏÈÚ\u008B", "") + notesXml + Decode("\u0089\u0093±¥¾¬á", "\u0007¬\u0016ëË¡ßÌ(Âõ")))
                {
                    document.Load(reader);
                }
                nodes = document.GetElementsByTagName(Decode("c|\u007F", ""));
                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlNode node = nodes[i];
                    for (int j = 0; j < node.Attributes.Count; j++)
                    {
                        if (node.Attributes[j].Name == Decode("Õß×", "\u0089Õ\u009B«lÍ"))
                        {
                            string imageFolder = Path.GetFullPath(Path.Combine(context._xxx_x_xx__xx_xx__xx_x_x, Decode("áø", "")));
                            // Both paths go through GetFullPath, so ".." segments are resolved
                            // before the containment check.
                            string imagePath = Path.GetFullPath(Path.Combine(imageFolder, node.Attributes[j].Value));
                            // Paths that escape the folder are skipped, and the search continues
                            // with the next attribute.
                            if (!IsInsideFolder(imagePath, imageFolder))
                            {
                                continue;
                            }
                            FileInfo imageFile = new FileInfo(imagePath);
                            context._xxx____xxxx_xx__x_x_(imagePath, _x_xx__xx__x___x___x_x_.______x_____xx_xxx___._xxxxx__xxxx_____x__x___, imageFile.Length, thoughtId, true);
                            return true;
                        }
                    }
                }
            }
            catch
            {
                _xxx_x_x___xxxx___x_xx_._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decode("nN_Q!/r:\u000F\t\u0018\u0010\u000E÷ãÿÿ¿ÉÃÑ\u009B\u00AD¯ð£¶\u0080Ì\u009A\u0097cnu7nDX[Io", "Ì\u009F\u0001ºÔ§}")), 176);
            }
            return false;
        }

        /// <summary>
        /// The appended separator stops a sibling such as "C:\img2\a.png" matching the folder
        /// "C:\img". The comparison is ordinal and so case sensitive.
        /// </summary>
        private static bool IsInsideFolder(string fullPath, string folder)
        {
            string prefix = folder;
            if (!prefix.EndsWith(Path.DirectorySeparatorChar.ToString()) && !prefix.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                prefix += Path.DirectorySeparatorChar;
            }
            return fullPath.StartsWith(prefix, StringComparison.Ordinal);
        }
    }
}
