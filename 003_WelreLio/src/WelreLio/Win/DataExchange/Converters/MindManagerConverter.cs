/*
 * Reads a zipped map archive and turns it either into plain text or into the thoughts and links of
 * a brain. LoadMap unpacks the archive into a folder, deserializes its document file into an
 * MMAPclasses.Map, and deletes that folder unless told to keep it. ExtractText walks the topic
 * tree with a stack and joins the text it finds. Import walks the tree recursively through
 * ImportTopic, then adds one link per map relationship. ImportTopic keeps the root thought id and
 * the ids of thoughts left without a parent link in instance fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using CSharpMath;
using MMAPclasses;

namespace WelreLio.Win.DataExchange.Converters
{
    public class MindManagerConverter : ConverterBase
    {
        /// <summary>
        /// Set by ImportTopic to the id of whichever topic it was called for with an empty parent
        /// id.
        /// </summary>
        private Guid rootThoughtId;
        /// <summary>
        /// Holds thoughts imported under a parent with relation NoValue, which get no link; these
        /// are the floating topics of the root.
        /// </summary>
        private readonly List<Guid> unlinkedThoughtIds = new ();

        protected static readonly WelreLio.Sys.Logging.ILogger Logger
            = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("" +
                  "`S'\u000B\"67\u000BB0\u0015óí¡ÒüÐÊ÷Á£¯¯»»\u0086Ä²\u0097nqkghFXB\u0016r+,$\u0018\r\u0007\u0006\u0012\u000Cñéá", ""));
        /// <summary>
        /// Used as the thought name when a topic has no text.
        /// </summary>
        static readonly         string DefaultTopicName   = Decode("\u0097¥¡±¼", "");
        /// <summary>
        /// Name of the document file inside the extracted archive that LoadMap deserializes.
        /// </summary>
        static readonly         string DocumentFileName = Decode("", "" +
            "Â¦/\\Ú%\u0002Á)Ô\u0085");

        public override string Name         => Decode("¥\u0096/E\u0012«uÏ", "¥\u0096/E\u0012«uÏ");
        public override bool     CanImport         => true;
        public override string[] FileExtensions => new[] {Decode("" +
            "rKLD", "V6h*+") };

        /// <summary>
        /// The new brain gets a fresh id and is named after the source file name without its
        /// extension.
        /// </summary>
        public override BrainInfo CreateBrainInfo(string filePath,
            string targetFolder, Guid ownerId) => BrainInfo.Create(Guid.NewGuid(), System.IO.Path.GetFileNameWithoutExtension(filePath), ownerId);

        // An import keeps the files in the working folder itself, where its attachments are read from.
        private Map LoadMap(Stream stream, String workingFolder, bool keepFiles = false)
        {
            // Without keepFiles, each load unpacks into its own new GUID-named subfolder, which
            // can then be deleted as a whole.
            String extractFolder = keepFiles ? workingFolder : Path.Combine(workingFolder, Guid.NewGuid().ToString());
            WelreLio.Sys.ZipUtility.ExtractToDirectory(stream, extractFolder);

            Map                   u;
            // If the archive has no document file at its root, opening it throws and the exception
            // leaves LoadMap before the cleanup below, so the extracted folder stays.
            using (var            fs = new FileStream(Path.Combine(extractFolder,
                DocumentFileName), FileMode.Open, FileAccess.Read))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(Map));
                u = (Map)xmlSerializer.Deserialize(fs);
            }
            // A failed cleanup is only logged, so a map that deserialized is still returned.
            try
            {
                if (!keepFiles) WelreLio.Win.IO.FileSystem.DeleteDirectory(extractFolder, true);
            }
            catch
            {
                        Logger
                            .Error(WelreLio.Sys.Logging.LogMessage.Format(Decode("KurNLT\u0017J*l7?\r\r\u001B\u0013]ðîÿéÏÕÏÇÅã®¸ªº\u0085\u0099\u009B\u0089z*", "U×2\u00AD\u0019n3Ê\u0089\n"
                                ) + extractFolder + Decode("/", "SÃâ\u0007£û")), 71);
            }

            return u;
        }

        /// <summary>
        /// Extracts to a temporary folder, so the extracted files are removed again; each appended
        /// piece is followed by a decoded separator.
        /// </summary>
        public             string ExtractText(Stream stream, String workingFolder)
                {
                    Map                   u = LoadMap(stream, workingFolder);
                    System.Text.StringBuilder          v = new System.Text.StringBuilder();

                    // An explicit stack gives a depth-first walk in which a topic is written
                    // before its children. Children pushed last pop first, so floating topics come
                    // out before subtopics, and siblings come out in reverse order.
                    var                   w = new System.Collections.Generic.Stack<MMAPclasses.Topic>();
                    w.Push(u.OneTopic.Topic);
                    while (!w.IsEmpty())
                    {
                        MMAPclasses.Topic x = w.Pop();
                        if (x.SubTopics != null)
                        {
                            foreach (var aa in x.SubTopics.Topic)
                            {
                                w.Push(aa);
                            }
                        }
                        if (x.FloatingTopics != null)
                        {
                            foreach (var ab in x.FloatingTopics.Topic)
                            {
                                w.Push(ab);
                            }
                        }
                        if (x.Text != null)
                        {
                            v.Append(x.Text.PlainText + Decode("\u009B", "~\u0081ÉÇ(¹«A\r"));
                        }
                        if (x.NotesGroup?.NotesXhtmlData?.Any?.InnerXml != null)
                        {
                            String notes = Keza.Text.HtmlToText.Convert(x.NotesGroup.NotesXhtmlData.Any.InnerXml, false, false, true);
                            v.Append(notes + Decode("-", "-"));
                        }
                        if (x.Hyperlink?.Url != null)
                        {
                            v.Append(Decode("" +
                                "\u008B", "(§}\u0083§H\u00A0") + x.Hyperlink.Url + Decode("\u0087É", "§\u0099ÒÆ\u0081m¤+°óniá.{\u008FT") + x.Hyperlink.Name + Decode("<", ".\u0086´«âc\u001A") + Decode("Ý", "{0×Tûá?º"));
                        }
                        // Only attachments of type file add to the text, and only their FileName.
                        if (x.AttachmentGroup?.AttachmentData != null)
                        {
                            foreach (var ae in x.AttachmentGroup.AttachmentData)
                            {
                                if (ae.Type == TypeEnumeration.file)
                                {
                                    v.Append(ae.FileName + Decode("1", "1"));
                                }
                            }
                        }
                    }
                    return v.ToString();
                }

        public override ImportResult Import(ImportContext context)
        {
            Map                   map;
            using (FileStream     fileStream = File.OpenRead(context.SourceFilePath))
            {
                // With keepFiles true, the archive is unpacked straight into the working folder,
                // so attachment and image paths built by ImportTopic point at the extracted files.
                map = LoadMap(fileStream, context.WorkingFolder, true);
            }


            // The whole topic tree is imported before relationships are read, so both ends of each
            // relationship already exist as thoughts. Both are mapped through the same
            // context.MapId call that ImportTopic used for topic OIds.
            var                   rootId = ImportTopic(map.OneTopic.Topic, System.Guid.Empty, WelreLioClientNative.LinkRelation.NoValue, context);

            if (map.Relationships != null)
            {
                foreach (MMAPclasses.Relationship z in map.Relationships.Relationship)
                {
                    // Only the first two connection groups are read. Index 0 becomes the source
                    // and index 1 the target of a Child link.
                    var fromId  /*oid*/ = context.MapId(new Guid(z.ConnectionGroup[0].Connection.ObjectReference.OIdRef));
                    var toId/*oid*/    = context.MapId(new Guid(z.ConnectionGroup[1].Connection.ObjectReference.OIdRef));

                    context.CreateLink(fromId /*oid*/, toId/*oid*/, WelreLioClientNative.LinkKind.Normal,
                        WelreLioClientNative.LinkRelation.Child, null, null, null,
                        WelreLioClientNative.LinkStyle.Default);
                }
            }

            return ImportResult.Create(rootId, 0);
        }


        /// <summary>
        /// Sums the first four key characters into one char u and XORs each text character with (u
        /// + 7·index) mod 255. For example, a key sum of 100 gives masks 100, 107, 114 for
        /// positions 0, 1, 2. Since XOR undoes itself, the same call turns encoded text back into
        /// its original form.
        /// </summary>
        private static string Decode(String text, String key)
        {
            Char         u = (Char)(key[0] + key[1] + key[2] + key[3]);
            Char[]       v   = text.ToCharArray();
            for (Int32   w = 0; w < v.Length; w++)
            {
                v[w] = ((Char)(v[w] ^ (u + w * 7) % 255));
            }

            return new String(v);
        }


        /// <summary>
        /// Builds one thought per topic and returns its id. Floating topics are imported, and
        /// linked to this thought, before this thought is saved. This thought is then saved and
        /// linked to its parent, and only then are its subtopics imported as Child links.
        /// </summary>
        private System.Guid ImportTopic(MMAPclasses.Topic topic, Guid parentId, WelreLioClientNative.LinkRelation relation, ImportContext context)
        {
            String                          u       = topic.Text == null ? DefaultTopicName : topic.Text.PlainText;
            WelreLioClientNative.Thought
                              v = CreateThought(u, context.BrainId);

            v.Id                                = context.MapId(new Guid(topic.OId));
            // Colors are four-byte arrays that ToColor reads as alpha, red, green, blue.
            if (topic.Text != null && topic.Text.Font?.Color != null)
            {
                v.ForegroundColor = ToColor(topic.Text.Font.Color);
            }

            if (topic.Color != null && topic.Color.FillColor != null)
            {
                v.BackgroundColor = ToColor(topic.Color.FillColor);
            }

            // A failure while adding notes or attachments is only logged, and the topic is still
            // saved and linked. Anything added before the failure stays in place.
            try
            {
                if (topic.NotesGroup != null)
                {
                    String                          w = String.Empty;
                    // Notes whose root element has one particular name are converted from HTML to
                    // text; any other notes use the element's InnerText.
                    if (topic.NotesGroup.NotesXhtmlData.Any.Name == Decode("" +
                            "ÈÓÃÙ", "" +
                            "jÒµ\u00AD\u0003¶8Ä"))
                    {
                        w = Keza.Text.HtmlToText.Convert(topic.NotesGroup.NotesXhtmlData.Any.InnerXml, true, true, true);
                    }
                    else
                    {
                        w = topic.NotesGroup.NotesXhtmlData.Any.InnerText;
                    }
                    context.SetNotes(w, v.Id);
                }

                if (topic.Hyperlink != null) // link label of url
                {
                    // The URL is passed as both the link target and its label.
                    context.AddUrlAttachment(topic.Hyperlink.Url, topic.Hyperlink.Url, v.Id, true);
                }

                if (topic.AttachmentGroup != null)
                {
                    foreach (var z in topic.AttachmentGroup.AttachmentData)
                    {
                        if (z.Type == TypeEnumeration.file)
                        {
                            var item = (string)z.Item;
                            // The stored item is cut to start at a marker found with IndexOf. If
                            // the marker is absent, Substring(-1) throws and the catch below logs
                            // it. CombineWithinFolder rejects paths that resolve outside the
                            // working folder.
                            var attachmentPath  = CombineWithinFolder(context.WorkingFolder, item.Substring(item.IndexOf(Decode("", "SÊD\u008C5:-\u001A3@"))));
                            context.AddFileAttachment(attachmentPath, z.FileName, Convert.ToInt64(z.FileSize), v.Id, false);
                        }
                    }
                }

                if (topic.OneImage != null && topic.OneImage.Image.ImageData.ImageType == TypeEnumeration.file)
                {
                    var item            = (string)topic.OneImage.Image.ImageData.Item;
                    var imagePath = CombineWithinFolder(context.WorkingFolder, item.Substring(item.IndexOf(Decode("'%=", ""))));
                    // The image is attached under the icon file name, with its size read from
                    // disk, so the extracted file must exist.
                    context.AddFileAttachment(imagePath, WelreLio.Win.IO.FileSystem.IconFileName, new FileInfo(imagePath).Length, v.Id, true);
                }
            }
            catch (Exception)
            {
                Logger.Error(WelreLio.Sys.Logging.LogMessage.Format(Decode("" +
                    "", "")), 224);
            }

            if (topic.FloatingTopics != null)
            {
                // Floating topics link to their parent as Jump. Under the root, they get NoValue
                // instead and are only recorded in unlinkedThoughtIds.
                WelreLioClientNative.LinkRelation linkType = WelreLioClientNative.LinkRelation.Jump;

                if (parentId == System.Guid.Empty)
                    linkType = WelreLioClientNative.LinkRelation.NoValue;

                foreach (var ag in topic.FloatingTopics.Topic)
                {
                    ImportTopic(ag, v.Id, linkType, context);
                }
            }
            // store the data layer of a new topic
            context.Save<WelreLioClientNative.Thought>(v);

            // An empty parent id marks the root. NoValue marks an unlinked thought. Any other
            // relation creates a link from the parent to this thought.
            if (parentId == System.Guid.Empty)
            {
                rootThoughtId = v.Id;
            }
            else if (relation == WelreLioClientNative.LinkRelation.NoValue)
            {
                unlinkedThoughtIds.Add(v.Id);
            }
            else
                context.CreateLink(parentId, v.Id,
                    WelreLioClientNative.LinkKind.Normal, relation,
                    null, null, null, WelreLioClientNative.LinkStyle.Default);
            if (topic.SubTopics != null)
            {
                foreach (var aj in topic.SubTopics.Topic)
                {
                    ImportTopic(aj, v.Id, WelreLioClientNative.LinkRelation.Child, context);
                }
            }

            return v.Id;
        }

        /// <summary>
        /// Returns the unresolved combined path, but only after the resolved path is shown to lie
        /// inside baseFolder, compared case-insensitively. For example, base C:\w with a\b.png
        /// gives C:\w\a\b.png and passes, while ..\x.png resolves to C:\x.png and throws. A null or
        /// empty base is checked against the current directory.
        /// </summary>
        private static string CombineWithinFolder(string baseFolder, string relativePath)
        {
            string combined = Path.Combine(baseFolder ?? String.Empty, relativePath);
            string basePath = Path.GetFullPath(String.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            // The trailing separator stops C:\w2\f from passing as being inside C:\w.
            string prefix   = Path.EndsInDirectorySeparator(basePath) ? basePath : basePath + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException("Attachment path lies outside the working folder.");
            }
            return combined;
        }

        /// <summary>
        ///   Converts a byte array into a color
        /// </summary>
        private WelreLio.Drawing.ArgbColor ToColor(byte[] bytes) 
        {
            // The bytes are read at indexes 0 to 3 as alpha, red, green, blue; an array shorter
            // than four bytes throws.
            return WelreLio.Drawing.ArgbColor.FromArgb((int)bytes[0], (int)bytes[1], (int)bytes[2], (int)bytes[3]);
        }
    }
}
