/*
 * Imports a zipped map document into the context as thoughts, links, notes and attachments, and
 * can also flatten a map to plain text. ReadMap unpacks the stream into a folder and deserializes
 * the Map from a fixed document name inside it. The import keeps that folder so that attachment
 * and image paths can be resolved from it, while ExtractText lets ReadMap use and then delete a
 * throwaway subfolder. ImportTopic walks the topic tree recursively and gives each thought an id
 * obtained through the context from the topic's OId. Relationships are linked only after the whole
 * tree exists, and both ends are resolved through that same context call.
 */
using CSharpMath;
using MMAPclasses;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;

namespace WelreLio
{namespace _x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_.__xxxx_x__xx_x_x_x__x
{
public class MindManagerConverter : ________xx__x_xx__x__x
    {
        /// <summary>
        /// Builds a new one-element array on every read, from an encoded literal.
        /// </summary>
        public override string[] ___x_xx___xxxxx_xx_x__
        {
            get
            {
                return new string[] { Unscramble("ÿôÁ×", "") };
            }
        }

        public override bool _x__x_xxx_x_x_xxx_x__x
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Decoded from an encoded literal on every read.
        /// </summary>
        public override string __x____x_x___xxxx__x__xx
        {
            get
            {
                return Unscramble("¦\u009B\u0097eEnx|CN@", "&ãÚ\u0007ã!2");
            }
        }

        /// <summary>
        /// The name is the file name stripped of folder and extension, so "a/b/plan.xyz" gives
        /// "plan"; the id is freshly generated for each call.
        /// </summary>
        public override ___xxx_xxxxx_x_____x_ _x_x_____x_x_x_xx_(string filePath, string options, Guid brainId)
        {
            return ___xxx_xxxxx_x_____x_.___x______x_xxxxx__xxx(Guid.NewGuid(), Path.GetFileNameWithoutExtension(filePath), brainId);
        }

        /// <summary>
        /// Written by ImportTopic for the topic that is imported with an empty parent id.
        /// </summary>
        private Guid rootThoughtId;
        public override _xxx________x_xxxx_x_x_ __xxx_xx___x__xxx_x_____(_x_xx_xx_x_xx_x_xxx__xx context)
        {
            //Open MMP file
            Map map;
            // The stream is disposed as soon as ReadMap returns, which is safe because by then the
            // Map is fully deserialized.
            using (System.IO.Stream fileStream = System.IO.File.OpenRead(context._x_xx_x_xx_x_xxxx_x__xxx))
            {
                // keepFiles is true so the unpacked attachments stay in the work folder, where
                // ImportTopic later resolves them through CombineWithinFolder.
                map =ReadMap(fileStream, context._xx__x___xxxx_x___x__x__, true);
            }

            // Guid.Empty marks the root, so the root is recorded in rootThoughtId instead of being
            // linked; the URL kind only matters for non-root topics.
            Guid rootId = ImportTopic(map.OneTopic.Topic, Guid.Empty, _xx___x_xxx_xxxx_x__xx.URL, context);

            //relationships
            if (map.Relationships != null)
            {
                // This runs after the whole tree is imported, so both ends of every relationship
                // already have thoughts.
                foreach (Relationship relationship in map.Relationships.Relationship)
                {
                    // Only the first two connection groups are read. An OIdRef that is not a Guid
                    // makes the Guid constructor throw, and nothing here catches it, so the whole
                    // import fails.
                    Guid fromId = context._xxxx___x_xxx___x______(new Guid(relationship.ConnectionGroup[0].Connection.ObjectReference.OIdRef));
                    Guid toId = context._xxxx___x_xxx___x______(new Guid(relationship.ConnectionGroup[1].Connection.ObjectReference.OIdRef));

                    // Each relationship becomes a link from the first end to the second, with kind
                    // PREVIOUS and the three trailing arguments null.
                    context._xxx__xxx_xx_x_xx_xx_xx(fromId,toId, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xx_____xx___xx__xxx_x.___x______x__x__, _xx___x_xxx_xxxx_x__xx.PREVIOUS, null, null, null);
                }
            }

            return _xxx________x_xxxx_x_x_.___x____x_x_x___xxx__xx_(rootId, 0);
        }

        /// <summary>
        /// Recursive: it creates the thought for topic, attaches its extras, then imports its
        /// floating topics and subtopics with this thought as their parent, and returns the new
        /// thought's id. An empty parentId marks the root.
        /// </summary>
        private Guid ImportTopic(Topic topic, Guid parentId, _xx___x_xxx_xxxx_x__xx kind, _x_xx_xx_x_xx_x_xxx__xx context)
        {
            string name = topic.Text == null ? string.Empty : topic.Text.PlainText; //a topic with only an image has no text, just plain text

            _xx_xxx_x_xxxxxxx__x_x_ thought = __xxxxx_x_xx_xxx___x__x_(name, context._x_xxxxxx____xx__x_xx__x);
            // This runs before the try below, so an OId that does not parse as a Guid ends the
            // whole import.
            thought.Id = context._xxxx___x_xxx___x______(new Guid(topic.OId)); //Need to save old Guid for relationships

            //topic font color          
            if (topic.Text != null && topic.Text.Font?.Color != null)
            {
                // ToColor indexes four bytes; a shorter array throws here, outside the try, so the
                // exception propagates.
                thought.__xxxx__xx_x_______xxxx_ = ToColor(topic.Text.Font.Color);
            }

            //topic background color
            if (topic.Color != null && topic.Color.FillColor != null)
            {
                thought._xxxxx____xxxx_xxx_xxx_ = ToColor(topic.Color.FillColor);
            }

            // Any exception in notes, hyperlink, attachments or image is logged and skips the rest
            // of this block. The thought is still added and its children are still imported.
            try
            {
                //notes
                if (topic.NotesGroup != null)
                {
                    // A null NotesXhtmlData or Any throws a NullReferenceException, which the
                    // catch below absorbs.
                    context._xxx___xxx________x_x_(topic.NotesGroup.NotesXhtmlData.Any.InnerXml.ToString(), thought.Id);
                }

                //hyperlink
                if (topic.Hyperlink != null)
                {
                    // The URL is passed as both of the first two arguments.
                    context.__xxx_xx___x__xxxxxxx_x(topic.Hyperlink.Url, topic.Hyperlink.Url, thought.Id, true);
                }

                //attachments
                if (topic.AttachmentGroup != null)
                {
                    foreach (AttachmentData attachment in topic.AttachmentGroup.AttachmentData)
                    {
                        // Attachments that are not of type Path are skipped.
                        if (attachment.Type == AttachmentDataType.Path)
                        {
                            string attachmentPath = (string)attachment.Item;
                            // The path is cut at the first occurrence of an encoded marker. If the
                            // marker is missing, IndexOf returns -1 and Substring throws, which
                            // the catch below absorbs, skipping the remaining attachments and the
                            // image.
                            string sourcePath = CombineWithinFolder(context._xx__x___xxxx_x___x__x__, attachmentPath.Substring(attachmentPath.IndexOf(Unscramble("CAA", ""))));
                            // A null result means the resolved path left the work folder, and the
                            // attachment is skipped without logging.
                            if (sourcePath != null)
                            {
                                // Convert.ToInt64 throws on a non-numeric FileSize; the catch
                                // below absorbs it.
                                context._x_xx___x_x__x__x___x___(sourcePath, attachment.FileName, System.Convert.ToInt64(attachment.FileSize), thought.Id, false);
                            }
                        }
                    }
                }
                
                //image attachments
                if (topic.OneImage != null && topic.OneImage.Image.ImageData.ImageType == ImageStorageType.LocalFile)
                {
                    // If Image or ImageData is null, the condition above throws before this line,
                    // and the catch absorbs it.
                    string imagePath = (string)topic.OneImage.Image.ImageData.Item;
                    string imageSourcePath = CombineWithinFolder(context._xx__x___xxxx_x___x__x__, imagePath.Substring(imagePath.IndexOf(Unscramble("Ø¨¦", "4ÊTg?%ï=Ó"))));
                    if (imageSourcePath != null)
                    {
                        // The size comes from the extracted file on disk, not from the map, so a
                        // missing file throws FileNotFoundException, which the catch absorbs.
                        context._x_xx___x_x__x__x___x___(imageSourcePath, WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_._x_xxx___x____x_xxx_x_x_.___xx__x_xxxxxx__x_x___, new FileInfo(imageSourcePath).Length, thought.Id, true);
                    }
                }
            }
            catch (Exception)
            {
                Logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("\u008C°±³\u0083\u0089Ô\u0098ldg}mRDZ\\b&>2~\n\nS\u000Eéí¯øòÐÎÁ\u0096¡³º´¿\u008E\u0084\u0094\u008Cs)", "ÎBäÔ|ÁÍ")), 226);
            }

            //floating ideas
            if (topic.FloatingTopics != null)
            {
                // Floating topics under a non-root topic get linked to it with kind FLOATING.
                // Under the root they take kind URL, which puts them in urlThoughtIds with no
                // link.
                _xx___x_xxx_xxxx_x__xx floatingKind = _xx___x_xxx_xxxx_x__xx.FLOATING;
                if (parentId == Guid.Empty)
                {
                    floatingKind = _xx___x_xxx_xxxx_x__xx.URL;
                }

                foreach (Topic floatingTopic in topic.FloatingTopics.Topic)
                {
                    // Floating topics are imported before this thought is passed to the context
                    // below, whereas subtopics are imported after it.
                    ImportTopic(floatingTopic, thought.Id, floatingKind, context);
                }
            }

            context._______xx__x__xxx__xx__x(thought);

            // There are three cases. The root is remembered, a URL-kind topic is only listed, and
            // every other topic is linked from its parent with its kind; for example, a subtopic
            // of the root arrives with PREVIOUS and is linked root to subtopic.
            if (parentId == Guid.Empty)
            {
                rootThoughtId = thought.Id;
            }
            else if (kind == _xx___x_xxx_xxxx_x__xx.URL)
            {
                urlThoughtIds.Add(thought.Id);
            }
            else
            {
                context._xxx__xxx_xx_x_xx_xx_xx(parentId, thought.Id, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xx_____xx___xx__xxx_x.___x______x__x__, kind);
            }

            //submaps
            if (topic.SubTopics != null)
            {
                // Every subtopic is imported with PREVIOUS at any depth, and recursion depth
                // equals the depth of the topic tree.
                foreach (Topic subTopic in topic.SubTopics.Topic)
                {
                    ImportTopic(subTopic, thought.Id, _xx___x_xxx_xxxx_x__xx.PREVIOUS, context);
                }
            }

            return thought.Id;
        }

