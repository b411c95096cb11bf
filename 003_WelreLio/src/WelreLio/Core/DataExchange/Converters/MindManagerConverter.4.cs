/*
 * Imports a zipped mind map into a brain through an ImportContext. Import extracts the archive
 * into the working directory and deserializes its main XML document into an MMAPclasses.Map. It
 * then walks the topic tree recursively from the central topic, turning each topic into a thought
 * with colours, notes, links and attachments. Finally it adds one link per cross relationship. The
 * instance keeps rootThoughtId and floatingThoughtIds as it imports, so each import should use a
 * fresh converter.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using WelreLio;
using WelreLio.Core.Model;
using WelreLio.Drawing;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    public class MindManagerConverter : ConverterBase
    {
        // private member
        private Guid rootThoughtId = Guid.Empty;

        public override string Name
        {
            get { return Unscramble("VKGTz_+-4?\u0013", ""); }
        }

        public override bool CanImport
        {
            get { return true; }
        }

        public override string[] FileExtensions
        {
            get { return new string[] { Unscramble(" 9:\u0012", "Cðw¡7U\u008DM\u009F") }; }
        }


        public override BrainInfo CreateBrainInfo(string sourcePath, string targetPath, Guid ownerId)
        {
            return BrainInfo.Create(Guid.NewGuid(),
                          System.IO.Path.GetFileNameWithoutExtension(sourcePath),
                          ownerId);
        }

        public override ImportResult Import(ImportContext context)
        {
            // Extraction must come first, because the XML document and any local attachment or
            // image paths are read from the working directory.
            WelreLio.Sys.ZipArchiveHelper.ExtractToDirectory(context.SourceFilePath, context.WorkingDirectory, false);

            MMAPclasses.Map map;
            Guid storeId;
            // FileMode.Open throws if the extracted archive has no document of that name.
            using (System.IO.FileStream fs = new System.IO.FileStream(System.IO.Path.Combine(context.WorkingDirectory, DocumentFileName), System.IO.FileMode.Open))
            {
                var serializer = new XmlSerializer(typeof(MMAPclasses.Map));
                map = (MMAPclasses.Map)serializer.Deserialize(fs);
            }

            // The central topic gets an empty parent and relation None, so ImportTopic records it
            // as the root, and its id becomes the result's store id.
            storeId = ImportTopic(map.OneTopic.Topic, Guid.Empty, ThoughtRelation.None, context);

            if (map.Relationships != null)
            {
                foreach (var rel in map.Relationships.Relationship)
                {
                    // Connection group 0 is taken as the source and group 1 as the target. Both
                    // are passed through the same context.MapId call that ImportTopic uses for
                    // topic OIds.
                    var sourceId = context.MapId(new Guid(rel.ConnectionGroup[0].Connection.ObjectReference.OIdRef));
                    var targetId = context.MapId(new Guid(rel.ConnectionGroup[1].Connection.ObjectReference.OIdRef));

                    context.CreateLink(sourceId, targetId, LinkKind.Normal, ThoughtRelation.Child, null, null, null, LinkDirection.OneWay);
                }
            }

            return ImportResult.Create(storeId, 0);
        }

        private Guid ImportTopic(MMAPclasses.Topic topic, Guid parentId, ThoughtRelation relation, ImportContext context)
        {
            // A topic without a Text element gets the default name.
            string name = topic.Text == null ? DefaultThoughtName : topic.Text.PlainText;
            var thought  = CreateThought( name, context.BrainId );

            thought.Id = context.MapId(new Guid(topic.OId));

            if ((topic.Text != null) && (topic.Text.Font?.Color != null))
            {
                thought.ForegroundColor = ToColor(topic.Text.Font.Color);
            }

            if ((topic.Color != null) && (topic.Color.FillColor != null))
            {
                thought.BackgroundColor = ToColor(topic.Color.FillColor);
            }

            // Notes and attachments are guarded as one block. The first failure skips the rest of
            // this block for the topic and is logged, but the thought is still saved and linked
            // below.
            try
            {
                if (topic.NotesGroup != null)
                {
                    context.SetNotes(topic.NotesGroup.NotesXhtmlData.Any.InnerXml.ToString(), thought.Id);
                }
                if (topic.Hyperlink != null)
                {
                    context.AddUrlAttachment(topic.Hyperlink.Url, topic.Hyperlink.Url, thought.Id, true);
                }
                if (topic.AttachmentGroup != null)
                {
                    foreach (var attachemnt in topic.AttachmentGroup.AttachmentData)
                    {
                        if (attachemnt.Type == MMAPclasses.AttachmentDataType.Local)
                        {
                            string path = (string)attachemnt.Item;
                            // The stored path is cut at the first occurrence of a marker string,
                            // and the remainder is joined to the working directory. If the marker
                            // is absent, IndexOf returns -1 and Substring throws, which ends up in
                            // the catch block.
                            string fullPath = System.IO.Path.Combine(context.WorkingDirectory, path.Substring(path.IndexOf(Unscramble("\u007FME", ""))));

                            // Paths that resolve outside the working directory, for example
                            // through "..", are skipped rather than attached.
                            if (!IsInsideDirectory(context.WorkingDirectory, fullPath))
                            {
                                continue;
                            }

                            context.AddFileAttachment(fullPath, attachemnt.FileName, Convert.ToInt64(attachemnt.FileSize), thought.Id, false);
                        }
                    }
                }
                if (topic.OneImage != null)
                {
                    if (topic.OneImage.Image.ImageData.ImageType == MMAPclasses.AttachmentDataType.Local)
                    {
                        string path = (string)topic.OneImage.Image.ImageData.Item;
                        string fullPath = System.IO.Path.Combine(context.WorkingDirectory, path.Substring(path.IndexOf(Unscramble("<\u000C\u0002", "¶µL¥öÏÍïU\u009B"))));

                        if (IsInsideDirectory(context.WorkingDirectory, fullPath))
                        {
                            // A local image becomes the thought's icon attachment. Its size is
                            // read from the extracted file rather than from the document.
                            context.AddFileAttachment(fullPath, BrainFiles.Names.ThoughtIcon, new System.IO.FileInfo(fullPath).Length, thought.Id, true);
                        }
                    }
                }
            }
            catch (Exception)
            {
                Log.Error(LogFormatter.Format(Unscramble("ãÍÚÖ¤¬ïµ²\u008A\u009D\u0097\u008Buaaq=KEW\u0019/!n!4\u0006J\u001F\u0017\u000Bãþ»úÖÝÑÔÓ«©§©Ï", ",ÞÖÃG0:<4\u0096çu\u0089G`°%òÈ"), Array.Empty<object>()), 145);
            }

            if (topic.FloatingTopics != null)
            {
                // Floating topics under the central topic get relation None, so they are only
                // collected in floatingThoughtIds. Those under any other topic are linked to it as
                // Jump.
                var floatingRelation = ThoughtRelation.Jump; 
                if (parentId == Guid.Empty)
                {
                    floatingRelation = ThoughtRelation.None;
                }

                foreach (var floatingTopic in topic.FloatingTopics.Topic)
                {
                    ImportTopic(floatingTopic, thought.Id, floatingRelation, context);
                }
            }

            // Floating topics are imported before this save, and subtopics after it.
            context.Save(thought);

            // An empty parent marks the root. Relation None with a parent marks a floating topic.
            // Any other relation yields a one-way link from the parent.
            if (parentId == Guid.Empty)
            {
                rootThoughtId = thought.Id;
            }
            else if (relation == ThoughtRelation.None)
            {
                floatingThoughtIds.Add(thought.Id);
            }
            else
            {
                context.CreateLink(parentId, thought.Id, LinkKind.Normal, relation, null, null, null, LinkDirection.OneWay);
            }

            if (topic.SubTopics != null)
            {
                foreach (var subTopic in topic.SubTopics.Topic)
                {
                    ImportTopic(subTopic, thought.Id, ThoughtRelation.Child, context);
                }
            }

            return thought.Id;
        }

        private static bool IsInsideDirectory(string baseDirectory, string path)
        {
            // The base gets a trailing separator so that a sibling such as "/tmp/wx/a" cannot pass
            // a prefix test against "/tmp/w". "/tmp/w/../x" resolves to "/tmp/x" and is rejected.
            // The comparison is ordinal and therefore case-sensitive.
            string basePath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
            if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                basePath += System.IO.Path.DirectorySeparatorChar;
            }
            return System.IO.Path.GetFullPath(path).StartsWith(basePath, StringComparison.Ordinal);
        }

        private ArgbColor ToColor(byte[] argb)
        {
            // Needs at least four bytes. Bytes 0 to 3 are passed to FromArgb in order, and this
            // call sits outside the guarded block.
            return ArgbColor.FromArgb((int)argb[0], (int)argb[1], (int)argb[2], (int)argb[3]);
        }


        private static string Unscramble(string text, string seed)
        {
            // The key is the sum of the first four seed characters, truncated to a char.
            char key = (char)(seed[0] +
                           seed[1] +
                           seed[2] +
                           seed[3]);

            char[] chars = text.ToCharArray();
            for (int j = 0; j < chars.Length; j++)
            {
                // Each character is XORed with a mask that grows by 7 per position, modulo 255.
                // For key 100 the masks are 100, 107, 114 and so on. Applying the same key again
                // restores the text.
                chars[j] = (char)(chars[j] ^ ((key + j * 7) % 255));
            }

            return new string(chars);
        }



        /// <summary>
        /// Filled during ImportTopic with ids of floating topics that have no link to any parent.
        /// </summary>
        private List<Guid> floatingThoughtIds = new List<Guid>();

        protected static readonly ILogger Log = LogManager.GetLogger(Unscramble("i,.\u0010+\u0001\u000E\0[?ìøô¶ÛÇÙÕþºª¸¶°\u0082\u0089Ý¹mgfrlQIAIo\u0005\"7-'\u0004\u001C\u000Fåõúðî", "\u008CÖýÛ¶EÁ\u0080>ëþ#"));
        private static readonly string DefaultThoughtName = Unscramble("øÜÊ¨«", "");
        private static readonly string DocumentFileName = Unscramble("9ëèçôÅÉÚ\u009BÄ®¦", "ïõLK¤\u008Br\\");
    }
}
