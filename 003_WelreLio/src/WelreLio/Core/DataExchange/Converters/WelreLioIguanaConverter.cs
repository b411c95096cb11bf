/*
 * Reads an XML brain export into memory and then recreates its thoughts, links, attachments and
 * notes as WelreLio model entities in a target brain. GetBrain must run first, because it fills
 * the brainData field that ImportFromWelreLioFile reads from start to end. The import walks four
 * collections in a fixed order: thoughts, then links, then attachments, then notes. It records
 * each saved thought and link id in a dictionary, and attachments use that dictionary to find
 * their owner. Source ids are remapped through context.GetItemId, and every entity is handed to
 * context.MarkForSave rather than written directly, except for the attachment and note files that
 * are copied or written to disk.
 */
namespace WelreLio.Core.DataExchange.Converters
{
    public class WelreLioIguanaConverter : Converter
    {
        /// <summary>
        /// Filled by GetBrain and read throughout ImportFromWelreLioFile, so it holds the last file
        /// deserialized by this instance.
        /// </summary>
        private WelreLio.Core.DataExchange.Converters.IguanaXml.IguanaBrain brainData;

        public override string FormatName
        {
            get
            {
                return DecodeString("qDVx3)&8}\\K*4Ì", "\u008A+µ¹¡ß\nþtËmd¿\u0080\u009FR");
            }
        }

