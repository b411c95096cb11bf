/*
 * Imports a brain saved as XML into a BrainDatabase in two steps: ReadSource deserializes the
 * whole file into a BrainData object, and Import turns it into thoughts, links, attachments and
 * notes. ReadSource must run first, because Import reads the BrainData that ReadSource keeps in a
 * field. Import handles thoughts, then links, then entries, then notes. Each stored thought and
 * link records its id and kind in a dictionary. Entries look up that dictionary to find their
 * source's kind and to skip sources that were not imported. Literal strings are kept encoded and
 * decoded at run time by Decrypt.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using WelreLio.Sys.Logging;
using WelreLio.Graphics;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Security;
using WelreLio.Core.Notes;
using WelreLio.Core.DataExchange.Converters.BrainXml;
namespace WelreLio.Core.DataExchange.Converters
{
    public class BrainXmlConverter : ImportConverter
    {
        /// <summary>
        /// Set by ReadSource and read by Import; it stays null until ReadSource has run.
        /// </summary>
        private BrainData _brainData;
        /// <summary>
        /// One logger is shared by all instances of the class, named by a string that Decrypt
        /// decodes once at type initialization.
        /// </summary>
        protected static readonly ILogger Log = LogManager.GetLogger(Decrypt("sFP~1+86q%\u0002\u0006\u001E¬ÍñãÿàÔÐÒ\u00A0¦¨³ó§\u0084\u009C\u008Fdz{soW\u0005pK!. \r\u0011/)\u001E\u0016\tãÿàþÐ", "X~bín\u0081K¾±P¨4Ú\u0083\u0085ò"));
        public override string Name
        {
            get
            {
                return Decrypt("AtFhCYV(ml{:$<", "²\u0088jo\x0004");
            }
        }
        public override bool CanImport
        {
            get
            {
                // This converter accepts every import request without checking anything first.
                return true;
            }
        }
        public override string[] FileExtensions
        {
            get
            {
                // Lists exactly one extension, decoded anew on each get.
                return new string[]
                {
                    Decrypt("\u0086ka", "Á>IµªXÞþ±h\u0096")
                };
            }
        }
        public override ImportSource ReadSource(string filePath, string password, System.Guid brainId)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(BrainData));
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // The whole file is loaded into memory at once, and the stream is closed before
                // any import work starts.
                _brainData = (BrainData)xmlSerializer.Deserialize(fileStream);
            }
            // Guid.Parse throws if the brain's Guid attribute is missing or malformed, so a bad
            // file fails here rather than in Import.
            return ImportSource.Create(System.Guid.Parse(_brainData.Brain.Guid), _brainData.Brain.Name, brainId);
        }
        public override ImportResult Import(BrainDatabase brain)
        {
            BrainXmlValueMapper mapper = new BrainXmlValueMapper();
            // Maps each imported thought or link id to its kind. Attachments are later given the
            // kind of their source, and entries whose source id is not a key here are dropped.
            // Dictionary.Add throws if two thoughts or links map to the same id.
            Dictionary<System.Guid, Attachment.SourceObjectType> sourceTypes = new Dictionary<System.Guid, Attachment.SourceObjectType>();
            // Compared as raw strings against each thought's Guid. If no thought matches,
            // Guid.Empty is returned as the home thought.
            string homeThoughtGuid = _brainData.Brain.HomeThoughtGuid;
            System.Guid homeThoughtId = System.Guid.Empty;

            foreach (XmlThought xmlThought in _brainData.Thoughts)
            {
                Thought thought = new Thought();
                thought.BrainId = brain.BrainId;
                thought.Id = brain.MapId(xmlThought.Guid);
                thought.Name = xmlThought.Name;
                // A sentinel colour value means "no colour". Any other value is read as hex and
                // taken as ARGB bits. For example, "FF336699" has its top bit set, so
                // Convert.ToInt32 returns a negative int holding those same bits.
                if (xmlThought.Color != Decrypt("\u0093", "[¿/Y¨`yw"))
                {
                    thought.Color = BrainColor.FromArgb(System.Convert.ToInt32(xmlThought.Color, 16));
                }
                else
                {
                    thought.Color = null;
                }
                thought.Kind = mapper.ToThoughtKind(ParseInt(xmlThought.Kind));
                // Thoughts of kind Type get ThoughtType access, and all other kinds get Normal,
                // with every other access setting left at its empty or zero value.
                thought.Access = new AccessControl(thought.Kind != ThoughtKind.Type ? AccessType.Normal : AccessType.ThoughtType, "", 0, false, false, 0, null);
                thought.CreationDateTime = ParseDate(xmlThought.CreationDateTime);
                thought.ModificationDateTime = ParseDate(xmlThought.ModificationDateTime);
                thought.ForgottenDateTime = ParseNullableDate(xmlThought.ForgottenDateTime);
                thought.Label = xmlThought.Label;
                thought.OriginalLabel = xmlThought.Label;
                brain.Store(thought);
                if (homeThoughtGuid == xmlThought.Guid)
                {
                    homeThoughtId = thought.Id;
                }
                sourceTypes.Add(thought.Id, Attachment.SourceObjectType.Thought);
            }

            foreach (XmlLink xmlLink in _brainData.Links)
            {
                // Links whose State equals the decoded marker are skipped, as are links missing
                // either endpoint, because an endpoint cannot be mapped without its guid.
                if (xmlLink.State == Decrypt("Ë", "m\u0001\u001EnL~<\u0095y%©p1") || string.IsNullOrEmpty(xmlLink.IdA) || string.IsNullOrEmpty(xmlLink.IdB))
                {
                    continue;
                }
                Link link = new Link();
                link.Id = brain.MapId(xmlLink.Guid);
                link.BrainId = brain.BrainId;
                link.Name = xmlLink.Name;
                link.Thickness = ParseInt(xmlLink.Thickness);
                if (xmlLink.Color != Decrypt("G", "Úc6\u00038"))
                {
                    link.Color = BrainColor.FromArgb(System.Convert.ToInt32(xmlLink.Color, 16));
                }
                else
                {
                    link.Color = null;
                }
                link.CreationDateTime = ParseDate(xmlLink.CreationDateTime);
                link.ModificationDateTime = ParseDate(xmlLink.ModificationDateTime);
                if (!string.IsNullOrWhiteSpace(xmlLink.LinkTypeId))
                {
                    link.TypeId = brain.MapId(xmlLink.LinkTypeId);
                }
                // Only "3" and "2" set a direction, giving 5 and 1. Any other value leaves
                // Direction at whatever the new Link holds.
                switch (xmlLink.Direction)
                {
                    case "3":
                        link.Direction = 5;
                        break;
                    case "2":
                        link.Direction = 1;
                        break;
                }
                link.Kind = mapper.ToLinkKind(ParseInt(xmlLink.Kind));
                link.Meaning = mapper.ToLinkMeaning(ParseInt(xmlLink.Meaning));
                link.Relation = mapper.ToLinkRelation(ParseInt(xmlLink.Relation));
                // Parent links are stored reversed as Child links, with the endpoints swapped. If
                // the source direction parses above zero, 2 is added. For example, "3" becomes 5 +
                // 2 = 7 and "2" becomes 1 + 2 = 3.
                if (link.Relation == LinkRelation.Parent)
                {
                    link.ThoughtIdA = brain.MapId(xmlLink.IdB);
                    link.ThoughtIdB = brain.MapId(xmlLink.IdA);
                    link.Relation = LinkRelation.Child;
                    if (ParseInt(xmlLink.Direction) > 0)
                    {
                        link.Direction += 2;
                    }
                }
                else
                {
                    link.ThoughtIdA = brain.MapId(xmlLink.IdA);
                    link.ThoughtIdB = brain.MapId(xmlLink.IdB);
                }
                brain.Store(link);
                sourceTypes.Add(link.Id, Attachment.SourceObjectType.Link);
            }

            // Entries depend on sourceTypes, so they must be handled after thoughts and links. The
            // lookup relies on MapId giving the same id each time it is called with the same guid.
            foreach (XmlEntry xmlEntry in _brainData.Entries)
            {
                Attachment attachment = new Attachment();
                attachment.Id = brain.MapId(xmlEntry.Guid);
                attachment.Type = mapper.ToAttachmentType(ParseInt(xmlEntry.Type));
                attachment.Name = xmlEntry.Name;
                attachment.BrainId = brain.BrainId;
                attachment.Format = xmlEntry.Format;
                attachment.DataLength = ParseLong(xmlEntry.DataLength);
                attachment.SourceId = brain.MapId(xmlEntry.SourceId);
                attachment.CreationDateTime = ParseDate(xmlEntry.CreationDateTime);
                attachment.ModificationDateTime = ParseDate(xmlEntry.ModificationDateTime);
                // Backslashes are normalised only in the stored Location. sourcePath below is
                // still built from the raw Location.
                attachment.Location = mapper.ToLocation(xmlEntry.Location.Replace('\\', '/'), xmlEntry.SourceId);
                if (!sourceTypes.ContainsKey(attachment.SourceId))
                {
                    continue;
                }
                attachment.SourceType = sourceTypes[attachment.SourceId];
                // Source files are resolved relative to the attachments folder named in the XML.
                string sourcePath = Path.Combine(_brainData.Brain.AttachmentsPath, xmlEntry.Location);
                string targetPath = brain.FileStore.GetAttachmentPath(attachment);
                // An entry marked as a file whose source is really a directory is imported as a
                // folder.
                if (Directory.Exists(sourcePath) && attachment.Type == AttachmentType.InternalFile)
                {
                    attachment.Type = AttachmentType.InternalFolder;
                }
                if (attachment.Type == AttachmentType.InternalFolder)
                {
                    FolderImporter.ImportFolder(brain, attachment, sourcePath, false, attachment.SourceId);
                }
                else if (attachment.Type == AttachmentType.InternalFile)
                {
                    // A missing source file drops the entry entirely, so no attachment record is
                    // stored for it.
                    if (!File.Exists(sourcePath))
                    {
                        continue;
                    }
                    // The record is stored before the copy. When the target already exists, only a
                    // warning is logged and the existing file is kept.
                    brain.Store(attachment);
                    if (File.Exists(targetPath))
                    {
                        Log.Warning(LogFormat.Format(Decrypt("ÍçîÀËÇÛØª¿\u009B½ÀÏ\u0095Å\u0081-+tpLB\u000ETP1/0<&F\u0008\u000C\u0012ñýã·ÿÑ\u0096\u0093Áðµ", "¦9âÉ\u0083À"), new object[] { attachment.Id, targetPath }), 169);
                    }
                    else
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                        File.Copy(sourcePath, targetPath);
                    }
                }
                else
                {
                    // Any type other than internal file or folder is stored as a record only, with
                    // no file copied.
                    brain.Store(attachment);
                }
            }

            foreach (XmlNote xmlNote in _brainData.Notes)
            {
                // Only an exactly empty string is skipped; a null Text carries on.
                if (xmlNote.Text == "")
                {
                    continue;
                }
                Attachment note = new Attachment();
                note.Id = brain.MapId(xmlNote.Guid);
                note.Type = AttachmentType.Notes;
                // Each note is attached to its first reference, which is always treated as a
                // thought, so a note with no references throws here.
                note.SourceId = brain.MapId(xmlNote.References[0].Guid);
                note.Name = NoteFiles.GetFileName(NoteType.Html);
                note.Location = NoteFiles.GetFileName(NoteType.Html);
                note.NoteType = NoteType.Html;
                note.SourceType = Attachment.SourceObjectType.Thought;
                note.BrainId = brain.BrainId;
                string text = WebUtility.HtmlDecode(xmlNote.Text);
                text = ConvertNoteText(text, note, null);
                // This is the character count of the converted text, not its size in bytes on
                // disk.
                note.DataLength = text.Length;
                string notePath = brain.FileStore.GetFilePath(note.SourceId, note.Location);
                // An existing note file is never overwritten, and in that case the note record is
                // not stored either.
                if (File.Exists(notePath))
                {
                    Log.Warning(LogFormat.Format(Decrypt("", ""), new object[] { "", note.SourceId }), 202);
                }
                else
                {
                    Log.Debug(LogFormat.Format(Decrypt("ûÍ£¬\u00A0²\u008C\u008EÐ\u0099\u0091rhg;KG\n\u0017Eu1", "+eãDmlÍ÷0Ö"), new object[] { notePath }), 205);
                    Directory.CreateDirectory(Path.GetDirectoryName(notePath));
                    File.WriteAllText(notePath, text);
                    brain.Store(note);
                }
            }
            // Returns the home thought id found in the thought loop, with a fixed second argument
            // of 0.
            return ImportResult.Create(homeThoughtId, 0);
        }
        /// <summary>
        /// Returns 0 for null, empty or unparsable input, so missing enum codes become whatever the
        /// mapper makes of 0.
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
        /// Unlike ParseInt, long.Parse throws on any non-numeric text. Only null or empty input
        /// gives 0.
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
        /// Decodes a string by XOR. Each char at position i is XORed with (s + 7i) % 255, where s
        /// is the sum of the key's first four chars. Keys must have at least four chars, and any
        /// extra chars are ignored. Encoding and decoding are the same operation.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
            }
            return new string(array);
        }
        private System.Nullable<System.DateTime> ParseNullableDate(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return default(System.Nullable<System.DateTime>);
            }
            return new System.Nullable<System.DateTime>(ParseDate(value));
        }
        /// <summary>
        /// Reads a date string that may end with a marker followed by an offset. It returns the
        /// current UTC time when the value is null, when nothing precedes the marker, or when the
        /// date part does not parse.
        /// </summary>
        private System.DateTime ParseDate(string value)
        {
            if (value == null)
            {
                return System.DateTime.UtcNow;
            }
            int num;
            // The text after the last marker is read as an integer, and integer division by 100
            // turns it into whole hours. For example, 530 gives 5, so the minutes are dropped. If
            // the marker is absent, the whole string is tried as the number.
            if (int.TryParse(value.Substring(value.LastIndexOf(Decrypt("\b", "Ø÷I."))+1), out num))
            {
                num /= 100;
            }
            else
            {
                num = 0;
            }
            // The marker and everything after it are cut off. Without a marker, the value is left
            // as it is.
            value = value.LastIndexOf(Decrypt("\b", "Á¥¨8÷\u008b\u0004òÛý¡\u0094°")) < 0 ? value : value.Substring(0, value.LastIndexOf(Decrypt("\b", "Á¥¨8÷\u008b\u0004òÛý¡\u0094°")));
            if (string.IsNullOrEmpty(value))
            {
                return System.DateTime.UtcNow;
            }
            System.DateTime dateTime;
            // The offset is added to the parsed time, so "…marker200" yields the parsed time plus
            // 2 hours.
            if (System.DateTime.TryParse(value, out dateTime))
            {
                dateTime = dateTime.AddHours((double)num);
                return dateTime;
            }
            return System.DateTime.UtcNow;
        }
    }
}
