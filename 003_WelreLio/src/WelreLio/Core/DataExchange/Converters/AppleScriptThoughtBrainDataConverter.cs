/*
 * Imports a brain from an XML file: OpenSource deserializes the whole file into a BrainData graph
 * held in _brainData, and Import then reads that graph, so OpenSource must run first on the same
 * instance. Import makes four passes in a fixed order: thoughts, links, attachments, then note
 * entries. Thought and link ids are recorded in a shared dictionary so that attachments can find
 * the entity type they belong to, and attachments whose owner was never recorded are dropped.
 * Files and notes are copied into the context's file store, and the id of the home thought is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using WelreLio.Core.DataExchange.Converters.AppleScript;
using WelreLio.Core.Model;
using WelreLio.Core.Notes;
using WelreLio.Graphics;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    public class AppleScriptThoughtBrainDataConverter : BrainDataConverter
    {
        /// <summary>
        /// Filled by OpenSource and read by every pass of Import; null until OpenSource has run.
        /// </summary>
        private BrainData _brainData;

        /// <summary>
        /// Built by DecodeString on every read, so no value is cached.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return DecodeString("", "ÀM¢¶hã8u¶»5ð¸D\u0084·ÈÂ");
            }
        }

        private static string DecodeString(string encoded, string key)
        {
            // Only the first four key characters are used, summed and truncated to a char, so a
            // key shorter than four characters throws IndexOutOfRangeException.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                // The % binds before ^, so each character is XORed with (seed + 7*i) mod 255; for
                // a seed of 100 the character at index 2 is XORed with 114. Running the method
                // again with the same key restores the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        public override bool SupportsImport
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Exactly one extension is reported, produced by DecodeString.
        /// </summary>
        public override string[] FileExtensions
        {
            get
            {
                return new string[] { DecodeString("\u008B\u0097n", "\u0087\u009CúÔr3") };
            }
        }

        public override BrainInfo OpenSource(string filePath, string password, Guid brainId)
        {
            // The file is opened read-only, and a malformed document makes Deserialize throw out
            // of this method.
            XmlSerializer serializer = new XmlSerializer(typeof(BrainData));
            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                _brainData = (BrainData)serializer.Deserialize(stream);
            }

            // Guid.Parse throws if the source guid is missing or badly formed.
            return BrainInfo.Create(Guid.Parse(_brainData.Source.guid), _brainData.Source.name, brainId);
        }

        public override ImportResult Import(ImportContext context)
        {
            var typeMapper = new LegacyTypeMapper();
            // Maps each imported thought and link id to its entity type; Dictionary.Add throws if
            // two source records map to the same id.
            Dictionary<Guid, Attachment.SourceEntityType> sourceTypes = new Dictionary<Guid, Attachment.SourceEntityType>();
            string homeThoughtGuid = _brainData.Source.homeThoughtGuid;
            // Stays Guid.Empty when no thought matches the home guid, and that empty id is what
            // Import returns.
            Guid homeThoughtId = Guid.Empty;
            foreach (var sourceThought in _brainData.Thoughts)
            {
                // A color equal to the decoded sentinel gives no foreground color; any other value
                // is read as hexadecimal ARGB, so "FF0000" becomes 16711680.
                var thought = new Thought
                {
                    BrainId = context.BrainId,
                    Id = context.MapId(sourceThought.guid),
                    Name = sourceThought.name,
                    ForegroundColor = sourceThought.color == DecodeString("\u008B", "}/Ü2oÀxªq\u008D") ? default(BrainColor?) : BrainColor.FromArgb(Convert.ToInt32(sourceThought.color, 16)),

                    Kind = typeMapper.ToThoughtKind(ParseInt(sourceThought.isType))
                };
                // Tag thoughts get the tag display style and every other kind gets the normal
                // style.
                thought.Display = new ThoughtDisplay.Settings(thought.Kind != ThoughtKind.Tag ? ThoughtDisplayStyle.Normal : ThoughtDisplayStyle.Tag, "", 0, false, false, 0, null);
                thought.CreationDateTime = ParseDateTime(sourceThought.creationDateTime);
                thought.ModificationDateTime = ParseDateTime(sourceThought.realModificationDateTime);
                // Unlike the other dates, an empty forgotten date gives null instead of the
                // current time.
                thought.ForgottenDateTime = ParseOptionalDateTime(sourceThought.forgottenDateTime);
                thought.Label = sourceThought.label;
                thought.DisplayLabel = sourceThought.label;
                context.Add(thought);
                if (homeThoughtGuid == sourceThought.guid)
                {
                    homeThoughtId = thought.Id;
                }

                // Registered after context.Add so that attachments processed later can resolve
                // this thought as their owner.
                sourceTypes.Add(thought.Id, Attachment.SourceEntityType.Thought);
            }

            foreach (var sourceLink in _brainData.Links)
            {
                // A link is skipped when isBackward equals the decoded marker or when either
                // endpoint id is empty; a skipped link is never registered, so its attachments are
                // dropped later.
                if (sourceLink.isBackward != DecodeString("`", "Ù?\u0092¥¾©") && !string.IsNullOrEmpty(sourceLink.idA) && !string.IsNullOrEmpty(sourceLink.idB))
                {
                    var link = new Link
                    {
                        Id = context.MapId(sourceLink.guid),

                        BrainId = context.BrainId,

                        Name = sourceLink.name,
                        Thickness = ParseInt(sourceLink.thickness),
                        Color = sourceLink.color == DecodeString("o", "ßõö\u0092") ? default(BrainColor?) : BrainColor.FromArgb(Convert.ToInt32(sourceLink.color, 16)),

                        CreationDateTime = ParseDateTime(sourceLink.creationDateTime),

                        ModificationDateTime = ParseDateTime(sourceLink.modificationDateTime)
                    };

                    if (!string.IsNullOrWhiteSpace(sourceLink.linkTypeID))
                    {
                        link.TypeId = context.MapId(sourceLink.linkTypeID);
                    }

                    // Strength "3" sets Direction to 5 and "2" sets it to 1; any other strength
                    // leaves Direction at its initial value.
                    switch (sourceLink.strength)
                    {
                        case "3":
                            link.Direction = 5;
                            break;
                        case "2":
                            link.Direction = 1;
                            break;
                        default:
                            break;
                    }

                    link.Kind = typeMapper.ToLinkKind(ParseInt(sourceLink.isType));
                    link.Meaning = typeMapper.ToLinkMeaning(ParseInt(sourceLink.meaning));
                    link.Relation = typeMapper.ToLinkRelation(ParseInt(sourceLink.dir));
                    // A parent link is stored as a child link with its endpoints swapped, so the
                    // source's idB becomes ThoughtIdA.
                    if (link.Relation == LinkRelation.Parent)
                    {
                        link.ThoughtIdA = context.MapId(sourceLink.idB);
                        link.ThoughtIdB = context.MapId(sourceLink.idA);
                        link.Relation = LinkRelation.Child;
                        // A reversed link with a positive strength adds 2 to Direction, so
                        // strength "3" gives 7 and strength "2" gives 3.
                        if (ParseInt(sourceLink.strength) > 0)
                        {
                            link.Direction += 2;
                        }
                    }
                    else
                    {
                        link.ThoughtIdA = context.MapId(sourceLink.idA);
                        link.ThoughtIdB = context.MapId(sourceLink.idB);
                    }

                    context.Add(link);
                    sourceTypes.Add(link.Id, Attachment.SourceEntityType.Link);
                }
            }

            foreach (var sourceAttachment in _brainData.Attachments)
            {
                var attachment = new Attachment
                {
                    Id = context.MapId(sourceAttachment.guid),

                    Type = typeMapper.ToAttachmentType(ParseInt(sourceAttachment.attachmentType)),
                    Name = sourceAttachment.name,

                    BrainId = context.BrainId,

                    Format = sourceAttachment.format,
                    DataLength = ParseLong(sourceAttachment.dataLength),
                    SourceId = context.MapId(sourceAttachment.objectID),

                    CreationDateTime = ParseDateTime(sourceAttachment.creationDateTime),

                    ModificationDateTime = ParseDateTime(sourceAttachment.modificationDateTime),
                    Location = typeMapper.MapLocation(sourceAttachment.location.Replace('\\', '/'), sourceAttachment.objectID)
                };
                // An attachment is skipped when its owner id was not registered as a thought or
                // link in the passes above.
                if (!sourceTypes.ContainsKey(attachment.SourceId))
                {
                    continue;
                }
                attachment.SourceType = sourceTypes[attachment.SourceId];
                var sourcePath = Path.Combine(_brainData.Source.fileRoot, sourceAttachment.location);
                // The target path is computed before the type may change to InternalDirectory
                // below.
                var targetPath = context.FileStore.GetAttachmentPath(attachment);
                // An entry typed as a file whose source path is really a directory is imported as
                // a directory.
                if (Directory.Exists(sourcePath) && attachment.Type == AttachmentType.InternalFile)
                {
                    attachment.Type = AttachmentType.InternalDirectory;
                }

                if (attachment.Type == AttachmentType.InternalDirectory)
                {
                    DirectoryImporter.ImportDirectory(context, attachment, sourcePath, false, attachment.SourceId);
                }
                else if (attachment.Type == AttachmentType.InternalFile)
                {
                    // A missing source file drops the attachment completely, so it is never added
                    // to the context.
                    if (!File.Exists(sourcePath))
                    {
                        continue;
                    }
                    context.Add(attachment);
                    // An existing target file is left as it is and only a warning is logged, but
                    // the attachment has already been added.
                    if (File.Exists(targetPath))
                    {
                        Logger.Warn(LogText.Format(DecodeString("ª\u0086\u008D`kg{xJ_{]`o5e!JJ\u0017\u0011\u0013ã\u00ADõ÷ÐÌÑÓÇå©«³\u0092\u009C\u009CÖ\u009Cq63a\u0010U", "\u0013Xa\u001FÏ`"), new object[] { attachment.Id, targetPath }), 170);
                    }
                    else
                    {
                        // The parent directory is created first because File.Copy does not create
                        // it, and File.Copy without the overwrite flag would throw on an existing
                        // target.
                        Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                        File.Copy(sourcePath, targetPath);
                    }
                }
                else
                {
                    // Any other attachment type is recorded without copying a file.
                    context.Add(attachment);
                }
            }

            foreach (var entry in _brainData.Entries)
            {
                // Entries with an empty body create no note.
                if (entry.body != "")
                {
                    var note = new Attachment
                    {
                        Id = context.MapId(entry.guid),

                        Type = AttachmentType.Notes,
                        SourceId = context.MapId(entry.EntryObjects[0].objectID),
                        Name = NoteFiles.GetFileName(NoteType.Markdown),
                        Location = NoteFiles.GetFileName(NoteType.Markdown),
                        NoteType = NoteType.Markdown,
                        SourceType = Attachment.SourceEntityType.Thought,

                        BrainId = context.BrainId
                    };

                    var body = WebUtility.HtmlDecode(entry.body);
                    // The body is HTML-decoded before ProcessNoteHtml handles it.
                    body = ProcessNoteHtml(body, note, null);
                    // DataLength holds the character count of the processed body, not its encoded
                    // byte size.
                    note.DataLength = body.Length;
                    var notePath = context.FileStore.GetNotePath(note.SourceId, note.Location);

                    // An existing note file is neither overwritten nor added to the context; only
                    // a warning is logged.
                    if (File.Exists(notePath))
                    {
                        Logger.Warn(LogText.Format(DecodeString("", ",±H0§\u0001ÛÈ"), new object[] { "", note.SourceId }), 203);
                    }
                    else
                    {
                        Logger.Info(LogText.Format(DecodeString("]WIRN(&(v3\u000B\u001F\u0017\n\u00A0îà¯¼Ø\u009AÌ", " ..3mT8_pe{aUPS .4a"), new object[] { notePath }), 206);
                        Directory.CreateDirectory(Path.GetDirectoryName(notePath));
                        File.WriteAllText(notePath, body);
                        context.Add(note);
                    }
                }
            }

            return ImportResult.Create(homeThoughtId, 0);
        }

        /// <summary>
        /// Null, empty or non-numeric input gives 0, so "12" becomes 12 and "abc" becomes 0.
        /// </summary>
        private int ParseInt(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }

            int result = 0;
            if (int.TryParse(value, out result))
            {
                return result;
            }

            return 0;
        }

        /// <summary>
        /// Empty input gives 0, but unlike ParseInt any non-numeric text makes long.Parse throw.
        /// </summary>
        private long ParseLong(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return long.Parse(value);
            }

            return 0L;
        }

        private DateTime? ParseOptionalDateTime(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            return ParseDateTime(value);
        }

        /// <summary>
        /// Returns the current UTC time for a null value, for a value that is empty after trimming,
        /// and for any unparsable value.
        /// </summary>
        private DateTime ParseDateTime(string value)
        {
            if (value == null)
            {
                return DateTime.UtcNow;
            }

            int offset = 0;
            // Parses the text after the last decoded separator as an hour offset; when the
            // separator is absent, LastIndexOf returns -1, so the whole string is tried. Integer
            // division makes a trailing "0200" give 2 hours and "0530" give 5, dropping the
            // minutes.
            if (int.TryParse(value.Substring(value.LastIndexOf(DecodeString("ú", " ..3mT8_pe{aUPS .4a")) + 1), out offset))
            {
                offset /= 100;
            }
            else
            {
                offset = 0;
            }

            // Cuts the value at the last decoded marker when that marker is present and otherwise
            // keeps the whole value.
            value = value.LastIndexOf(DecodeString("F", "`îCsó=þ«1")) < 0 ? value : value.Substring(0, value.LastIndexOf(DecodeString("F", "`îCsó=þ«1")));
            if (string.IsNullOrEmpty(value))
            {
                return DateTime.UtcNow;
            }

            DateTime result;
            // DateTime.TryParse uses the current culture, and the parsed time is then shifted by
            // the offset in whole hours.
            if (DateTime.TryParse(value, out result))
            {
                result = result.AddHours(offset);
                return result;
            }
            else
            {
                return DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Static, so it is created once for the class, with a name produced by DecodeString.
        /// </summary>
        protected static readonly ILogger Logger = LogManager.GetLogger(DecodeString("", "j\u0003¬z«mÖPañ"));
    }
}
