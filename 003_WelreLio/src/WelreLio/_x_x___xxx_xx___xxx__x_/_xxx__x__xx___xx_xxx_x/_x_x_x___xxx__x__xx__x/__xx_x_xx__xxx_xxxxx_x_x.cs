/*
 * Imports a map document from a folder into the program's thought graph. _xx___xx__x___x_x_xxxx_x
 * calls a helper with two context values, reads a fixed-named XML file from the context folder,
 * and deserializes it into MMAPclasses.Map. It then walks the topic tree recursively through
 * ImportTopic, starting at the root with an empty parent id. Relationships are linked only after
 * that walk, so both of their endpoints already exist. ImportTopic writes rootId and unlinkedIds
 * as instance state during the walk, and nothing here clears unlinkedIds between imports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ___x___xxx_x_x__x_____x_ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using char_t = System.Char;

namespace WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x._x_x_x___xxx__x__xx__x
{
    public class __xx_x_xx__xxx_xxxxx_x_x : ______x_x_xx____xx_____
    {
        /// <summary>
        /// Set by ImportTopic for the topic imported with an empty parent id, which is the root
        /// topic passed in by _xx___xx__x___x_x_xxxx_x.
        /// </summary>
        private System.Guid rootId;

        /// <summary>
        /// Shared logger, created once per type from a decoded name; ImportTopic's catch block is
        /// its only caller here.
        /// </summary>
        protected static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger _x_xx_x__x_x_xx_x_x__x = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x._x___xx__x___x_xx_xx__x(DecodeString("\u0015 *\u0014/\u0005\u0002\u001CWÃèüð²çËÅÙú¾®¼º\u008C\u008E\u0095Ù½icb~P]UEMk\u0001>;\u0011+\0\u0018\u000BáùæüÒ", ""));

        /// <summary>
        /// Name given to a thought whose topic has no Text element.
        /// </summary>
        private static readonly string defaultTopicName = DecodeString("úÚÌª©", "");

        /// <summary>
        /// File name joined to the context folder to locate the XML document that is deserialized.
        /// </summary>
        private static readonly string documentFileName = DecodeString("¨\u009C\u0099wduyj\u000BT^V", "");

        public override string __xxx_xxx_x_xx___x_x_xxx { get { return DecodeString("", "n·ô#l\u008E\u009EZxÀ"); } }

        /// <summary>
        /// Constant true for every instance.
        /// </summary>
        public override bool _x_____xx___xxxxxxx___ { get { return true; } }

        /// <summary>
        /// A new one-element array is built on every get, so callers may change it without
        /// affecting later reads.
        /// </summary>
        public override string[] __x_x______xx_____xx_ { get { return new string[] { DecodeString("", "í-×ñ¸") }; } }

        /// <summary>
        /// Decode an encrypted string with given seed.
        /// </summary>
        /// <param name="encrypted">Encrypted string to decode.</param>
        /// <param name="key">Key whose first four characters form the seed.</param>
        /// <returns>Decrypted string.</returns>
        private static string DecodeString(string encrypted, string key)
        {
            // The four characters are added as ints, and the char cast wraps the sum to 16 bits.
            char_t seed = (char_t)(key[0] + key[1] + key[2] + key[3]);
            char_t[] data = encrypted.ToCharArray();
            // loop over characters in string
            for (int i = 0; i < data.Length; i++)
            {
                // decrypt the character
                data[i] = (char_t)(data[i] ^ (seed + i * 7) % 255);
            }

            return new string(data);
        }

        /// <summary>
        /// Builds a descriptor with a fresh Guid, a name taken from filePath without its folder or
        /// extension (for example "maps/plan.xml" gives "plan"), and brainId.
        /// </summary>
        public override ___xx___x__x____xx___x_x _x___x__x_xxxxxxx_xxxx__(string filePath, string title, System.Guid brainId)
        {
            return ___xx___x__x____xx___x_x.__xx_____xx__x_x_x_xx_xx(System.Guid.NewGuid(), System.IO.Path.GetFileNameWithoutExtension(filePath), brainId);
        }

        public override _x__x___x____x_x_xx___xx _xx___xx__x___x_x_xxxx_x(___x_xx_x__xx_x_x_xx_xx context)
        {
            // Runs before the XML is opened, so anything it places in the context folder can be
            // read below.
            WelreLio.___x_xx_x___xx__x__x.__xx____x__xxxx_x_x_x_._x__xxx____x__x__x__x(context._xxx__x__xx_xxxxx____x__, context.____xx___x__xx_x_xx_xx, false);
            MMAPclasses.Map map;
            // Read the xml into structures
            using (System.IO.FileStream fs = new System.IO.FileStream(System.IO.Path.Combine(context.____xx___x__xx_x_xx_xx, documentFileName), System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                // The using block disposes the stream once deserialization finishes, before any
                // topic is walked.
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(MMAPclasses.Map));
                map = (MMAPclasses.Map)serializer.Deserialize(fs);
            }
            // An empty parent id with relation Unknown makes ImportTopic store the root in rootId
            // instead of linking it to anything.
            System.Guid rootTopicId = ImportTopic(map.OneTopic.Topic, System.Guid.Empty, ___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_.Unknown, context);

            // The relationships section is optional, and when it is null only the tree links are
            // created.
            if (map.Relationships != null)
            {
                foreach (MMAPclasses.Relationship relationship in map.Relationships.Relationship)
                {
                    // Each endpoint id is remapped through the same context call that ImportTopic
                    // uses for topic ids, so it resolves to the imported thought. Index 0 is the
                    // source, index 1 is the target, and a relationship needs at least two
                    // connection groups.
                    System.Guid fromId = context.__x_xx___x_x__xx__xx(new System.Guid(relationship.ConnectionGroup[0].Connection.ObjectReference.OIdRef));
                    System.Guid toId = context.__x_xx___x_x__xx__xx(new System.Guid(relationship.ConnectionGroup[1].Connection.ObjectReference.OIdRef));

                    // Every cross-link is stored as a Normal, Child-type link with the default
                    // trailing option.
                    context.__x_____xxxxx_x__xx_xx__(fromId, toId, ___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_.Normal, ___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_.Child, null, null, null, ___x___xxx_x_x__x_____x_.__x__xx__x______x__xx_xx.Default);
                }
            }
            // Returns a result built from the root topic's id and zero.
            return _x__x___x____x_x_xx___xx._x_xx__x__x__xx__x__x___(rootTopicId, 0);
        }

        /// <summary>
        /// Order per topic: create the thought and remap its id, copy colors, import extras,
        /// recurse into floating topics, register the thought, link it to its parent, then recurse
        /// into subtopics. Floating topics are therefore processed before their parent is
        /// registered, and subtopics after.
        /// </summary>
        private System.Guid ImportTopic(MMAPclasses.Topic topic, System.Guid parentId, ___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_ relation, ___x_xx_x__xx_x_x_xx_xx context)
        {
            // A missing Text element falls back to defaultTopicName.
            string name = topic.Text == null ? defaultTopicName : topic.Text.PlainText;
            ___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ thought = _x_xxxxxx_xx_x__xxxx_x(name, context._x_x_x___x__xxxx_);
            ((___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)thought).Id = context.__x_xx___x_x__xx__xx(new System.Guid(topic.OId));
            // The ?. guards a missing Font, so the text color is copied only when both Text and
            // Font.Color exist.
            if (topic.Text != null && topic.Text.Font?.Color != null)
            {
                thought._x____xx_____x___x_xxxx_ = ToColor(topic.Text.Font.Color);
            }

            // The fill color is copied only when both Color and FillColor are present.
            if (topic.Color != null && topic.Color.FillColor != null)
            {
                thought._____x_x___x__x_x_x__x = ToColor(topic.Color.FillColor);
            }

            // Any exception among notes, hyperlink, attachments and image stops the rest of this
            // block for this topic, but the thought is still registered, linked and its subtopics
            // imported. For example, a failing first attachment skips later attachments and the
            // image.
            try
            {
                // Import notes
                if (topic.NotesGroup != null)
                {
                    // The notes are passed as the inner XML of the XHTML notes element.
                    context.__x_xxxx_x_x_xxx____(
                        topic.NotesGroup.NotesXhtmlData.Any.InnerXml.ToString(),
                        ((___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)thought).Id);
                }

                //Import hyperlink
                if (topic.Hyperlink != null)
                {
                    // The URL is passed both as the target and as the display value.
                    context.___xx_xx_xx___xx__x_x_x(
                        topic.Hyperlink.Url, topic.Hyperlink.Url,
                        ((___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)thought).Id, true);
                }

                //Import attachments
                if (topic.AttachmentGroup != null)
                {
                    foreach (MMAPclasses.AttachmentData attachment in topic.AttachmentGroup.AttachmentData)
                    {
                        // Only attachments stored as file names are imported; other data types are
                        // skipped.
                        if (attachment.Type == MMAPclasses.DataType.filename)
                        {
                            string attachmentPath = (string)attachment.Item;
                            // The relative part starts at the marker's position. If the marker is
                            // absent, IndexOf returns -1, Substring throws, and the catch below
                            // handles it.
                            string fullPath = System.IO.Path.Combine(context.____xx___x__xx_x_xx_xx, attachmentPath.Substring(attachmentPath.IndexOf(DecodeString("kyy", "\u000BG\u0008®\u000Cû\u0090"))));
                            // Attachments that resolve outside the context folder, for example
                            // through "..", are skipped, and the loop moves on to the next
                            // attachment.
                            if (!IsInsideFolder(context.____xx___x__xx_x_xx_xx, fullPath))
                            {
                                continue;
                            }
                            // The size comes from the document's FileSize text, not from disk; the
                            // final argument is false here and true for images.
                            context.__x_xxxxx_x____xxxx_xxx_(fullPath, attachment.FileName, System.Convert.ToInt64(attachment.FileSize), ((___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)thought).Id, false);
                        }
                    }
                }

                // Import images
                if (topic.OneImage != null && topic.OneImage.Image.ImageData.ImageType == MMAPclasses.DataType.filename)
                {
                    string imagePath = (string)topic.OneImage.Image.ImageData.Item;
                    string fullImagePath = System.IO.Path.Combine(context.____xx___x__xx_x_xx_xx, imagePath.Substring(imagePath.IndexOf(DecodeString("¿\u008D\u0085", ""))));
                    if (IsInsideFolder(context.____xx___x__xx_x_xx_xx, fullImagePath))
                    {
                        // The length is read from disk, so a missing file throws
                        // FileNotFoundException, which the catch below handles.
                        context.__x_xxxxx_x____xxxx_xxx_(fullImagePath, WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_._x_xxx_xxx______xx____x_, new System.IO.FileInfo(fullImagePath).Length, ((___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)thought).Id, true);
                    }
                }
            }
            catch (System.Exception)
            {
                // Logs a fixed decoded message; the caught exception itself is not passed to the
                // logger.
                _x_xx_x__x_x_xx_x_x__x.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(DecodeString("hTU//5x<\t\u0003\u0002\u001Eðýùùù\u0085ÃÝßá§©ö©\u008C\u008EÒ\u0097n|je2E_FX#* 0(\u0010D", "")));
            }

            // Import children
            if (topic.FloatingTopics != null)
            {
                // Floating topics under a non-root topic are linked with a Floating relation.
                ___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_ floatingRelation = ___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_.Floating;
                if (parentId == System.Guid.Empty)
                {
                    // Floating topics of the root get Unknown instead, so in the recursive call
                    // they go to unlinkedIds rather than being linked.
                    floatingRelation = ___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_.Unknown;
                }
                foreach (MMAPclasses.Topic floatingTopic in topic.FloatingTopics.Topic)
                {
                    ImportTopic(floatingTopic, ((___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)thought).Id, floatingRelation, context);
                }
            }

            // Registers the thought with the context before any link to it is created at 229.
            context._____xx_xxxxxxx_xxxx__xx<___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(thought);

            // Only the root call passes Guid.Empty, because every recursive call passes a thought
            // id.
            if (parentId == System.Guid.Empty)
            {
                rootId = ((___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)thought).Id;
            }
            else if (relation == ___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_.Unknown)
            {
                unlinkedIds.Add(((___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)thought).Id);
            }
            else
            {
                // Links the parent to this thought with the relation chosen by the caller: Child
                // for subtopics, Floating for floating topics.
                context.__x_____xxxxx_x__xx_xx__(
                parentId, ((___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)thought).Id, ___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_.Normal,
                    relation, null, null, null, ___x___xxx_x_x__x_____x_.__x__xx__x______x__xx_xx.Default);
            }

            // Import Subtopics
            if (topic.SubTopics != null)
            {
                // Subtopics always use the Child relation, whatever relation this topic had.
                foreach (MMAPclasses.Topic subTopic in topic.SubTopics.Topic)
                {
                    ImportTopic(subTopic, ((___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)thought).Id, ___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_.Child, context);
                }
            }

            return ((___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)thought).Id;
        }

        /// <summary>
        /// Checks whether path resolves inside folder. An empty folder means the current directory.
        /// A separator is appended so that "C:\data" does not match "C:\data2\x". The comparison is
        /// ordinal and ignores case.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!System.IO.Path.EndsInDirectorySeparator(baseFull))
            {
                baseFull += System.IO.Path.DirectorySeparatorChar;
            }
            string full = System.IO.Path.GetFullPath(path);
            return full.StartsWith(baseFull, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Passes the first four bytes in array order as ints, so the array needs at least four
        /// elements.
        /// </summary>
        private WelreLio._x_xxx_xx_x___xx_xx_x_xx._xx_x_x__x_x__x__xxx___ ToColor(byte[] argb)
        {
            return WelreLio._x_xxx_xx_x___xx_xx_x_xx._xx_x_x__x_x__x__xxx___.____xx_x___xx_xx__x_xxxx((int)argb[0], (int)argb[1], (int)argb[2], (int)argb[3]);
        }

        /// <summary>
        /// Ids of non-root topics imported with relation Unknown, which are the root's floating
        /// topics.
        /// </summary>
        private System.Collections.Generic.List<System.Guid> unlinkedIds = new System.Collections.Generic.List<System.Guid>();

    }
}