        /// <summary>
        /// Resolves relativePath against baseFolder, or against the current directory when
        /// baseFolder is null or empty. It returns the full path only if it stays inside that
        /// folder, and null otherwise. With base "/work", "a/b.png" gives "/work/a/b.png", while
        /// "../x" resolves to "/x" and returns null.
        /// </summary>
        private static string CombineWithinFolder(string baseFolder, string relativePath)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            string fullPath = Path.GetFullPath(Path.Combine(root, relativePath));
            // The trailing separator stops a sibling such as "/work2/x" from matching the root
            // "/work". The comparison below ignores case.
            string rootPrefix = Path.EndsInDirectorySeparator(root) ? root : root + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(rootPrefix, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }

        private WelreLio._x__xx___x_xx___xx_x____._xxx__x___xxxx__xxxxx_x_ ToColor(byte[] colorBytes)
        {
            // Bytes 0 to 3 are passed in array order as four ints, so colorBytes needs at least
            // four entries.
            return WelreLio._x__xx___x_xx___xx_x____._xxx__x___xxxx__xxxxx_x_._xxx_xxx_x_xxxx____x_x__((int)colorBytes[0], (int)colorBytes[1], (int)colorBytes[2], (int)colorBytes[3]);
        }


        private Map ReadMap(System.IO.Stream stream, string workFolder, bool keepFiles = false)
        {
            // With keepFiles false, the map is unpacked into a new Guid-named subfolder of
            // workFolder, which is deleted afterwards; with keepFiles true, it is unpacked
            // straight into workFolder and kept.
            string tempFolder = keepFiles ? workFolder : Path.Combine(workFolder, Guid.NewGuid().ToString()); //create a temporary path to upzip too (an import keeps the files in the work folder, where its attachments are read from)
            WelreLio.__xxx__x_x_xxx__xx_xx_xx._x_xxx__xx_xx____x____x_.__x___x_xxxx____x__xx__x(stream, tempFolder); //save the upzip file to the damdom path
            Map map;
            // If the unpacked folder has no document with this name, the exception propagates
            // before the cleanup below runs.
            using (FileStream fileStream = new FileStream(Path.Combine(tempFolder, MapDocumentFileName), FileMode.Open, FileAccess.Read))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Map));
                map = ((Map)serializer.Deserialize(fileStream));
            }
            // A failure to delete the folder is only logged, so the map is still returned.
            try
            {
                if (!keepFiles) WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_._x_xxx___x____x_xxx_x_x_.__x__x_x_x_xxxxx___xxx__(tempFolder, true); //Might not have access to this directory
            }
            catch
            {
                Logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("ëÕÒ®¬´÷ª\u008AÌ\u0097\u009Fnldr>QI^J.:.$$D\u000F\u001B\u000BåäúúîÚ\u008A", "U.ÝLp<Ä\u0084") + tempFolder + Unscramble("\u0015", "bdp\u0004 >Ñ\u0007n")), 71);
            }
            return map;
        }

        /// <summary>
        /// The seed is the sum of key[0] to key[3] as a char, so only those four characters matter.
        /// Each output char is text[i] XOR ((seed + 7*i) % 255), because % binds tighter than ^.
        /// For example, key chars with values 1, 2, 3 and 4 give seed 10, and masks 10, 17 and 24
        /// for i = 0, 1 and 2. Since XOR undoes itself, the same key encodes and decodes.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = new char[text.Length];

            for (var i = 0; i < text.Length; i++)
            {
                chars[i] = Convert.ToChar(text[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public string ExtractText(System.IO.Stream stream, string workFolder)
        {
            // keepFiles is left false, so the unpacked files go to a throwaway subfolder that
            // ReadMap tries to delete.
            Map map = ReadMap(stream, workFolder);
            StringBuilder text= new StringBuilder();

            // Depth-first walk with an explicit stack. A topic's text is appended when it is
            // popped, so it comes before its descendants. Siblings come out in reverse order, and
            // floating topics come before subtopics. For example, root with subtopics A and B and
            // floating topic F yields root, F, B, then A.
            Stack<Topic> pending = new Stack<Topic>();
            pending.Push(map.OneTopic.Topic);

            while (!pending.IsEmpty())
            {
                Topic topic = pending.Pop();
                if (topic.SubTopics != null)
                {
                    foreach (Topic subTopic in topic.SubTopics.Topic)
                    {
                        pending.Push(subTopic);
                    }
                }

                if (topic.FloatingTopics != null)
                {
                    foreach (Topic floatingTopic in topic.FloatingTopics.Topic)
                    {
                        pending.Push(floatingTopic);
                    }
                }

                if (topic.Text != null)
                {
                    // Every piece of text is followed by an encoded separator.
                    text.Append(topic.Text.PlainText + Unscramble("±", "\u008A÷µ\u0083Íî"));
                }

                // The null-conditional chain skips topics whose notes are missing at any level.
                if (topic.NotesGroup?.NotesXhtmlData?.Any?.InnerXml != null)
                {
                    string notes = Keza._xx_x___x_x_xxxxxx______.___xx_xxxx_x__x_xxx___x._xx___x_xxxx_x__x_x__x__(topic.NotesGroup.NotesXhtmlData.Any.InnerXml, false, false, true);//convert note to plain text
                    text.Append(notes + Unscramble("y", ""));
                }

                if (topic.Hyperlink?.Url != null)
                {
                    // The URL and the name are wrapped in encoded literals; a null Name
                    // concatenates as an empty string.
                    text.Append(Unscramble("0", "Óõú¦I\u009C") + topic.Hyperlink.Url + Unscramble("S=", "") + topic.Hyperlink.Name + Unscramble("T", "\u0098\u0086½\u00A0ëâÊ") + Unscramble("V", "\u0015\u00ADj/07ÌøV:"));
                }

                if (topic.AttachmentGroup?.AttachmentData != null)
                {
                    foreach (AttachmentData attachment in topic.AttachmentGroup.AttachmentData)
                    {
                        // Only Path-type attachments are listed, by file name only.
                        if (attachment.Type == AttachmentDataType.Path)
                        {
                            text.Append(attachment.FileName + Unscramble("n", "öÐ\"z\\\u0005¼oÜÕ\u00900"));
                        }
                    }
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Filled by ImportTopic with non-root topics imported with kind URL, which get no parent
        /// link.
        /// </summary>
        private List<Guid> urlThoughtIds = new List<Guid>();
        /// <summary>
        /// Created once for the type, from an encoded name.
        /// </summary>
        protected static readonly ILogger Logger = __x__x____x_x__x__x_xx_x.____x_x_xxx___x_x_x__x_(Unscramble("·\u0082\u0094ºrfg{2`EC]\u0011\u0002, :'\u0011\u0013\u001F\u001Fëëö´âÇÁÀØ¶¿·«\u0093É£\u0098\u009DtH}wVB\\AY1", ""));

        private static readonly string emptyText = Unscramble("", "ª2¹¿ìåÏÔõ\u0091\u000B\u009A");
        /// <summary>
        /// The document inside the unpacked folder that ReadMap deserializes.
        /// </summary>
        private static readonly string MapDocumentFileName = Unscramble("H|yTEJXIj3?5", "\txÞ«Ú¨");
        
    }
}
}
