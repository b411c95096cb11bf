/*
 * Imports and exports one stored brain through a shared base type. The export-side method copies a
 * source directory to a target, reads the single brain record and its access entries there, and
 * returns either a success result carrying an access list that includes the caller or a failure
 * result. The import method reads each record set from the context's source directory in turn:
 * brain record, thoughts, links, attachments, then further sets. When the context's brain id
 * differs from the stored one, it rewrites every id through the context's mapping. Along the way
 * it moves attachment files to their new locations and rewrites id references inside note files. A
 * second pass recovers attachment files whose expected path was not found by picking the closest
 * same-length file name. All of this runs through the context, which supplies the directories,
 * path resolvers, id mapping and the sink that receives each record.
 */
using System.Text;
using System.Text.RegularExpressions;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxxx___x_xx_xx__xx;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxx_x_x__x____x_xx;
using WelreLio.__x__x_xx_xx_xx___x__x_._____xx_x___xxxx_x_____;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.___xxxxx_xxxx__xxx_xx;

namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.__x_x___xxxx___x____x__
{
    /// <summary>
    /// Identity properties return fixed values. The only real work is in the two overridden
    /// operations below.
    /// </summary>
    public class _x____xxxxx___x__xxx____ : __x_xxx___xx_____xx___xx
    {
        /// <summary>
        /// Created once per type and shared by every instance. Each diagnostic below goes through
        /// it with a numeric code as the second argument.
        /// </summary>
        protected static readonly ILogger __x__xxx_xxx_xxx_xxx__xx = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_._x__x__xx_xxx_x_x______(Decode("", "Uû@)è;s\u0019"));

        /// <summary>
        /// Fixed at false, so when the caller has no access entry the export takes the
        /// logging-and-failure branch rather than adding one.
        /// </summary>
        private static readonly bool AddMissingAccessor = false;

        public override string ___xx__xxx__x_x_x_x_xxxx
        {
            // Decoded again on every get, so each read builds a new string.
            get { return Decode("zW1'=\"s%\u0007\0\u001Cáã÷ÜñÓÅÃÌÚ¢\u008F\u0086\u0081", "\u0096èbQô)ñ\u0004¦[*"); }
        }

        public override string ____x_x__xx__xx__x_xx_
        {
            get { return Decode("", "\u007F¤7Fþà\u0095í"); }
        }

        public override bool _____xx__xx_x__xxx__xxx
        {
            get { return false; }
        }

        public override string[] _x_x_xxx__x___x__xx_x_x
        {
            get { return new string[] { Decode("MDG", "6<sIK\u008E%[ÊÖ·\u0096\u009CgÚ«") }; }
        }

        /// <summary>
        /// The third argument to the copy helper is passed as false. Single() throws unless the
        /// brain record file holds exactly one record.
        /// </summary>
        public override _____xx_xx_xxxx__xx___xx _x_x___xxxxxx_xxxxxx__x(string sourcePath, string targetPath, Guid accessorId)
        {
            _x___xxxx______xx_x_xx__.__x_xx__x___xx_____xx_x_(sourcePath, targetPath, false);
            __xxxxx__x___x__xx_x__xx brainInfo = __x______x___xx____x__x_.___x__xxx__xxx_xxxx_xx__<__xxxxx__x___x__xx_x__xx>(Path.Combine(targetPath, __xx_x_____x_x_xx_x___x.____x_xx_xxxx_x_x_____)).Single();
            List<__x_xxxxxxxxxx_xx_____xx> storedAccess = __x______x___xx____x__x_.___x__xxx__xxx_xxxx_xx__<__x_xxxxxxxxxx_xx_____xx>(Path.Combine(targetPath, __xx_x_____x_x_xx_x___x.__x_xxxxx_xx__xxx___x__x)).ToList();
            // Drops the entry for the well-known default accessor id. For example, stored
            // [default] gives an empty list, and stored [A, default] gives [A].
            List<__x_xxxxxxxxxx_xx_____xx> accessList = storedAccess
                .Where(entry => entry.AccessorId != WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x___xx_x_x___x_x____.__xxxx_xx_xx______x___x)
                .ToList();
            // Both flags describe the stored list before filtering. Either one means nothing but
            // the default accessor was present, so the caller becomes Owner.
            bool noAccess = storedAccess.Count == 0;
            bool onlyDefaultAccess = storedAccess.Count == 1 && storedAccess[0].AccessorId == WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x___xx_x_x___x_x____.__xxxx_xx_xx______x___x;
            // Non-short-circuit | is used here. Both operands are already computed plain bools, so
            // the result equals ||.
            if (noAccess | onlyDefaultAccess)
            {
                accessList.Add(new __x_xxxxxxxxxx_xx_____xx(brainInfo.BrainId, accessorId, _xx____xx_xxx_xx_x__x_xx.Owner));
            }

            // SingleOrDefault returns null when the caller has no entry and throws if two entries
            // carry the same accessor id. Example: after the stored list [A, default], a caller B
            // reaches this branch.
            if (accessList.SingleOrDefault(entry => entry.AccessorId == accessorId) is null)
            {
                if (AddMissingAccessor)
                {
                    accessList.Add(new __x_xxxxxxxxxx_xx_____xx(brainInfo.BrainId, accessorId, _xx____xx_xxx_xx_x__x_xx.Owner));
                    __x__xxx_xxx_xxx_xxx__xx.__xx_xx_x___xxxxxx____x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("ì×Ø§º£÷¹\u0097\u008D\u009D\u008Egm0cq\u0005y@_3h", "RÊ·Ø}\u0015") + accessorId + Decode("", "3_\u000CQáEÂ´\u0016´Ô"), Array.Empty<object>()), 97);
                }
                else
                {
                    __x__xxx_xxx_xxx_xxx__xx._x_______xx_____x___xx(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("", "E<\u0012\u009Aþ¨~`"), Array.Empty<object>()), 101);
                    // Failure result built with code 0 and false. No brain id or list is returned.
                    return _____xx_xx_xxxx__xx___xx.___xxxxxx__xx_x_x_xx__x(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("", "nï\u0008ûy¼\u00AD/\u008FÆ*"), 0, false));
                }
            }

            // Success carries the stored brain id, an empty string and the filtered list, plus any
            // Owner entry added above.
            return _____xx_xx_xxxx__xx___xx._x______xx__xxxxxxx_x_x_(brainInfo.BrainId, "", accessList);
        }

        // import
        public override ___xxxxxxx__xx_xx_xxxx_ ___xx_x__x_____x_xx_xx__(__x__xx__xxxx_x____x___x context)
        {
            // Import reads every record set from the context's source directory. The brain record
            // file must hold exactly one record.
            string brainInfoPath = Path.Combine(context.__xxxxxx_xxxx__x_xx_xx_x, __xx_x_____x_x_xx_x___x.____x_xx_xxxx_x_x_____);
            __xxxxx__x___x__xx_x__xx brainInfo = __x______x___xx____x__x_.___x__xxx__xxx_xxxx_xx__<__xxxxx__x___x__xx_x__xx>(brainInfoPath).Single();
            // This single flag decides whether every id below, and the brain record itself, is
            // rewritten through the context's mapping.
            bool remapIds = context._x__xxxxxx_xxxxx_xx_x != brainInfo.BrainId;

            if (remapIds)
            {
                // Rebuilt with mapped keys. Indexer assignment means two old keys that map to one
                // new id keep the later value instead of throwing.
                Dictionary<Guid, __xxx_xx____xx__x__xxx> fileStates = new Dictionary<Guid, __xxx_xx____xx__x__xxx>();
                foreach (KeyValuePair<Guid, __xxx_xx____xx__x__xxx> pair in brainInfo.AttachmentFileStates)
                {
                    fileStates[context._xxx__xxxx___x_x_x_xx(pair.Key)] = pair.Value;
                }
                brainInfo.AttachmentFileStates = fileStates;
                // Deleted first, then rewritten at the same path, so the file on disk carries the
                // remapped keys that later steps read.
                File.Delete(brainInfoPath);
                __x______x___xx____x__x_.___x_x___x_x_xxxx__x_xx(new[] { brainInfo }, brainInfoPath);
            }

            foreach (_xx_xx_x__x_x_xx_xx_xxx_ thought in __x______x___xx____x__x_.___x__xxx__xxx_xxxx_xx__<_xx_xx_x__x_x_xx_xx_xxx_>(Path.Combine(context.__xxxxxx_xxxx__x_xx_xx_x, __xx_x_____x_x_xx_x___x.__xxx__x_xx__x_x__xx_xx_)))
            {
                if (remapIds)
                {
                    thought.Id = context._xxx__xxxx___x_x_x_xx(thought.Id);
                }
                context._x_x__x_x__x_xxxxxxxxxx(thought);
            }

            // Link id, optional type id and both ends go through the same mapping as the thoughts,
            // so remapped links still point at the remapped thoughts.
            foreach (_xx__x____x__xx_xxxx___x link in __x______x___xx____x__x_.___x__xxx__xxx_xxxx_xx__<_xx__x____x__xx_xxxx___x>(Path.Combine(context.__xxxxxx_xxxx__x_xx_xx_x, __xx_x_____x_x_xx_x___x._xxx_x_xx___xx_xx____)))
            {
                if (remapIds)
                {
                    link.Id = context._xxx__xxxx___x_x_x_xx(link.Id);
                    if (link.TypeId.HasValue)
                    {
                        link.TypeId = context._xxx__xxxx___x_x_x_xx(link.TypeId.Value);
                    }
                    link.ThoughtIdA = context._xxx__xxxx___x_x_x_xx(link.ThoughtIdA);
                    link.ThoughtIdB = context._xxx__xxxx___x_x_x_xx(link.ThoughtIdB);
                }
                context._x_x__x_x__x_xxxxxxxxxx(link);
            }

            // Attachments whose stored file is absent are queued here and handled after every
            // attachment has been processed.
            List<Tuple<_xxx_x_x_xx___xxx____, string>> missingAttachments = new List<Tuple<_xxx_x_x_xx___xxx____, string>>();
            foreach (_xxx_x_x_xx___xxx____ attachment in __x______x___xx____x__x_.___x__xxx__xxx_xxxx_xx__<_xxx_x_x_xx___xxx____>(Path.Combine(context.__xxxxxx_xxxx__x_xx_xx_x, __xx_x_____x_x_xx_x___x._xx_x_x_xxxx____x_xx____)))
            {
                // These eight types are the ones with content on disk that must be relocated.
                // Other types skip the path handling entirely.
                bool isStoredFile = attachment.Type == __xxxx_xx_xx___xxx___xxx.InternalFile
                    || attachment.Type == __xxxx_xx_xx___xxx___xxx.InternalDirectory
                    || attachment.Type == __xxxx_xx_xx___xxx___xxx.Icon
                    || attachment.Type == __xxxx_xx_xx___xxx___xxx.NotesV9
                    || attachment.Type == __xxxx_xx_xx___xxx___xxx.NotesAsset
                    || attachment.Type == __xxxx_xx_xx___xxx___xxx.MarkdownImage
                    || attachment.Type == __xxxx_xx_xx___xxx___xxx.NotesImage
                    || attachment.Type == __xxxx_xx_xx___xxx___xxx.SavedReport;
                // The old location is resolved with the first resolver before the ids change. The
                // new location is resolved after remapping with the second resolver.
                string oldPath = "";
                if (isStoredFile)
                {
                    oldPath = context._xx__xxxxxx___xxxxxx_x_._xx_xxx_x__x__xx_x__x_x(attachment);
                }
                if (remapIds)
                {
                    attachment.Id = context._xxx__xxxx___x_x_x_xx(attachment.Id);
                    attachment.SourceId = context._xxx__xxxx___x_x_x_xx(attachment.SourceId);
                }

                if (isStoredFile)
                {
                    string newPath = context.____xxxxx_xxxx__xxx_xx._xx_xxx_x__x__xx_x__x_x(attachment);
                    // Creates the parent directory so the following Move has somewhere to land.
                    Directory.CreateDirectory(Path.GetDirectoryName(newPath));
                    if (attachment.Type == __xxxx_xx_xx___xxx___xxx.InternalDirectory)
                    {
                        if (Directory.Exists(oldPath))
                        {
                            // An existing destination is only logged. `continue` skips the rest of
                            // this iteration, so that attachment gets no note rewrite and is never
                            // passed to the context.
                            if (Directory.Exists(newPath))
                            {
                                __x__xxx_xxx_xxx_xxx__xx.__xxx_x_xx__xxxxxx_(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("gR$h)91\0\u000E\0Y", "\u001DÐhÜëÒÍ=5cco") + newPath + Decode("N\u0014\u0010ñïðüæ\u0086ÈÌÒ±½£÷¿\u008B\u0088Ó\u008Dke|7pJX\u0013X$h\"9+\u0001\u000FR\u0018\u00A0ôëöóÍÎ\u0091ÌÖ«¨úû¦\u008C\u0083\u0083\u0097hl`rMG\u0010RP1%'#A/\u001A\u001F\u0019¤", "") + attachment.SourceId, Array.Empty<object>()), 187);
                                continue;
                            }
                            Directory.Move(oldPath, newPath);
                        }
                        else
                        {
                            // A missing source directory is logged, but the attachment is still
                            // added below. Missing files are queued for recovery instead.
                            __x__xxx_xxx_xxx_xxx__xx.__xxx_x_xx__xxxxxx_(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("Sfp<EE]\\Z4m", "") + oldPath + Decode("O\u0012\u0012áø²÷ÏÓ\u008EÐÄª¹¥öÿ¢\u0088\u0087\u008FjdplvIC\u0014^,=9#'E+\u0006\u0013å¨", "") + attachment.SourceId, Array.Empty<object>()), 191);
                        }
                    }
                    else
                    {
                        if (File.Exists(oldPath))
                        {
                            if (File.Exists(newPath))
                            {
                                __x__xxx_xxx_xxx_xxx__xx.__xxx_x_xx__xxxxxx_(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("\t\u000C\u000ER\u001Féëëµ", "\u008CÜ+È~¹V%>6") + newPath + Decode("", "\u0096Ò7B\u0008÷å") + attachment.SourceId, Array.Empty<object>()), 198);
                                continue;
                            }
                            File.Move(oldPath, newPath);
                        }
                        else
                        {
                            // The old path is kept so the recovery pass can look in its directory.
                            missingAttachments.Add(Tuple.Create(attachment, oldPath));
                        }
                    }
                }

                // For flagged attachments, references inside the text file at the new location are
                // rewritten. A missing file leaves content empty, so no matches occur.
                if (attachment.___xx__x_x__xx__x_xx_xx)
                {
                    string content = "";
                    string notesPath = context.____xxxxx_xxxx__xxx_xx._xx_xxx_x__x__xx_x__x_x(attachment);
                    if (File.Exists(notesPath))
                    {
                        content = File.ReadAllText(notesPath, Encoding.UTF8);
                    }
                    MatchCollection matches = Keza._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__._____xx___x_xxxx__x__xxx.Matches(content);
                    if (matches.Count > 0)
                    {
                        // The builder starts as a copy of content. Match offsets from content are
                        // applied to it directly.
                        StringBuilder builder = new StringBuilder();
                        builder.Append(content);
                        foreach (Match match in matches)
                        {
                            // Skips one character past the match start plus the length of the
                            // shared constant. Example: a match at 10 with a 7-character constant
                            // gives start 18.
                            int start = match.Index + 1 + _x_xx__xxx__x__x___x__._x_xx__xx_xxxxx_xx____x_.Length;
                            string prefix = "";
                            // The offset is relative to start. A result of -1 (no delimiter) or 0
                            // (empty reference) skips this match.
                            int end = content.Substring(start).IndexOf(Decode("Ë", "¿äeØÒ»XsT\u0008"));
                            if (end < 1)
                            {
                                continue;
                            }

                            string target = content.Substring(start, end);
                            bool hasBrainPart = false;
                            int separatorIndex = target.IndexOf(Decode("£", ""));
                            // Skips targets that contain the constant again, and targets whose
                            // separator is missing or sits at position 0.
                            if (target.Contains(_x_xx__xxx__x__x___x__._x_xx__xx_xxxxx_xx____x_) || separatorIndex < 1)
                            {
                                continue;
                            }

                            string thoughtIdText;
                            Guid thoughtId;
                            // firstIndex is relative to the text after the separator, and
                            // secondIndex to the text after that first marker. Both must be
                            // positive for the reference to be read as carrying a brain part.
                            int firstIndex = target.Substring(separatorIndex + 1).IndexOf(Decode("B", ""));
                            int secondIndex = target.Substring(separatorIndex + 1 + firstIndex + 1).IndexOf(Decode("Ì", ""));
                            if (firstIndex > 0 && secondIndex > 0)
                            {
                                hasBrainPart = true;
                            }
                            // The encoded length of the context's brain id is used as the fixed
                            // width of both the brain id and thought id fields.
                            string encodedBrainId = ____x_x_xx_x__xx_x_x._xxxx_x______xx_x_x__xx(context._x__xxxxxx_xxxxx_xx_x);
                            if (hasBrainPart)
                            {
                                string host = null;
                                string brainIdText = null;
                                try
                                {
                                    // Uri parses the constant plus target to find the host. The
                                    // brain id field starts one character after the host, because
                                    // each Decode result keeps the length of its input.
                                    host = new Uri(_x_xx__xxx__x__x___x__._x_xx__xx_xxxxx_xx____x_ + target).Host;
                                    brainIdText = target.Substring((host + Decode("T", "")).Length, encodedBrainId.Length);
                                    // References that name a different brain than the stored one
                                    // are left untouched.
                                    if (____x_x_xx_x__xx_x_x.__xx_xxxxx_x____xx__xx__(brainIdText) != brainInfo.BrainId)
                                    {
                                        continue;
                                    }
                                    // The thought id field starts after the host, the brain id
                                    // field and one more character, and has the same fixed width.
                                    thoughtIdText = target.Substring((host + Decode("k", "")).Length + (brainIdText + Decode("]", "A'u\u0094ª$l\u0091¼")).Length, encodedBrainId.Length);
                                }
                                catch (Exception)
                                {
                                    // A bad URI or a Substring past the end lands here. The
                                    // reference is logged and left as it is.
                                    __x__xxx_xxx_xxx_xxx__xx.__xxx_x_xx__xxxxxx_(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("ÄöþÄÁÑ\u009B¶¦ð\u0087¿\u0097\u009F\u0096ÚQa\u007FejbYZ^a", "i\r£w>") + brainIdText + Decode("8vH\r`S-<7?*E \u001A\u0014ê¨", "") + target + Decode("ù", "±\\+\u009E/%é"), Array.Empty<object>()), 254);
                                    continue;
                                }
                                // Rebuilt so that the brain part names the context's brain id
                                // rather than the stored one.
                                prefix = host + Decode("´", "\nVFôZ\u0007÷Æ") + encodedBrainId + Decode("\u0010", "7ý\u008A\u007F");
                            }
                            else
                            {
                                // Without a brain part, the thought id is the leading fixed-width
                                // slice, or the whole target when it is shorter.
                                thoughtIdText = target.Substring(0, Math.Min(encodedBrainId.Length, target.Length));
                            }

                            try
                            {
                                // The parsed id is always passed through the mapping, even when
                                // remapIds is false. Ids absent from the context's collection
                                // leave the reference unchanged.
                                thoughtId = context._xxx__xxxx___x_x_x_xx(____x_x_xx_x__xx_x_x.__xx_xxxxx_x____xx__xx__(thoughtIdText));
                                if (!context._xx__xx_x_xx_xx_x_x_xxxx.Contains(thoughtId))
                                {
                                    continue;
                                }
                            }
                            catch (Exception)
                            {
                                __x__xxx_xxx_xxx_xxx__xx.__xxx_x_xx__xxxxxx_(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("¬oimzx\u0004_]\u0019\u0010&<&9C9\u0019\u0017\ròÊáòÆ\u0089", "x\r\u0084ïøõ¥ß") + thoughtIdText + Decode("\u0080ÎÀ\u0095è«¥¤¿·\u0092Í¸\u0092ma1", "!\u0013¤Çºvä\u0099\u000Crj\"\u0002ðÂ") + target + Decode("i", "Íüí\u008EJZèÐ\u0018¸ä"), Array.Empty<object>()), 270);
                                continue;
                            }

                            string encodedThoughtId = ____x_x_xx_x__xx_x_x._xxxx_x______xx_x_x__xx(thoughtId);
                            prefix += encodedThoughtId;
                            // Remove takes prefix.Length characters and Insert writes the same
                            // prefix. Later match offsets therefore stay aligned with content only
                            // while prefix is as long as the text it overwrites.
                            builder.Remove(start, prefix.Length);
                            builder.Insert(start, prefix);
                        }
                        // Written back whenever at least one match existed, even if every match
                        // was skipped, using File.WriteAllText's default UTF-8 encoding.
                        File.WriteAllText(notesPath, builder.ToString());
                    }
                }
                // Added only after any file move and note rewrite for this attachment have
                // succeeded or been skipped.
                context._x_x__x_x__x_xxxxxxxxxx(attachment);
            }

            // Recovery pass: searches the directory of the expected path for the intended file or
            // the nearest same-length name.
            foreach ((_xxx_x_x_xx___xxx____ attachment, string expectedPath) in missingAttachments)
            {
                string targetPath = context.____xxxxx_xxxx__xxx_xx._xx_xxx_x__x__xx_x__x_x(attachment);
                // If the expected directory itself is gone, nothing is moved and nothing is
                // logged.
                DirectoryInfo directory = new DirectoryInfo(Path.GetDirectoryName(expectedPath));
                if (!directory.Exists)
                {
                    continue;
                }

                FileInfo[] files = directory.GetFiles();
                string bestMatch = null;
                int bestDistance = -1;
                bool exactMatch = false;
                foreach (FileInfo file in files)
                {
                    // Only the file name is normalized before comparing, not expectedPath. An
                    // exact hit ends the search at once.
                    if (file.FullName.Normalize() == expectedPath)
                    {
                        exactMatch = true;
                        bestMatch = file.FullName;
                        break;
                    }
                    // Only names of equal length are scored. The smallest distance wins, and ties
                    // keep the earliest file in GetFiles order.
                    if (file.FullName.Length == expectedPath.Length)
                    {
                        int distance = _x__xxxxxx__xxxxxx__x_x.___xx_xx_____x_xx____xx_(file.FullName, expectedPath);
                        // The null check lets the first candidate replace the initial -1, which no
                        // real distance would beat.
                        if (bestMatch == null || distance < bestDistance)
                        {
                            bestMatch = file.FullName;
                            bestDistance = distance;
                        }
                    }
                }

                // Exact and approximate hits log different messages, the approximate one including
                // the distance. Both end in the same move to the new location.
                if (bestMatch != null)
                {
                    if (exactMatch)
                    {
                        __x__xxx_xxx_xxx_xxx__xx._x_______xx_____x___xx(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("", "") + expectedPath + Decode("§°ÂíÌÂÔ\u009A§¡£³ý\u0082\u0084\u0087\u0097e(fx=@NQV-7!&9\u0007J\u0017\u0017\rë£", "Ö¹O©i\u0091Y\u0014Ï"), Array.Empty<object>()), 325);
                    }
                    else
                    {
                        __x__xxx_xxx_xxx_xxx__xx._x_______xx_____x___xx(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("", "tÈ{\u0085Y") + expectedPath + Decode("in\0/\n\u0004\u0016X\u001CêâçþÑÝ\u0090Úß±¯»ú", "") + bestMatch + Decode("ÆÅ", "«\u0092ÚÍíd°\n\u0008") + bestDistance + Decode("\"jxvlDOG_3;o24\u0002\r\u0017\u000Båéú¼²", "ÔüÒ]Þ"), Array.Empty<object>()), 327);
                    }
                    File.Move(bestMatch, targetPath);
                }
                else
                {
                    // No exact or same-length candidate was found, so the attachment stays without
                    // its file.
                    __x__xxx_xxx_xxx_xxx__xx.__xxx_x_xx__xxxxxx_(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Decode("", "hÔo{:é") + expectedPath + Decode("ÄÑ¶o'mysPO\u0011U^2.<>\u0011I\u0016\u0018\u000Bëè½", "Ú<âðäë\u0004"), Array.Empty<object>()), 331);
                }
            }

            // Called only after every attachment file has been moved, with the context's source
            // directory.
            brainInfo.___xxxxx_xxxx_x_(context.__xxxxxx_xxxx__x_xx_xx_x);

            foreach (_x_x____xx__xxx_xxxxxx_x item in __x______x___xx____x__x_.___x__xxx__xxx_xxxx_xx__<_x_x____xx__xxx_xxxxxx_x>(Path.Combine(context.__xxxxxx_xxxx__x_xx_xx_x, __xx_x_____x_x_xx_x___x._xx__x_xx__x_x_x_x__)))
            {
                if (remapIds)
                {
                    item.Id = context._xxx__xxxx___x_x_x_xx(item.Id);
                }
                context._x_x__x_x__x_xxxxxxxxxx(item);
            }

            foreach (___xx_xx___x__x_xxx_xx_ item in __x______x___xx____x__x_.___x__xxx__xxx_xxxx_xx__<___xx_xx___x__x_xxx_xx_>(Path.Combine(context.__xxxxxx_xxxx__x_xx_xx_x, __xx_x_____x_x_xx_x___x._xxxx_xx_x_xxx__xx_x_x__)))
            {
                if (remapIds)
                {
                    item.Id = context._xxx__xxxx___x_x_x_xx(item.Id);
                    item.SourceId = context._xxx__xxxx___x_x_x_xx(item.SourceId);
                }
                context._x_x__x_x__x_xxxxxxxxxx(item);
            }

            foreach (_x__xxx____xx_xxx_x_x___ item in __x______x___xx____x__x_.___x__xxx__xxx_xxxx_xx__<_x__xxx____xx_xxx_x_x___>(Path.Combine(context.__xxxxxx_xxxx__x_xx_xx_x, __xx_x_____x_x_xx_x___x.___x__xx____xxxxxxxx__xx)))
            {
                if (remapIds)
                {
                    item.Id = context._xxx__xxxx___x_x_x_xx(item.Id);
                    // The optional source id is mapped only when present, so a null stays null.
                    if (item.SourceId.HasValue)
                    {
                        item.SourceId = context._xxx__xxxx___x_x_x_xx(item.SourceId.Value);
                    }
                }
                context._x_x__x_x__x_xxxxxxxxxx(item);
            }

            foreach (_xxx__xx_xx_____xxx___xx item in __x______x___xx____x__x_.___x__xxx__xxx_xxxx_xx__<_xxx__xx_xx_____xxx___xx>(Path.Combine(context.__xxxxxx_xxxx__x_xx_xx_x, __xx_x_____x_x_xx_x___x.__xxxx_xx__xxxx__xxx_x)))
            {
                if (remapIds)
                {
                    item.Id = context._xxx__xxxx___x_x_x_xx(item.Id);
                    item.SourceId = context._xxx__xxxx___x_x_x_xx(item.SourceId);
                    // Guid.Empty marks an unused extra id. It is left as is rather than being
                    // passed through the mapping.
                    if (item.ExtraAId != Guid.Empty)
                    {
                        item.ExtraAId = context._xxx__xxxx___x_x_x_xx(item.ExtraAId);
                    }
                    if (item.ExtraBId != Guid.Empty)
                    {
                        item.ExtraBId = context._xxx__xxxx___x_x_x_xx(item.ExtraBId);
                    }
                }
                context._x_x__x_x__x_xxxxxxxxxx(item);
            }

            foreach (_x_xxx____x_xx_x__xx_x_x item in __x______x___xx____x__x_.___x__xxx__xxx_xxxx_xx__<_x_xxx____x_xx_x__xx_x_x>(Path.Combine(context.__xxxxxx_xxxx__x_xx_xx_x, __xx_x_____x_x_xx_x___x.__xxxxx_xxxx__x_xxx__x_)))
            {
                if (remapIds)
                {
                    item.Id = context._xxx__xxxx___x_x_x_xx(item.Id);
                }
                context._x_x__x_x__x_xxxxxxxxxx(item);
            }

            // These three record sets are imported only when ids are kept. With remapping they are
            // not passed to the context at all.
            if (!remapIds)
            {
                foreach (__xx______x_x_x_xx__xxxx item in __x______x___xx____x__x_.___x__xxx__xxx_xxxx_xx__<__xx______x_x_x_xx__xxxx>(Path.Combine(context.__xxxxxx_xxxx__x_xx_xx_x, __xx_x_____x_x_xx_x___x._xxxxx_x_x_x_xx________)))
                {
                    context._x_x__x_x__x_xxxxxxxxxx(item);
                }
                foreach (_xx_x_xx_xxxxxx_x_x_ item in __x______x___xx____x__x_.___x__xxx__xxx_xxxx_xx__<_xx_x_xx_xxxxxx_x_x_>(Path.Combine(context.__xxxxxx_xxxx__x_xx_xx_x, __xx_x_____x_x_xx_x___x._xxx_x_____x__x_x_xxx_x)))
                {
                    context._x_x__x_x__x_xxxxxxxxxx(item);
                }
                foreach (________xxx___xxx_x____x item in __x______x___xx____x__x_.___x__xxx__xxx_xxxx_xx__<________xxx___xxx_x____x>(Path.Combine(context.__xxxxxx_xxxx__x_xx_xx_x, __xx_x_____x_x_xx_x___x.___xxxx__x_____x_____xxx)))
                {
                    context._x_x__x_x__x_xxxxxxxxxx(item);
                }
            }

            // Re-reads the same record file as the second loop above, whatever the remapIds value,
            // and pairs it with the stored brain id.
            ___xxxx_xxx_xxxx____x__ homeInfo = ___xxxx_xxx_xxxx____x__.__xx_x_xxxx__x_x__xx_(
                __x______x___xx____x__x_.___x__xxx__xxx_xxxx_xx__<_xx_x_xx_xxxxxx_x_x_>(Path.Combine(context.__xxxxxx_xxxx__x_xx_xx_x, __xx_x_____x_x_xx_x___x._xxx_x_____x__x_x_xxx_x)).ToList(),
                brainInfo.BrainId);
            // The home id is mapped only when remapping so that it matches the imported records.
            // The second value is always 0.
            return ___xxxxxxx__xx_xx_xxxx_.____x_xxx_xxx___xxxxxx_x(remapIds ? context._xxx__xxxx___x_x_x_xx(homeInfo.__x__xx__x___xxxx__xx) : homeInfo.__x__xx__x___xxxx__xx, 0);
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters, truncated to 16 bits. Each
        /// character is XORed with (seed + 7·i) % 255, because % binds tighter than ^. Example:
        /// with seed 100, index 2 uses 114 and index 30 uses 55. Output length always equals input
        /// length, and applying the same key twice restores the input.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