        public override bool Local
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
                // A single-element array, so the converter offers exactly one extension.
                return new string[]{DecodeString("hzr", "Úà°£º")};
            }
        }

        /// <summary>
        /// Deserializes the whole file into brainData, then reports the brain's stored id and name
        /// alongside the caller's brainId; Guid.Parse throws if the stored id is not a valid GUID.
        /// </summary>
        public override ImportedBrainInfo GetBrain(string fileName, string tempDirectory, System.Guid brainId)
        {
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(WelreLio.Core.DataExchange.Converters.IguanaXml.IguanaBrain));
            using (System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read)) {
                brainData = (WelreLio.Core.DataExchange.Converters.IguanaXml.IguanaBrain)serializer.Deserialize(stream);
            }
            return ImportedBrainInfo.Create(System.Guid.Parse(brainData.BrainInfo.BrainId), brainData.BrainInfo.Name, brainId);
        }

        public override ImportResult ImportFromWelreLioFile(ImportContext context)
        {
            ValueMapper mapper = new ValueMapper();
            // Maps each imported thought and link id to its kind, so the attachment pass can set
            // SourceType and drop attachments whose source was not imported. Dictionary.Add throws
            // on a repeated id.
            System.Collections.Generic.Dictionary<System.Guid, WelreLio.Core.Model.Attachment.SourceItemType> sourceTypes = new System.Collections.Generic.Dictionary<System.Guid, WelreLio.Core.Model.Attachment.SourceItemType>();
            string homeThoughtGuid = brainData.BrainInfo.HomeThoughtId;
            // Stays Guid.Empty if no thought's Guid equals the home thought id, and that empty
            // value is what the result then carries.
            System.Guid homeThoughtId = System.Guid.Empty;
            foreach (WelreLio.Core.DataExchange.Converters.IguanaXml.IguanaThought thoughtData in brainData.Thoughts) {
                WelreLio.Core.Model.Thought thought = new WelreLio.Core.Model.Thought();
                ((WelreLio.Core.Model.IBrainEntity)thought).BrainId = context.BrainId;
                ((WelreLio.Core.Model.IEntity)thought).Id = context.GetItemId(thoughtData.Guid);
                thought.Name = thoughtData.Name;
                System.Nullable<WelreLio.Drawing.Color> thoughtColor;
                // Any other value is read as a hexadecimal integer, so "FF0000" becomes 16711680
                // before Color.FromHex; a non-hex string makes Convert.ToInt32 throw.
                if (thoughtData.Color != DecodeString("a", "Þ.Ðsd")) {
                    thoughtColor = new System.Nullable<WelreLio.Drawing.Color>(WelreLio.Drawing.Color.FromHex(System.Convert.ToInt32(thoughtData.Color, 16)));
                } else {
                    thoughtColor = null;
                }
                thought.Color = thoughtColor;
                thought.Kind = mapper.ConvertThoughtKind(ParseInt(thoughtData.Kind));
                // Tag-kind thoughts get the Tag shape and all others the Normal shape, and the
                // remaining style settings start empty or zero.
                thought.Style = new WelreLio.Core.Model.ThoughtStyle.Settings(thought.Kind != WelreLio.Core.Model.ThoughtKind.Tag ? WelreLio.Core.Model.ThoughtShape.Normal : WelreLio.Core.Model.ThoughtShape.Tag, "", 0, false, false, 0, (string)null);
                ((WelreLio.Core.Model.IBrainEntity)thought).CreationDateTime = ParseDate(thoughtData.CreationDateTime);
                ((WelreLio.Core.Model.IBrainEntity)thought).ModificationDateTime = ParseDate(thoughtData.ModificationDateTime);
                thought.ForgottenDateTime = ParseOptionalDate(thoughtData.ForgottenDateTime);
                thought.Label = thoughtData.Label;
                // The search label is seeded with the same text as the display label.
                thought.SearchLabel = thoughtData.Label;
                context.MarkForSave<WelreLio.Core.Model.Thought>(thought);
                if (homeThoughtGuid == thoughtData.Guid) {
                    homeThoughtId = ((WelreLio.Core.Model.IEntity)thought).Id;
                }
                sourceTypes.Add(((WelreLio.Core.Model.IEntity)thought).Id, WelreLio.Core.Model.Attachment.SourceItemType.Thought);
            }
            // A link is imported only when both endpoint ids are present and its state differs
            // from the decoded marker.
            foreach (WelreLio.Core.DataExchange.Converters.IguanaXml.IguanaLink linkData in brainData.Links) {
                if (linkData.State != DecodeString("ñ", "") && !string.IsNullOrEmpty(linkData.IdA) && !string.IsNullOrEmpty(linkData.IdB)) {
                    WelreLio.Core.Model.ThoughtLink link = new WelreLio.Core.Model.ThoughtLink();
                    ((WelreLio.Core.Model.IEntity)link).Id = context.GetItemId(linkData.Guid);
                    ((WelreLio.Core.Model.IBrainEntity)link).BrainId = context.BrainId;
                    link.Name = linkData.Name;
                    link.Thickness = ParseInt(linkData.Thickness);
                    System.Nullable<WelreLio.Drawing.Color> linkColor;
                    if (linkData.Color != DecodeString("ß", "Þ\u0006©a\u0087ç²¸Ë")) {
                        linkColor = new System.Nullable<WelreLio.Drawing.Color>(WelreLio.Drawing.Color.FromHex(System.Convert.ToInt32(linkData.Color, 16)));
                    } else {
                        linkColor = null;
                    }
                    link.Color = linkColor;
                    ((WelreLio.Core.Model.IBrainEntity)link).CreationDateTime = ParseDate(linkData.CreationDateTime);
                    ((WelreLio.Core.Model.IBrainEntity)link).ModificationDateTime = ParseDate(linkData.ModificationDateTime);
                    if (!string.IsNullOrWhiteSpace(linkData.TypeId)) {
                        link.TypeId = new System.Nullable<System.Guid>(context.GetItemId(linkData.TypeId));
                    }
                    // Only "3" and "2" set a direction (5 and 1). Any other value leaves Direction
                    // at whatever the new ThoughtLink already holds.
                    switch (linkData.Direction) {
                    case "3":
                        link.Direction = 5;
                        break;
                    case "2":
                        link.Direction = 1;
                        break;
                    }
                    link.Kind = mapper.ConvertLinkKind(ParseInt(linkData.Kind));
                    link.Meaning = mapper.ConvertLinkMeaning(ParseInt(linkData.Meaning));
                    link.Relation = mapper.ConvertLinkRelation(ParseInt(linkData.Relation));
                    // Parent links are stored as Child links with their ends swapped, so A is
                    // always the parent side afterwards. For example, a link from X to Y with
                    // relation Parent becomes Y to X with relation Child, and a direction of "3"
                    // becomes 5 + 2 = 7.
                    if (link.Relation == WelreLio.Core.Model.LinkRelation.Parent) {
                        link.ThoughtIdA = context.GetItemId(linkData.IdB);
                        link.ThoughtIdB = context.GetItemId(linkData.IdA);
                        link.Relation = WelreLio.Core.Model.LinkRelation.Child;
                        // This tests the raw number and not the switch above, so a positive
                        // direction such as "1", which the switch ignores, still gets 2 added.
                        if (ParseInt(linkData.Direction) > 0) {
                            link.Direction += 2;
                        }
                    } else {
                        link.ThoughtIdA = context.GetItemId(linkData.IdA);
                        link.ThoughtIdB = context.GetItemId(linkData.IdB);
                    }
                    context.MarkForSave<WelreLio.Core.Model.ThoughtLink>(link);
                    sourceTypes.Add(((WelreLio.Core.Model.IEntity)link).Id, WelreLio.Core.Model.Attachment.SourceItemType.Link);
                }
            }
            foreach (WelreLio.Core.DataExchange.Converters.IguanaXml.IguanaAttachment attachmentData in brainData.Attachments) {
                WelreLio.Core.Model.Attachment attachment = new WelreLio.Core.Model.Attachment();
                ((WelreLio.Core.Model.IEntity)attachment).Id = context.GetItemId(attachmentData.Guid);
                attachment.Type = mapper.ConvertAttachmentType(ParseInt(attachmentData.Type));
                attachment.Name = attachmentData.Name;
                ((WelreLio.Core.Model.IBrainEntity)attachment).BrainId = context.BrainId;
                attachment.Format = attachmentData.Format;
                attachment.DataLength = ParseLong(attachmentData.DataLength);
                attachment.SourceId = context.GetItemId(attachmentData.SourceId);
                ((WelreLio.Core.Model.IBrainEntity)attachment).CreationDateTime = ParseDate(attachmentData.CreationDateTime);
                ((WelreLio.Core.Model.IBrainEntity)attachment).ModificationDateTime = ParseDate(attachmentData.ModificationDateTime);
                // The model location uses forward slashes, while sourcePath below combines the
                // original location text with the data directory.
                attachment.Location = mapper.ConvertLocation(attachmentData.Location.Replace('\\', '/'), attachmentData.SourceId);
                // Attachments whose source is neither an imported thought nor an imported link are
                // skipped without being saved.
                if (!sourceTypes.ContainsKey(attachment.SourceId)) {
                    continue;
                }
                attachment.SourceType = sourceTypes[attachment.SourceId];
                string sourcePath = System.IO.Path.Combine(brainData.BrainInfo.DataDirectory, attachmentData.Location);
                string targetPath = context.Storage.GetAttachmentPath(attachment);
                // An attachment marked as an internal file whose source path is really a folder is
                // switched to a directory import.
                if (System.IO.Directory.Exists(sourcePath) && attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFile) {
                    attachment.Type = WelreLio.Core.Model.AttachmentType.InternalDirectory;
                }
                if (attachment.Type == WelreLio.Core.Model.AttachmentType.InternalDirectory) {
                    AttachmentImporter.ImportDirectory(context, attachment, sourcePath, false, attachment.SourceId);
                } else if (attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFile) {
                    // A missing source file drops the attachment entirely, so no record exists
                    // without its file.
                    if (!System.IO.File.Exists(sourcePath)) {
                        continue;
                    }
                    context.MarkForSave<WelreLio.Core.Model.Attachment>(attachment);
                    // An existing target file is kept and only logged, yet the attachment record
                    // is still saved and points at that existing file.
                    if (System.IO.File.Exists(targetPath)) {
                        Logger.Warn(WelreLio.Sys.Logging.LogText.Format(DecodeString("ÅÿæøÃÏÃÐÒ·\u0083µø÷\u009DÝ\u0089Ò#lxtz\u0006LXI'(4.~\0\u0014\u001A\tõû¯÷é\u009E\u008BÉ\u0088½", "\u00A0)\u00873flóì$E\u0097"), new object[]{((WelreLio.Core.Model.IEntity)attachment).Id, targetPath}), 169);
                    } else {
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
                        System.IO.File.Copy(sourcePath, targetPath);
                    }
                } else {
                    // Other attachment types, such as links to external locations, carry no file
                    // to copy and are saved as records only.
                    context.MarkForSave<WelreLio.Core.Model.Attachment>(attachment);
                }
            }
            foreach (WelreLio.Core.DataExchange.Converters.IguanaXml.IguanaNote noteData in brainData.Notes) {
                // Notes with empty content produce no attachment.
                if (noteData.Content != "") {
                    WelreLio.Core.Model.Attachment note = new WelreLio.Core.Model.Attachment();
                    ((WelreLio.Core.Model.IEntity)note).Id = context.GetItemId(noteData.Guid);
                    note.Type = WelreLio.Core.Model.AttachmentType.Notes;
                    // Only the first listed source is used; a note with no sources makes the
                    // indexer throw.
                    note.SourceId = context.GetItemId(noteData.Sources[0].Guid);
                    note.Name = WelreLio.Core.Notes.NoteFileNames.GetFileName(WelreLio.Core.Model.NoteType.Markdown);
                    note.Location = WelreLio.Core.Notes.NoteFileNames.GetFileName(WelreLio.Core.Model.NoteType.Markdown);
                    note.NoteType = WelreLio.Core.Model.NoteType.Markdown;
                    note.SourceType = WelreLio.Core.Model.Attachment.SourceItemType.Thought;
                    ((WelreLio.Core.Model.IBrainEntity)note).BrainId = context.BrainId;
                    // Entities are decoded first so that ConvertNoteHtml receives real markup, and
                    // its result is the text written to disk.
                    string noteText = System.Net.WebUtility.HtmlDecode(noteData.Content);
                    noteText = ConvertNoteHtml(noteText, note, null);
                    // DataLength is the character count of the converted text.
                    note.DataLength = noteText.Length;
                    string notePath = context.Storage.GetAttachmentFullPath(note.SourceId, note.Location);
                    // When a note file already exists at that path, this note is neither written
                    // nor saved, so an existing note on the thought wins.
                    if (System.IO.File.Exists(notePath)) {
                        Logger.Warn(WelreLio.Sys.Logging.LogText.Format(DecodeString("", "\u000C®s\u0098A\u007Fb'µ"), new object[]{"", note.SourceId}), 202);
                    } else {
                        Logger.Info(WelreLio.Sys.Logging.LogText.Format(DecodeString("", ""), new object[]{notePath}), 205);
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(notePath));
                        System.IO.File.WriteAllText(notePath, noteText);
                        context.MarkForSave<WelreLio.Core.Model.Attachment>(note);
                    }
                }
            }
            // Reports the home thought found during the thought pass, or Guid.Empty when none
            // matched.
            return ImportResult.Create(homeThoughtId, 0);
        }

        /// <summary>
        /// Returns 0 for null, empty or non-numeric input, so unknown kind codes reach the mapper
        /// as 0.
        /// </summary>
        private int ParseInt(string value)
        {
            if (string.IsNullOrEmpty(value)) {
                return 0;
            }
            int result;
            if (int.TryParse(value, out result)) {
                return result;
            }
            return 0;
        }

        /// <summary>
        /// Unlike ParseInt, this uses long.Parse, so non-numeric text throws FormatException; only
        /// null or empty gives 0.
        /// </summary>
        private long ParseLong(string value)
        {
            if (!string.IsNullOrEmpty(value)) {
                return long.Parse(value);
            }
            return 0L;
        }

        /// <summary>
        /// Null or empty means "not set" and yields null; any other text goes through ParseDate,
        /// which never fails and falls back to the current UTC time.
        /// </summary>
        private System.Nullable<System.DateTime> ParseOptionalDate(string value)
        {
            if (string.IsNullOrEmpty(value)) {
                return default(System.Nullable<System.DateTime>);
            }
            return new System.Nullable<System.DateTime>(ParseDate(value));
        }

        /// <summary>
        /// Reads an optional trailing numeric offset, cuts the string at the last decoded
        /// separator, parses what remains, and shifts it by whole hours. A null, empty or
        /// unparseable value gives DateTime.UtcNow, so imported entities always get a timestamp.
        /// </summary>
        private System.DateTime ParseDate(string value)
        {
            if (value == null) {
                return System.DateTime.UtcNow;
            }
            int offsetHours;
            // The text after the last marker is parsed as the offset; when the marker is absent,
            // LastIndexOf returns -1 and the whole string is tried.
            if (int.TryParse(value.Substring(value.LastIndexOf(DecodeString("À", "\u0096Ü\u00A0l\u008E¹3ü")) + 1), out offsetHours)) {
                // Integer division keeps only the hour part, so 530 becomes 5 hours and the
                // minutes are dropped.
                offsetHours /= 100;
            } else {
                offsetHours = 0;
            }
            // Without the separator the value is parsed unchanged; with it, everything from the
            // last separator onwards is removed.
            value = value.LastIndexOf(DecodeString("\u009A", "\u0093¿Y.Ñ¬i\u0081\u00A0")) < 0 ? value : value.Substring(0, value.LastIndexOf(DecodeString("\u009A", "\u0093¿Y.Ñ¬i\u0081\u00A0")));
            if (string.IsNullOrEmpty(value)) {
                return System.DateTime.UtcNow;
            }
            System.DateTime date;
            if (System.DateTime.TryParse(value, out date)) {
                // The offset is added to the parsed local value, and DateTime.TryParse's
                // interpretation of the remaining text decides the kind.
                date = date.AddHours(offsetHours);
                return date;
            }
            return System.DateTime.UtcNow;
        }

        /// <summary>
        /// Builds a seed from the sum of the key's first four characters, so the key needs at least
        /// four characters or indexing throws. Each character is then XORed with (seed + 7 × index)
        /// mod 255. Applying it twice with the same key restores the input, and the output is
        /// always as long as text.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++) {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        public WelreLioIguanaConverter()
        {
        }

        /// <summary>
        /// Initialized from a decoded name when the class is first used, and shared by all
        /// instances.
        /// </summary>
        protected static readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(DecodeString("", ""));
    }
}
