/*
 * Imports a zipped map archive into thoughts, links and attachments. ReadMap unzips the archive
 * into a temp directory and deserializes the map XML into MMAPclasses.Map. Import then hands the
 * root topic to CreateThoughts, which recurses through subtopics and floating topics, adding one
 * thought per topic and linking it to its parent. After the tree is built, map relationships are
 * added as extra links. ExtractText reads the same archive but flattens the topic tree into plain
 * text. rootThoughtId and unattachedThoughtIds are instance state filled by CreateThoughts, so
 * that state belongs to the converter instance rather than to a single call.
 */
namespace WelreLio.Core.DataExchange.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using CSharpMath;

    public class MindManagerConverter : ImportConverter
    {
        protected static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("", "¬¢\u001AàÊ\u008Eko"));

        private static readonly string UnnamedTopicText = Decode("¿\u009D\u0089hk", "");

        private static readonly string MapFileName = Decode("BbwnOL^C\u0010=!?", "");

        private Guid rootThoughtId;

        public override string Name
        {
            get
            {
                return Decode("ÜññÂàÕÕ£®µ¥", "i}\u0004¦0$");
            }
        }

        public override bool SupportsImport
        {
            get
            {
                return true;
            }
        }

        public override string[] FileExtensions
        {
            get
            {
                return new[] { Decode("ùöÃÙ", "&¼Ù×ÔX8\u001AlzíÞówûÁ0") };
            }
        }

        /// <summary>
        /// The XOR runs per character against (seed + index * 7) % 255, because % binds tighter
        /// than ^. For example, with a seed of 100, index 2 is XORed with 114. The key must have at
        /// least four characters, since the seed is the sum of the first four. Applying the same
        /// key twice returns the input.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// The target gets a fresh random Guid and takes its name from the file name without its
        /// extension, so "maps/plan.x" becomes "plan".
        /// </summary>
        public override ImportTarget PrepareImport(string sourceFilePath, string password, Guid masterId)
        {
            return ImportTarget.Create(Guid.NewGuid(), System.IO.Path.GetFileNameWithoutExtension(sourceFilePath), masterId);
        }

        private MMAPclasses.Map ReadMap(System.IO.Stream stream, string tempDirectory, bool keepFiles = false)
        {
            // An import keeps the extracted files in its temp directory, where its attachments are read from.
            string extractDirectory = keepFiles ? tempDirectory : System.IO.Path.Combine(tempDirectory, Guid.NewGuid().ToString());
            // With keepFiles false, each call extracts into its own Guid-named subdirectory.
            // Repeated calls therefore never share files, and the delete below removes only this
            // extraction.
            WelreLio.Sys.ZipHelper.ExtractToDirectory(stream, extractDirectory);
            MMAPclasses.Map map;
            // The map XML must sit at the top of the extracted tree. If it is missing, FileStream
            // throws and nothing is cleaned up.
            using (var fileStream = new System.IO.FileStream(System.IO.Path.Combine(extractDirectory, MapFileName), System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(MMAPclasses.Map));
                map = (MMAPclasses.Map)serializer.Deserialize(fileStream);
            }

            // A failed cleanup is only logged, so a map that was already deserialized is still
            // returned.
            try
            {
                if (!keepFiles) WelreLio.Core.IO.FileHelper.DeleteDirectory(extractDirectory, true);
            }
            catch
            {
                Log.Warn(WelreLio.Sys.Logging.LogText.Format(Decode("P|MGW]`3!u8\u0006\u0006\u0014\u000C\u001A¦ùñöÒÆÂÖÌ¼ì·³\u0093\u008D\u008C\u0082\u0092wu3", "\u0002\u000BJ¾q_") + extractDirectory + Decode("\u007F", "uÚKµ\n"), Array.Empty<object>()), 81);
            }

            return map;
        }

        /// <summary>
        /// Walks the tree depth-first with a stack. A topic's own text is appended before any of
        /// its children are popped, so every parent appears before its descendants. Because the
        /// stack is last-in first-out, siblings come out in reverse order, and floating topics,
        /// which are pushed last, come out before subtopics. The extracted files are deleted
        /// afterwards, since keepFiles is left false.
        /// </summary>
        public string ExtractText(System.IO.Stream stream, string tempDirectory)
        {
            var map = ReadMap(stream, tempDirectory);

            System.Text.StringBuilder text = new System.Text.StringBuilder();

            Stack<MMAPclasses.Topic> pending = new Stack<MMAPclasses.Topic>();

            pending.Push(map.OneTopic.Topic);

            while (!pending.IsEmpty())
            {
                var topic = pending.Pop();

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
                    text.Append($"{topic.Text.PlainText}{Decode("r", "rSoC'é·\u0084x£")}");
                }

                // The null-conditional chain skips topics where any level of the notes structure
                // is missing, rather than throwing.
                if (topic.NotesGroup?.NotesXhtmlData?.Any?.InnerXml != null)
                {
                    var notes = Keza.Text.HtmlHelper.ToPlainText(topic.NotesGroup.NotesXhtmlData.Any.InnerXml, false, false, true);
                    text.Append($"{notes}{Decode("É", "%3x\u0014xZsS")}");
                }

                if (topic.Hyperlink?.Url != null)
                {
                    text.Append($"{Decode("b", "\u0086Zné\u008F")}{topic.Hyperlink.Url}{Decode("¶Ú", "\u00AA\u00C7\u0009&--2\u0012")}{topic.Hyperlink.Name}{Decode("¹", "-¼ô±o\u0016\u0093TÙ5")}{Decode("\u0089", "ëÔ\u0018ªÅÍÃ\u008E")}");
                }

                // Only Document attachments contribute text, and only their file names; the file
                // contents are not read.
                if (topic.AttachmentGroup?.AttachmentData != null)
                {
                    foreach (MMAPclasses.AttachmentData attachment in topic.AttachmentGroup.AttachmentData)
                    {
                        if (attachment.Type == MMAPclasses.AttachmentTypeEnum.Document)
                        {
                            text.Append($"{attachment.FileName}{Decode("Ò", "ÐQÓâ\u0092ÝýS\u001A")}");
                        }
                    }
                }
            }

            return text.ToString();
        }

        public override ImportResult Import(ImportContext context)
        {
            MMAPclasses.Map map;
            System.Guid rootId;
            using (System.IO.Stream stream = System.IO.File.OpenRead(context.SourceFilePath))
            {
                // keepFiles is true so that the extracted files stay in TempDirectory, where
                // CreateThoughts resolves attachment and image paths.
                map = ReadMap(stream, context.TempDirectory, true);
            }

            rootId = CreateThoughts(map.OneTopic.Topic, Guid.Empty, WelreLio.Core.Brain.LinkKind.None, context);
            if (map.Relationships != null)
            {
                // Relationships are processed after the whole topic tree exists, so both ends
                // already have thoughts. Each end is taken from the first and second connection
                // groups and passed through context.MapId, as topic OIds are in CreateThoughts. A
                // relationship with fewer than two connection groups throws.
                foreach (MMAPclasses.Relationship relationship in map.Relationships.Relationship)
                {
                    var fromId = context.MapId(new System.Guid(relationship.ConnectionGroup[0].Connection.ObjectReference.OIdRef));
                    var toId = context.MapId(new System.Guid(relationship.ConnectionGroup[1].Connection.ObjectReference.OIdRef));

                    context.CreateLink(fromId, toId, WelreLio.Core.Brain.LinkRelation.Child, WelreLio.Core.Brain.LinkKind.Normal, null, default, default, WelreLio.Core.Brain.LinkDirection.Forward);
                }
            }

            // The second argument is always 0 here.
            return ImportResult.Create(rootId, 0);
        }

        /// <summary>
        /// Ids of non-root thoughts that reached CreateThoughts with LinkKind.None, which happens
        /// for floating topics of the root. No link is created for these thoughts.
        /// </summary>
        private readonly System.Collections.Generic.List<Guid> unattachedThoughtIds = new System.Collections.Generic.List<Guid>();

        /// <summary>
        /// Builds one thought per topic and returns its mapped id. Floating children are created
        /// before the parent is passed to context.AddEntity, while subtopics are created after it.
        /// </summary>
        private Guid CreateThoughts(MMAPclasses.Topic topic, Guid parentId, WelreLio.Core.Brain.LinkKind linkKind, ImportContext context)
        {
            string name = topic.Text == null ? UnnamedTopicText : topic.Text.PlainText;

            var thought = CreateThought(name, context.Owner);
            // The id is the topic's OId passed through context.MapId. An OId that is not a valid
            // Guid string throws here, outside the try block below.
            thought.Id = context.MapId(new System.Guid(topic.OId));

            if (topic.Text != null && topic.Text.Font?.Color != null)
            {
                thought.ForegroundColor = ToColor(topic.Text.Font.Color);
            }

            if (topic.Color != null && topic.Color.FillColor != null)
            {
                thought.BackgroundColor = ToColor(topic.Color.FillColor);
            }

            // Any failure while adding notes or attachments is logged, and the thought is still
            // kept. However, attachments after the failing one on the same topic are skipped.
            try
            {
                if (topic.NotesGroup != null)
                {
                    // A NotesGroup whose nested XHTML data is null throws NullReferenceException,
                    // which the catch below absorbs.
                    context.SetNotes(topic.NotesGroup.NotesXhtmlData.Any.InnerXml.ToString(), thought.Id);
                }

                if (topic.Hyperlink != null)
                {
                    context.AddUrlAttachment(topic.Hyperlink.Url, topic.Hyperlink.Url, thought.Id, true);
                }

                if (topic.AttachmentGroup != null)
                {
                    foreach (MMAPclasses.AttachmentData attachment in topic.AttachmentGroup.AttachmentData)
                    {
                        if (attachment.Type == MMAPclasses.AttachmentTypeEnum.Document)
                        {
                            string item = (string)attachment.Item;
                            // The relative path starts at the first occurrence of a marker
                            // character in the item string. If the marker is absent, IndexOf
                            // returns -1, Substring throws, and the remaining attachments are
                            // skipped.
                            string filePath = CombineInFolder(context.TempDirectory, item.Substring(item.IndexOf(Decode("\u001A", "|/\u0018!\u000E-"))));

                            context.AddFileAttachment(filePath, attachment.FileName, System.Convert.ToInt64(attachment.FileSize), thought.Id, false);
                        }
                    }
                }

                if (topic.OneImage != null && topic.OneImage.Image.ImageData.ImageType == MMAPclasses.ImageTypeEnum.File)
                {
                    string item = (string)topic.OneImage.Image.ImageData.Item;
                    string filePath = CombineInFolder(context.TempDirectory, item.Substring(item.IndexOf(Decode("`", "¤\u0087Wí"))));

                    // The image size is read from the extracted file on disk rather than taken
                    // from the map.
                    context.AddFileAttachment(filePath, WelreLio.Core.IO.FileHelper.ImageAttachmentName, new System.IO.FileInfo(filePath).Length, thought.Id, true);
                }
            }
            catch (System.Exception)
            {
                Log.Warn(WelreLio.Sys.Logging.LogText.Format(Decode("", ""), new object[]{}), 226);
            }

            // Floating topics under the root get LinkKind.None and end up in unattachedThoughtIds.
            // Deeper floating topics are linked to their parent with LinkKind.Floating.
            if (topic.FloatingTopics != null)
            {
                WelreLio.Core.Brain.LinkKind floatingKind = WelreLio.Core.Brain.LinkKind.Floating;
                if (parentId == System.Guid.Empty)
                {
                    floatingKind = WelreLio.Core.Brain.LinkKind.None;
                }

                foreach (MMAPclasses.Topic floatingTopic in topic.FloatingTopics.Topic)
                {
                    CreateThoughts(floatingTopic, thought.Id, floatingKind, context);
                }
            }

            context.AddEntity(thought);

            // Only the root call passes Guid.Empty, so rootThoughtId ends up holding the root
            // topic's mapped id.
            if (parentId == System.Guid.Empty)
            {
                rootThoughtId = thought.Id;
            }
            else
            {
                if (linkKind == WelreLio.Core.Brain.LinkKind.None)
                {
                    unattachedThoughtIds.Add(thought.Id);
                }
                else
                {
                    // This is a forward Child link from parent to child, using the kind chosen by
                    // the caller: Normal for subtopics and Floating for nested floating topics.
                    context.CreateLink(parentId, thought.Id, WelreLio.Core.Brain.LinkRelation.Child, linkKind, null, default, default, WelreLio.Core.Brain.LinkDirection.Forward);
                }
            }

            if (topic.SubTopics != null)
            {
                foreach (MMAPclasses.Topic subTopic in topic.SubTopics.Topic)
                {
                    CreateThoughts(subTopic, thought.Id, WelreLio.Core.Brain.LinkKind.Normal, context);
                }
            }

            return thought.Id;
        }

        /// <summary>
        /// Both paths are resolved to full paths, and an IOException is thrown unless the result
        /// lies inside the folder. The trailing separator in the prefix stops "/tmp/a" from
        /// accepting "/tmp/ab/x", and the comparison ignores case. The returned path is the
        /// un-normalized combination of folder and relativePath.
        /// </summary>
        private static string CombineInFolder(string folder, string relativePath)
        {
            string basePath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, relativePath));
            string prefix = System.IO.Path.EndsInDirectorySeparator(basePath) ? basePath : basePath + System.IO.Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new System.IO.IOException();
            return System.IO.Path.Combine(folder, relativePath);
        }

        /// <summary>
        /// Passes the first four bytes to FromArgb in array order. An array shorter than four bytes
        /// throws IndexOutOfRangeException.
        /// </summary>
        private WelreLio.Drawing.ArgbColor ToColor(byte[] colorBytes) => WelreLio.Drawing.ArgbColor.FromArgb(colorBytes[0], colorBytes[1], colorBytes[2], colorBytes[3]);
    }
}
