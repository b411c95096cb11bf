/*
 * Imports a packaged brain archive and converts its extracted records into a target context,
 * rewriting identifiers when the target brain id differs from the archived one. Import unpacks the
 * archive, reads the single brain record and its accessor list, and decides whether the requested
 * accessor may proceed. Convert then reads each record file from the context's working folder in a
 * fixed order, maps ids through the context where needed, moves attachment files and folders,
 * patches links inside attachment content, and passes every record it keeps to the context.
 * Attachment files missing at their expected paths are collected and recovered afterwards by
 * matching names in the same folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Data;
using System.Text.RegularExpressions;
using WelreLio._xxxxxx___xxx____xx_x__x;

namespace WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x._xxxx_xx_x_x__x_xx_x_x__
{
    /// <summary>
    /// Overrides the base importer's descriptive properties and its two stages. Import must run
    /// first, because Convert reads the files that Import extracts into the context's working
    /// folder.
    /// </summary>
    public class ___x_xxx_xx__xxx__xx_xx : _x_xx_xx___xxx_xxx_____
    {
        /// <summary>
        /// Shared by all instances. It is assigned once in the static constructor and reports
        /// skipped or recovered items during Convert.
        /// </summary>
        protected static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Log;
        private static readonly bool AddMissingAccessor = false;

        static ___x_xxx_xx__xxx__xx_xx()
        {
            // The logger name is held encoded and decoded through the same XOR routine as every
            // other literal in this class.
            Log = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.__x_x__xxx___x_xx_xx_xx(DecodeString("u@JtO%\"<w#\u0008\u001C\u0010RÇëåùÚÞÎÜÚ¬®µù\u009D\u008A\u0082\u0085\u009Fp}uem\u000Bna`\u0002'! 8\u0016\u001F\u0017\u000B", ""));
        }

        #region Properties

        /// <summary>
        /// Each descriptive override decodes its constant on every read. Nothing is cached, so
        /// repeated reads repeat the XOR pass.
        /// </summary>
        public override string _x__xxx_x_x_x_x_xx__x_xx { get { return DecodeString("\u001F0\u0014\u0004\0\r®ÆâçùÂÎÈñÒ¶¢¦¯\u0087\u008D²¥¤", "T\u0097M\u001DS"); } }

        public override string ___x_____xx_xxxx_xxxxxxx { get { return DecodeString("\u008B¢¶·\u008BÌ²\u0088aaya{", "\u0097Ð[\u0006Ä"); } }

        /// <summary>
        /// A constant false for this importer. It ignores all state.
        /// </summary>
        public override bool __x_x_xxx_x___x_x___x { get { return false; } }

        /// <summary>
        /// Returns a new one-element array on each call, so a caller that changes it does not
        /// affect later reads.
        /// </summary>
        public override string[] _xx_____x___xxx_xx____x_ { get { return (new string [] { DecodeString("ÓÊÅ", "\u0080\u0019$ó$0«l") }); } }
        #endregion Properties
        #region String decoding

        /// <summary>
        /// XOR-decodes a string. Encoding uses the same routine, because applying it twice with the
        /// same key restores the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // Only the first four key characters count. Any later characters are ignored. Their
            // sum is cast to char, so it wraps above 65535.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // The mask is (seed + 7i) mod 255, which always lies in 0..254, so only the low
                // byte of each character changes. For example, with a seed of 400, position 0 uses
                // 145 and position 1 uses 407 mod 255 = 152.
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
        #endregion String decoding
        #region Import

        /// <summary>
        /// Returns either a failure result or a success result. A success result carries the
        /// archive's brain id and the accessor list the caller should apply.
        /// </summary>
        public override __xx_xx____x_x_x_x__xx ____x_xx____xx______x_(string archivePath, string extractPath, Guid accessorId)
        {
            // Extraction must finish before the reads below, which open record files inside
            // extractPath.
            WelreLio._xx_x__x__x_x__x_x_xx._x_xxxxx___x__x_xx_xx_x.__x____xxx__xx_xx____xxx(archivePath, extractPath, false);
            // Single() throws unless the brain record file holds exactly one record.
            var brainInfo = __xx__x__x___x____x___.__xxxx__x_xxx___xx______<_x_____xxx__x_x_x_x_x__x>(System.IO.Path.Combine(extractPath, __xx__x__x__xx_xxx__x_._xxxxxx_xxxx__x_xxx_x__x)).Single();
            var allAccessors = __xx__x__x___x____x___.__xxxx__x_xxx___xx______<___x_xx_x___xxx_x__xxxx_._x___x__x_xxx_xx_xxx_xx_>(System.IO.Path.Combine(extractPath, __xx__x__x__xx_xxx__x_.__x_x___x____xxxx_xx_xx_))
                                                            .ToList();
            // Drops every accessor whose id equals the fixed special id. The full list is kept for
            // the emptiness test that follows.
            var accessors = allAccessors.Where(accessor => accessor.AccessorId != WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____).ToList();
            // True when the archive has no accessors, or only the special one. In both cases the
            // filtered list is empty.
            var hasNoOtherAccessors = ((allAccessors.Count == 0) || (((allAccessors.Count == 1) && (allAccessors[0].AccessorId == WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____))));
            if (hasNoOtherAccessors)
            {
                // When the archive names no real owner, the requesting accessor is granted the
                // fixed role, so the membership check below passes.
                accessors.Add(new ___x_xx_x___xxx_x__xxxx_._x___x__x_xxx_xx_xxx_xx_(brainInfo.BrainId, accessorId, ___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_._xx____x____xx_x_x_x_));
            }
            // SingleOrDefault throws if the filtered list holds the requested accessor more than
            // once. Otherwise, a null result means the caller is not among the archive's
            // accessors.
            if (accessors.SingleOrDefault(accessor => accessor.AccessorId == accessorId) == null)
            {
                if (AddMissingAccessor)
                {
                    accessors.Add(new ___x_xx_x___xxx_x__xxxx_._x___x__x_xxx_xx_xxx_xx_(brainInfo.BrainId, accessorId, ___x_xx_x___xxx_x__xxxx_._x_x_x___xxxxxxx_x__x_x_._xx____x____xx_x_x_x_));
                    Log._xxxxx_xxxx___x__xxx__(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("V}FI@Ia/=73\u0010\u000E\u0016Yôè®ÀïÆØ\u0091", "\u0083¡¯Bè'") +
                                                            $"{accessorId}" + 
                                                            DecodeString("", "\u009AµO·³z\u007F")), 98);
                }
                else
                {
                    Log.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("÷¨¼¼¨\u0095È\u0089\u0097\u0094iiw \u0001\\GS\u001D'> +\u0005\t\u001AU\tðïã¸öÕ\u008DÚÔ¶é´²¸\u008C\u0082\u0096\u009E\"`~7jMI\u0013[\"+*%.D\u000E\u001C\ròîëæ²", "")), 102);
                    // Rejects the import with a decoded message and no brain id, so Convert should
                    // not be run for this archive.
                    return __xx_xx____x_x_x_x__xx.____xx__xx____xx____x_(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.____xx__xx_x__xx_x_x_x__(DecodeString("ÈåÿùïÐ\u0085÷Ë²¨¼\u009B³\u0097«\u0084\u008Chh||fFNdKZ4", "\u0099b\u0010uö"), 0, false));
                }
            }
            // Success carries the archive's own brain id, an empty string, and the filtered
            // accessors plus any owner added above.
            return __xx_xx____x_x_x_x__xx._______xx_xxxxxxxxx_x_(brainInfo.BrainId, "", accessors);
        }
        #endregion Import
        #region Convert

        /// <summary>
        /// Reads every record kind from the working folder and pushes each one into the context.
        /// When the context targets a different brain id, every id is first mapped through the
        /// context. Attachment files are relocated and links in content are rewritten. The return
        /// value carries a summary id.
        /// </summary>
        public override ___x__x_x_x____x_xxx__x_ _x_x__xx____x_x_x___xx(___x_x_____xxx___x___ context)
        {
            var brainFilePath = System.IO.Path.Combine(context.____xxxx_x__x__x_xx_____, __xx__x__x__xx_xxx__x_._xxxxxx_xxxx__x_xxx_x__x);
            var brainInfo = __xx__x__x___x____x___.__xxxx__x_xxx___xx______<_x_____xxx__x_x_x_x_x__x>(brainFilePath).Single();
            // Remapping is all-or-nothing. Each later branch keys on this one flag, so ids are
            // either all mapped or all kept.
            var isNewBrainId = context._xx__x__xxxx_______xxx_x != brainInfo.BrainId;
            if (isNewBrainId)
            {
                // Built as a fresh dictionary, because the mapped keys replace the old ones rather
                // than joining them. The values are carried over unchanged.
                var remappedStates = new Dictionary<Guid, ___x_xx_x___xxx_x__xxxx_.___xxxx______x__xx_xxxx_>();
                foreach (var state in brainInfo.AttachmentFileStates)
                {
                    // The indexer overwrites existing entries. If two old keys map to the same new
                    // id, the later entry wins.
                    remappedStates[context._x__xx_x_x_xxxxxx__xxxx_(state.Key)] = state.Value;
                }
                brainInfo.AttachmentFileStates = remappedStates;
                // The old file is deleted first, so the write below produces a file holding only
                // the updated record rather than adding to stale content.
                System.IO.File.Delete(brainFilePath);
                __xx__x__x___x____x___.__x__xxxx_x____xxx__xxx(new [] { brainInfo }, brainFilePath);
            }
            // Thoughts are read and added before links, so link endpoints refer to thoughts the
            // context already holds.
            foreach (var thought in __xx__x__x___x____x___.__xxxx__x_xxx___xx______<___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>(System.IO.Path.Combine(context.____xxxx_x__x__x_xx_____, __xx__x__x__xx_xxx__x_._x_____xx__xxx__xxxx_xx_)))
            {
                if (isNewBrainId)
                {
                    ((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)thought).Id = context._x__xx_x_x_xxxxxx__xxxx_(((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)thought).Id);
                }
                // Each thought is added whether or not it was remapped.
                context.__x___xx_x____xx__xxxx__(thought);
            }
            foreach (var link in __xx__x__x___x____x___.__xxxx__x_xxx___xx______<___x_xx_x___xxx_x__xxxx_.___xx_xxxx_xxxx___x_>(System.IO.Path.Combine(context.____xxxx_x__x__x_xx_____, __xx__x__x__xx_xxx__x_.___x__xx_x___x__xx___x_)))
            {
                if (isNewBrainId)
                {
                    ((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)link).Id = context._x__xx_x_x_xxxxxx__xxxx_(((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)link).Id);
                    // TypeId is optional. An absent value is left absent instead of being passed
                    // to the mapping function.
                    if (link.TypeId.HasValue)
                    {
                        link.TypeId = (context._x__xx_x_x_xxxxxx__xxxx_(link.TypeId.Value));
                    }
                    // Both endpoints are mapped with the same function as thought ids, so a link
                    // still connects the same thoughts after remapping.
                    link.ThoughtIdA = (context._x__xx_x_x_xxxxxx__xxxx_(link.ThoughtIdA));
                    link.ThoughtIdB = (context._x__xx_x_x_xxxxxx__xxxx_(link.ThoughtIdB));
                }
                context.__x___xx_x____xx__xxxx__(link);
            }
            // Holds attachments whose source file was not found, paired with the path that was
            // expected. They are retried after every attachment has been processed.
            var missingAttachments = new System.Collections.Generic.List<Tuple<___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx, string>>();
            foreach (var attachment in __xx__x__x___x____x___.__xxxx__x_xxx___xx______<___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx>(System.IO.Path.Combine(context.____xxxx_x__x__x_xx_____, __xx__x__x__xx_xxx__x_.__xx___xxxxx_xxx_______x)))
            {
                // Eight attachment types are backed by a file or folder in the working folder. All
                // other types carry no local data to move.
                var hasLocalFile = ((attachment.Type == ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.__x_x__x___xx_xxx_x___x_) || (attachment.Type == ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.__x_x__xx____x_x_x_x_x__) || (attachment.Type == ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.________x__xx_x_x_) || (attachment.Type == ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.__x_x_x_xx_x_x_xx___x_x_) || (attachment.Type == ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.__x_x_xx____x_x_x_x_x__) || (attachment.Type == ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.___x_xx__x_x___x_xx_) || (attachment.Type == ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.______x__xx_x__xx_x_x__) || (attachment.Type == ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.___xx____x___xx_xx_xxx));
                var oldPath = "";
                if (hasLocalFile)
                {
                    // The old path is computed before the ids below are remapped. The new path is
                    // computed after, so the two path helpers see the attachment before and after
                    // mapping.
                    oldPath = context._x___xx___x_xx__xxxxxxxx.___xx_xx_x__x__xx__xx_x_(attachment);
                }
                if (isNewBrainId)
                {
                    ((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)attachment).Id = context._x__xx_x_x_xxxxxx__xxxx_(((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)attachment).Id);
                    // SourceId ties the attachment to its owning item, so it must be mapped along
                    // with the item ids.
                    attachment.SourceId = context._x__xx_x_x_xxxxxx__xxxx_(attachment.SourceId);
                }
                if (hasLocalFile)
                {
                    var newPath = context.___xx_xx____xxxx_x_xxx_.___xx_xx_x__x__xx__xx_x_(attachment);
                    // The target folder is created before any move, including for files that turn
                    // out to be missing. The later name-matching recovery relies on this folder
                    // already existing.
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(newPath));
                    // This single type is stored as a directory, not a file, so it is moved with
                    // the directory APIs.
                    if (attachment.Type == ___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx.__x_x__xx____x_x_x_x_x__)
                    {
                        if (System.IO.Directory.Exists(oldPath))
                        {
                            if (!System.IO.Directory.Exists(newPath))
                            {
                                // Directory.Move fails if the target exists, which is why that
                                // case is checked first.
                                System.IO.Directory.Move(oldPath, newPath);
                            }
                            else
                            {
                                Log.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("MHB\u000ESS/.4*\u007F", "0ð\u0094c\t@4Æò\u0088T\u009Eï") +
                                                                    newPath + 
                                                                    DecodeString("R\u0018ìõëôøÚ\u008AÔÀÖµ¹§û\u0083\u0087\u0094×\u0089oax;LFD\u0017\\ l>5\u0017\r\u000BV\u001C¤ø÷úÏÉÊ\u0095Èª§´öÿ¢\u0088\u0087\u008FjdplvIC\u0014^,=9#'E+\u0006\u0013å¨", "") + 
                                                                    $"{attachment.SourceId}"), 188);
                                // A directory already at the target makes this attachment be
                                // skipped entirely. It is neither content-patched nor added to the
                                // context.
                                continue;
                            }
                        }
                        else
                        {
                            // A missing source directory is only logged. The attachment is still
                            // added to the context below, without its data.
                            Log.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("", "ÁB\rÅ\u0095«¶î") +
                                                                oldPath + 
                                                                DecodeString("Ö\u0099ji`:OG[\u0016X<\"!-NG*\u0010\u000F÷ãÿùëÏÂÚ\u009B§§¤¾ª\u009CÌ´\u008Fkm0", "·ÑC*!Q²=Á") + 
                                                                $"{attachment.SourceId}"), 192);
                        }
                    }
                    else
                    {
                        if (System.IO.File.Exists(oldPath))
                        {
                            if (!System.IO.File.Exists(newPath))
                            {
                                // File.Move does not overwrite an existing file, hence the
                                // existence check above.
                                System.IO.File.Move(oldPath, newPath);
                            }
                            else
                            {
                                Log.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("Ýøò¾ÃÅßßá", "EfX\u0085m\u00AD") +
                                                                newPath + 
                                                                DecodeString("", "\u000Eù&\u009FÎ7è") + 
                                                                $"{attachment.SourceId}"), 199);
                                // As with directories, a target that already exists causes the
                                // whole attachment to be skipped.
                                continue;
                            }
                        }
                        else
                        {
                            // Only missing files are queued for recovery. Missing directories are
                            // not queued.
                            missingAttachments.Add(Tuple.Create(attachment, oldPath));
                        }
                    }
                }
                // For attachments with this flag set, the text content is scanned for links and
                // rewritten in place.
                if (attachment._xx__x____x__xxxxx__xx_)
                {
                    var content = "";
                    // Content is read from the new path, because any move has already happened by
                    // this point.
                    var contentPath = context.___xx_xx____xxxx_x_xxx_.___xx_xx_x__x__xx__xx_x_(attachment);
                    if (System.IO.File.Exists(contentPath))
                    {
                        // A missing content file leaves the content empty, which yields no matches
                        // and no write.
                        content = System.IO.File.ReadAllText(contentPath, System.Text.Encoding.UTF8);
                    }
                    // Matches are found once on the original text. The builder below is edited at
                    // those same offsets.
                    var matches = Keza._x__xx__xx__x_x___xx_x_x.___xx___xxxxx__xxx____x._____xxxxxxx_x____xxx_x_.Matches(content);
                    if (matches.Count > 0)
                    {
                        var builder = new System.Text.StringBuilder();
                        builder.Append(content);
                        foreach (Match match in matches)
                        {
                            // Skips the match's first character and the fixed prefix constant. For
                            // example, a match at index 10 with a 7-character prefix starts at 18.
                            var start = match.Index + 1 + WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_._xx_x_xxxx__x__xx_x___.Length;
                            var replacement = "";
                            // The link ends at the next delimiter. An end of 0 or below (empty, or
                            // delimiter not found) leaves the match untouched.
                            var end = (content.Substring(start).IndexOf(DecodeString("i", "½\u00930¾gc\r")));
                            if (end >= 1)
                            {
                                var linkText = content.Substring(start, end);
                                var hasHost = false;
                                var separatorIndex = (linkText.IndexOf(DecodeString("v", "Ý\u000F\u001EN")));
                                // Text that already contains the prefix, or that has no separator
                                // after its first character, is left untouched.
                                if ((!linkText.Contains(WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_._xx_x_xxxx__x__xx_x___)) && (separatorIndex >= 1))
                                {
                                    // The two lengths locate the next two delimiters after the
                                    // separator. A link is treated as host-qualified only when
                                    // both segments are non-empty.
                                    int firstPartLength = (linkText.Substring(separatorIndex + 1).IndexOf(DecodeString("M", "Â&\u00ADË\u0099Ê#\n\u001B")));
                                    var secondPartLength = (linkText.Substring(separatorIndex + 1 + firstPartLength + 1).IndexOf(DecodeString("ê", ",ùNQ\u00AD")));
                                    if ((firstPartLength > 0) && (secondPartLength > 0))
                                    {
                                        hasHost = true;
                                    }
                                    string itemIdText;
                                    Guid newItemId;
                                    // The target brain id is formatted once, and its length is
                                    // used as the width of every id segment. This assumes brain
                                    // ids and item ids format to the same length.
                                    var brainIdText = WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx.__x__xxx___x__x_xxxxx_xx(context._xx__x__xxxx_______xxx_x);
                                    if (hasHost)
                                    {
                                        string host = null;
                                        string linkBrainIdText = null;
                                        try
                                        {
                                            // Prepending the prefix turns the link into an
                                            // absolute URI, so Uri can extract the host. A
                                            // malformed link throws and is caught below.
                                            host = new Uri(WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_._xx_x_xxxx__x__xx_x___ + linkText).Host;
                                            // Reads the brain id segment just after the host and
                                            // one separator character, using a fixed width.
                                            linkBrainIdText = linkText.Substring((host + DecodeString("~", "")).Length, brainIdText.Length);
                                            // Links that point at a brain other than the archived
                                            // one are external, so they are left unchanged.
                                            if (WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx._x_x_x_x_x_____x(linkBrainIdText) != brainInfo.BrainId)
                                            {
                                                continue;
                                            }
                                            // The item id begins after the host, a separator, the
                                            // brain id and another separator.
                                            itemIdText = (linkText.Substring((host + DecodeString("F", "£Q\u0012b^")).Length + (linkBrainIdText + DecodeString("\u0096", "")).Length, brainIdText.Length));
                                        }
                                        catch (Exception)
                                        {
                                            Log.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("CsEI^\\`3!u\u000C\u0002\u0018\u0002\u001D_ÕåûéÖîÅÞÚå", "") +
                                                                            linkBrainIdText + 
                                                                            DecodeString("", "") + 
                                                                            linkText + 
                                                                            DecodeString("²", "aò\u001C,!Ð|\u001Fa°\u008C*i¦¤\u000BÒ")), 255);
                                            // Any parse or substring failure skips only this
                                            // match. The remaining matches are still processed.
                                            continue;
                                        }
                                        // A host-qualified link keeps its host, but its brain
                                        // segment is replaced with the target brain id.
                                        replacement = (host +
                                                            DecodeString("å", "«¿V\toEx\u008C@") + 
                                                            brainIdText + 
                                                            DecodeString("\u009D", "")
                                                            );
                                    }
                                    else
                                    {
                                        // Without a host, the link starts directly with the item
                                        // id. Math.Min guards against text shorter than one id.
                                        itemIdText = linkText.Substring(0, Math.Min(brainIdText.Length, linkText.Length));
                                    }
                                    try
                                    {
                                        newItemId = (context._x__xx_x_x_xxxxxx__xxxx_(WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx._x_x_x_x_x_____x(itemIdText)));
                                        // Links whose mapped item is not among the ids the context
                                        // holds are left unchanged.
                                        if (!context.__xx__x_xx_xx___xx_.Contains(newItemId))
                                        {
                                            continue;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        Log.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("cS%)><@\u0013\u0001U,âøâý¿õÅÛÉ¶\u008E¥¾ºÅ", "Ù6LÙÄU®\u0008Á") +
                                                                            itemIdText + 
                                                                            DecodeString("F\u0004\u001A[ÖáÿâùÍØ\u0093ö¨¦¤ö", "") + 
                                                                            linkText + 
                                                                            DecodeString("A", "")), 271);
                                        continue;
                                    }

                                    var newItemIdText = WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx.__x__xxx___x__x_xxxxx_xx(newItemId);
                                    replacement += newItemIdText;
                                    // The replacement overwrites exactly as many characters as it
                                    // holds. Because it matches the old text's length, offsets
                                    // from the original matches stay valid for the later matches.
                                    builder.Remove(start, replacement.Length);
                                    builder.Insert(start, replacement);
                                }
                            }
                        }
                        // The file is rewritten only when at least one match was found. It is
                        // written in the default encoding of File.WriteAllText.
                        System.IO.File.WriteAllText(contentPath, builder.ToString());
                    }
                }
                // Reached for every attachment except those skipped because their move target
                // already existed.
                context.__x___xx_x____xx__xxxx__(attachment);
            }
            // Recovery runs after all attachments are added. It moves files only and does not
            // change any context record.
            foreach (var (attachment, expectedPath) in missingAttachments)
            {
                var newPath = context.___xx_xx____xxxx_x_xxx_.___xx_xx_x__x__xx__xx_x_(attachment);

                // Only the expected file's own folder is searched. Nothing happens if that folder
                // itself is gone.
                var directory = new System.IO.DirectoryInfo(System.IO.Path.GetDirectoryName(expectedPath));
                if (directory.Exists)
                {
                    var files = directory.GetFiles();
                    string bestMatch = null;
                    int bestDistance = -1;
                    var isExactMatch = false;
                    foreach (var file in files)
                    {
                        // Only the file's name is normalized, not the expected path. Because
                        // File.Exists had failed, a hit here means the name on disk differs only
                        // in Unicode normalization.
                        if (file.FullName.Normalize() == expectedPath)
                        {
                            isExactMatch = true;
                            bestMatch = file.FullName;
                            // An exact hit ends the search at once, so a later same-length file
                            // cannot displace it.
                            break;
                        }
                        else if (file.FullName.Length == expectedPath.Length)
                        {
                            // Only same-length names are compared. A distance is computed for each
                            // by the helper, and the lowest is kept.
                            var distance = WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx.__x_x_xx_____xx__xxxxx__(file.FullName, expectedPath);
                            // The strict comparison keeps the first file found when two files tie
                            // on distance.
                            if ((bestMatch == null) || (distance < bestDistance))
                            {
                                bestMatch = file.FullName;
                                bestDistance = distance;
                            }
                        }
                    }
                    if (bestMatch != null)
                    {
                        if (isExactMatch)
                        {
                            Log.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("", "X\u007F©J¿½") +
                                                            expectedPath + 
                                                            DecodeString("¸½ñØÛ×§ç¨¼°\u0086Ê\u0097\u0097uij5uM\nU]\\) $4\u0011\u000C\u0014W\u0018êþþ´", "ß\t\u000E\u009F7ú¬ù")), 326);
                        }
                        else
                        {
                            Log.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("£\u009C\u008Fwb|~\0AGYYyj", "Kë\u00852(\u0015þ©Ùw") +
                                                            expectedPath + 
                                                            DecodeString("»¼öÙØÖØæ®¸´\u0091\u008C\u0083\u0083Þkl`xJ\t", "") + 
                                                            bestMatch + 
                                                            DecodeString("\u0099è", "") + 
                                                            $"{bestDistance}" + 
                                                            DecodeString(";AAQE_&86(\u0012H\u000B\u001F\u001BâîàüÎÓ\u0087\u009B", "\u0014(=¡.tÀQ")), 328);
                        }
                        // Moves the chosen file to the new path, whose folder was created earlier.
                        // This throws if a file already exists there.
                        System.IO.File.Move(bestMatch, newPath);
                    }
                    else
                    {
                        Log.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("", "å7îKtØj|q") +
                                                        expectedPath + 
                                                        DecodeString("\u0015b\u0007?w=\t\u0003\0\u001F¡åîâþÌÎÁ\u0099¦¨»»¸Í", "¢PXïF·¸²\u008B4.")), 332);
                    }
                }
            }
            // Called with the working folder after every attachment move and recovery has
            // finished.
            brainInfo._x__x___x__xx____xxxxxx(context.____xxxx_x__x__x_xx_____);
            foreach (var item in __xx__x__x___x____x___.__xxxx__x_xxx___xx______<___x_xx_x___xxx_x__xxxx_.___xxx_________xx__xxx__>(System.IO.Path.Combine(context.____xxxx_x__x__x_xx_____, __xx__x__x__xx_xxx__x_.__xx_xx_________xxxx_x__)))
            {
                if (isNewBrainId)
                {
                    ((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)item).Id = context._x__xx_x_x_xxxxxx__xxxx_(((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)item).Id);
                }
                context.__x___xx_x____xx__xxxx__(item);
            }
            foreach (var item in __xx__x__x___x____x___.__xxxx__x_xxx___xx______<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x___x__x__x_x__xx___xx_>(System.IO.Path.Combine(context.____xxxx_x__x__x_xx_____, __xx__x__x__xx_xxx__x_._x_x_x___x_xx_____xx_xx_)))
            {
                if (isNewBrainId)
                {
                    ((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)item).Id = context._x__xx_x_x_xxxxxx__xxxx_(((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)item).Id);
                    // This kind has a required SourceId, which is always mapped along with its own
                    // id.
                    item.SourceId = context._x__xx_x_x_xxxxxx__xxxx_(item.SourceId);
                }
                context.__x___xx_x____xx__xxxx__(item);
            }
            foreach (var item in __xx__x__x___x____x___.__xxxx__x_xxx___xx______<___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__>(System.IO.Path.Combine(context.____xxxx_x__x__x_xx_____, __xx__x__x__xx_xxx__x_._xxx__xxxx_xxx_x_x_xx_x)))
            {
                if (isNewBrainId)
                {
                    ((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)item).Id = context._x__xx_x_x_xxxxxx__xxxx_(((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)item).Id);
                    // An absent SourceId stays absent. Only a present value is mapped.
                    if (item.SourceId.HasValue)
                    {
                        item.SourceId = (context._x__xx_x_x_xxxxxx__xxxx_(item.SourceId.Value));
                    }
                }
                context.__x___xx_x____xx__xxxx__(item);
            }
            foreach (var item in __xx__x__x___x____x___.__xxxx__x_xxx___xx______<___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x>(System.IO.Path.Combine(context.____xxxx_x__x__x_xx_____, __xx__x__x__xx_xxx__x_._x_xxxxx___x_x_x_xxxxx_)))
            {
                if (isNewBrainId)
                {
                    ((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)item).Id = context._x__xx_x_x_xxxxxx__xxxx_(((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)item).Id);
                    item.SourceId = context._x__xx_x_x_xxxxxx__xxxx_(item.SourceId);
                    // Guid.Empty marks an unset reference. It is never mapped, so it stays
                    // Guid.Empty after remapping.
                    if (item.ExtraAId != System.Guid.Empty)
                    {
                        item.ExtraAId = context._x__xx_x_x_xxxxxx__xxxx_(item.ExtraAId);
                    }
                    if (item.ExtraBId != System.Guid.Empty)
                    {
                        item.ExtraBId = context._x__xx_x_x_xxxxxx__xxxx_(item.ExtraBId);
                    }
                }
                context.__x___xx_x____xx__xxxx__(item);
            }
            foreach (var item in __xx__x__x___x____x___.__xxxx__x_xxx___xx______<___x_xx_x___xxx_x__xxxx_._xx___xx_xxxxxxxxxx_>(System.IO.Path.Combine(context.____xxxx_x__x__x_xx_____, __xx__x__x__xx_xxx__x_.__xxxx_xxxx_x_x__x__x_x_)))
            {
                if (isNewBrainId)
                {
                    ((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)item).Id = context._x__xx_x_x_xxxxxx__xxxx_(((___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)item).Id);
                }
                context.__x___xx_x____xx__xxxx__(item);
            }
            // These three record kinds are added only when the brain id is unchanged. Under
            // remapping they are dropped, not mapped.
            if (!isNewBrainId)
            {
                foreach (var item in __xx__x__x___x____x___.__xxxx__x_xxx___xx______<___x_xx_x___xxx_x__xxxx_._x_x_x__xx_____xx_xx___x>(System.IO.Path.Combine(context.____xxxx_x__x__x_xx_____, __xx__x__x__xx_xxx__x_._xx___x_xxxx__x____xxx__)))
                {
                    context.__x___xx_x____xx__xxxx__(item);
                }
                foreach (var item in __xx__x__x___x____x___.__xxxx__x_xxx___xx______<___x_xx_x___xxx_x__xxxx_.__x__xxxxx_xx__x__x_x___>(System.IO.Path.Combine(context.____xxxx_x__x__x_xx_____, __xx__x__x__xx_xxx__x_.___x_______xx_xx_xx_x_)))
                {
                    context.__x___xx_x____xx__xxxx__(item);
                }
                foreach (var item in __xx__x__x___x____x___.__xxxx__x_xxx___xx______<___x_xx_x___xxx_x__xxxx_.__x___x_xx_x_xx_xx___xx_>(System.IO.Path.Combine(context.____xxxx_x__x__x_xx_____, __xx__x__x__xx_xxx__x_._xxx_x_xxxx_xxx____xxx__)))
                {
                    context.__x___xx_x____xx__xxxx__(item);
                }
            }
            // The summary is built from the same record file read in the second loop above,
            // together with the archived brain id.
            var summary = WelreLio._xxxxxx___xxx____xx_x__x.__xx___xxxx_____xxxx__x_._xxx__x__x__x_____x_x_xx(__xx__x__x___x____x___.__xxxx__x_xxx___xx______<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x__xxxxx_xx__x__x_x___>(System.IO.Path.Combine(context.____xxxx_x__x__x_xx_____, __xx__x__x__xx_xxx__x_.___x_______xx_xx_xx_x_)).ToList(), brainInfo.BrainId);
            // The summary's id is mapped under remapping, so the caller receives an id that is
            // valid in the target brain.
            return ___x__x_x_x____x_xxx__x_.___x_x________x_x___(isNewBrainId ? context._x__xx_x_x_xxxxxx__xxxx_(summary.__xx____x_x___xx_xx_xx_x) : summary.__xx____x_x___xx_xx_xx_x, 0);
        }
        #endregion Convert
    }
}
