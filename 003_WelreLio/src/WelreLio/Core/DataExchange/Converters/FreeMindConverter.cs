/*
 * Imports a FreeMind mind map. The .mm file is deserialized into the map class, and each node is
 * turned into a thought by walking the tree recursively, with a link from parent to child. Rich
 * content with an image inside the map's folder becomes the thought's icon, and the content's text
 * is added to the name; other rich content is stored as a note. Node colors and link URLs are
 * carried over, and the root thought's id is returned as the result.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using MMclasses;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Graphics;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    public class FreeMindConverter : ConverterBase
    {
        protected static readonly ILogger logger = LogManager.GetLogger(typeof(FreeMindConverter).FullName);

        private const string UNNAMED_NODE_TEXT = "Node";

        public override String DisplayName
        {
            get { return "FreeMind"; }
        }

        public override bool IsConversion
        {
            get { return true; }
        }

        public override String[] FileExtensions
        {
            get { return new[] { "mm" }; }
        }

        public override InitializationResult Initialize(string sourcePath, string workingDirectory, Guid userId)
        {
            return InitializationResult.CreateSuccessWithNewUser(Guid.NewGuid(), Path.GetFileNameWithoutExtension(sourcePath), userId);
        }

        public override ConversionResult Convert(ConversionJob conversionJob)
        {
            map newMap;
            using (var streamxml = new FileStream(conversionJob.SourcePath, FileMode.Open, FileAccess.Read))
            {
                var serializer = new XmlSerializer(typeof(map));
                newMap = (map)serializer.Deserialize(streamxml);
            }

            // Start with the root node and go from there!
            return ConversionResult.CreateSuccess(AddThoughtsFromNode(newMap.node, Guid.Empty, conversionJob));
        }

        /// <summary>
        /// Returns the new thought's id so the caller can link to it. Children are added before
        /// their parent, so entities are added in post-order.
        /// </summary>
        private Guid AddThoughtsFromNode(node node, Guid parentGuid, ConversionJob conversionJob)
        {
            string name = node.TEXT;
            if (String.IsNullOrEmpty(name))
            {
                name = UNNAMED_NODE_TEXT;
            }
            var thought = CreateSimpleThought(name, conversionJob.DestinationBrainId);

            if (node.Richcontent != null)
            {
                // Only when an image is attached does the rich text go into the name; otherwise
                // the raw inner XML becomes the note.
                if (FindAndWriteImage(node.Richcontent.InnerXml, thought.Id, conversionJob))
                {
                    thought.ThoughtIconInfo = new ThoughtIconInfo(ThoughtIconType.Notebook, "Icon.png", 1, false, false);
                    var richText = GetTextFromXML(node.Richcontent);
                    if (!string.IsNullOrWhiteSpace(richText))
                    {
                        // The placeholder name "Node" is replaced outright rather than having the
                        // text appended to it.
                        if (thought.Name == UNNAMED_NODE_TEXT)
                        {
                            thought.Name = richText;
                        }
                        else
                        {
                            thought.Name += " " + richText;
                        }
                        // Adding text can push the name past the 1024-character limit that
                        // CreateSimpleThought enforces, so the name is cut again.
                        if (thought.Name.Length > 1024)
                        {
                            thought.Name = thought.Name.Substring(0, 1024);
                        }
                    }
                }
                else
                {
                    conversionJob.AddNote(node.Richcontent.InnerXml, thought.Id);
                }
            }

            thought.ForegroundColor = TryParseColor(node.COLOR);
            thought.BackgroundColor = TryParseColor(node.BACKGROUND_COLOR);

            if(node.LINK != null)
            {
                // The link value serves as both the attachment's name and its target.
                conversionJob.AddExternalAttachment(node.LINK, node.LINK, thought.Id, true);
            }

            if (node.Items != null)
            {
                foreach (var subnode in node.Items)
                {
                    if (subnode is node)
                    {
                        AddThoughtsFromNode((node)subnode, thought.Id, conversionJob);
                    }
                }
            }
            conversionJob.AddEntity(thought);

            if (parentGuid != Guid.Empty)
            {
                conversionJob.AddLink(parentGuid, thought.Id);
            }


            return thought.Id;
        }

        private Color? TryParseColor(string colorStr)
        {
            // A null value or "none" means no color. Otherwise the leading character is dropped
            // and the rest is read as hex, so "#ff0000" becomes 0xFF0000.
            if (colorStr != null && colorStr != "none")
            {
                return Color.FromArgb(System.Convert.ToInt32(colorStr.Substring(1), 16));
            }
            return null;
        }

        private string GetTextFromXML(XmlElement xml)
        {
            string str = xml.InnerText;
            var options = RegexOptions.None;
            // Runs of two or more spaces collapse to one, then newlines are removed without any
            // space in their place.
            var regex = new Regex("[ ]{2,}", options);
            str = regex.Replace(str, " ");

            str = str.Replace("\n", "");

            return str;
        }

        private bool FindAndWriteImage(string htmlString, Guid thougthId, ConversionJob conversionJob)
        {
            try
            {
                var doc = new XmlDocument();
                // Wrapping the fragment in one root element lets it parse even when it has several
                // top-level elements.
                using (TextReader tr = new StringReader("<root>" + htmlString + "</root>"))
                {
                    doc.Load(tr);
                }
                XmlNodeList iml = doc.GetElementsByTagName("img");

                for (int i = 0; i < iml.Count; i++)
                {
                    XmlNode img = iml[i];
                    for (int x = 0; x < img.Attributes.Count; x++)
                    {
                        if (img.Attributes[x].Name == "src")
                        {
                            var baseDirectory = Path.GetFullPath(Path.Combine(conversionJob.SourcePath, ".."));
                            // A trailing separator makes the prefix test below match only whole
                            // folder names, so a folder called "maps2" does not pass for "maps".
                            if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()) && !baseDirectory.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                            {
                                baseDirectory += Path.DirectorySeparatorChar;
                            }
                            var filePath = Path.GetFullPath(Path.Combine(conversionJob.SourcePath, "..", img.Attributes[x].Value));
                            // The image must resolve inside the map file's folder; if not, the
                            // method returns false and the caller stores the rich content as a
                            // note.
                            if (!filePath.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
                            {
                                logger.Warn(LogMessage.Create("Image path is outside the folder of the imported map."));
                                return false;
                            }
                            FileInfo file = new FileInfo(filePath);
                            // Only the first src attribute found is used, and it is attached as
                            // the thought's icon file.
                            conversionJob.AddInternalFileAttachment(filePath, "Icon.png", file.Length, thougthId, true);
                            // Return so we don't try the same thing again!
                            return true;
                        }
                    }
                }
            }
            catch
            {
                // Any failure, such as XHTML that does not parse or an image file that is missing,
                // returns false, so the content is stored as a note.
                logger.Warn(LogMessage.Create("Failed converting one of the image paths."));
            }
            return false;
        }
    }
}
