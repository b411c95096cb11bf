/*
 * Imports a brain stored as a folder of entity files. ConvertAccessors copies the source folder to
 * the target and works out which accessors keep rights, with the given user guaranteed full
 * access. ConvertBrain reads each entity file, remaps ids through the context when the destination
 * brain id differs from the one in the brain index, and passes every kept entity to the context.
 * Along the way it moves attachment files, rewrites in-note brain links and searches for
 * attachment files that are not at their expected path. Most literal strings come from the private
 * Decode routine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Keza.Text;
using WelreLio.Client.Accessors;
using WelreLio.Core.TBD;
using WelreLio.Sys;
using WelreLio.Sys.IO;
using WelreLio.Sys.Logging;


namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// Converter that reads the folder format; the overridden properties describe it to the host,
    /// and the two Convert methods do the work.
    /// </summary>
    public class BrainTool_v41 : BrainToolFileConverter
    {
        /// <summary>
        /// Shared by all instances; created once in the static constructor from a decoded name.
        /// </summary>
        protected static readonly ILogger logger;
        /// <summary>
        /// Assigned false in the static constructor. ConvertAccessors therefore fails when the
        /// importing user is missing, rather than adding the user.
        /// </summary>
        private static readonly bool grantMissingAccess;
        static BrainTool_v41()
        {
            logger = LoggerManager.GetLogger(Decode("(ëïÓêþÏÃ\u009Aø\u00AD»µù\u009A\u0084\u0098\u0092¿zjxvpBI\u001Dy.&93/\u0010\u000E\0\n®ÅÜÏßÌÄÇÝÍ²¨¦", ""));
            grantMissingAccess = false;
        }
        public override string NameInTool
        { get { return Decode("", "D/YaNo"); } }
        /// <summary>
        /// XORs each character with (u + 7*w) % 255, where u is the sum of the key's first four
        /// characters and w is the position. For example, if the sum is 300, position 0 is XORed
        /// with 45 and position 1 with 52. Because XOR undoes itself, the same routine both encodes
        /// and decodes.
        /// </summary>
        private static string Decode(string text, string key)
        { char u = (char)(key[0] + key[1] + key[2] + key[3]); char[] v = text.ToCharArray(); for (int w = 0; w < v.Length; w++)
            { v[w] = (char)(v[w] ^ ((u + (7 * w)) % 255)); }
            return new string(v); }
        public override string FileOpenFilter
        { get { return Decode(":\rçäú»ãÛÓß×³©", "ðv\u00A0p³\u009E;Õaq¿"); } }
        public override bool SupportsExport
        {
            get { return false; }
        }
        /// <summary>
        /// Single extension, produced by Decode.
        /// </summary>
        public override string[] FileExtensions
        {
            get
            { return (new string[] { Decode("g~i", "") }); }
        }
        /// <summary>
        /// Returns the brain id and the accessor list to keep, excluding the system root, or a
        /// failure when the importing user would have no entry.
        /// </summary>
        public override AccessorsConversionResult ConvertAccessors(string sourceFolder, string targetFolder, Guid userId)
        {
            // The index and accessor files are read from the copy in targetFolder, so the source
            // folder is only read from here on.
            FileSystemHelper.CopyDirectory(sourceFolder, targetFolder, false);
            // Single() throws unless the index file holds exactly one record.
            TBDBrainIndex index = TBDFile.Read<TBDBrainIndex>(Path.Combine(targetFolder, Constants.BrainIndexName)).Single();
            List<TBDAccessor> accessors = TBDFile.Read<TBDAccessor>(Path.Combine(targetFolder, Constants.AccessorsFileName)).ToList();
            // The system root is filtered out here, so it never appears in the returned list.
            List<TBDAccessor> userAccessors = accessors.Where(accessor => accessor.AccessorId != AccessorManager.SystemRootAccessorId).ToList();
            bool noAccessors = accessors.Count == 0;
            // Example: a file that lists only the system root leaves userAccessors empty after
            // filtering, so the user is added with full access on the next line, the same as for
            // an empty file.
            bool onlySystemRoot = accessors.Count == 1 && accessors[0].AccessorId == AccessorManager.SystemRootAccessorId;
            if (noAccessors || onlySystemRoot)
            { userAccessors.Add(new TBDAccessor(index.BrainId, userId, TBDAccessRights.FullAccess)); }
            // SingleOrDefault throws if the user appears more than once, and returns null if the
            // user is absent.
            if (userAccessors.SingleOrDefault(accessor => accessor.AccessorId == userId) == null)
            {
                if (grantMissingAccess)
                {
                    userAccessors.Add(new TBDAccessor(index.BrainId, userId, TBDAccessRights.FullAccess));
                    logger.Info(LogMessage.Format(Decode("", "") + userId + Decode("),grN]H^\u001D*$r\u001B\u0012\u0006\u0007\u001B=àéôëìãÃÀÉ»é§¶\u00ADÅ\u008A\u009C\u008Flm>76qDZIa!<v<D/7;ÕÀ®÷éÊÆÕ\u0096\u0096", ""), Array.Empty<object>()), 98);
                }
                else
                {
                    // With grantMissingAccess false, this branch always runs when the user is
                    // absent and ends the conversion with a failure.
                    logger.Warn(LogMessage.Format(Decode("", ""), Array.Empty<object>()), 102);
                    return AccessorsConversionResult.Failure(CoreError.Create(Decode("ÝöÒÆÂÃ\u0090\u0080¾¡µ\u0093¦\u0080\u0082¼px{uSAUSY\u001187+", ""), 0, false));
                }
            }
            // The user accessors come from the copied file, plus the user added above when there
            // were none.
            return AccessorsConversionResult.Success(index.BrainId, "", userAccessors);
        }
        /// <summary>
        /// Processes entity files in a fixed order: thoughts, links, attachments (with file moves
        /// and note rewrites), missing-file recovery, thought types, type attachments,
        /// modifications, queries and terminology, then templates, settings and styles.
        /// </summary>
        public override BrainConversionResult ConvertBrain(BrainConversionContext context)
        {
            string indexPath = Path.Combine(context.BrainFolder, Constants.BrainIndexName);
            TBDBrainIndex index = TBDFile.Read<TBDBrainIndex>(indexPath).Single();
            // When true, every entity id, and every id reference that is remapped, goes through
            // context.GetDestinationBrainGuid.
            bool idsChanged = context.BrainId != index.BrainId;
            List<Tuple<TBDAttachment, string>> missingFiles;
            BrainSettings settings;
            if (idsChanged)
            {
                // Re-keys the file states under the mapped ids. Writing through the indexer means
                // two keys that map to the same id keep the later value rather than throwing.
                Dictionary<Guid, TBDAttachmentFileState> fileStates = new Dictionary<Guid, TBDAttachmentFileState>();
                foreach (KeyValuePair<Guid, TBDAttachmentFileState> pair in index.AttachmentFileStates)
                { fileStates[context.GetDestinationBrainGuid(pair.Key)] = pair.Value; }
                // The old index file is deleted before the remapped index is written to the same
                // path.
                index.AttachmentFileStates = fileStates; File.Delete(indexPath); TBDFile.Write(new TBDBrainIndex[] { index }, indexPath);
            }
            foreach (TBDThought thought in TBDFile.Read<TBDThought>(Path.Combine(context.BrainFolder, Constants.ThoughtsFileName)))
            {
                if (idsChanged)
                {
                    ((TBDEntity)thought).Id = context.GetDestinationBrainGuid(((TBDEntity)thought).Id);
                }
                context.AddEntity<TBDThought>(thought);
            }
            // The endpoints and the optional type id are remapped with the same mapping as the
            // thought ids, so links still join the remapped thoughts.
            foreach (TBDLink link in TBDFile.Read<TBDLink>(Path.Combine(context.BrainFolder, Constants.LinksFileName)))
            {
                if (idsChanged)
                {
                    ((TBDEntity)link).Id = context.GetDestinationBrainGuid(((TBDEntity)link).Id); if (link.TypeId.HasValue)
                    { link.TypeId = context.GetDestinationBrainGuid(link.TypeId.Value); }
                    link.ThoughtIdA = context.GetDestinationBrainGuid(link.ThoughtIdA);
                    link.ThoughtIdB = context.GetDestinationBrainGuid(link.ThoughtIdB);
                }
                context.AddEntity<TBDLink>(link);
            }
            // Collects file-backed attachments whose source file was absent, for the
            // name-similarity search after this loop.
            missingFiles = new List<Tuple<TBDAttachment, string>>(); foreach (TBDAttachment attachment in TBDFile.Read<TBDAttachment>(Path.Combine(context.BrainFolder, Constants.AttachmentsFileName)))
            {
                // Only these attachment types have a file on disk to move; the other types skip
                // the move.
                bool hasFile = attachment.Type == TBDAttachmentType.File || attachment.Type == TBDAttachmentType.FolderFile || attachment.Type == TBDAttachmentType.Plugin || attachment.Type == TBDAttachmentType.Assembly || attachment.Type == TBDAttachmentType.DefaultThoughtType || attachment.Type == TBDAttachmentType.UserData || attachment.Type == TBDAttachmentType.Version || attachment.Type == TBDAttachmentType.DataPackage; string sourcePath = "";
                // The source filename is resolved before the ids are remapped below, so the lookup
                // sees the attachment as stored in the source.
                if (hasFile)
                { sourcePath = context.SourceFiles.GetFilename(attachment); }
                if (idsChanged)
                { ((TBDEntity)attachment).Id = context.GetDestinationBrainGuid(((TBDEntity)attachment).Id); attachment.SourceId = context.GetDestinationBrainGuid(attachment.SourceId); }
                if (hasFile)
                {
                    // The target filename is resolved after remapping, and its parent directory is
                    // created so the move can succeed.
                    string targetPath = context.TargetFiles.GetFilename(attachment); Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                    if (attachment.Type == TBDAttachmentType.FolderFile)
                    {
                        if (Directory.Exists(sourcePath))
                        {
                            if (Directory.Exists(targetPath))
                            {
                                logger.Error(LogMessage.Format(Decode("", "ÕwI»Ý") + targetPath + Decode("\u0013[-:*79\u001DK\u0017\u0001éôúæ¼ÂÄÕ\u0098È¯¡¸û\u008C\u0086\u0084×\u009Cc-ytTLT\u0017_e?69\u000E\u0006\u000BV\tíæ÷·\u0080ãËÆÈª¤°¬¶\u0089\u0083Ô\u009Em~xlf\u0006jAR&i", "\u0006C'Â[\u008F¿_cÈ") + attachment.SourceId, Array.Empty<object>()), 188);
                                // `continue` also skips the note rewrite and AddEntity, so this
                                // attachment is left out of the converted brain.
                                continue;
                            }
                            Directory.Move(sourcePath, targetPath);
                        }
                        else
                        {
                            // A missing source folder is only logged; the attachment is still
                            // added.
                            logger.Error(LogMessage.Format(Decode("wBT\u0018Y)!0>\u0010I", "") + sourcePath + Decode("", "") + attachment.SourceId, Array.Empty<object>()), 192);
                        }
                    }
                    else if (File.Exists(sourcePath))
                    {
                        if (File.Exists(targetPath))
                        {
                            logger.Error(LogMessage.Format(Decode("~Y]\u001F $8>B", "") + targetPath + Decode("±ùóÔÈÕß»éµ¯·\u0096\u0098\u0080Úcgt7iL@_\u001A/';v?\u0001K\u001F\u0016öâêµý\u0083ÙÔÛÐ¨©ô¯\u008B\u0084\u0095ÙÞBhgoKGQCW*\"s?\u000F\u001C\u0006\u0002\u0004¤ÌçðÄ\u0087", "³LMDP\u0093") + attachment.SourceId, Array.Empty<object>()), 199);
                            continue;
                        }
                        // Plain files are moved, not copied, so the source path no longer holds
                        // them afterwards.
                        File.Move(sourcePath, targetPath);
                    }
                    else
                    {
                        // The pair records the attachment and the path where its file was
                        // expected.
                        missingFiles.Add(Tuple.Create(attachment, sourcePath));
                    }
                }
                if (attachment.IsNote)
                {
                    // Note content is read from the target path, because the file has already been
                    // moved there. If no file exists, the content stays empty, nothing matches,
                    // and nothing is written.
                    string content = ""; string contentPath = context.TargetFiles.GetFilename(attachment); if (File.Exists(contentPath))
                    { content = File.ReadAllText(contentPath, Encoding.UTF8); }
                    MatchCollection matches = LinkPatterns.BrainLinkRegex.Matches(content); if (matches.Count > 0)
                    {
                        // The builder starts as a copy of the content and is changed only by
                        // same-length overwrites. Match positions in the original content
                        // therefore stay valid for the builder.
                        StringBuilder builder = new StringBuilder(); builder.Append(content); foreach (Match match in matches)
                        {
                            // Example: with a match at Index 10 and a LinkStart of length 5, the
                            // link text begins at 16. It runs to the first closing delimiter after
                            // that point, and an empty or unterminated link is skipped.
                            int start = match.Index + 1 + BrainLink.LinkStart.Length; string replacement = ""; int end = content.Substring(start).IndexOf(Decode("m", "3Î£\u009E\u00A0")); if (end >= 1)
                            {
                                // Link text that contains another link start, or that has no
                                // separator after its first character, is left unchanged.
                                string linkText = content.Substring(start, end); bool hasBrainId = false; int separator = linkText.IndexOf(Decode("©", "")); if (!linkText.Contains(BrainLink.LinkStart) && separator >= 1)
                                {
                                    // The two later separators are found relative to the text
                                    // after the previous separator. Both must be past position 0
                                    // for the link to count as carrying a brain id.
                                    string thoughtIdText, encodedBrainId; Guid thoughtId; string encodedThoughtId; int secondSeparator = linkText.Substring(separator + 1).IndexOf(Decode("h", "")); int thirdSeparator = linkText.Substring(separator + 1 + secondSeparator + 1).IndexOf(Decode("\u0015", "ü7&ßð\u009C§VP\u0019Ð|Qf")); if (secondSeparator > 0 && thirdSeparator > 0)
                                    { hasBrainId = true; }
                                    encodedBrainId = GuidEncoder.Encode(context.BrainId); if (hasBrainId)
                                    {
                                        string host = null; string brainIdText = null; try
                                        {
                                            // The host is parsed by rebuilding the link as a URI.
                                            // The brain id is taken right after the host and one
                                            // delimiter, using the length of an encoded id.
                                            host = new Uri(BrainLink.LinkStart + linkText).Host; brainIdText = linkText.Substring((host + Decode("Ô", "Ê]³ Nõ¯¤\u008BÁ")).Length, encodedBrainId.Length);
                                            // A link to a different brain is left unchanged.
                                            if (GuidEncoder.Decode(brainIdText) != index.BrainId)
                                            { continue; }
                                            // The thought id follows the host, the brain id and
                                            // their delimiters.
                                            thoughtIdText = linkText.Substring((host + Decode("\"", "ÈN\u0090e\u0016½xâ")).Length + (brainIdText + Decode("4", "\u0099\u009A)½")).Length, encodedBrainId.Length);
                                        }
                                        catch (Exception)
                                        { logger.Error(LogMessage.Format(Decode("\u007F_Y]*(t/\rI \u0016\u000Cöé³ÉÉÇÝÂú±¢¶ù", "") + brainIdText + Decode("", "<À{N\u0017~ñ^©\u0015") + linkText + Decode("\u001E", ""), Array.Empty<object>()), 255); continue; }
                                        // The replacement starts with the same host and the
                                        // destination brain id in place of the source one.
                                        replacement = host + Decode("\u0008", "p\u008D=ëÔÜ\u001A") + encodedBrainId + Decode("\u0096", "\u0015´J¥OURþZçU");
                                    }
                                    else { thoughtIdText = linkText.Substring(0, Math.Min(encodedBrainId.Length, linkText.Length)); }
                                    try
                                    {
                                        // A thought id that fails to decode, or whose mapped id is
                                        // not one of the context's BrainPropertyGuids, leaves the
                                        // link unchanged.
                                        thoughtId = context.GetDestinationBrainGuid(GuidEncoder.Decode(thoughtIdText)); if (!context.BrainPropertyGuids.Contains(thoughtId))
                                        { continue; }
                                    }
                                    catch (Exception)
                                    { logger.Error(LogMessage.Format(Decode("¾\u009C\u0098cdj6iK\u000BbX24+u\u000F\u000B\u0005\u0003\u000C8óäð»", "\u0002)¦\u001Aù") + thoughtIdText + Decode("»ËÇ\u0090ãÖª¹´²\u0095È£\u009F\u0093n,", "ä%î¢La") + linkText + Decode("©", ""), Array.Empty<object>()), 271); continue; }
                                    // Exactly replacement.Length characters are removed before the
                                    // insert, so the builder keeps its length and later matches
                                    // still line up.
                                    encodedThoughtId = GuidEncoder.Encode(thoughtId); replacement += encodedThoughtId; builder.Remove(start, replacement.Length); builder.Insert(start, replacement);
                                }
                            }
                        }
                        // The note file is written only when the regex found at least one link.
                        File.WriteAllText(contentPath, builder.ToString());
                    }
                }
                context.AddEntity<TBDAttachment>(attachment);
            }
            // Each attachment whose file was missing is searched for among the files in its
            // expected directory. Nothing happens, and nothing is logged, if that directory does
            // not exist.
            foreach ((TBDAttachment reference, string expectedPath) in missingFiles)
            {
                string destinationPath = context.TargetFiles.GetFilename(reference); DirectoryInfo directory = new DirectoryInfo(Path.GetDirectoryName(expectedPath)); if (directory.Exists)
                {
                    FileInfo[] files = directory.GetFiles(); string bestMatch = null; int bestDistance = -1; bool exactMatch = false; foreach (FileInfo file in files)
                    {
                        // A file counts as an exact match when its full name, normalized to
                        // Unicode form C, equals the expected path; the search stops there.
                        if (file.FullName.Normalize() == expectedPath)
                        { exactMatch = true; bestMatch = file.FullName; break; }
                        // Only names of the same length are compared. The strict < keeps the first
                        // file on a tie. Example: for an expected path ending in a.txt, a file
                        // ending in b.txt has distance 1.
                        if (file.FullName.Length == expectedPath.Length)
                        {
                            int distance = StringDistance.Levenshtein(file.FullName, expectedPath); if (bestMatch == null || distance < bestDistance)
                            { bestMatch = file.FullName; bestDistance = distance; }
                        }
                    }
                    if (bestMatch != null)
                    {
                        if (exactMatch)
                        { logger.Warn(LogMessage.Format(Decode("mN]FU--q>6\n\u0008N[", "eí\"ª") + expectedPath + Decode("çð\u0082\u00AD\u008C\u0082\u0094Úd`|r>CCFT%h&8}\0\u000E\u0011\u0016í÷áæùÇ\u008A××Í«ã", ""), Array.Empty<object>()), 326); }
                        else { logger.Warn(LogMessage.Format(Decode("F{jSN@R\u001C%#==eF", "\u008FÁÁ÷xã\u0095J¼") + expectedPath + Decode("", "") + bestMatch + Decode("XW", "¥I\"g:\u009464ª'K") + bestDistance + Decode("\u008D×Ó£»±´ª\u0080\u009E\u0080Úf`vq{WI]Nhf", ""), Array.Empty<object>()), 328); }
                        // Whichever file is chosen is moved to the attachment's target filename.
                        // The warning beforehand separates an exact match from a fuzzy one.
                        File.Move(bestMatch, destinationPath);
                    }
                    else { logger.Error(LogMessage.Format(Decode("¢\u009F\u008Eve}}\u0001NFZX~k", "Vá|;+\u0010\u0013X½D*") + expectedPath + Decode("", ""), Array.Empty<object>()), 332); }
                }
            }
            // Called only after all attachment files have been moved into the folder.
            index.UpdateFileStates(context.BrainFolder);
            foreach (TBDThoughtType thoughtType in TBDFile.Read<TBDThoughtType>(Path.Combine(context.BrainFolder, Constants.ThoughtTypesFileName))) {
                if (idsChanged)
                {
                    ((TBDEntity)thoughtType).Id = context.GetDestinationBrainGuid(((TBDEntity)thoughtType).Id);
                }
                context.AddEntity<TBDThoughtType>(thoughtType);
            }
            // Type attachments get both their own id and their SourceId remapped.
            foreach (TBDThoughtTypeAttachment typeAttachment in TBDFile.Read<TBDThoughtTypeAttachment>(Path.Combine(context.BrainFolder, Constants.ThoughtTypeAttachmentsFileName)))
            {
                if (idsChanged)
                {
                    ((TBDEntity)typeAttachment).Id = context.GetDestinationBrainGuid(((TBDEntity)typeAttachment).Id); typeAttachment.SourceId = context.GetDestinationBrainGuid(typeAttachment.SourceId);
                }
                context.AddEntity<TBDThoughtTypeAttachment>(typeAttachment);
            }
            foreach (TBDModification modification in TBDFile.Read<TBDModification>(Path.Combine(context.BrainFolder, Constants.ModificationsFileName)))
            {
                if (idsChanged)
                {
                    ((TBDEntity)modification).Id = context.GetDestinationBrainGuid(((TBDEntity)modification).Id); if (modification.SourceId.HasValue)
                    { modification.SourceId = context.GetDestinationBrainGuid(modification.SourceId.Value); }
                }
                context.AddEntity<TBDModification>(modification);
            }
            foreach (TBDQueryDefinition query in TBDFile.Read<TBDQueryDefinition>(Path.Combine(context.BrainFolder, Constants.QueriesFileName)))
            {
                if (idsChanged)
                {
                    ((TBDEntity)query).Id = context.GetDestinationBrainGuid(((TBDEntity)query).Id); query.SourceId = context.GetDestinationBrainGuid(query.SourceId); if (query.ExtraAId != Guid.Empty)
                    { query.ExtraAId = context.GetDestinationBrainGuid(query.ExtraAId); }
                    if (query.ExtraBId != Guid.Empty)
                    { query.ExtraBId = context.GetDestinationBrainGuid(query.ExtraBId); }
                }
                context.AddEntity<TBDQueryDefinition>(query);
            }
            foreach (TBDTerminology term in TBDFile.Read<TBDTerminology>(Path.Combine(context.BrainFolder, Constants.TerminologyFileName)))
            {
                if (idsChanged)
                {
                    ((TBDEntity)term).Id = context.GetDestinationBrainGuid(((TBDEntity)term).Id);
                }
                context.AddEntity<TBDTerminology>(term);
            }
            // Accessor templates, settings and styles are carried over only when the brain id is
            // unchanged. Otherwise they are not added to the context.
            if (!idsChanged)
            {
                foreach (TBDAccessorTemplate template in TBDFile.Read<TBDAccessorTemplate>(Path.Combine(context.BrainFolder, Constants.AccessorTemplatesFileName)))
                {
                    context.AddEntity<TBDAccessorTemplate>(template);
                }
                foreach (TBDSetting setting in TBDFile.Read<TBDSetting>(Path.Combine(context.BrainFolder, Constants.SettingsFileName)))
                {
                    context.AddEntity<TBDSetting>(setting);
                }
                foreach (TBDStyle style in TBDFile.Read<TBDStyle>(Path.Combine(context.BrainFolder, Constants.StylesFileName)))
                {
                    context.AddEntity<TBDStyle>(style);
                }
            }
            // Settings are read again here in both cases, only to find the home thought.
            settings = BrainSettings.FromSettings(TBDFile.Read<TBDSetting>(Path.Combine(context.BrainFolder, Constants.SettingsFileName)).ToList(), index.BrainId);
            // The home thought id goes through the same mapping as the thoughts themselves, so it
            // points at the remapped thought.
            return BrainConversionResult.Success(idsChanged ? context.GetDestinationBrainGuid(settings.HomeThoughtId) : settings.HomeThoughtId, 0);
        }

    }
}
