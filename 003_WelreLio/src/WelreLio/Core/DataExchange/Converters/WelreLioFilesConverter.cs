/*
 * Imports a brain from an extracted archive in two phases. Prepare unpacks the archive, reads the
 * stored brain info and accessor records, and settles who may access the imported brain; it fails
 * when the importing user would not be one of them. Import reads each record file from the working
 * folder in turn and hands every record to the context for storage. When the context's brain id
 * differs from the stored one, every id first passes through context.MapId. Attachment files and
 * folders are moved from source paths to target paths, and brain links inside notes are rewritten
 * to the mapped ids.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Keza.Text;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Core.Model;


namespace WelreLio.Core.DataExchange.Converters
{
    public class WelreLioFilesConverter : BrainConverter
    {
        /// <summary>
        /// Shared by all instances; its name is built by DecodeString when the type is initialised.
        /// </summary>
        protected static readonly ILogger Log =
WelreLio.Sys.Logging.LogManager.GetLogger(
  DecodeString("\u00ADimMd|ME\u001Cz/5+{\u0018\u0002\u001E\u0010=\u0007ååõõÅÌ\u009EôÑ«º¶¨\u0095\u008D\u009D\u0085ÓG^IYNFYSO0. ",
"\u00041÷Ì¬+Ò<;{ò\u0097ÝÓ"));

        /// <summary>
        /// Because this is false, Prepare fails when the importing user is not among the accessors,
        /// rather than adding that user as owner.
        /// </summary>
        private static readonly bool AddMissingUserAsOwner = false;

        public override string DisplayName
        {
            get
            {
                return DecodeString(
                  "\u0014\t\u001B\u001D\u000Bô©ÏùîÆËÕÁö«½»©\u0096\u008C\u0094µ¬\\",
        "e\u001C\u0017Ä\u00AD");
            }
        }

        public override string FormatName
        {
            get
            {
                return DecodeString("ÌçýÊÄ\u0091ùÍ¥¥½\u00AD\u0087", "\u0099ù³G±\u008F");
            }
        }

        /// <summary>
        /// This converter only imports; it offers no export.
        /// </summary>
        public override bool SupportsExport
        {
          get
            {
                return false;
            }
        }
        /// <summary>
        /// A new one-element array holding a single decoded extension is built on every access.
        /// </summary>
        public override string[] FileExtensions
        {
          get
            {
                return new string[]
                {
                 DecodeString("ðëÚ","")
                };
            }
        }

        /// <summary>
        /// Each character is XORed with a mask of (seed + 7 * index) % 255, where seed is the sum
        /// of the first four key characters. For example, if the key characters sum to 300, index 0
        /// uses mask 45 and index 1 uses mask 52. The mask depends only on the key and the
        /// position, so calling this again with the same key on the output gives back the input.
        /// </summary>
        private static string DecodeString(
          string value,
          string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Extracts the archive into targetFolder, then decides the accessor list that is returned
        /// with the stored brain id. The brain info file must hold exactly one record, because
        /// Single throws otherwise.
        /// </summary>
        public override PrepareResult Prepare(string sourcePath, string targetFolder, Guid userId)
        {
            WelreLio.Sys.ArchiveHelper.Extract(sourcePath, targetFolder, false);
            BrainInfo brainInfo = RecordFile.Read<BrainInfo>(Path.Combine(targetFolder, ExportFileNames.BrainInfo)).Single<BrainInfo>();
            List<BrainAccessor> storedAccessors = RecordFile.Read<BrainAccessor>(Path.Combine(targetFolder, ExportFileNames.Accessors)).ToList<BrainAccessor>();
            // Entries for the Everyone accessor are dropped from the returned list. They are still
            // counted in the emptiness checks below.
            List<BrainAccessor> accessors = 
              (from accessor in storedAccessors
               where accessor.AccessorId != WelreLio.Client.ClientIds.Accessors.Everyone
               select accessor).ToList<BrainAccessor>();
            // If the archive had no accessors, or only Everyone, the importing user becomes the
            // owner. For example, a stored list [Everyone] filters down to an empty list, gets the
            // user added here, and then passes the check below.
            bool noAccessors = storedAccessors.Count == 0;
            bool onlyEveryone = storedAccessors.Count == 1 && storedAccessors[0].AccessorId == WelreLio.Client.ClientIds.Accessors.Everyone;
            if (noAccessors | onlyEveryone)
            {
                accessors.Add(new BrainAccessor(brainInfo.BrainId, userId, AccessLevel.Owner));
            }
            // SingleOrDefault throws if the user appears more than once. With one entry the import
            // goes ahead; with none, the constant above decides between adding the user and
            // failing.
            if (accessors.SingleOrDefault<BrainAccessor>(accessor => accessor.AccessorId == userId) == null)
            {
                if (AddMissingUserAsOwner)
                {
                    accessors.Add(new BrainAccessor(brainInfo.BrainId, userId, AccessLevel.Owner));
                    Log.Warning(WelreLio.Sys.Logging.LogText.Format(DecodeString("\u0088³´»\u0096\u009FÓ\u009Dph~c{A\u000CGUa\u001D<3/D", "") + string.Format("{0}", userId) + DecodeString("\u001C\u0017J-#&=\tH\u0001\u0019]ÆùóðÎæÍÖÙ°¹\u0094¶«\u0094\u0094Ô\u008Cby1~pSCP\u0015ba\u0004?7\u0016L\u001A\t¡é¯ÒØæþõ\u0099¢²§¹¸ÍÃ", "Z\u00119\u008B"), new object[0]), 107);
                }
                else
                {
                    Log.Info(WelreLio.Sys.Logging.LogText.Format(DecodeString("", "\\\u0015à\u0003óÃi¸=8N6P\u009FÍ"), new object[0]), 111);
                    return PrepareResult.Failed(WelreLio.Core.ImportError.Create(DecodeString("\u0089ª¾º®\u0097Ä´\u008Arh|[sWkDLW)?=!\u0007\r%\u0004\u001B÷", "Ãh%o\u0089\u0097À"), 0, false));
                }
            }
            // On success the returned accessor list contains the importing user.
            return PrepareResult.Succeeded(brainInfo.BrainId, "", accessors);
        }

        /// <summary>
        /// Restores records in a fixed sequence: brain info file states, thoughts, links,
        /// attachments (with file moves and notes rewriting), recovery of missing attachment files,
        /// tags, calendar events, pins, modifications, layouts, and finally the brain-specific
        /// records. Returns the home thought id, mapped when ids are remapped.
        /// </summary>
        public override ImportResult Import(ImportContext context)
        {
            string brainInfoPath = Path.Combine(context.WorkingFolder, ExportFileNames.BrainInfo);
            BrainInfo brainInfo = RecordFile.Read<BrainInfo>(brainInfoPath).Single<BrainInfo>();
            // A different target brain id means every stored id must be translated through
            // context.MapId before it is stored.
            bool remapIds = context.BrainId != brainInfo.BrainId;
            List<Tuple<Attachment, string>> missingAttachments;
            BrainSettings settings;
            if (remapIds)
            {
                // The attachment file-state keys are ids, so they are remapped as well. The brain
                // info file is then replaced with the updated record.
                Dictionary<Guid, AttachmentFileState> fileStates = new Dictionary<Guid, AttachmentFileState>();
                foreach (KeyValuePair<Guid, AttachmentFileState> entry in brainInfo.AttachmentFileStates)
                {
                    fileStates[context.MapId(entry.Key)] = entry.Value;
                }
                brainInfo.AttachmentFileStates = fileStates;
                File.Delete(brainInfoPath);
                RecordFile.Write(new[] { brainInfo }, brainInfoPath);
            }
            foreach (Thought thought in RecordFile.Read<Thought>(Path.Combine(context.WorkingFolder, ExportFileNames.Thoughts)))
            {
                if (remapIds)
                {
                    thought.Id = context.MapId(thought.Id);
                }
                context.Store(thought);
            }
            foreach (Link link in RecordFile.Read<Link>(Path.Combine(context.WorkingFolder, ExportFileNames.Links)))
            {
                if (remapIds)
                {
                    link.Id = context.MapId(link.Id);
                    // TypeId is optional and is mapped only when present; both link endpoints are
                    // always mapped.
                    if (link.TypeId.HasValue)
                    {
                        link.TypeId = new Guid?(context.MapId(link.TypeId.Value));
                    }
                    link.ThoughtIdA = context.MapId(link.ThoughtIdA);
                    link.ThoughtIdB = context.MapId(link.ThoughtIdB);
                }
                context.Store(link);
            }
            missingAttachments = new List<Tuple<Attachment, string>>();
            foreach (Attachment attachment in RecordFile.Read<Attachment>(Path.Combine(context.WorkingFolder, ExportFileNames.Attachments)))
            {
                // Eight attachment types are backed by a file or folder inside the brain and need
                // to be relocated. Any other type is only stored.
                bool isInternal = attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder || attachment.Type == AttachmentType.Image || attachment.Type == AttachmentType.Icon || attachment.Type == AttachmentType.NotesImage || attachment.Type == AttachmentType.Audio || attachment.Type == AttachmentType.Video || attachment.Type == AttachmentType.Document;
                string oldPath = "";
                if (isInternal)
                {
                    // The source path is taken here, before the ids below are remapped, so that it
                    // is computed from the attachment as it was stored.
                    oldPath = context.SourcePaths.GetPath(attachment);
                }
                if (remapIds)
                {
                    attachment.Id = context.MapId(attachment.Id);
                    attachment.SourceId = context.MapId(attachment.SourceId);
                }
                if (isInternal)
                {
                    string newPath = context.TargetPaths.GetPath(attachment);
                    // Creates the parent folder of the target path so that the Move calls below
                    // have somewhere to go.
                    Directory.CreateDirectory(Path.GetDirectoryName(newPath));
                    if (attachment.Type == AttachmentType.InternalFolder)
                    {
                        if (Directory.Exists(oldPath))
                        {
                            // An existing target folder is never overwritten. The error is logged
                            // and continue skips the rest of this iteration, so this attachment is
                            // not stored.
                            if (Directory.Exists(newPath))
                            {
                                Log.Error(WelreLio.Sys.Logging.LogText.Format(DecodeString("Äÿû\u0085ÊÜÖ¥\u00AD½ö", "\u008E@äÜW\u0093Ô%4k") + newPath + DecodeString("R\u0018ìõëôøÚ\u008AÔÀÖµ¹§û\u0083\u0087\u0094×\u0089oax;LFD\u0017\\ l>5\u0017\r\u000BV\u001C¤ø÷úÏÉÊ\u0095Èª§´öÿ¢\u0088\u0087\u008FjdplvIC\u0014^,=9#'E+\u0006\u0013å¨", "") + string.Format("{0}", attachment.SourceId), new object[0]), 197);
                                continue;
                            }
                            Directory.Move(oldPath, newPath);
                        }
                        else
                        {
                            // A missing source folder is only logged; the attachment record is
                            // still stored.
                            Log.Error(WelreLio.Sys.Logging.LogText.Format(DecodeString("", "") + oldPath + DecodeString("", "2w·:B\u001D\u0092Våª") + string.Format("{0}", attachment.SourceId), new object[0]), 201);
                        }
                    }
                    else
                    {
                        if (File.Exists(oldPath))
                        {
                            if (File.Exists(newPath))
                            {
                                // As with folders, an existing target file blocks the move and the
                                // attachment is not stored.
                                Log.Error(WelreLio.Sys.Logging.LogText.Format(DecodeString("~Y]\u001F $8>B", "\u000BM\u0018¹\u000C") + newPath + DecodeString("«óõÒÂÏÑÅã¯©±¬\u0092\u009EÔ\u009Amn1ovJA\u0014U-=p5;E\u0001\u001C\u000Cäì¯÷½×ÎÑÖ®£î¡µ\u008E\u008FßØDb}auMKEQP(m15\u0016\0\u0004\u000E^Âùúþ\u0081", "Ã÷ª%Ëø*R½") + string.Format("{0}", attachment.SourceId), new object[0]), 208);
                                continue;
                            }
                            File.Move(oldPath, newPath);
                        }
                        else
                        {
                            // A missing source file is queued with its expected path for the
                            // name-similarity search after this loop. The record itself is stored
                            // now.
                            missingAttachments.Add(Tuple.Create(attachment, oldPath));
                        }
                    }
                }
                // Notes are read from the target path, after any move above; a missing file yields
                // empty text, which gives no matches.
                if (attachment.IsNotes)
                {
                    string notesText = "";
                    string notesPath = context.TargetPaths.GetPath(attachment);
                    if (File.Exists(notesPath))
                    {
                        notesText = File.ReadAllText(notesPath, Encoding.UTF8);
                    }
                    MatchCollection matches = LinkPatterns.BrainLink.Matches(notesText);
                    if (matches.Count > 0)
                    {
                        StringBuilder builder = new StringBuilder();
                        builder.Append(notesText);
                        foreach (Match match in matches)
                        {
                            // The id text starts after one leading character of the match plus the
                            // URI prefix. For example, a match at index 10 with a prefix of length
                            // 8 gives start 19.
                            int start = match.Index + 1 + BrainUri.Prefix.Length;
                            string replacement = "";
                            // The link text runs up to the next delimiter. A link without one, or
                            // with empty text, is left unchanged.
                            int length = notesText.Substring(start).IndexOf(DecodeString("t", "x\u0002\u0018Ê°ë"));
                            if (length >= 1)
                            {
                                string linkText = notesText.Substring(start, length);
                                bool hasBrainPart = false;
                                int separator = linkText.IndexOf(DecodeString("I", "µ&j ^"));
                                // Only link text that contains no second prefix and has a
                                // separator after its first character is rewritten.
                                if (!linkText.Contains(BrainUri.Prefix) && separator >= 1)
                                {
                                    string encodedThoughtId;
                                    Guid thoughtId;
                                    // Two further delimiters, both at positive offsets after the
                                    // separator, mark a link that carries a brain part in addition
                                    // to the thought id.
                                    int firstIndex = linkText.Substring(separator + 1).IndexOf(DecodeString("\u001F", "\u0006ZE\u008AL"));
                                    int secondIndex = linkText.Substring(separator + 1 + firstIndex + 1).IndexOf(DecodeString("l", ""));
                                    if (firstIndex > 0 && secondIndex > 0)
                                    {
                                        hasBrainPart = true;
                                    }
                                    // Encoded ids of the target brain set the length that is taken
                                    // for each encoded id below, so both ids are expected to
                                    // encode to this same length.
                                    string encodedBrainId = WelreLio.Sys.GuidEncoding.Encode(context.BrainId);
                                    if (hasBrainPart)
                                    {
                                        string host = null;
                                        string linkBrainId = null;
                                        try
                                        {
                                            // The host is parsed by System.Uri. The brain id
                                            // follows the host and one character.
                                            host = new Uri(BrainUri.Prefix + linkText).Host;
                                            linkBrainId = linkText.Substring((host + DecodeString("Ü", "")).Length, encodedBrainId.Length);
                                            // Links that point to a brain other than the one being
                                            // imported are left as they are.
                                            if (WelreLio.Sys.GuidEncoding.Decode(linkBrainId) != brainInfo.BrainId)
                                            {
                                                continue;
                                            }
                                            encodedThoughtId = linkText.Substring((host + DecodeString("Ò", "")).Length + (linkBrainId + DecodeString("ü", " '×´å`I\u0083Ù\u00A0ÞFÕ£\u0013ã@")).Length, encodedBrainId.Length);
                                        }
                                        catch (Exception)
                                        {
                                            Log.Error(WelreLio.Sys.Logging.LogText.Format(DecodeString("gW!%\"0|\u0017\u0005Q(\u001Eôþñ»ñÁßÅÊ\u0082¹º¾Á", "\u009EÐ\u00902&ÅÛ×§\u0082Ö¿=\n") + linkBrainId + DecodeString("b >w\n\r\u0003\u0006\u001Déü¯ÚôÊÀ\u0092", "\u001C÷¸u\u0086g¥") + linkText + DecodeString("}", "\n9CÌf\u009FOtØ6"), new object[0]), 264);
                                            continue;
                                        }
                                        // The replacement keeps the host and swaps in the target
                                        // brain's encoded id, followed by one delimiter; the
                                        // mapped thought id is appended below.
                                        replacement = host + DecodeString("ë", "S\u008FpqÌN\u009A") + encodedBrainId + DecodeString("W", "\u001Cø&=}ý,");
                                    }
                                    else
                                    {
                                        // Without a brain part, the thought id is the leading
                                        // characters of the link text, capped at the text length.
                                        encodedThoughtId = linkText.Substring(0, Math.Min(encodedBrainId.Length, linkText.Length));
                                    }
                                    try
                                    {
                                        thoughtId = context.MapId(WelreLio.Sys.GuidEncoding.Decode(encodedThoughtId));
                                        // Links to thoughts that were not imported keep their
                                        // original text.
                                        if (!context.ImportedThoughtIds.Contains(thoughtId))
                                        {
                                            continue;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        Log.Error(WelreLio.Sys.Logging.LogText.Format(DecodeString("fT *#3}\u0010\u0004R)áõýð¼ðÂÞÊË\u0081¸½¿Â", "Ï \u009D¥¸Íëó\t¥\u0089S\u000E") + encodedThoughtId + DecodeString("B\0\u001EW*íãæýÉÜ\u008FúÔª\u00A0ò", "") + linkText + DecodeString("b", "bï|}akÆ"), new object[0]), 280);
                                        continue;
                                    }
                                    string newEncodedThoughtId = WelreLio.Sys.GuidEncoding.Encode(thoughtId);
                                    replacement += newEncodedThoughtId;
                                    // Overwrites exactly replacement.Length characters in place.
                                    // While the replacement is as long as the text it covers, the
                                    // original match offsets stay valid for later matches, even
                                    // though the builder has been edited.
                                    builder.Remove(start, replacement.Length);
                                    builder.Insert(start, replacement);
                                }
                            }
                        }
                        // The notes file is rewritten only when at least one link pattern matched,
                        // even if no link was changed.
                        File.WriteAllText(notesPath, builder.ToString());
                    }
                }
                context.Store(attachment);
            }
            // For each missing file, the folder of its expected path is searched. An exact match,
            // comparing against the Unicode-normalized full file name, wins at once. Otherwise,
            // among names of the same length, the one with the smallest TextDistance is chosen.
            // Because the comparison is a strict less-than, the earliest file wins a tie.
            foreach ((Attachment missing, string expectedPath) in missingAttachments)
            {
                string targetPath = context.TargetPaths.GetPath(missing);
                DirectoryInfo folder = new DirectoryInfo(Path.GetDirectoryName(expectedPath));
                if (folder.Exists)
                {
                    FileInfo[] files = folder.GetFiles();
                    string bestMatch = null;
                    int bestDistance = -1;
                    bool exactMatch = false;
                    foreach (FileInfo file in files)
                    {
                        if (file.FullName.Normalize() == expectedPath)
                        {
                            exactMatch = true;
                            bestMatch = file.FullName;
                            break;
                        }
                        if (file.FullName.Length == expectedPath.Length)
                        {
                            int distance = WelreLio.Sys.TextDistance.Compute(file.FullName, expectedPath);
                            if (bestMatch == null || distance < bestDistance)
                            {
                                bestMatch = file.FullName;
                                bestDistance = distance;
                            }
                        }
                    }
                    // The chosen file is moved to the attachment's target path. If no name had the
                    // same length, only an error is logged. If the folder itself is missing,
                    // nothing is logged.
                    if (bestMatch != null)
                    {
                        if (exactMatch)
                        {
                            Log.Info(WelreLio.Sys.Logging.LogText.Format(DecodeString("O`cdwKK\u0013\\($*l}", ",\u0015fZÖ") + expectedPath + DecodeString("U¢ÜãþðÂ\u008CÕÓ\u00AD\u00ADï°²\u0091\u0085\u0096Ùhf/rxGD_I/4+1|\u0005\u0005\u0003\u0015Q", "âô\u00A0\u0003£Ã"), new object[0]), 335);
                        }
                        else
                        {
                            Log.Info(WelreLio.Sys.Logging.LogText.Format(DecodeString("", "ä¯\u009E%û") + expectedPath + DecodeString("ÊË§\u008Ahfh6~HDA\\33n8=\u0017\t\u0019X", "\u008E=ÃUæ\u0094ý") + bestMatch + DecodeString(" /", "") + string.Format("{0}", bestDistance) + DecodeString("i3??\u0017\r\u0010\u000Eäúü¶ùÍÍÔÜ²¢\u00A0¡õÍ", "^\u001E¢*D\u0099y"), new object[0]), 337);
                        }
                        File.Move(bestMatch, targetPath);
                    }
                    else
                    {
                        Log.Error(WelreLio.Sys.Logging.LogText.Format(DecodeString("", "×Üú\tFB\u009D") + expectedPath + DecodeString("R£Äþ¸üÊÂÇÞâ¤±£½\u008D\u0089\u0080Údfeyz\u000B", ""), new object[0]), 341);
                    }
                }
            }
            // File states are written after every attachment has been handled, using the keys
            // remapped at the start.
            brainInfo.WriteFileStates(context.WorkingFolder);
            foreach (Tag tag in RecordFile.Read<Tag>(Path.Combine(context.WorkingFolder, ExportFileNames.Tags)))
            {
                if (remapIds)
                {
                    // Tags only carry their own id to remap.
                    tag.Id = context.MapId(tag.Id);
                }
                context.Store(tag);
            }
            foreach (CalendarEvent calendarEvent in RecordFile.Read<CalendarEvent>(Path.Combine(context.WorkingFolder, ExportFileNames.CalendarEvents)))
            {
                if (remapIds)
                {
                    // Calendar events carry a SourceId that is always mapped together with the
                    // event id.
                    calendarEvent.Id = context.MapId(calendarEvent.Id);
                    calendarEvent.SourceId = context.MapId(calendarEvent.SourceId);
                }
                context.Store(calendarEvent);
            }
            foreach (Pin pin in RecordFile.Read<Pin>(Path.Combine(context.WorkingFolder, ExportFileNames.Pins)))
            {
                if (remapIds)
                {
                    pin.Id = context.MapId(pin.Id);
                    // A pin's SourceId is optional and is mapped only when present.
                    if (pin.SourceId.HasValue)
                    {
                        pin.SourceId = new Guid?(context.MapId(pin.SourceId.Value));
                    }
                }
                context.Store(pin);
            }
            foreach (Modification modification in RecordFile.Read<Modification>(Path.Combine(context.WorkingFolder, ExportFileNames.Modifications)))
            {
                if (remapIds)
                {
                    modification.Id = context.MapId(modification.Id);
                    modification.SourceId = context.MapId(modification.SourceId);
                    // Guid.Empty in the extra ids means no reference, so they are left as they are
                    // instead of being passed to MapId.
                    if (modification.ExtraAId != Guid.Empty)
                    {
                        modification.ExtraAId = context.MapId(modification.ExtraAId);
                    }
                    if (modification.ExtraBId != Guid.Empty)
                    {
                        modification.ExtraBId = context.MapId(modification.ExtraBId);
                    }
                }
                context.Store(modification);
            }
            foreach (Layout layout in RecordFile.Read<Layout>(Path.Combine(context.WorkingFolder, ExportFileNames.Layouts)))
            {
                if (remapIds)
                {
                    layout.Id = context.MapId(layout.Id);
                }
                context.Store(layout);
            }
            // Preferences, settings and bookmarks are stored only when the brain keeps its
            // original id; they are not remapped.
            if (!remapIds)
            {
                foreach (Preference preference in RecordFile.Read<Preference>(Path.Combine(context.WorkingFolder, ExportFileNames.Preferences)))
                {
                    context.Store(preference);
                }
                foreach (Setting setting in RecordFile.Read<Setting>(Path.Combine(context.WorkingFolder, ExportFileNames.Settings)))
                {
                    context.Store(setting);
                }
                foreach (Bookmark bookmark in RecordFile.Read<Bookmark>(Path.Combine(context.WorkingFolder, ExportFileNames.Bookmarks)))
                {
                    context.Store(bookmark);
                }
            }
            // Settings are always read to find the home thought, keyed by the stored brain id. The
            // home thought id is mapped only when ids were remapped, so that it matches the stored
            // thoughts.
            settings = BrainSettings.FromSettings(RecordFile.Read<Setting>(Path.Combine(context.WorkingFolder, ExportFileNames.Settings)).ToList<Setting>(), brainInfo.BrainId);
            return ImportResult.Create(remapIds ? context.MapId(settings.HomeThoughtId) : settings.HomeThoughtId, AttachmentFileState.NotAttached);
        }
    }
}
