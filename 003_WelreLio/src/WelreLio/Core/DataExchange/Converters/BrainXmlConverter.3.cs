/*
 * Loads a brain XML file into a deserialized object graph and then copies its thoughts, links,
 * attachments and note entries into an import context as model objects. ReadSource has to run
 * before Import, because Import reads only the `_brainData` that ReadSource stored. Import works
 * in a fixed order: thoughts, then links, then attachments, then entries. Along the way it fills a
 * dictionary that maps each imported thought or link id to its kind, and attachments use that
 * dictionary to find their owner. Attachment files are copied from the source file root and notes
 * are written as HTML files. The result carries the id of the thought matching the file's home
 * thought guid.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using WelreLio.Core.Model;
using WelreLio;
using WelreLio.Drawing;
using WelreLio.Core.Notes;
using WelreLio.Foundation.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    public class BrainXmlConverter : ConverterBase
    {
        /// <summary>
        /// The logger name comes from DecodeString when the type is initialized, and the logger
        /// receives the warnings and the info message written during Import.
        /// </summary>
        protected static readonly ILogger Log = LogManager.GetLogger(DecodeString("", "\u0013x\u001Bå\u00AD0ÐCÏ´"));

        /// <summary>
        /// Assigned by ReadSource and read by every loop in Import, so Import depends on a prior
        /// ReadSource call on the same instance.
        /// </summary>
        private BrainXml.BrainData _brainData;

        public override string DisplayName
        {
            get
            {
                return DecodeString("Y|~`[Q^Pets\u0002,$", "");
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
                return new string[]
                {
                    DecodeString("´¾¶", "ïà|\u007F")
                };
            }
        }

        /// <summary>
        /// The whole file is deserialized in one pass, with DTD processing ignored and no
        /// XmlResolver, so no DTD is processed and no external references are resolved.
        /// </summary>
        public override ImportSourceInfo ReadSource(string filePath, string options, Guid brainId)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(BrainXml.BrainData));
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                this._brainData = (BrainXml.BrainData)serializer.Deserialize(reader);
            }
            // Guid.Parse throws a FormatException if the file's source guid is not a valid GUID.
            return ImportSourceInfo.FromSource(Guid.Parse(this._brainData.Source.guid), this._brainData.Source.name, brainId);
        }

        public override ImportResult Import(ImportContext context)
        {
            BrainXmlValueMapper mapper = new BrainXmlValueMapper();
            // Keys are mapped ids. Dictionary.Add throws if two thoughts or links map to the same
            // id.
            Dictionary<Guid, Attachment.SourceKind> sourceTypes = new Dictionary<Guid, Attachment.SourceKind>();
            string homeThoughtGuid = this._brainData.Source.homeThoughtGuid;
            // Remains Guid.Empty when no thought's guid equals homeThoughtGuid, and that empty id
            // is what gets returned.
            Guid homeThoughtId = Guid.Empty;
            foreach (BrainXml.Thought current in this._brainData.Thoughts)
            {
                Thought thought = new Thought();
                thought.BrainId = context.BrainId;
                thought.Id = context.MapId(current.guid);
                thought.Name = current.name;
                // When the color matches the sentinel string it becomes null; otherwise it is read
                // as hex, so for example "FF0000" becomes 16711680. A non-hex value makes
                // Convert.ToInt32 throw.
                thought.Color = ((!(current.color == DecodeString("Ü", "L¾\u0082_BìÔV\u009A\t5Î"))) ? new ArgbColor?(ArgbColor.FromRgb(Convert.ToInt32(current.color, 16))) : null);
                // ParseInt turns a missing or non-numeric isType into 0 before mapping.
                thought.Kind = mapper.ToThoughtKind(this.ParseInt(current.isType));
                // Only tag-kind thoughts get the tag shape; every other kind gets the normal
                // shape.
                thought.Appearance = new ThoughtStyles.Appearance((thought.Kind != ThoughtKind.Tag) ? ThoughtShape.Normal : ThoughtShape.Tag, "", 0, false, false, 0, null);
                thought.CreationDateTime = this.ParseDate(current.creationDateTime);
                // The modification time comes from realModificationDateTime, not from a plain
                // modification field.
                thought.ModificationDateTime = this.ParseDate(current.realModificationDateTime);
                // Left null when the source has no forgotten date.
                thought.ForgottenDateTime = this.ParseNullableDate(current.forgottenDateTime);
                thought.Label = current.label;
                thought.DisplayLabel = current.label;
                context.Add<Thought>(thought);
                // This is an ordinal, case-sensitive string comparison of the raw guid texts.
                if (homeThoughtGuid == current.guid)
                {
                    homeThoughtId = thought.Id;
                }
                sourceTypes.Add(thought.Id, Attachment.SourceKind.Thought);
            }
            foreach (BrainXml.Link current2 in this._brainData.Links)
            {
                // Links that match the backward sentinel are skipped, and so are links missing
                // either endpoint. Their ids never enter sourceTypes, so attachments on them are
                // dropped later.
                if (!(current2.isBackward == DecodeString("X", "ºaõW\u0099\u0088>¯")) && !string.IsNullOrEmpty(current2.idA) && !string.IsNullOrEmpty(current2.idB))
                {
                    Link link = new Link();
                    link.Id = context.MapId(current2.guid);
                    link.BrainId = context.BrainId;
                    link.Name = current2.name;
                    link.Thickness = this.ParseInt(current2.thickness);
                    link.Color = ((!(current2.color == DecodeString("\u009F", "¼<Ua\u0082HIïn\u009Bì"))) ? new ArgbColor?(ArgbColor.FromRgb(Convert.ToInt32(current2.color, 16))) : null);
                    link.CreationDateTime = this.ParseDate(current2.creationDateTime);
                    link.ModificationDateTime = this.ParseDate(current2.modificationDateTime);
                    if (!string.IsNullOrWhiteSpace(current2.linkTypeID))
                    {
                        link.TypeId = new Guid?(context.MapId(current2.linkTypeID));
                    }
                    // Strength "3" gives Direction 5 and "2" gives 1. Any other strength leaves
                    // Direction at its default.
                    switch (current2.strength)
                    {
                        case "3":
                            link.Direction = 5;
                            break;
                        case "2":
                            link.Direction = 1;
                            break;
                    }
                    link.Kind = mapper.ToLinkKind(this.ParseInt(current2.isType));
                    link.Meaning = mapper.ToLinkMeaning(this.ParseInt(current2.meaning));
                    link.Relation = mapper.ToLinkRelation(this.ParseInt(current2.dir));
                    // Parent links are stored reversed: the endpoints are swapped and the relation
                    // becomes Child. A positive strength then adds 2, so strength "3" gives 5 + 2
                    // = 7 and "2" gives 1 + 2 = 3.
                    if (link.Relation == LinkRelation.Parent)
                    {
                        link.ThoughtIdA = context.MapId(current2.idB);
                        link.ThoughtIdB = context.MapId(current2.idA);
                        link.Relation = LinkRelation.Child;
                        if (this.ParseInt(current2.strength) > 0)
                        {
                            link.Direction += 2;
                        }
                    }
                    else
                    {
                        link.ThoughtIdA = context.MapId(current2.idA);
                        link.ThoughtIdB = context.MapId(current2.idB);
                    }
                    context.Add<Link>(link);
                    // This happens only for links actually added, so attachments can resolve their
                    // SourceType.
                    sourceTypes.Add(link.Id, Attachment.SourceKind.Link);
                }
            }
            foreach (BrainXml.Attachment current3 in this._brainData.Attachments)
            {
                Attachment attachment = new Attachment();
                attachment.Id = context.MapId(current3.guid);
                attachment.Type = mapper.ToAttachmentType(this.ParseInt(current3.attachmentType));
                attachment.Name = current3.name;
                attachment.BrainId = context.BrainId;
                attachment.Format = current3.format;
                // Unlike ParseInt, ParseLong throws on non-numeric or overflowing text.
                attachment.DataLength = this.ParseLong(current3.dataLength);
                attachment.SourceId = context.MapId(current3.objectID);
                attachment.CreationDateTime = this.ParseDate(current3.creationDateTime);
                attachment.ModificationDateTime = this.ParseDate(current3.modificationDateTime);
                // Backslashes become forward slashes for the stored location, and the owning
                // object id is passed alongside.
                attachment.Location = mapper.ToAttachmentLocation(current3.location.Replace('\\', '/'), current3.objectID);
                // An attachment is dropped when its owner is not an imported thought or link.
                if (!sourceTypes.ContainsKey(attachment.SourceId))
                {
                    continue;
                }
                attachment.SourceType = sourceTypes[attachment.SourceId];
                // The disk path uses the raw location, with its original separators, under the
                // file's root.
                string path = Path.Combine(this._brainData.Source.fileRoot, current3.location);
                string targetPath = context.Files.GetAttachmentPath(attachment);
                // An internal-file attachment whose path is really a directory is handled as a
                // folder instead.
                if (Directory.Exists(path) && attachment.Type == AttachmentType.InternalFile)
                {
                    attachment.Type = AttachmentType.InternalFolder;
                }
                if (attachment.Type == AttachmentType.InternalFolder)
                {
                    // The folder importer receives the context and the owner id, and this method
                    // does not call context.Add for the attachment itself.
                    FolderImporter.ImportFolder(context, attachment, path, false, attachment.SourceId);
                }
                else if (attachment.Type == AttachmentType.InternalFile)
                {
                    // A missing source file means the attachment is skipped entirely and never
                    // added.
                    if (!File.Exists(path))
                    {
                        continue;
                    }
                    context.Add<Attachment>(attachment);
                    // When the target already exists, the attachment is still added and the
                    // existing file is left unchanged. The warning logs the attachment id and the
                    // target path.
                    if (File.Exists(targetPath))
                    {
                        Log.Warn(LogText.Format(DecodeString("\u0083½¤¶½\u008D\u0081\u0096\u0094v@t76^\u001CN\u0013a.&:8D\n\u001E\u000Båæêì¼ÆÒØËËµíµ¯ØÉ\u008BÆ\u0083", "Ä:c`^I\u0082IP"), new object[]
                        {
                            attachment.Id,
                            targetPath
                        }), 169);
                    }
                    else
                    {
                        // The target directory is created first because File.Copy does not create
                        // folders. Without an overwrite flag, File.Copy would throw on an existing
                        // target.
                        Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                        File.Copy(path, targetPath);
                    }
                }
                else
                {
                    // Attachments of any other type are added without any file work.
                    context.Add<Attachment>(attachment);
                }
            }
            foreach (BrainXml.Entry current4 in this._brainData.Entries)
            {
                // Only entries whose body is exactly "" are skipped.
                if (!(current4.body == ""))
                {
                    Attachment note = new Attachment();
                    note.Id = context.MapId(current4.guid);
                    note.Type = AttachmentType.Note;
                    // The note is attached to the first entry object only, and its SourceType is
                    // fixed to Thought without checking sourceTypes.
                    note.SourceId = context.MapId(current4.EntryObjects[0].objectID);
                    note.Name = NoteFileNames.GetName(NoteType.Html);
                    note.Location = NoteFileNames.GetName(NoteType.Html);
                    note.NoteType = NoteType.Html;
                    note.SourceType = Attachment.SourceKind.Thought;
                    note.BrainId = context.BrainId;
                    // The body is HTML-decoded before conversion. DataLength then counts the
                    // characters of the converted text, not the bytes written.
                    string body = WebUtility.HtmlDecode(current4.body);
                    body = this.ConvertNoteContent(body, note, null);
                    note.DataLength = (long)body.Length;
                    string notePath = context.Files.GetNotePath(note);
                    // When a note file already exists, a warning is logged and the note is neither
                    // written nor added.
                    if (File.Exists(notePath))
                    {
                        Log.Warn(LogText.Format(DecodeString("µ\u008Dpkgv}WO\u0011VP2(t R\u0014P\u0011\u0011÷¬úîÄÅ\u008FÍ\u008C¹ë»ªÀ\u0085\u008B\u009C\u0092c+{~NH\\PXm", ";Áß\u0015tÎ\u0007¿"), new object[]
                        {
                            "",
                            note.SourceId
                        }), 202);
                    }
                    else
                    {
                        Log.Info(LogText.Format(DecodeString("QkEFZ\\R$j?7+\u0003\u001ET\u0012ì³°ì®Ø", "áöSåIE"), new object[]
                        {
                            notePath
                        }), 205);
                        // The note is added to the context only after its file has been written.
                        Directory.CreateDirectory(Path.GetDirectoryName(notePath));
                        File.WriteAllText(notePath, body);
                        context.Add<Attachment>(note);
                    }
                }
            }
            // Returns the home thought id, which may be Guid.Empty.
            return ImportResult.Create(homeThoughtId, 0);
        }

        /// <summary>
        /// The key value c is the sum of the first four key characters. Each character is XORed
        /// with (c + 7i) % 255, so for example with c = 10 and i = 2 the mask is 24. Because XOR
        /// reverses itself, applying the same key again restores the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
            }
            return new string(array);
        }

        /// <summary>
        /// Null, empty, non-numeric and overflowing text all yield 0, so "12" gives 12 and "x"
        /// gives 0.
        /// </summary>
        private int ParseInt(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }
            int result;
            if (int.TryParse(value, out result))
            {
                return result;
            }
            return 0;
        }

        /// <summary>
        /// Only null or empty text returns 0. Any other text goes to long.Parse, which throws on
        /// bad input.
        /// </summary>
        private long ParseLong(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return long.Parse(value);
            }
            return 0L;
        }

        /// <summary>
        /// Null or empty text means there is no date; anything else goes through ParseDate.
        /// </summary>
        private DateTime? ParseNullableDate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return default(DateTime?);
            }
            return new DateTime?(this.ParseDate(value));
        }

        /// <summary>
        /// Null text, text that becomes empty after trimming, and unparseable text all fall back to
        /// the current UTC time.
        /// </summary>
        private DateTime ParseDate(string value)
        {
            if (value == null)
            {
                return DateTime.UtcNow;
            }
            int hours;
            // The digits after the last separator are read as an integer and divided by 100 using
            // integer division, so "530" adds 5 hours. If the separator is absent, LastIndexOf
            // returns -1 and the whole string is tried as the integer.
            if (int.TryParse(value.Substring(value.LastIndexOf(DecodeString("W", "")) + 1), out hours))
            {
                hours /= 100;
            }
            else
            {
                hours = 0;
            }
            // The value is cut at the last occurrence of the second separator. If that separator
            // is absent, the whole value is kept.
            value = value.LastIndexOf(DecodeString("o", "")) < 0 ? value : value.Substring(0, value.LastIndexOf(DecodeString("o", "")));
            if (string.IsNullOrEmpty(value))
            {
                return DateTime.UtcNow;
            }
            DateTime result;
            // DateTime.TryParse uses the current culture, so the same text can parse differently
            // on different machines.
            if (DateTime.TryParse(value, out result))
            {
                // The offset read earlier is added here, so a suffix of 200 shifts the parsed time
                // by 2 hours.
                result = result.AddHours((double)hours);
                return result;
            }
            return DateTime.UtcNow;
        }
    }
}
