/*
 * Imports a brain from an extracted archive into the target brain, in two steps that run in this
 * order. PrepareImport extracts the archive and works out which accessors the imported brain gets,
 * failing when the importing user is not among them. Import reads each record file from the
 * extract folder, passes each record through context.RemapId when the target brain id differs from
 * the archived one, and hands it to context.Import. It also moves attachment files into place,
 * rewrites brain links inside attachment content so they point at the target brain and its
 * remapped thought ids, and returns the home thought id taken from the archived settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Keza.Html;
using WelreLio.Client.Security;
using WelreLio.Core.Entities;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// Converter for the application's own archive format; every user-visible text, the logger name
    /// and the link delimiters are stored as encoded strings and produced at run time by
    /// DecodeString.
    /// </summary>
    public class WelreLioArchive : DataConverter
    {
        /// <summary>
        /// The logger name is decoded once, when the type is first used.
        /// </summary>
        protected static readonly ILogger Logger = LogManager.GetLogger(DecodeString("ó¼uG,", "\u0099NóÄLõe"));

        /// <summary>
        /// Read-only and false, so the branch that adds a missing importing user is not taken and
        /// such imports fail instead.
        /// </summary>
        private static readonly bool GrantAccessWhenMissing = false;

        /// <summary>
        /// Reverses a per-character XOR: each character is XORed with a value derived from the key
        /// and its position, so applying the same step to the output with the same key gives the
        /// input back.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // The four char values are added as ints and the cast keeps the low 16 bits, so the
            // seed depends only on the key's first four characters.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, the mask is (seed + i * 7) % 255, which always
                // falls between 0 and 254; for a seed of 300 the character at index 2 is XORed
                // with (300 + 14) % 255 = 59.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public override string Description
        {
            get { return DecodeString("º\u0097rfbc0d@A_ ,6\u001F0\u0014\u0004\0\råãÌÇÆ", "Ö±ï¢ØÆôÞ­ù£¤Ñ£¹½É¹Þ»ôÏ«û®°£Ø¢÷·º¾º¹ì¶ìåï×µÊ\u008dåÛÄøÐªªÉ\u009cöùñ¥¯Ý½Þ­¦Ô²Àé¯\u0092¾¬Æ·þÆÊ´Ó²Æ½úÍ­õéê¯ô");  }
        }

        public override string FileTypeFilters
        {
            get { return DecodeString("þÿ\\³6", "ì×ç~e\u009Eî\u001E¿"); }
        }

        public override bool SourceMapSupported
        {
            get { return false; }
        }

        public override string[] Extensions
        {
            get { return new[] { DecodeString("ïæá", "Ôþß¿¦Ê") }; }
        }

        /// <summary>
        /// Extracts the archive into extractFolder; the returned preparation carries the archived
        /// brain id and the accessor list that the import should apply.
        /// </summary>
        public override ImportPreparation PrepareImport(string archivePath, string extractFolder, Guid accessorId)
        {
            ArchiveUtils.ExtractArchive(archivePath, extractFolder, false);
            // Single throws unless the brain info file holds exactly one record.
            var brainInfo = ArchiveSerializer.Read<BrainArchiveInfo>(Path.Combine(extractFolder, ArchiveFileNames.BrainInfo)).Single();
            var allAccessors = ArchiveSerializer.Read<BrainAccessor>(Path.Combine(extractFolder, ArchiveFileNames.Accessors)).ToList();
            // The Everyone accessor is always dropped from the list handed on, whether or not the
            // user entry below is added.
            var accessors = (from accessor in allAccessors where accessor.AccessorId != KnownAccessors.Everyone select accessor).ToList();
            var noAccessors = allAccessors.Count == 0;
            var onlyEveryone = allAccessors.Count == 1 && allAccessors[0].AccessorId == KnownAccessors.Everyone;
            // An archive with no accessors, or with Everyone alone, is treated as unowned, and the
            // importing user becomes its User accessor, so the check below then passes.
            if (noAccessors || onlyEveryone)
            {
                accessors.Add(new BrainAccessor(brainInfo.BrainId, accessorId, AccessorType.User));
            }
            // SingleOrDefault throws if the importing accessor appears more than once in the list.
            var currentAccessor = accessors.SingleOrDefault(accessor => accessor.AccessorId == accessorId);
            if (currentAccessor == null)
            {
                if (GrantAccessWhenMissing)
                {
                    accessors.Add(new BrainAccessor(brainInfo.BrainId, accessorId, AccessorType.User));
                    Logger.Debug(LogMessage.Format(string.Concat(DecodeString("´\u009Fgnaj\0@\\TR7/5x+\tM!\u0008çû°", "\u00829vÃ*øöz"), $"{accessorId}", DecodeString("", "\u007Fvh\u0080\u000Bä#"))), 107);
                }
                else
                {
                    Logger.Info(LogMessage.Format(DecodeString("\u00AD\u0086\u0082\u0096s|/p|MGW]zg:=9C\t\u0004\n\rããà»×ÚÕÅ\u009E¬¿ó´\u008E\u009CÏ\u0092\u0098ce}\u007FE\u0008FX\u001D0#7y\u0001\u0004\r\u0010\u000FðªôöëÔÄÑÈì", "ìòÖ´")), 111);
                    return ImportPreparation.Failed(ImportError.Create(DecodeString("÷¨¼¼¨\u0095Æª\u0084\u008Fj~]uUiZBU+9;#\u0005\u0003;\u0006\u0019ñ", "Î\u0012úâ$\u000BõDTÉÞ"), 0, false));
                }
            }
            // On success the accessors exclude Everyone and include the importing user.
            return ImportPreparation.Succeeded(brainInfo.BrainId, "", accessors);
        }

        /// <summary>
        /// Record types are imported in a fixed order: thoughts come before attachments because
        /// link rewriting consults context.ImportedThoughtIds, and attachment files are moved
        /// before RestoreFileStates runs.
        /// </summary>
        public override ImportResult Import(ImportContext context)
        {
            var brainInfoPath = Path.Combine(context.ExtractFolder, ArchiveFileNames.BrainInfo);
            var brainInfo = ArchiveSerializer.Read<BrainArchiveInfo>(brainInfoPath).Single();
            // Ids are remapped only when importing into a brain other than the archived one;
            // importing into the same brain keeps every id as archived.
            var remapIds = context.TargetBrainId != brainInfo.BrainId;
            if (remapIds)
            {
                // Rebuilds the attachment file-state map with each key passed through RemapId,
                // then rewrites the brain info file so the copy on disk carries the same remapped
                // keys as the object in memory.
                var fileStates = new Dictionary<Guid, FileState>();
                foreach (var fileState in brainInfo.AttachmentFileStates)
                {
                    fileStates[context.RemapId(fileState.Key)] = fileState.Value;
                }
                brainInfo.AttachmentFileStates = fileStates;
                File.Delete(brainInfoPath);
                ArchiveSerializer.Write(new[] { brainInfo }, brainInfoPath);
            }
            var thoughtsPath = Path.Combine(context.ExtractFolder, ArchiveFileNames.Thoughts);
            foreach (var thought in ArchiveSerializer.Read<Thought>(thoughtsPath))
            {
                if (remapIds)
                {
                    thought.Id = context.RemapId(thought.Id);
                }
                context.Import<Thought>(thought);
            }
            var linksPath = Path.Combine(context.ExtractFolder, ArchiveFileNames.Links);
            foreach (var link in ArchiveSerializer.Read<Link>(linksPath))
            {
                if (remapIds)
                {
                    // A link's own id, its optional type id and both endpoint thought ids are
                    // remapped, so it stays consistent with the remapped thoughts.
                    link.Id = context.RemapId(link.Id);
                    if (link.TypeId.HasValue)
                    {
                        link.TypeId = context.RemapId(link.TypeId.Value);
                    }
                    link.ThoughtIdA = context.RemapId(link.ThoughtIdA);
                    link.ThoughtIdB = context.RemapId(link.ThoughtIdB);
                }
                context.Import<Link>(link);
            }
            // Attachments whose source file is absent are collected here and searched for by name
            // after every attachment record has been imported.
            var missingAttachments = new List<Tuple<Attachment, string>>();
            foreach (var attachment in ArchiveSerializer.Read<Attachment>(Path.Combine(context.ExtractFolder, ArchiveFileNames.Attachments)))
            {
                // Only these eight attachment types own a file or folder in the extracted archive;
                // other types are imported as records with nothing to move.
                var hasFile = attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder || attachment.Type == AttachmentType.NotesHtml || attachment.Type == AttachmentType.NotesAsset || attachment.Type == AttachmentType.Icon || attachment.Type == AttachmentType.LinkIcon || attachment.Type == AttachmentType.TypeIcon || attachment.Type == AttachmentType.Wallpaper;
                var sourcePath = "";
                if (hasFile)
                {
                    // The source path is taken before the ids are remapped and the target path
                    // after, because GetPath is given the attachment itself and each path must
                    // reflect the ids it holds at that moment.
                    sourcePath = context.SourceAttachmentPaths.GetPath(attachment);
                }
                if (remapIds)
                {
                    attachment.Id = context.RemapId(attachment.Id);
                    attachment.SourceId = context.RemapId(attachment.SourceId);
                }
                if (hasFile)
                {
                    var targetPath = context.TargetAttachmentPaths.GetPath(attachment);
                    // Creates the target's parent folder first, because the moves below need it to
                    // exist.
                    Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                    if (attachment.Type == AttachmentType.InternalFolder)
                    {
                        if (Directory.Exists(sourcePath))
                        {
                            if (!Directory.Exists(targetPath))
                            {
                                // Moves the whole folder when the target is free; if the target
                                // exists, the attachment is logged and skipped entirely, so
                                // neither its content is rewritten nor its record imported.
                                Directory.Move(sourcePath, targetPath);
                            }
                            else
                            {
                                Logger.Warn(LogMessage.Format(string.Concat(DecodeString("", "9\u0081ÊÆæ°Q"), targetPath, DecodeString("Ó\u009Bn{uvz\\\u000CVB(;;%}\u0005\u0005\u0016Y÷îâù¼ÍÅÅ\u0098Ý£í¹´\u0094\u008C\u0094×\u009F&~qxMGT\u0017J,!6tA,\n\u0005\tíåóíÉÈÀ\u0095Ù\u00AD¾¸¬¦Æª\u0081\u0092g*", "ÞºêoÊÍ\u0019\u0006 "), $"{attachment.SourceId}")), 197);
                                continue;
                            }
                        }
                        else
                        {
                            // A missing source folder is only logged; the attachment record is
                            // still imported below.
                            Logger.Warn(LogMessage.Format(string.Concat(DecodeString("", ""), sourcePath, DecodeString("§êúùÐ\u008Aß×Ëæ¨¬²\u0091\u009DÞ×ºc~`rLHD^Q+l64\u0015\u0001\u001B\u000F]Ãþûý\u0080", "a¶\u0012]\u0083a"), $"{attachment.SourceId}")), 201);
                        }
                    }
                    else
                    {
                        // Regular files follow the same rule as folders when the target exists,
                        // but a missing source file is queued for the name-matching search below
                        // rather than only logged.
                        if (File.Exists(sourcePath))
                        {
                            if (!File.Exists(targetPath))
                            {
                                File.Move(sourcePath, targetPath);
                            }
                            else
                            {
                                Logger.Warn(LogMessage.Format(string.Concat(DecodeString("", "t\n\u008B;Yj\u0015×aÑ¦"), targetPath, DecodeString("\u001E$ !?\0\u000C\u0016V\u0018üâáíÓ\u0087ÏÛØã½¸´³Æ\u0083\u009B\u008F#ht8rI[Q_b(p$;\u0006\u0003\u001D\u001E¡üæûø\u008A\u008BöÜ³³§»½\u0097\u0083\u009E\u0096 b`auWS\u0011\u007FJ/)t", "Z\u009CàfÞ"), $"{attachment.SourceId}")), 208);
                                continue;
                            }
                        }
                        else
                        {
                            missingAttachments.Add(Tuple.Create(attachment, sourcePath));
                        }
                    }
                }
                // For attachments holding thought links, the file now at the target path is read;
                // if it is absent the content stays empty and nothing is rewritten.
                if (attachment.ContainsThoughtLinks)
                {
                    var content = "";
                    var contentPath = context.TargetAttachmentPaths.GetPath(attachment);
                    if (File.Exists(contentPath))
                    {
                        content = File.ReadAllText(contentPath, Encoding.UTF8);
                    }
                    var matches = HtmlPatterns.BrainLink.Matches(content);
                    if (matches.Count > 0)
                    {
                        // Edits go into a copy of the content while match positions are read from
                        // the original, which works only because every replacement keeps the text
                        // length unchanged.
                        var builder = new StringBuilder();
                        builder.Append(content);
                        foreach (Match match in matches)
                        {
                            // start points past the match position, one further character and the
                            // brain scheme, that is, at the start of the link text.
                            var start = match.Index + 1 + UriConstants.BrainScheme.Length;
                            var replacement = "";
                            // end is measured from start, so it is both the delimiter's offset and
                            // the link text length; -1 (not found) and 0 (empty text) leave the
                            // link untouched.
                            var end = content.Substring(start).IndexOf(DecodeString("&", "ïB®.\u0015Ã¤"));
                            if (end >= 1)
                            {
                                var linkText = content.Substring(start, end);
                                var hasBrainId = false;
                                var firstSeparator = linkText.IndexOf(DecodeString("É", "ijNÄ\u008CtÓ"));
                                // Link text that itself contains the scheme, or has no first
                                // separator after its first character, is left untouched.
                                if (!linkText.Contains(UriConstants.BrainScheme) && firstSeparator >= 1)
                                {
                                    var secondSeparator = linkText.Substring(firstSeparator + 1).IndexOf(DecodeString("Ô", "NöñÄár±w"));
                                    // Three separators, with the second and third each found after
                                    // the one before it, mark a link that carries a brain id
                                    // before the thought id; otherwise the text is taken to start
                                    // with the thought id.
                                    var thirdSeparator = linkText.Substring(firstSeparator + 1 + secondSeparator + 1).IndexOf(DecodeString("{", "¯ÎÍØÍôñÍÖ¤ÄœÀ¿¯ðö"));
                                    if (secondSeparator > 0 && thirdSeparator > 0)
                                    {
                                        hasBrainId = true;
                                    }
                                    string thoughtIdText;
                                    // Decoded brain and thought ids are assumed to have the length
                                    // of this encoded target brain id, which fixes how many
                                    // characters each Substring below takes.
                                    var encodedTargetBrainId = GuidEncoding.ToShortString(context.TargetBrainId);
                                    if (hasBrainId)
                                    {
                                        string host = null;
                                        string brainIdText = null;
                                        try
                                        {
                                            // The host is taken by parsing the text as a URI; the
                                            // brain id follows the host and one separator
                                            // character.
                                            host = new Uri(UriConstants.BrainScheme + linkText).Host;
                                            brainIdText = linkText.Substring((host + DecodeString("Ñ", "Ü\u000Fd®~ù±\u0005ë")).Length, encodedTargetBrainId.Length);
                                            // Links to a brain other than the archived one are
                                            // left as they are.
                                            if (GuidEncoding.FromShortString(brainIdText) != brainInfo.BrainId)
                                            {
                                                continue;
                                            }
                                            thoughtIdText = linkText.Substring((host + DecodeString("ê", "FÔ3w¹P¿á")).Length + (brainIdText + DecodeString(";", "")).Length, encodedTargetBrainId.Length);
                                        }
                                        catch (Exception)
                                        {
                                            // Any failure while parsing the URI, cutting the
                                            // substrings or decoding the brain id is logged, and
                                            // that link is left unchanged.
                                            Logger.Warn(LogMessage.Format(DecodeString("", "\r}fôÄ4\u00ADåÔ") + brainIdText + DecodeString("", "Nj\u0084\u0082") + linkText + DecodeString("×", "W²¥J½\u000E00")), 264);
                                            continue;
                                        }
                                        // The rewritten prefix keeps the host and puts the target
                                        // brain id in place of the archived one.
                                        replacement = host + DecodeString("»", "\u0002'²¸ó\u0089¤") + encodedTargetBrainId + DecodeString("í", "îZ\u008Aîjëè²");
                                    }
                                    else
                                    {
                                        // Without a brain id the thought id is cut from the start
                                        // of the text, shortened if the text is shorter than an
                                        // encoded id.
                                        thoughtIdText = linkText.Substring(0, Math.Min(encodedTargetBrainId.Length, linkText.Length));
                                    }
                                    Guid thoughtId;
                                    try
                                    {
                                        thoughtId = context.RemapId(GuidEncoding.FromShortString(thoughtIdText));
                                        // Links to thoughts that were not imported are left
                                        // pointing at their old id.
                                        if (!context.ImportedThoughtIds.Contains(thoughtId))
                                        {
                                            continue;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        Logger.Warn(LogMessage.Format(DecodeString("¥\u0099\u009Fdaq;VF\u0010g_7?6z2\0\0\u0004\tÃþûý\u0080", "ÏY\u008F8¼#Ð6]5µ/#-e") + thoughtIdText + DecodeString("", "W\u0005$·/ëî") + linkText + DecodeString("\u001B", "")), 280);
                                        continue;
                                    }
                                    var encodedThoughtId = GuidEncoding.ToShortString(thoughtId);
                                    replacement += encodedThoughtId;
                                    // Removes exactly as many characters as are inserted, so the
                                    // builder's length and the positions of later matches stay the
                                    // same as in the original content.
                                    builder.Remove(start, replacement.Length);
                                    builder.Insert(start, replacement);
                                }
                            }
                        }
                        // The file is rewritten whenever a match was found, even if no link was
                        // changed.
                        File.WriteAllText(contentPath, builder.ToString());
                    }
                }
                context.Import<Attachment>(attachment);
            }
            // These records were already imported above; this pass only tries to put their files
            // in place.
            foreach (var (attachment, sourcePath) in missingAttachments)
            {
                var targetPath = context.TargetAttachmentPaths.GetPath(attachment);
                // The search covers only the folder named in the expected source path.
                var sourceFolder = new DirectoryInfo(Path.GetDirectoryName(sourcePath));
                if (sourceFolder.Exists)
                {
                    var files = sourceFolder.GetFiles();
                    var bestMatch = (string)null;
                    var bestDistance = -1;
                    var exactMatch = false;
                    foreach (var file in files)
                    {
                        // Only the listed name is normalized before comparing, so a name that
                        // differs from the expected path only in Unicode form counts as exact.
                        if (file.FullName.Normalize() == sourcePath)
                        {
                            exactMatch = true;
                            bestMatch = file.FullName;
                            break;
                        }
                        else
                        {
                            // Only names of the same length are scored, and the strict < keeps the
                            // first of equally close names; for an expected ".../a.txt", a file
                            // ".../b.txt" scores distance 1.
                            if (file.FullName.Length == sourcePath.Length)
                            {
                                var distance = StringDistance.Levenshtein(file.FullName, sourcePath);
                                if (bestMatch == null || distance < bestDistance)
                                {
                                    bestMatch = file.FullName;
                                    bestDistance = distance;
                                }
                            }
                        }
                    }
                    if (bestMatch != null)
                    {
                        if (exactMatch)
                        {
                            Logger.Info(LogMessage.Format(DecodeString("UvU^]U%i6>2\0VS", "ºc\u0093f") + sourcePath + DecodeString("©®ÀïÊÄÖ\u0098Ù¯¡±û\u0084\u0086\u0085\u0099\u009A&dz;FLSXS5# ?\u0005H\t\u0019\u000Fé¥", "")), 335);
                        }
                        else
                        {
                            Logger.Info(LogMessage.Format(string.Concat(new[] { DecodeString("O`cdwKK\u0013\\($*l}", "`\u0086®l£9W¥F"), sourcePath, DecodeString("¡¶È×ÂÜÞà¤¢º¯\u0086\u0099\u0085Ømfzvt\u0003", "`ÛXúó\u0088\u00801"), bestMatch, DecodeString("áà", ""), $"{bestDistance}", DecodeString("\u0018\\.,&:\u0001\u001D\u0015\u0005\r¥èúüÇÍÝÓÓ°âü", "") })), 337);
                        }
                        // Moves the closest match to the attachment's target path; its parent
                        // folder was created when the attachment was first processed.
                        File.Move(bestMatch, targetPath);
                    }
                    else
                    {
                        Logger.Warn(LogMessage.Format(DecodeString("AziRAAQ\u001D\"\"><ZG", "") + sourcePath + DecodeString("÷À©\u0081Õ\u009Fhda|\0JOA_+/\"x9\t\u0018\u001A\u001F¬", "f!¦«S¸µ\u001D")), 341);
                    }
                }
            }
            // Runs after all attachment files have been moved into place.
            brainInfo.RestoreFileStates(context.ExtractFolder);
            foreach (var tag in ArchiveSerializer.Read<BrainTag>(Path.Combine(context.ExtractFolder, ArchiveFileNames.Tags)))
            {
                if (remapIds)
                {
                    tag.Id = context.RemapId(tag.Id);
                }
                context.Import<BrainTag>(tag);
            }
            foreach (var note in ArchiveSerializer.Read<Note>(Path.Combine(context.ExtractFolder, ArchiveFileNames.Notes)))
            {
                if (remapIds)
                {
                    note.Id = context.RemapId(note.Id);
                    note.SourceId = context.RemapId(note.SourceId);
                }
                context.Import<Note>(note);
            }
            foreach (var property in ArchiveSerializer.Read<Property>(Path.Combine(context.ExtractFolder, ArchiveFileNames.Properties)))
            {
                if (remapIds)
                {
                    property.Id = context.RemapId(property.Id);
                    if (property.SourceId.HasValue)
                    {
                        property.SourceId = context.RemapId(property.SourceId.Value);
                    }
                }
                context.Import<Property>(property);
            }
            foreach (var historyEntry in ArchiveSerializer.Read<HistoryEntry>(Path.Combine(context.ExtractFolder, ArchiveFileNames.HistoryEntries)))
            {
                if (remapIds)
                {
                    historyEntry.Id = context.RemapId(historyEntry.Id);
                    historyEntry.SourceId = context.RemapId(historyEntry.SourceId);
                    // Empty extra ids mean no reference and are kept empty rather than remapped.
                    if (historyEntry.ExtraAId != Guid.Empty)
                    {
                        historyEntry.ExtraAId = context.RemapId(historyEntry.ExtraAId);
                    }
                    if (historyEntry.ExtraBId != Guid.Empty)
                    {
                        historyEntry.ExtraBId = context.RemapId(historyEntry.ExtraBId);
                    }
                }
                context.Import<HistoryEntry>(historyEntry);
            }
            foreach (var reminder in ArchiveSerializer.Read<Reminder>(Path.Combine(context.ExtractFolder, ArchiveFileNames.Reminders)))
            {
                if (remapIds)
                {
                    reminder.Id = context.RemapId(reminder.Id);
                }
                context.Import<Reminder>(reminder);
            }
            // Visits, settings and pins are imported only into the same brain; importing into a
            // different brain skips them.
            if (!remapIds)
            {
                foreach (var visit in ArchiveSerializer.Read<VisitRecord>(Path.Combine(context.ExtractFolder, ArchiveFileNames.Visits)))
                {
                    context.Import<VisitRecord>(visit);
                }
                foreach (var setting in ArchiveSerializer.Read<BrainSetting>(Path.Combine(context.ExtractFolder, ArchiveFileNames.Settings)))
                {
                    context.Import<BrainSetting>(setting);
                }
                foreach (var pin in ArchiveSerializer.Read<PinnedThought>(Path.Combine(context.ExtractFolder, ArchiveFileNames.Pins)))
                {
                    context.Import<PinnedThought>(pin);
                }
            }
            // The settings file is read again here whether or not it was imported, because the
            // home thought id is always taken from the archived settings.
            var settings = BrainSettings.Load(ArchiveSerializer.Read<BrainSetting>(Path.Combine(context.ExtractFolder, ArchiveFileNames.Settings)).ToList(), brainInfo.BrainId);
            // When ids were remapped, the home thought id is passed through RemapId so it names
            // the imported thought.
            return ImportResult.Create(remapIds ? context.RemapId(settings.HomeThoughtId) : settings.HomeThoughtId, 0);
        }
    }
}
