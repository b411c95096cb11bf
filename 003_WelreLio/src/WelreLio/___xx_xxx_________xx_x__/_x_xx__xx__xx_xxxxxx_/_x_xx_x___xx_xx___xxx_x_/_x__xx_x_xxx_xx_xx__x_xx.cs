/*
 * Unpacks a brain archive into a working directory and loads its records into an import context.
 * The first override extracts the archive, reads the brain info and access entries, and decides
 * whether the given accessor may open the brain. The second override reads each record file from
 * the context's directory and hands every record to the context. When the context's brain id
 * differs from the archive's, it first rewrites ids through the context's mapping. Attachment
 * files are moved into their target locations, links inside attachment content are rewritten, and
 * files not found at their expected path are matched by name afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;

namespace WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_._x_xx_x___xx_xx___xxx_x_
{
    /// <summary>
    /// Extraction runs before import, because import reads the files that extraction writes into
    /// the directory held by the context.
    /// </summary>
    public class _x__xx_x_xxx_xx_xx__x_xx : _xxxx_x__x_xx_x__x_____x
    {
        /// <summary>
        /// Shared by every instance; each message text is built with DecodeString.
        /// </summary>
        protected static readonly _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Logger =
            _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.___x_x___x__x____x_xxxx(
                DecodeString("ÝøòÜ×ÍÚÔï\u008B\u00A0¤¸Ê¯\u0093\u008D`MwuuEEU\\n\u0004!;*\u0006\u0018\u0005\u001D\rõ£ÖÉøêßÙÈ\u00A0¾§¿\u0093", ""));

        /// <summary>
        /// Fixed at false, so an accessor with no matching access entry always gets the failure
        /// result, and the adding branch below never runs.
        /// </summary>
        private static readonly bool AddMissingAccessor = false;

        #region Overrides of _xxxx_x__x_xx_x__x_____x

        /// <summary>
        /// Each of these overrides returns a fixed value; the strings are built again by
        /// DecodeString on every access.
        /// </summary>
        public override string _x_xx_x__xx__x_x____x__x
        {
            get { return DecodeString("", "°FÌá'æ×ÊÂÍVk"); }
        }

        public override string _xx__xxxx_xx_xx_xxx
        {
            get { return DecodeString("", "Ù\u0094d\u000Bü"); }
        }

        public override bool __xx__xxx___x___xx_xx_xx
        {
            get { return false; }
        }
        public override string[] _xx_xxx__x_xx_xx_xxx___x
        {
            get { return new[] {DecodeString("\u001Föñ", "\tÒe<\u001A;¥&X´\u0085")}; }
        }


        /// <summary>
        /// Extracts first and then reads the brain info and access files from the extracted
        /// directory. The result is a failure only when the accessor is not in the final access
        /// list.
        /// </summary>
        public override __x_xx___xxxxxxx_xxxxx__ _x_xxxxxxxxxxx_x__x_x(string archivePath, string extractDirectory,
            Guid accessorId)
        {
            _xxx__xxx__xx__x__x_xxxx._xxx___x____xx___x_x__x.___x___xx__x_xx_x__x_x_x(archivePath, extractDirectory, false);

            // Single throws unless the brain info file holds exactly one record.
            var brainInfo = _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<_xxxx_x_x_xxx__x__xxx___>(Path.Combine(extractDirectory, ____xxx_____xxx_xx_x_xx_.___x___xxx_x__x_x_x_xxx)).Single();
            var accessEntries = _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<____x_xx___xx_xx__x_x__>(Path.Combine(extractDirectory, ____xxx_____xxx_xx_x_xx_.__x__xx__x__x_x___x_xxxx)).ToList();
            // The working list leaves out entries carrying this one constant accessor id, so that
            // entry never appears in the returned list.
            var accessList = accessEntries.Where(x => x.AccessorId != _xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_.__xx___x_x__xxxx___x_x._xx__xxxx__x_xx_x_x_x_).ToList();
            // An archive with no access entries, or with only the constant entry, counts as
            // unrestricted. The caller's accessor is then granted the fixed role, so the check
            // below passes.
            if (!accessEntries.Any() ||
                (accessEntries.Count == 1 &&
                 accessEntries[0].AccessorId == _xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_.__xx___x_x__xxxx___x_x._xx__xxxx__x_xx_x_x_x_))
            {
                accessList.Add(new ____x_xx___xx_xx__x_x__(brainInfo.BrainId, accessorId,
                    _xx__x___xxxxxxx_x_xxx_.__xx__x_x__x_x_xx__));
            }

            // SingleOrDefault throws if the same accessor appears more than once, and returns null
            // when it is absent.
            if (accessList.SingleOrDefault(entry => entry.AccessorId == accessorId) == null)
            {
                if (AddMissingAccessor)
                {
                    accessList.Add(new ____x_xx___xx_xx__x_x__(brainInfo.BrainId, accessorId,
                        _xx__x___xxxxxxx_x_xxx_.__xx__x_x__x_x_xx__));
                    Logger._x_x__xxx_xx_xx_xx__x_x(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("x#$+&/C\r\u0003\u0019\u0011òèð»ÖÆ\u0090âÍ\u00A0¾ó", "") + string.Format("{0}", accessorId) +
                                                                   DecodeString("", "")));
                }
                else
                {
                    Logger.__xx_xxxxxxxx___xxxxx_xx(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("", "\u0097l\u001A=")));
                    // Failure result with the number argument set to 0 and the flag set to false.
                    return __x_xx___xxxxxxx_xxxxx__._xxx_x_x__xxxx_____x___x(_x_x_xx___xxx_x_x_x___._x__x_xx_xx_x___xx_(DecodeString("ßðÔÄÀÍî\u0082¼§³\u0091¤\u009E\u008CArz}sQCK][\u0013>1)", "ÕÚ\"Ãì®\u0004¢"), 0, false));
                }
            }

            // Success carries the brain id, an empty string, and the filtered list, which may
            // include the entry added above.
            return __x_xx___xxxxxxx_xxxxx__._x_xxx___xxx________xxx_(brainInfo.BrainId, "", accessList);
        }


        /// <summary>
        /// Record types are read in a fixed order: thoughts, links, attachments, then the rest.
        /// Each record is added to the context after its ids are remapped when needed.
        /// </summary>
        public override
            _xxx_xxx_x__x__x_xxx_ _x__x_xx_x__x__x__xxxx_x(_xx_x____x_x_xxxxxx_x__x
                context)
        {
            var brainInfoPath = Path.Combine(context._xxxx__x__xxxx_xx__xx_x_,
                ____xxx_____xxx_xx_x_xx_.___x___xxx_x__x_x_x_xxx);
            var brainInfo = _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<_xxxx_x_x_xxx__x__xxx___>(brainInfoPath).Single();
            // Remapping is needed only when the archive's brain id differs from the target brain
            // id in the context. Every id below then passes through the same context mapping, so
            // references between records stay consistent.
            var remapIds = context.__xxxxx_x_x__x_x_xxxx_xx != brainInfo.BrainId;

            if (remapIds)
            {
                var attachmentFileStates =
                    new Dictionary<Guid, __x_xx____xxxx_x__xx___>();
                foreach (
                    var fileState in brainInfo.AttachmentFileStates)
                {
                    // The dictionary is rebuilt with remapped keys. If two old keys map to the
                    // same new id, the indexer keeps the later value.
                    attachmentFileStates[context._xx__x_xxxx_xxxxx_x_x_(fileState.Key)] =
                        fileState.Value;
                }

                brainInfo.AttachmentFileStates = attachmentFileStates;

                // The old file is deleted and the single updated record is written back, so later
                // readers of this path see the remapped keys.
                File.Delete(brainInfoPath);
                _x______x__x_xx_xx_xx__x._xx__x__xxx___x_xx_x_x_(
                    new[] { brainInfo },
                                   brainInfoPath);
            }

            foreach (
                var thought in
                _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<_xxx_x__x_x_x_____xx__x>(Path.Combine(
                    context._xxxx__x__xxxx_xx__xx_x_, ____xxx_____xxx_xx_x_xx_.___xxxx_x_xxx_____x_xxx)))
            {
                // Only the thought's own id changes here.
                if (remapIds)
                {
                    ((_x_x__xx_x_x__xx_x_x_)thought).Id = context._xx__x_xxxx_xxxxx_x_x_(
                        ((_x_x__xx_x_x__xx_x_x_)thought).Id);
                }

                context._x__x_x__x_x__________xx(thought);
            }

            foreach (
                var link in
                _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<___xxxx___x_x_xxx_x__x__>(Path.Combine(
                    context._xxxx__x__xxxx_xx__xx_x_, ____xxx_____xxx_xx_x_xx_.____x_x____x__x_x__)))
            {
                // A link holds the id of each thought it joins, so both ends are remapped along
                // with its own id. Skipping this would point it at ids that no longer exist.
                if (remapIds)
                {
                    ((_x_x__xx_x_x__xx_x_x_)link).Id = context._xx__x_xxxx_xxxxx_x_x_(
                        ((_x_x__xx_x_x__xx_x_x_)link).Id);
                    // TypeId is optional, and a missing value stays null.
                    if(link.TypeId.HasValue)
                        link.TypeId = context._xx__x_xxxx_xxxxx_x_x_(link.TypeId.Value);
                    
                    link.ThoughtIdA = context._xx__x_xxxx_xxxxx_x_x_(link.ThoughtIdA);
                    link.ThoughtIdB = context._xx__x_xxxx_xxxxx_x_x_(link.ThoughtIdB);
                }

                context._x__x_x__x_x__________xx(link);
            }

            // Collects file attachments whose source file was not found, for the name-matching
            // pass after this loop.
            var missingAttachments = new List<Tuple<_x____x____x_xx_x___x_xx, string>>();
            foreach (var attachment in _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<_x____x____x_xx_x___x_xx>(Path.Combine(context._xxxx__x__xxxx_xx__xx_x_, ____xxx_____xxx_xx_x_xx_._xxxx_x_xxx__x_xxxxxx)))
            {
                // Only these eight attachment types have a file or folder on disk. For every other
                // type the file handling is skipped and only the content step and registration
                // below run.
                var hasFile =
                    attachment.Type == _x__xxxxx___x____x___xxx.__x_x__xxx_x_xx_x_x_x_x_ ||
                    attachment.Type == _x__xxxxx___x____x___xxx.__x_xx__x_xx_xx_x_x_ ||
                    attachment.Type == _x__xxxxx___x____x___xxx._xx____xxx_xx_x_x_ ||
                    attachment.Type == _x__xxxxx___x____x___xxx.__x_xxx_ ||
                    attachment.Type == _x__xxxxx___x____x___xxx.x_x_x_x ||
                    attachment.Type == _x__xxxxx___x____x___xxx._____x_x_ ||
                    attachment.Type == _x__xxxxx___x____x___xxx.__xx_x_ ||
                    attachment.Type == _x__xxxxx___x____x___xxx.___x_x__;
                // Stays empty for types without a file.
                string sourcePath = "";
                if (hasFile)
                {
                    // The source path is worked out before the ids are remapped, from the
                    // attachment as read. The target path below is worked out after remapping.
                    sourcePath = context.____x_x____x_x__xxxx_x_._xxxx__x_x__x_x_x____x_x(attachment);
                }

                if (remapIds)
                {
                    ((_x_x__xx_x_x__xx_x_x_)attachment).Id = context._xx__x_xxxx_xxxxx_x_x_(
                        ((_x_x__xx_x_x__xx_x_x_)attachment).Id);
                    attachment.SourceId = context._xx__x_xxxx_xxxxx_x_x_(attachment.SourceId);
                }

                if (hasFile)
                {
                    var targetPath = context._xx_____x_xx____xx_____._xxxx__x_x__x_x_x____x_x(attachment);
                    // Creates the whole parent chain if it is missing, so the move below has a
                    // destination.
                    System.IO.Directory.CreateDirectory(Path.GetDirectoryName(targetPath));

                    // This one type is a folder and is moved as a directory; the other types are
                    // moved as single files.
                    if (attachment.Type == _x__xxxxx___x____x___xxx.__x_xx__x_xx_xx_x_x_)
                    {
                        if (Directory.Exists(sourcePath))
                        {
                            if (!Directory.Exists(targetPath))
                                Directory.Move(sourcePath, targetPath);
                            else
                            {
                                // When the target folder already exists, the warning is logged and
                                // continue skips the content step and registration, so the
                                // attachment is not added to the context.
                                Logger._xxxxx_xx__x_xx_xx__xxx_(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("", "\u0002mI\u0008ëà$ã")+targetPath+DecodeString("\u0012X,5+48\u001AJ\u0014\0\u0016õùç»ÃÇÔ\u0097É¬\u00A0¿ú\u008F\u0087\u009BÖ\u009F`,~uWMK\u0016\\d87:\u000F\t\nU\u0008êçô¶¿âÈÇÏ«§±£·\u008A\u0082Ó\u009Fl}ycg\u0005kFS%h", "V]ù\u0084$\t~X")+string.Format("{0}",attachment.SourceId)));
                                continue;
                            }
                        }
                        else Logger._xxxxx_xx__x_xx_xx__xxx_(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("ÏÊÌ\u0090ÑÑ©¨¶¨Á", "")+sourcePath+DecodeString("S\u001Eîíü¶óËß\u0092Ü¸®½¡òÃ®\u0094\u008Btn`thJE_\u0018Z(9=/\u001BI7\u0002\u0017á¬", "\u0001bq\u009EN")+string.Format("{0}",attachment.SourceId)));

                    }
                    else
                    {
                        if (File.Exists(sourcePath))
                        {
                            if (!File.Exists(targetPath))
                                File.Move(sourcePath, targetPath);
                            else
                            {
                                // Same conflict rule as for folders: existing target files are not
                                // overwritten and the attachment is not added.
                                Logger._xxxxx_xx__x_xx_xx__xxx_(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("¤\u009F\u009B&k}wG\t", "")+targetPath+DecodeString("d*>+\u0005\u0006\n\u000C\\æòøëëÕ\u008DÕÕ¦é§¾²\u0089Ì\u009D\u0095v)rr>HCE_%h.v.\u0001\u0008\u001D\u0017ä§úüñÆ\u0084\u0091üÚµ¹½µ\u0083\u009D\u0099\u0098\u0090&hzoK]I\u0017y0%7z", "")+string.Format("{0}",attachment.SourceId)));
                                continue;
                            }
                        }
                        else missingAttachments.Add(Tuple.Create(attachment, sourcePath));
                    }
                }

                // For attachments flagged this way, links inside the content file are rewritten to
                // the target brain and the remapped thought ids.
                if (attachment.___xxx_xx__x__xx__x_xxxx)
                {
                    string content = "";

                    // The content is read from the target location, which is where the file was
                    // moved above.
                    var contentPath = context._xx_____x_xx____xx_____._xxxx__x_x__x_x_x____x_x(attachment);
                    if (File.Exists(contentPath))
                    {
                        // If the file is missing, content stays empty and the rewriting below
                        // works on an empty text.
                        content = File.ReadAllText(contentPath, Encoding.UTF8);
                    }

                    // Match positions refer to the original content. They stay valid in the
                    // builder only because every replacement has exactly the length of the text it
                    // overwrites.
                    var matches = Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__._x___xx_xxxxx__xx__xx_xx.Matches(content);
                    if (matches.Count > 0)
                    {
                        StringBuilder builder = new StringBuilder();
                        builder.Append(content);
                        foreach (Match match in matches)
                        {
                            // The link text begins one character past the match, plus the length
                            // of the prefix constant.
                            int start =
                                match.Index + 1 +
                                _xxx_x_xx_____xxx_xx_xxx._x__xxx_x__xx_____x_xxx_.Length;
                            string replacement = "";
                            // The link runs up to the first occurrence of the decoded terminator
                            // after start. A result below 1 means either no terminator or an empty
                            // link.
                            int linkLength = content.Substring(start)
                                .IndexOf(
                                    DecodeString("\u0081", "¢.kl\u0089IæXÕ"));
                            if (linkLength < 1) continue;

                            string link = content.Substring(start, linkLength);
                            bool hasBrainId = false;
                            // The decoded strings here are one character long, since DecodeString
                            // returns as many characters as it is given.
                            int bracketIndex =
                                link.IndexOf(DecodeString("[", "ãv\u000F\u000B\u000Be+\u001A×"));
                            // Only links without the prefix constant and with the delimiter after
                            // at least one character are rewritten. All other links stay as they
                            // are.
                            if (!link.Contains(
                                    _xxx_x_xx_____xxx_xx_xxx._x__xxx_x__xx_____x_xxx_) &&
                                bracketIndex >= 1)
                            {
                                int firstSeparator =
                                    link.Substring(bracketIndex + 1)
                                        .IndexOf(DecodeString("I", ""));
                                // The second search starts just past the first separator. The link
                                // counts as carrying a brain id only if both separators sit after
                                // at least one character.
                                int secondSeparator =
                                    link
                                        .Substring(bracketIndex + 1 + firstSeparator + 1)
                                        .IndexOf(DecodeString("-", "\u0003\u000EÍ#5nJÕSPò,ª"));
                                if (firstSeparator > 0 && secondSeparator > 0)
                                {
                                    hasBrainId = true;
                                }

                                string thoughtIdText;
                                // The target brain's id text gives the fixed length of every id
                                // field read below, and it is the brain id written into rewritten
                                // links.
                                string idTemplate =
                                    _xxx__xxx__xx__x__x_xxxx._xx_xx_xx_xxxx_x___xx__._xxxxx_xx_xxx__xx_x_x_xx(
                                        context.__xxxxx_x_x__x_x_xxxx_xx);
                                if (hasBrainId)
                                {
                                    // The host is taken by parsing the link with the prefix placed
                                    // before it.
                                    string host = new Uri(_xxx_x_xx_____xxx_xx_xxx._x__xxx_x__xx_____x_xxx_
                                               + link).Host;
                                    // The brain id field starts after the host and one separator
                                    // character. For example, with a 9-character host and
                                    // 22-character id text, it is link.Substring(10, 22).
                                    string brainIdText =
                                        link.Substring(
                                            (host + DecodeString("¦", "")).Length,
                                            idTemplate.Length);
                                    try
                                    {
                                        // A link to some other brain is left unchanged.
                                        if (_xxx__xxx__xx__x__x_xxxx._xx_xx_xx_xxxx_x___xx__.
                                                __xx__xx__x_____xx_x___x(brainIdText) != brainInfo.BrainId) continue;
                                    }
                                    catch (Exception)
                                    {
                                        // A brain id that does not parse is logged, and that link
                                        // is skipped.
                                        Logger._xxxxx_xx__x_xx_xx__xxx_(
                                            _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___
                                                .___xxx_x_____x____x_xxx_(DecodeString("", "(´?ÛÀ_Oà?")+brainIdText+DecodeString("Å\u0085\u009DÚVa\u007FbyMX\u0013v(&$v", "êèEÌ;'u\në%")+link+DecodeString("Ø", "Ò1Å-¥D7\u00ADæ\u0084\u0080r\u009B")));
                                        continue;
                                    }

                                    // Host, separator, target brain id, separator: the same layout
                                    // and length as the text it replaces.
                                    replacement = host +
                                                    DecodeString("\u0092", "\u0080'´a\u0006?Åè°\u000B")
                                                    +
                                                    idTemplate +
                                                    DecodeString("\u008D", "£D\u0094&æ\u008Aqm");

                                    // The thought id follows the host, the brain id and two
                                    // separators. With the numbers above it is link.Substring(33,
                                    // 22).
                                    thoughtIdText =
                                        link.Substring(
                                            (host + DecodeString("æ", "í¡\"\u0018ó")).Length +
                                            (brainIdText + DecodeString("ä", "º¡\u008Aä\u009C\\Ãm¿\u0011Eû¡e")).Length,
                                            idTemplate.Length);
                                }
                                else
                                {
                                    // Without a brain id, the link starts directly with the
                                    // thought id.
                                    thoughtIdText =
                                        link.Substring(0, idTemplate.Length);
                                }

                                Guid id;
                                try
                                {
                                    // The parsed id goes through the context mapping. A link is
                                    // rewritten only if the mapped id is in this context
                                    // collection; otherwise the loop moves on.
                                    id =
                                        context._xx__x_xxxx_xxxxx_x_x_(
                                            _xxx__xxx__xx__x__x_xxxx._xx_xx_xx_xxxx_x___xx__.
                                                __xx__xx__x_____xx_x___x(thoughtIdText));
                                    if (!context._x_xxxxxxxx___x__x_xx_xx.Contains(id)) continue;
                                }
                                catch (Exception)
                                {
                                    Logger._xxxxx_xx__x_xx_xx__xxx_(
                                        _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___
                                            .___xxx_x_____x____x_xxx_(DecodeString("ÌÎÆÌÙÙã¾¾ø\u008F\u0087\u009F\u0087\u009E#YywmRjAR&i", "")+thoughtIdText+DecodeString("ÿ\u008F\u0083Ô¯ked\u007FwR\rxR,\"p", "¥\u0013\u0007 ")+link+DecodeString("\t", "¥ã,q\u0014û\u008E")));
                                    // An unparsable thought id is logged and the link is left
                                    // unchanged.
                                    continue;
                                }

                                string idText =
                                    _xxx__xxx__xx__x__x_xxxx._xx_xx_xx_xxxx_x___xx__.
                                        _xxxxx_xx_xxx__xx_x_x_xx(id);

                                // replacement now covers the whole span from start: either brain
                                // part plus thought id, or the thought id alone.
                                replacement += idText;
                                // The span of the same length is removed and the new text
                                // inserted, so later match offsets do not move.
                                builder.Remove(start, replacement.Length);
                                builder.Insert(start, replacement);
                            }
                        }

                        // The file is written back whenever the regex matched, even if every link
                        // was skipped.
                        File.WriteAllText(contentPath, builder.ToString());
                    }
                }


                // Every attachment that was not skipped by a conflict reaches the context, whether
                // or not it has a file.
                context._x__x_x__x_x__________xx(attachment);
            }

            // Runs after all attachments are registered and only moves files; it adds nothing to
            // the context.
            foreach (var (attachment, sourcePath) in missingAttachments)
            {
                var targetPath = context._xx_____x_xx____xx_____._xxxx__x_x__x_x_x____x_x(attachment);
                // Candidates are searched only in the folder where the file was expected. If that
                // folder is missing, the entry is dropped without a log message.
                var directory = new DirectoryInfo(Path.GetDirectoryName(sourcePath));

                if (directory.Exists)
                {
                    var files = directory.GetFiles();
                    string bestMatch = null;
                    int bestDistance = -1;
                    bool exactMatch = false;
                    foreach (var fileInfo in files)
                    {
                        // A name that equals the expected path after Unicode normalization counts
                        // as an exact match and ends the scan.
                        if (fileInfo.FullName.Normalize() == sourcePath)
                        {
                            exactMatch = true;
                            bestMatch = fileInfo.FullName;
                            break;
                        }

                        // Only names of the same length are scored. A name one character longer or
                        // shorter is never chosen.
                        if (fileInfo.FullName.Length == sourcePath.Length)
                        {
                            int distance = _xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_.
                                ________x___xx_____x_xx_(fileInfo.FullName, sourcePath);
                            // The first candidate is always taken. After that, only a strictly
                            // smaller distance replaces it, so on a tie the earlier file wins.
                            if (bestMatch == null || distance < bestDistance)
                            {
                                bestMatch = fileInfo.FullName;
                                bestDistance = distance;
                            }
                        }
                    }

                    if (bestMatch != null)
                    {
                        if (exactMatch)
                            Logger.__xx_xxxxxxxx___xxxxx_xx(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("", "ôa4c")+sourcePath+DecodeString(".'[fuMM\u0011^V*(t=\r\u001C\u001E\u0013^ìâ³þÄËÀÛÍ«¸·½À\u0081\u0081\u0087\u0091*", "")));

                        else Logger.__xx_xxxxxxxx___xxxxx_xx(
                                       _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("nCBKV(*t=\u000B\u0005\u0015M^", "")+sourcePath+DecodeString("ðÅ¹\u0080\u0093ln0trJ_VI5h\"7)\u0007\u0003R", "")+bestMatch+DecodeString("\u0011\u0010", "y½P©Úú´\u00946")+string.Format("{0}", bestDistance)+DecodeString("", "Û3'«ÐÂ\u0093")));

                        // Both the exact and the closest match are moved to the attachment's
                        // target path.
                        File.Move(bestMatch, targetPath);
                    }
                    else
                        Logger._xxxxx_xx__x_xx_xx__xxx_(_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("\\qlUDZ\\b/9;;_L", "\u0019]3g6%¥*¯G")+sourcePath+DecodeString("ª«Üö\u0080ÄÂÚÏ¦ê¼¹«\u0085\u0085\u0091\u0088#l~mqB\u0003", "ð\u0014!^7RJ\u009B+ªÌõý")));

                }
            }

            // Called only after every attachment file has been moved and every attachment
            // registered, with the working directory as its argument.
            brainInfo._x_x___x__xx_xx_xxx____x(context._xxxx__x__xxxx_xx__xx_x_);

            foreach (var entry in
                _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<____xx__x____x__x_x_x__> (Path.Combine(
                    context._xxxx__x__xxxx_xx__xx_x_, ____xxx_____xxx_xx_x_xx_._x_x_xxxxx_xx___x__xxx_x)))
            {
                if (remapIds)
                {
                    ((_x_x__xx_x_x__xx_x_x_)entry).Id = context._xx__x_xxxx_xxxxx_x_x_(
                        ((_x_x__xx_x_x__xx_x_x_)entry).Id);
                }

                context._x__x_x__x_x__________xx(entry);
            }

            foreach (var entry in
                _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<__x_xxxxxx_x_x___xxxxx> (Path.Combine(
                    context._xxxx__x__xxxx_xx__xx_x_, ____xxx_____xxx_xx_x_xx_.___xxx_xx_xx_xx_xxx_xxx_)))
            {
                if (remapIds)
                {
                    ((_x_x__xx_x_x__xx_x_x_)entry).Id =
                        context._xx__x_xxxx_xxxxx_x_x_(
                            ((_x_x__xx_x_x__xx_x_x_)entry).Id);
                    // SourceId is required for this type and is always remapped.
                    entry.SourceId =
                        context._xx__x_xxxx_xxxxx_x_x_(entry.SourceId);
                }

                context._x__x_x__x_x__________xx(entry);
            }

            foreach (var entry in
                _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<__x_xxx_x____xx_xx_x_x> (Path.Combine(
                    context._xxxx__x__xxxx_xx__xx_x_, ____xxx_____xxx_xx_x_xx_._xx_x___xx___x__x_xxxx__)))
            {
                if (remapIds)
                {
                    ((_x_x__xx_x_x__xx_x_x_)entry).Id =
                        context._xx__x_xxxx_xxxxx_x_x_(
                            ((_x_x__xx_x_x__xx_x_x_)entry).Id);
                    // Here SourceId is optional and only remapped when present.
                    if (entry.SourceId != null)
                    {
                        entry.SourceId =
                            context._xx__x_xxxx_xxxxx_x_x_(entry.SourceId.Value);
                    }
                }

                context._x__x_x__x_x__________xx(entry);
            }

            foreach (var entry in
                _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<_xx__x_x_xxx___xx_xx_x__> (Path.Combine(
                    context._xxxx__x__xxxx_xx__xx_x_, ____xxx_____xxx_xx_x_xx_._x__xx__x_xxxxx_xxxx_x__)))
            {
                if (remapIds)
                {
                    ((_x_x__xx_x_x__xx_x_x_)entry).Id =
                        context._xx__x_xxxx_xxxxx_x_x_(
                            ((_x_x__xx_x_x__xx_x_x_)entry).Id);
                    entry.SourceId =
                        context._xx__x_xxxx_xxxxx_x_x_(entry.SourceId);
                    // Guid.Empty marks an unused extra id, and it is kept as is rather than
                    // mapped.
                    if (entry.ExtraAId != Guid.Empty)
                    {
                        entry.ExtraAId =
                            context._xx__x_xxxx_xxxxx_x_x_(entry.ExtraAId);
                    }

                    if (entry.ExtraBId != Guid.Empty)
                    {
                        entry.ExtraBId =
                            context._xx__x_xxxx_xxxxx_x_x_(entry.ExtraBId);
                    }
                }

                context._x__x_x__x_x__________xx(entry);
            }

            foreach (var entry in
                _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<_xxxxx_x__x_x___xx_xx_x> (Path.Combine(
                    context._xxxx__x__xxxx_xx__xx_x_, ____xxx_____xxx_xx_x_xx_._xx__xx___x_xxx________x)))
            {
                if (remapIds)
                {
                    ((_x_x__xx_x_x__xx_x_x_)entry).Id =
                        context._xx__x_xxxx_xxxxx_x_x_(
                            ((_x_x__xx_x_x__xx_x_x_)entry).Id);
                }

                context._x__x_x__x_x__________xx(entry);
            }

            // These three record types are loaded only when no remapping is needed. With remapping
            // they are not added at all.
            if (!remapIds)
            {
                foreach (var entry in _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<_x_xx_x_x____xxxxx___xx_>(Path.Combine(context._xxxx__x__xxxx_xx__xx_x_, ____xxx_____xxx_xx_x_xx_._____xxxxxx_______xx___)))
                {
                    context._x__x_x__x_x__________xx(entry);
                }

                foreach (var entry in
                    _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<__xxxxxxx_xx__xx_x_xxx> (
                        Path.Combine(context._xxxx__x__xxxx_xx__xx_x_,
                                       ____xxx_____xxx_xx_x_xx_.__x_xx_xxx_x______xx_xx)))
                {
                    context._x__x_x__x_x__________xx(entry);
                }

                foreach (var entry in _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<_x___x_xx__xxx___x_x__x_>(Path.Combine(context._xxxx__x__xxxx_xx__xx_x_, ____xxx_____xxx_xx_x_xx_.____xxxx_xx_x__xxxxxx___)))
                {
                    context._x__x_x__x_x__________xx(entry);
                }
            }

            // The summary is built from a fresh read of the same file loaded above, and it runs in
            // both cases, including when that loading was skipped.
            var summary = _xx_x__xxx______xxx__xx_._xxx_____x_xx_xx___x__xx(
                _x______x__x_xx_xx_xx__x.____xx___xx__xx_x__x_<__xxxxxxx_xx__xx_x_xxx>(Path.Combine(
                                              context._xxxx__x__xxxx_xx__xx_x_,
                                              ____xxx_____xxx_xx_x_xx_.__x_xx_xxx_x______xx_xx)).ToList(),
                brainInfo.BrainId);

            // The summary's id is stored with the archive's ids, so it is mapped to the target id
            // space when remapping is in effect.
            return _xxx_xxx_x__x__x_xxx_.______xxxxxx_____x_xx(
                remapIds
                    ? context._xx__x_xxxx_xxxxx_x_x_(
                        summary.__xxx_x_xxxxx_x____xx_)
                    : summary.__xxx_x_xxxxx_x____xx_, 0);
        }

        #endregion

        /// <summary>
        /// Turns an encoded string back into text. The key serves only as a seed and is never
        /// copied into the output.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // The seed is the sum of the key's first four characters. Any further characters are
            // ignored.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The modulo is applied before the XOR. For example, with seed 100 and i = 2, the
                // character is XORed with (100 + 14) % 255 = 114. Applying the same step again
                // gives back the original character.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
