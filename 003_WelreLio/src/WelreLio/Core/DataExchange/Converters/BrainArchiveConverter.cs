/*
 * Imports a zipped brain archive into a brain store in two calls. PrepareImport runs first: it
 * extracts the archive, reads its brain record and access list, and decides which access entries
 * to grant. Import then reads each entity file from the extracted folder, saves it through the
 * context, and moves stored attachment files into place. When the target brain id differs from the
 * archived one, every id is passed through context.MapId, and links inside notes are rewritten in
 * place. Attachment files missing at their expected path are matched afterwards by name distance.
 */
using Keza.Text;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio.Core.Model;
namespace WelreLio.Core.DataExchange.Converters {
    public class BrainArchiveConverter : ConverterBase {
        /// <summary>
        /// Shared by every instance; assigned once in the static constructor.
        /// </summary>
        protected static readonly WelreLio.Sys.Logging.ILogger Log;
        /// <summary>
        /// Chooses in PrepareImport between granting the importing user owner access and failing
        /// the preparation when that user has no entry. It is assigned false in the static
        /// constructor.
        /// </summary>
        private static readonly bool AddMissingUserAccess;
        static BrainArchiveConverter() {
            Log = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("", "ÆæÃ.\u008E\t¢\u00A0ß\u0004"));
            AddMissingUserAccess = false;
        }
        public override string Name {
            get {
                return Decode("", "mmï\u009C\u0097¹Æh");
            }
        }
        public override string Description {
            get {
                return Decode("\u0081¸°±±Æ¬\u0086\u0098kcg}", "&ó¦\u0003éú\u00AD\u00079Eiü,");
            }
        }
        public override bool IsLegacyFormat {
            get {
                return false;
            }
        }
        /// <summary>
        /// XORs each character with a mask derived from the key, so applying it twice with the same
        /// key gives back the input. Only the first four key characters are read. Their sum,
        /// truncated to a char, is the seed, and character i is XORed with (seed + 7i) % 255,
        /// because % binds tighter than ^. For example, a seed of 300 gives mask 45 at index 0 and
        /// 52 at index 1.
        /// </summary>
        private static string Decode(string encoded, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// A new array is built and decoded on each read.
        /// </summary>
        public override string[] FileExtensions {
            get {
                return new string[]{Decode("ÎÁÀ", "1£\u0015ÂÃL/")};
            }
        }
        public override ImportPreparation PrepareImport(string archivePath, string extractFolder, Guid userId) {
            // Everything below reads from the extracted folder, so extraction must finish first.
            WelreLio.Sys.ZipUtilities.ExtractArchive(archivePath, extractFolder, false);
            // Single throws unless the brain info file holds exactly one record.
            BrainInfo brainInfo = XmlStore.Read<BrainInfo>(Path.Combine(extractFolder, BrainFiles.BrainInfoFile)).Single();
            List<BrainAccess> accessEntries = XmlStore.Read<BrainAccess>(Path.Combine(extractFolder, BrainFiles.AccessFile)).ToList();
            // Entries for the well-known Everyone accessor are dropped from what gets granted.
            List<BrainAccess> userAccess = accessEntries.Where(entry => entry.AccessorId != WelreLio.Client.Accessors.WellKnown.Everyone).ToList();
            bool noAccessEntries = accessEntries.Count == 0;
            bool onlyEveryone = accessEntries.Count == 1 && accessEntries[0].AccessorId == WelreLio.Client.Accessors.WellKnown.Everyone;
            // With an empty list or an Everyone-only list, userAccess is empty at this point, so
            // the importing user becomes the sole owner and the check below passes. Both operands
            // are plain bools, so the non-short-circuit | gives the same result as ||.
            if (noAccessEntries | onlyEveryone) {
                userAccess.Add(new BrainAccess(brainInfo.BrainId, userId, AccessLevel.Owner));
            }
            // SingleOrDefault throws if the importing user appears more than once.
            if (userAccess.SingleOrDefault(entry => entry.AccessorId == userId) == null) {
                if (AddMissingUserAccess) {
                    userAccess.Add(new BrainAccess(brainInfo.BrainId, userId, AccessLevel.Owner));
                    Log.Info(WelreLio.Sys.Logging.LogText.Format(string.Concat(Decode("", ""), $"{userId}", Decode("ÎÉ\u0084\u009F\u0091sj|;LF\u0010uL$%=\u001B\u0002\u000B\n\u0005\u000EÁåæëÙ\u0087ÙÔÏã¬¾\u00AD±\u0082ÃÔÓWbxk?O^\u0014Zb\r\u0015\u0015\u000B\"L\u0011\u000Fèäë¸´", "qGUÔ")), Array.Empty<object>()), 98);
                } else {
                    Log.Warning(WelreLio.Sys.Logging.LogText.Format(Decode("ëÄÀØÌ±ìµ»\u0088\u0084\u008A\u0092Ç%x{\u007F\u0001KZDO!%&y\u0015\u0014\u000B\u0007\\êù±öðÒ\u008DÐÞ¤\u00A0¾²ºÅ\u0085\u009DÚvau7\u007FFOVI2h*8)\u0016\u0002\u0017\n®", ""), Array.Empty<object>()), 102);
                    // The warning is logged, and no access entries are returned.
                    return ImportPreparation.Failed(Localizer.Translate(Decode("", ""), 0, false));
                }
            }
            // The granted list carries the archive's own brain id, not a mapped one.
            return ImportPreparation.Succeeded(brainInfo.BrainId, "", userAccess);
        }
        public override ImportResult Import(ImportContext context) {
            string brainInfoPath = Path.Combine(context.SourceFolder, BrainFiles.BrainInfoFile);
            BrainInfo brainInfo = XmlStore.Read<BrainInfo>(brainInfoPath).Single();
            // Remapping happens only when the archive is imported into a brain whose id differs
            // from the archived id. Every entity below branches on this flag.
            bool remapIds = context.BrainId != brainInfo.BrainId;
            List<Tuple<Attachment, string>> missingAttachments;
            BrainSettings settings;
            // The brain info file is rewritten with its attachment file-state keys passed through
            // MapId. That keeps ApplyFileStates, which later reads from the same source folder,
            // consistent with the remapped attachment ids.
            if (remapIds) {
                Dictionary<Guid, AttachmentFileState> fileStates = new Dictionary<Guid, AttachmentFileState>();
                foreach (KeyValuePair<Guid, AttachmentFileState> fileState in brainInfo.AttachmentFileStates) {
                    fileStates[context.MapId(fileState.Key)] = fileState.Value;
                }
                brainInfo.AttachmentFileStates = fileStates;
                // The old file is deleted before the rewrite, so the written file holds only the
                // single updated record.
                File.Delete(brainInfoPath);
                XmlStore.Write(new BrainInfo[]{
                    brainInfo
                }, brainInfoPath);
            }
            foreach (Thought thought in XmlStore.Read<Thought>(Path.Combine(context.SourceFolder, BrainFiles.ThoughtsFile))) {
                if (remapIds) {
                    thought.Id = context.MapId(thought.Id);
                }
                context.Save<Thought>(thought);
            }
            // A link's optional type and both endpoints are remapped, so a link still joins the
            // remapped thoughts.
            foreach (Link link in XmlStore.Read<Link>(Path.Combine(context.SourceFolder, BrainFiles.LinksFile))) {
                if (remapIds) {
                    link.Id = context.MapId(link.Id);
                    if (link.TypeId.HasValue) {
                        link.TypeId = new Guid?(context.MapId(link.TypeId.Value));
                    }
                    link.ThoughtIdA = context.MapId(link.ThoughtIdA);
                    link.ThoughtIdB = context.MapId(link.ThoughtIdB);
                }
                context.Save<Link>(link);
            }
            // Collects attachments whose source file was absent, with the path where it was
            // expected. The loop after this one resolves them.
            missingAttachments = new List<Tuple<Attachment, string>>();
            foreach (Attachment attachment in XmlStore.Read<Attachment>(Path.Combine(context.SourceFolder, BrainFiles.AttachmentsFile))) {
                // These types own a file or directory under the attachment store. The other types
                // are only saved as records.
                bool isStoredFile = attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalDirectory || attachment.Type == AttachmentType.NotesImage || attachment.Type == AttachmentType.NotesAsset || attachment.Type == AttachmentType.Icon || attachment.Type == AttachmentType.SavedReport || attachment.Type == AttachmentType.Snapshot || attachment.Type == AttachmentType.Template;
                string sourcePath = "";
                if (isStoredFile) {
                    // The source path is resolved before the ids are remapped below, so it uses
                    // the archived ids. The target path is resolved afterwards from the remapped
                    // ones.
                    sourcePath = context.SourceAttachmentPaths.GetPath(attachment);
                }
                if (remapIds) {
                    attachment.Id = context.MapId(attachment.Id);
                    attachment.SourceId = context.MapId(attachment.SourceId);
                }
                if (isStoredFile) {
                    string targetPath = context.TargetAttachmentPaths.GetPath(attachment);
                    // Creates the parent folder of the target, so the move below has somewhere to
                    // land.
                    Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                    if (attachment.Type == AttachmentType.InternalDirectory) {
                        if (Directory.Exists(sourcePath)) {
                            if (!Directory.Exists(targetPath)) {
                                Directory.Move(sourcePath, targetPath);
                            } else {
                                Log.Error(WelreLio.Sys.Logging.LogText.Format(string.Concat(Decode("", "\u001AÎkþ{X\u0099|"), targetPath, Decode("\u0018^*?1:\u0006\u0010P\u0012\u0006ìÿçé\u0081ÉÁÒ\u009D³¢¾µÀ\u0089\u0081\u0081Üfn2tOQKQ\u001C\"j\"=<\t\u0003\u0010[öàýò°\u0085èÖÉµ¡¡·©\u008D\u0084\u009CÙdf{\u007Fi]\u000BuL)#n", ""), $"{attachment.SourceId}"), Array.Empty<object>()), 188);
                                // Skips Save, so an attachment whose target directory already
                                // exists is not recorded.
                                continue;
                            }
                        } else {
                            // A missing source directory is only logged. The attachment is still
                            // saved below.
                            Log.Error(WelreLio.Sys.Logging.LogText.Format(string.Concat(Decode("§\u0092g)vxrAIA\u001A", "\u0004Æú.i"), sourcePath, Decode("c.>=,F\u0003\u001B\u000F¢ìèþíÑ\u0082\u0093þ¤»»¿³\u0085\u009F\u009B\u0096o(jxiM_K\u0019\u00072'1|", "r\u0092Ðmëþ´Rº¨¿Ã"), $"{attachment.SourceId}"), Array.Empty<object>()), 192);
                        }
                    } else {
                        if (File.Exists(sourcePath)) {
                            if (!File.Exists(targetPath)) {
                                File.Move(sourcePath, targetPath);
                            } else {
                                Log.Error(WelreLio.Sys.Logging.LogText.Format(string.Concat(Decode("", "'\u000Fï³¨\u0097"), targetPath, Decode("¾ÄÀÁß\u00A0¬¶ö¸\u009C\u0082\u0081\u008Dr(nxy\u0004\\[U,g :(C\u0008\u0014X\u0012éûñÿ\u0082È\u0090ÄÛ¦£½¾Á\u009C\u0086\u009B\u0098+,W\u007FR\\FX\\0\"=7@\u0002\0\u0001\u0015÷ó±ßêÏÉ\u0094", "w\\/\u009B\"O"), $"{attachment.SourceId}"), Array.Empty<object>()), 199);
                                // As with directories, an existing target file stops this
                                // attachment from being saved.
                                continue;
                            }
                        } else {
                            // The record is still saved now. The file is looked for again after
                            // all attachments are processed.
                            missingAttachments.Add(Tuple.Create(attachment, sourcePath));
                        }
                    }
                }
                if (attachment.IsNotes) {
                    string text = "";
                    // Reads the notes from the target path, that is, after any move above has
                    // placed the file there.
                    string notesPath = context.TargetAttachmentPaths.GetPath(attachment);
                    if (File.Exists(notesPath)) {
                        text = File.ReadAllText(notesPath, Encoding.UTF8);
                    }
                    MatchCollection matches = RegexPatterns.BrainLink.Matches(text);
                    if (matches.Count > 0) {
                        // The builder starts as a copy of the text. Match positions come from the
                        // original text and stay valid because every replacement below keeps the
                        // builder's length unchanged.
                        StringBuilder builder = new StringBuilder();
                        builder.Append(text);
                        foreach (Match match in matches) {
                            // Skips one character before the scheme prefix plus the prefix itself,
                            // so start points at the first character after the scheme.
                            int start = match.Index + 1 + BrainUri.SchemePrefix.Length;
                            string replacement = "";
                            int end = text.Substring(start).IndexOf(Decode("\u0091", "tðö\\\u0002\u0095Í3ÅB"));
                            // Requires a non-empty link body before the terminating character.
                            if (end >= 1) {
                                string linkText = text.Substring(start, end);
                                bool hasBrainPart = false;
                                int slashIndex = linkText.IndexOf(Decode("j", "Q»0\u0008=\nB"));
                                // Links that still contain the scheme prefix are skipped. So are
                                // links without a separator after their first character
                                // (slashIndex below 1).
                                if (!linkText.Contains(BrainUri.SchemePrefix) && slashIndex >= 1) {
                                    string encodedThoughtId, encodedBrainId;
                                    Guid thoughtId;
                                    string encodedNewThoughtId;
                                    int secondSlash = linkText.Substring(slashIndex + 1).IndexOf(Decode("\u0097", "À\u0003Ì(®¬k"));
                                    int thirdSlash = linkText.Substring(slashIndex + 1 + secondSlash + 1).IndexOf(Decode("\u001D", ""));
                                    // The link carries a host and brain part only when both
                                    // further separators are found past position zero. Otherwise
                                    // it holds just a thought id.
                                    if (secondSlash > 0 && thirdSlash > 0) {
                                        hasBrainPart = true;
                                    }
                                    // The slice lengths below assume every encoded id has the same
                                    // length as this encoded brain id.
                                    encodedBrainId = WelreLio.Sys.GuidEncoding.Encode(context.BrainId);
                                    if (hasBrainPart) {
                                        string host = null;
                                        string linkedBrainId = null;
                                        try {
                                            host = new Uri(BrainUri.SchemePrefix + linkText).Host;
                                            linkedBrainId = linkText.Substring((host + Decode("\u0006", "x×0¨Õ·\u0094\u00AD´\u0088F¼\n")).Length, encodedBrainId.Length);
                                            // A link whose brain part names a brain other than the
                                            // archived one is left untouched.
                                            if (WelreLio.Sys.GuidEncoding.Decode(linkedBrainId) != brainInfo.BrainId) {
                                                continue;
                                            }
                                            encodedThoughtId = linkText.Substring((host + Decode("!", "Ý\u0092\u00A0ü¢")).Length + (linkedBrainId + Decode("ÿ", ".\u001B\u0006\u0081Ä[¯;")).Length, encodedBrainId.Length);
                                        } catch (Exception) {
                                            Log.Error(WelreLio.Sys.Logging.LogText.Format(Decode("¿\u009F\u0099bkk5hL\naYM5(t\u0008\n\u0006\u0002\u00039ðå÷º", "a\u0092Í)\u0080¼Wí:Ø*â\n") + linkedBrainId + Decode("°þð\u0085øÛÕ´¯§¢ý¨\u0082\u009C\u0092!", "\u0096\u0019êõ$\u001F¼j pêkï") + linkText + Decode("Å", ""), Array.Empty<object>()), 255);
                                            // If the link cannot be parsed as a URI or sliced, it
                                            // is logged and left as it was.
                                            continue;
                                        }
                                        // The replacement starts with the host and the target
                                        // brain's encoded id, so the link now points at the brain
                                        // being imported into.
                                        replacement = host + Decode("\u0091", "¾a±ì0¬!") + encodedBrainId + Decode("Õ", "");
                                    } else {
                                        // Math.Min keeps the slice within a link shorter than an
                                        // encoded id.
                                        encodedThoughtId = linkText.Substring(0, Math.Min(encodedBrainId.Length, linkText.Length));
                                    }
                                    try {
                                        // MapId is applied here whether or not remapIds is set.
                                        // Links to thoughts absent from ImportedThoughtIds are
                                        // left as they were.
                                        thoughtId = context.MapId(WelreLio.Sys.GuidEncoding.Decode(encodedThoughtId));
                                        if (!context.ImportedThoughtIds.Contains(thoughtId)) {
                                            continue;
                                        }
                                    } catch (Exception) {
                                        Log.Error(WelreLio.Sys.Logging.LogText.Format(Decode("àÒ¢¨½½ÿ\u0092\u0082Ô«bxb}?uE[I6\u000E%>:E", "") + encodedThoughtId + Decode("", "m\u0098ëÅ½wöTQzc") + linkText + Decode("P", "÷'\u0001^ÕXµá8ârGÉ¾N"), Array.Empty<object>()), 271);
                                        continue;
                                    }
                                    encodedNewThoughtId = WelreLio.Sys.GuidEncoding.Encode(thoughtId);
                                    replacement += encodedNewThoughtId;
                                    // Removes exactly as many characters as are inserted. The host
                                    // and separators are unchanged, and each encoded id keeps its
                                    // length. For example, host plus separator, one encoded brain
                                    // id, separator and one encoded thought id overwrite the same
                                    // span they replace.
                                    builder.Remove(start, replacement.Length);
                                    builder.Insert(start, replacement);
                                }
                            }
                        }
                        // Written back only when at least one link matched, even if every match
                        // was skipped.
                        File.WriteAllText(notesPath, builder.ToString());
                    }
                }
                // Saved after its ids are remapped and its notes are rewritten.
                context.Save<Attachment>(attachment);
            }
            foreach ((Attachment missing, string expectedPath) in missingAttachments) {
                string targetPath = context.TargetAttachmentPaths.GetPath(missing);
                // If the expected folder does not exist, the attachment is passed over without any
                // log.
                DirectoryInfo folder = new DirectoryInfo(Path.GetDirectoryName(expectedPath));
                if (folder.Exists) {
                    FileInfo[] files = folder.GetFiles();
                    string bestMatch = null;
                    int bestDistance = -1;
                    bool exactMatch = false;
                    foreach (FileInfo file in files) {
                        // Normalize uses Unicode form C, so a name that differs only in character
                        // composition counts as exact.
                        if (file.FullName.Normalize() == expectedPath) {
                            exactMatch = true;
                            bestMatch = file.FullName;
                            break;
                        }
                        // Only names of the same full length are candidates. The lowest
                        // Levenshtein distance wins, and on a tie the first one found is kept. For
                        // example, for expected path photo1.jpg, photo2.jpg scores 1, while
                        // photo12.jpg is never compared.
                        if (file.FullName.Length == expectedPath.Length) {
                            int distance = WelreLio.Sys.StringDistance.Levenshtein(file.FullName, expectedPath);
                            if (bestMatch == null || distance < bestDistance) {
                                bestMatch = file.FullName;
                                bestDistance = distance;
                            }
                        }
                    }
                    if (bestMatch != null) {
                        if (exactMatch) {
                            // An exact match is still logged, since the stored name differed from
                            // the expected one before normalization.
                            Log.Warning(WelreLio.Sys.Logging.LogText.Format(Decode("", "B\u00937P\"ýÌSÈDc\u000F") + expectedPath + Decode("·\u0080òÝÜÒ¤ê·±³\u0083Í\u0092\u0094vdu8vH\rP^!&='1\u0016\t\u0017Zççýû³", ""), Array.Empty<object>()), 326);
                        } else {
                            Log.Warning(WelreLio.Sys.Logging.LogText.Format(string.Concat(new string[]{Decode("ëÄÇÈ«§·÷¸\u008C\u0080\u0096À\"", ""), expectedPath, Decode("HM!\u0008ëç÷·ýÉÃÀß²¼ï»¼\u0090\u0088\u009AÙ", "¦®$ìd\u0017\u0018"), bestMatch, Decode("ÌÛ", "G¶Ì\"¥Ú£"), $"{bestDistance}", Decode("°ôöÄÞÒÙµ\u00AD½¥ý\u0080\u0082\u0094\u009Fdzjxi\r\u0005", "g_k^\u0094Äz^S")}), Array.Empty<object>()), 328);
                        }
                        // Uses the target path computed from the remapped attachment, as in the
                        // main loop.
                        File.Move(bestMatch, targetPath);
                    } else {
                        Log.Error(WelreLio.Sys.Logging.LogText.Format(Decode("", "") + expectedPath + Decode("\u001A\u001B\u000C&p42\n\u001F\u0016ZìéûõõÁØ\u0092ß¯²\u00A0±ò", "Ä ée9\u000Có[\u0086|®P;Q"), Array.Empty<object>()), 332);
                    }
                }
            }
            // Called after all attachment files have been moved.
            brainInfo.ApplyFileStates(context.SourceFolder);
            foreach (Tag tag in XmlStore.Read<Tag>(Path.Combine(context.SourceFolder, BrainFiles.TagsFile))) {
                if (remapIds) {
                    tag.Id = context.MapId(tag.Id);
                }
                context.Save<Tag>(tag);
            }
            foreach (CalendarEvent calendarEvent in XmlStore.Read<CalendarEvent>(Path.Combine(context.SourceFolder, BrainFiles.CalendarEventsFile))) {
                if (remapIds) {
                    calendarEvent.Id = context.MapId(calendarEvent.Id);
                    calendarEvent.SourceId = context.MapId(calendarEvent.SourceId);
                }
                context.Save<CalendarEvent>(calendarEvent);
            }
            foreach (Reminder reminder in XmlStore.Read<Reminder>(Path.Combine(context.SourceFolder, BrainFiles.RemindersFile))) {
                if (remapIds) {
                    reminder.Id = context.MapId(reminder.Id);
                    if (reminder.SourceId.HasValue) {
                        reminder.SourceId = new Guid?(context.MapId(reminder.SourceId.Value));
                    }
                }
                context.Save<Reminder>(reminder);
            }
            foreach (Modification modification in XmlStore.Read<Modification>(Path.Combine(context.SourceFolder, BrainFiles.ModificationsFile))) {
                if (remapIds) {
                    modification.Id = context.MapId(modification.Id);
                    modification.SourceId = context.MapId(modification.SourceId);
                    // An empty Guid means the field is unset, so it stays empty instead of being
                    // mapped.
                    if (modification.ExtraAId != Guid.Empty) {
                        modification.ExtraAId = context.MapId(modification.ExtraAId);
                    }
                    if (modification.ExtraBId != Guid.Empty) {
                        modification.ExtraBId = context.MapId(modification.ExtraBId);
                    }
                }
                context.Save<Modification>(modification);
            }
            foreach (SavedSearch savedSearch in XmlStore.Read<SavedSearch>(Path.Combine(context.SourceFolder, BrainFiles.SavedSearchesFile))) {
                if (remapIds) {
                    savedSearch.Id = context.MapId(savedSearch.Id);
                }
                context.Save<SavedSearch>(savedSearch);
            }
            // Sync points, settings and usage statistics are saved only when the brain id is kept.
            // When ids are remapped, these records are not saved at all.
            if (!remapIds) {
                foreach (SyncPoint syncPoint in XmlStore.Read<SyncPoint>(Path.Combine(context.SourceFolder, BrainFiles.SyncPointsFile))) {
                    context.Save<SyncPoint>(syncPoint);
                }
                foreach (BrainSetting setting in XmlStore.Read<BrainSetting>(Path.Combine(context.SourceFolder, BrainFiles.SettingsFile))) {
                    context.Save<BrainSetting>(setting);
                }
                foreach (UsageStatistic statistic in XmlStore.Read<UsageStatistic>(Path.Combine(context.SourceFolder, BrainFiles.UsageStatisticsFile))) {
                    context.Save<UsageStatistic>(statistic);
                }
            }
            // Settings are read from the archive in both branches, just to find the home thought.
            // That id is mapped when ids were remapped, so it names the imported thought.
            settings = BrainSettings.FromSettings(XmlStore.Read<BrainSetting>(Path.Combine(context.SourceFolder, BrainFiles.SettingsFile)).ToList(), brainInfo.BrainId);
            return ImportResult.Create(remapIds ? context.MapId(settings.HomeThoughtId) : settings.HomeThoughtId, 0);
        }
    }
}
