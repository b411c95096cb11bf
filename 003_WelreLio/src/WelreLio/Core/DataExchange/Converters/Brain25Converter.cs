/*
 * Imports a brain from an XML document into a target brain. Prepare deserializes the file into the
 * document field and returns the header's identity; Import then reads that stored document and
 * walks its thoughts, links, attachments and notes in that order, saving model objects into the
 * brain. Prepare must run first on the same instance, because Import reads only the field it sets.
 * Imported thought and link ids go into a dictionary of source kinds so that attachments can find
 * what they belong to. Text values from the XML pass through small helpers that turn empty or
 * malformed numbers and dates into defaults.
 */
namespace WelreLio.Core.DataExchange.Converters
{
    public class Brain25Converter : BrainConverter
    {
        /// <summary>
        /// Null until Prepare has run, so calling Import first fails on its first access to the
        /// header.
        /// </summary>
        private Brain25Xml.BrainDocument document;
        public override string FormatName
        {
            get
            {
                return Unscramble("", "l\u0091Z\u00915K+p´.");
            }
        }
        public override bool CanImport
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// The seed is the sum of the first four key characters, cast to char, so the key needs at
        /// least four characters. Because % binds tighter than ^, each character is XORed with
        /// (seed + i * 7) % 255; for example, at index 2 the mask is (seed + 14) % 255. An empty
        /// value gives an empty result.
        /// </summary>
        private static string Unscramble(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
        public override string[] Extensions
        {
            get
            {
                // A new one-element array is built on every read, so callers may change it without
                // affecting later reads.
                return new string[] { Unscramble("\u000E\u0010è", "²é\u001D¼½â\u008C½ñ+\u008A\u007F©Eù7Ú$õ") };
            }
        }
        public override ImportInfo Prepare(string fileName, string workingFolder, System.Guid brainId)
        {
            // The file is opened read-only and closed as soon as deserialization ends, before the
            // header is read.
            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(Brain25Xml.BrainDocument));
            using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                document = (Brain25Xml.BrainDocument)xmlSerializer.Deserialize(fs);
            // Guid.Parse throws FormatException on a malformed header guid. The source guid and
            // name are paired with the caller's brainId.
            return ImportInfo.Create(System.Guid.Parse(document.Header.BrainGuid), document.Header.BrainName, brainId);
        }
        public override ImportResult Import(Brain brain)
        {
            // Thoughts and links must be processed before attachments, because the attachment loop
            // looks up sourceTypes to find the kind of each attachment's owner.
            LegacyMapper mapper = new LegacyMapper();
            System.Collections.Generic.Dictionary<System.Guid, Model.Attachment.SourceKind> sourceTypes = new System.Collections.Generic.Dictionary<System.Guid, Model.Attachment.SourceKind>();
            string homeThoughtGuid = document.Header.HomeThoughtGuid;
            // Stays Guid.Empty if no thought's guid equals the header's home guid; it is returned
            // in the result as is.
            System.Guid homeThoughtId = System.Guid.Empty;
            foreach (Brain25Xml.Thought source in document.Thoughts)
            {
                Model.Thought thought = new Model.Thought();
                thought.BrainId = brain.Id;
                thought.Id = brain.ParseGuid(source.Guid);
                thought.Name = source.Name;
                // One specific color string means no color. Any other value is read as hex into an
                // ARGB int; for example, "FFFF0000" wraps to a negative int and still maps.
                // Invalid hex throws and aborts the whole import.
                if (source.Color == Unscramble("d", "í'pÎûJÓÖÝAF£¼à9L£"))
                    thought.Color = null;
                else
                    thought.Color = WelreLio.Drawing.BrainColor.FromArgb(System.Convert.ToInt32(source.Color, 16));
                thought.Kind = mapper.ToThoughtKind(ToInt(source.Kind));
                // Tag thoughts get Tag display mode and every other kind gets Normal. The
                // remaining display options are fixed defaults.
                thought.Display = new Model.ThoughtDisplay.Options(thought.Kind != Model.ThoughtKind.Tag ? Model.DisplayMode.Normal : Model.DisplayMode.Tag, "", 0, false, false, 0, null);
                thought.CreationDateTime = ToDateTime(source.CreationDateTime);
                thought.ModificationDateTime = ToDateTime(source.ModificationDateTime);
                thought.ForgottenDateTime = ToNullableDateTime(source.ForgottenDateTime);
                thought.Label = source.Label;
                thought.OriginalLabel = source.Label;
                brain.Save<Model.Thought>(thought);
                if (homeThoughtGuid == source.Guid)
                    homeThoughtId = thought.Id;
                // Dictionary.Add throws if two thoughts share an id.
                sourceTypes.Add(thought.Id, Model.Attachment.SourceKind.Thought);
            }
            foreach (Brain25Xml.Link source in document.Links)
            {
                // Links with one particular status, or with either endpoint id missing, are
                // skipped. This also keeps them out of sourceTypes, so their attachments are
                // dropped later.
                if (source.Status != Unscramble("d", "öÞµÉä=»_\u008E5ÙB") && !string.IsNullOrEmpty(source.IdA) && !string.IsNullOrEmpty(source.IdB))
                {
                    Model.Link link = new Model.Link();
                    link.Id = brain.ParseGuid(source.Guid);
                    link.BrainId = brain.Id;
                    link.Name = source.Name;
                    link.Thickness = ToInt(source.Thickness);
                    if (source.Color == Unscramble("\u0097", "\u0090ëÎ\\Î\u00ADÒá"))
                        link.Color = null;
                    else
                        link.Color = WelreLio.Drawing.BrainColor.FromArgb(System.Convert.ToInt32(source.Color, 16));
                    link.CreationDateTime = ToDateTime(source.CreationDateTime);
                    link.ModificationDateTime = ToDateTime(source.ModificationDateTime);
                    if (!string.IsNullOrWhiteSpace(source.TypeGuid))
                        link.TypeId = brain.ParseGuid(source.TypeGuid);
                    // Only "2" and "3" set a direction. Any other value leaves Direction as the
                    // new Link set it.
                    switch (source.Dir)
                    {
                        case "2":
                            link.Direction = 1;
                            break;
                        case "3":
                            link.Direction = 5;
                            break;
                    }
                    link.Kind = mapper.ToLinkKind(ToInt(source.Kind));
                    link.Meaning = mapper.ToLinkMeaning(ToInt(source.Meaning));
                    link.Relation = mapper.ToLinkRelation(ToInt(source.Relation));
                    // Parent links are stored in reverse as Child links: the endpoints are swapped
                    // and, when Dir parses above zero, the direction is raised by 2. For example,
                    // Dir "2" gives 1 and then 3, and Dir "3" gives 5 and then 7.
                    if (link.Relation == Model.LinkRelation.Parent)
                    {
                        link.ThoughtIdA = brain.ParseGuid(source.IdB);
                        link.ThoughtIdB = brain.ParseGuid(source.IdA);
                        link.Relation = Model.LinkRelation.Child;
                        if (ToInt(source.Dir) > 0)
                            link.Direction += 2;
                    }
                    else
                    {
                        link.ThoughtIdA = brain.ParseGuid(source.IdA);
                        link.ThoughtIdB = brain.ParseGuid(source.IdB);
                    }
                    brain.Save<Model.Link>(link);
                    // Throws on a duplicate id, including a link id that equals a thought id.
                    sourceTypes.Add(link.Id, Model.Attachment.SourceKind.Link);
                }
            }
            foreach (Brain25Xml.Attachment source in document.Attachments)
            {
                Model.Attachment attachment = new Model.Attachment();
                attachment.Id = brain.ParseGuid(source.Guid);
                attachment.Type = mapper.ToAttachmentType(ToInt(source.Type));
                attachment.Name = source.Name;
                attachment.BrainId = brain.Id;
                attachment.Format = source.Format;
                attachment.DataLength = ToLong(source.DataLength);
                attachment.SourceId = brain.ParseGuid(source.SourceGuid);
                attachment.CreationDateTime = ToDateTime(source.CreationDateTime);
                attachment.ModificationDateTime = ToDateTime(source.ModificationDateTime);
                // The mapped Location uses forward slashes, while sourcePath below combines the
                // root folder with the raw Location.
                attachment.Location = mapper.ToLocation(source.Location.Replace('\\', '/'), source.SourceGuid);
                // Attachments whose owner was not imported, such as those on a skipped link, are
                // dropped before anything is saved or copied.
                if (!sourceTypes.ContainsKey(attachment.SourceId))
                    continue;
                attachment.SourceType = sourceTypes[attachment.SourceId];
                string sourcePath = System.IO.Path.Combine(document.Header.RootFolder, source.Location);
                string targetPath = brain.Files.GetAttachmentPath(attachment);
                // A location that exists on disk as a directory is reclassified from file to
                // folder. It is then handed to FolderImporter and not saved here.
                if (System.IO.Directory.Exists(sourcePath) && attachment.Type == Model.AttachmentType.InternalFile)
                    attachment.Type = Model.AttachmentType.InternalFolder;
                if (attachment.Type == Model.AttachmentType.InternalFolder)
                    FolderImporter.Import(brain, attachment, sourcePath, false, attachment.SourceId);
                else if (attachment.Type == Model.AttachmentType.InternalFile)
                {
                    // If the source file is missing, the attachment is skipped and not saved at
                    // all.
                    if (!System.IO.File.Exists(sourcePath))
                        continue;
                    // The record is saved before the copy. When the target file already exists,
                    // only a warning is logged and the existing file is kept.
                    brain.Save<Model.Attachment>(attachment);
                    if (System.IO.File.Exists(targetPath))
                        Log.Warn(WelreLio.Sys.Logging.LogText.Format(Unscramble("5\u000FöèóÿóÀÂÇó¥èç\u00ADí\u0099ÂÒ\u009Fhdj6|HYWX$>n0$\n\u0019\u0005\u000B_çù®»Ù\u0098Í", "VÖYíTäÅXZ,ÑfµÌ5÷"), new object[] { attachment.Id, targetPath }), 179);
                    else
                    {
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
                        System.IO.File.Copy(sourcePath, targetPath);
                    }
                }
                else
                    brain.Save<Model.Attachment>(attachment);
            }
            foreach (Brain25Xml.Note note in document.Notes)
            {
                // Notes with empty text are skipped. Each note is tied to the first entry in
                // Sources, which throws if that list is empty, and is always marked as belonging
                // to a thought.
                if (note.Text != "")
                {
                    Model.Attachment attachment = new Model.Attachment();
                    attachment.Id = brain.ParseGuid(note.Guid);
                    attachment.Type = Model.AttachmentType.Note;
                    attachment.SourceId = brain.ParseGuid(note.Sources[0].Guid);
                    attachment.Name = Notes.NoteFileNames.Get(Model.NoteType.Html);
                    attachment.Location = Notes.NoteFileNames.Get(Model.NoteType.Html);
                    attachment.NoteType = Model.NoteType.Html;
                    attachment.SourceType = Model.Attachment.SourceKind.Thought;
                    attachment.BrainId = brain.Id;
                    // The text is HTML-decoded before further processing. DataLength then counts
                    // the characters of the processed text, not bytes.
                    string text = System.Net.WebUtility.HtmlDecode(note.Text);
                    text = ProcessNoteText(text, attachment, null);
                    attachment.DataLength = text.Length;
                    string notePath = brain.Files.GetFilePath(attachment.SourceId, attachment.Location);
                    // When a note file already exists, a warning is logged and neither the file
                    // nor the attachment is written.
                    if (System.IO.File.Exists(notePath))
                        Log.Warn(WelreLio.Sys.Logging.LogText.Format(Unscramble("dR^YU +%=\u007F\u0008\u0002\0\u001E¢ò\u00A0ê¾ÃÃÁ\u009A¨¼ª»ý\u009FÚ\u008FÙh{/txMEU\u0019)  :.\u0006\u000E_", "\u000F:°&"), new object[] { "", attachment.SourceId }), 212);
                    else
                    {
                        Log.Info(WelreLio.Sys.Logging.LogText.Format(Unscramble("", ""), new object[] { notePath }), 215);
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(notePath));
                        System.IO.File.WriteAllText(notePath, text);
                        brain.Save<Model.Attachment>(attachment);
                    }
                }
            }
            // The second value is always 0 here.
            return ImportResult.Create(homeThoughtId, 0);
        }
        /// <summary>
        /// Null, empty or unparseable text gives 0, so a bad number never stops the import.
        /// </summary>
        private int ToInt(string value)
        {
            if (string.IsNullOrEmpty(value))
                return 0;
            int retour;
            if (int.TryParse(value, out retour))
                return retour;
            return 0;
        }
        /// <summary>
        /// Unlike ToInt, this uses long.Parse, so non-empty malformed text throws FormatException;
        /// only null or empty gives 0.
        /// </summary>
        private long ToLong(string value)
        {
            if (!string.IsNullOrEmpty(value))
                return long.Parse(value);
            return 0;
        }
        /// <summary>
        /// Only null or empty gives null. Other text goes to ToDateTime, which falls back to the
        /// current UTC time, so unparseable text yields now and not null.
        /// </summary>
        private System.DateTime? ToNullableDateTime(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            return ToDateTime(value);
        }
        /// <summary>
        /// Null, text that is empty after trimming, and unparseable text all give DateTime.UtcNow.
        /// </summary>
        private System.DateTime ToDateTime(string value)
        {
            if (value == null)
                return System.DateTime.UtcNow;
            int hours;
            // The part after the last separator is read as an offset in hundreds and divided by
            // 100 to get whole hours: "0200" gives 2 and "-0530" gives -5, since integer division
            // drops the minutes. With no separator, LastIndexOf returns -1, so the whole string is
            // tried, which normally fails and gives 0 hours.
            if (int.TryParse(value.Substring(value.LastIndexOf(Unscramble("\u0088", "9nÐP²æ^M")) + 1), out hours))
                hours /= 100;
            else
                hours = 0;
            // Trims the text at the last occurrence of a marker, if it has one, before the date is
            // parsed.
            value = value.LastIndexOf(Unscramble("o", "áïÌ\u0090ÖÒ{ð?ïZe")) < 0 ? value : value.Substring(0, value.LastIndexOf(Unscramble("o", "áïÌ\u0090ÖÒ{ð?ïZe")));
            if (string.IsNullOrEmpty(value))
                return System.DateTime.UtcNow;
            System.DateTime returnValue;
            if (System.DateTime.TryParse(value, out returnValue))
            {
                // The parsed date is shifted by the offset hours read above.
                returnValue = returnValue.AddHours(hours);
                return returnValue;
            }
            return System.DateTime.UtcNow;
        }
        /// <summary>
        /// The logger is created when the type initializes, and all instances share it.
        /// </summary>
        protected static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Unscramble("º\u009D\u0099FyspN\tmZN&d\u00159+\u0007(\u000C\u0018êèþðû\u008BïÜÔ·\u00AD½¢¸\u0096\u0098Ü»sifxEigqV.1+'(\u0006\u0018", "\u0081h`¤}.="));
    }
}
