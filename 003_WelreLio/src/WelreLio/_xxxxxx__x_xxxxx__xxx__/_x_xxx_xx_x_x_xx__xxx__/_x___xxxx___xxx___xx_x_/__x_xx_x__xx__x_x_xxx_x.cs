/*
 * Imports an exported data set from a folder of record files into an import context, and
 * separately builds the accessor list for a source. The accessor method reads the single store
 * record and the accessor records, adds a default accessor when the list has no real entries, and
 * accepts the requested accessor id only if it is in the list. The import method compares the
 * context's target id with the store's id. When they differ, every record id, link endpoint and
 * attachment reference is passed through the context's remapping before the record is added.
 * Attachment files and folders are moved from the source layout to the target layout, references
 * inside notes are rewritten to the new ids, and files missing at their expected path are looked
 * for by name in the same folder. String constants are produced at run time by the private Decode
 * helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;


namespace WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__._x___xxxx___xxx___xx_x_
{
    /// <summary>
    /// The overrides supply fixed metadata through properties and carry out the two operations
    /// below; the class keeps no instance state, only the static logger and flag.
    /// </summary>
    public class __x_xx_x__xx__x_x_xxx_x : ______xxxx_x__x_xxxx____
    {
        /// <summary>
        /// Shared by all instances and created once in the static constructor, using a name
        /// produced by Decode.
        /// </summary>
        protected static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Logger;
        /// <summary>
        /// Read-only once the static constructor has run; decides whether an accessor id that is
        /// not in the list is added to it or causes a failure result.
        /// </summary>
        private static readonly bool AllowUnknownAccessor;

        /// <summary>
        /// Runs once before the type is first used, so Logger and AllowUnknownAccessor are set
        /// before either operation can log.
        /// </summary>
        static __x_xx_x__xx__x_x_xxx_x()
        {
            Logger = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.__xxxx_x__xxxx_xx_x__xx(Decode("©miQh@AA\u0018~+97w$\u0006\u001A\u00149ûéùùñÁÈ\u009Aø\u00AD§¦²¬\u0091\u0089\u0081\u0089,KBM]JBE_3<*$", "\u0008¬=\u000C\u0091À8\u0086$í25;eå"));
            AllowUnknownAccessor = false;
        }

        public override string __x_xx_xxx__x___x_____x
        {
            // The string is decoded again on every get and is not cached.
            get => Decode("\u000C!#5\u0013\u001CA7\u0011öîóýÙîÃÅÓ±¾´¼\u009D´·", "");
        }
        /// <summary>
        /// Reverses a character-wise XOR. The seed is the sum of the first four key characters, cut
        /// to 16 bits by the cast. Character i is XORed with (seed + 7·i) mod 255, because % binds
        /// tighter than ^. For a seed of 100, index 2 uses (100 + 14) % 255 = 114. The mask is
        /// below 255, so only the low eight bits of a character can change. The result has the same
        /// length as text, and decoding twice with the same key gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
        public override string ______xx_____xxxx_xxx_x_
        {
            get => Decode("ø³©¦¸ý¥\u0099\u0091\u0091h~j", "\u0019a>\u0002Ã{ê;");
        }
        public override bool _x__x_______x__xxxx_xx_x
        {
            get => false;
        }
        public override string[] _x_x_x_x_x__x____x_xx_
        {
            // A new one-element array is built on each get, so a caller that changes it does not
            // affect later reads.
            get => new string[] { Decode("îáà", "") };
        }

        /// <summary>
        /// Builds the accessor list for targetFolder. It returns a success result carrying the
        /// store's id and the list, or a failure result when accessorId is not in the list and
        /// unknown accessors are not allowed.
        /// </summary>
        public override _xx_xxx___xx_x____x_xx_ _x_xxxxxx_x__xxx_xx___xx(string sourcePath, string targetFolder, Guid accessorId)
        {
            // Runs before any record file under targetFolder is read.
            WelreLio._x_xxxx___xx_xx_xx_x_._____x_x_x__x_xxx_xxx__x._____x_xxxxxxx_xxx_xx__(sourcePath, targetFolder, false);

            //first, try get existing accessor/key from the list.
            _xx_xx______xxxx_x_xx_x fetchedStore = __xx____x__x_xxx__x__xx_.___xx__xx__xx__xxxxx__<_xx_xx______xxxx_x_xx_x>(Path.Combine(targetFolder, _x__x__x__x__xxxx___xxxx._xx_x_x_xxxx_xx__x__x_x)).Single();
            // The store read just above uses Single, so the store file must hold exactly one
            // record or an exception ends the method.
            var fetchedAccessors = __xx____x__x_xxx__x__xx_.___xx__xx__xx__xxxxx__<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._______xx_x__x__xxx_x__x>(Path.Combine(targetFolder, _x__x__x__x__xxxx___xxxx._____x____x_xx_xxx___x_)).ToList();
            // Entries whose id equals the fixed constant are dropped here, but the count checks
            // below still use the unfiltered list.
            var existingAccessors = fetchedAccessors.Where(accessor => accessor.AccessorId != WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_._xx_xx_xxx__x___xx_x__x_).ToList();
            // Because && binds tighter than ||, this reads Count == 0 || (Count == 1 && the only
            // entry is the constant). In both cases existingAccessors is empty and receives one
            // default accessor for accessorId, tied to the store's id.
            if (fetchedAccessors.Count == 0 || fetchedAccessors.Count == 1 && fetchedAccessors[0].AccessorId == WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_._xx_xx_xxx__x___xx_x__x_)
            {
                existingAccessors.Add(new WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._______xx_x__x__xxx_x__x(fetchedStore.BrainId, accessorId, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____x_x__x___xxx_x_xx_.Key));
            }
            // SingleOrDefault throws if two entries share accessorId and returns null when none
            // does.
            var thisAccessor = existingAccessors.SingleOrDefault(accessor => accessor.AccessorId == accessorId);
            if (thisAccessor is null)
            {
                if (AllowUnknownAccessor)
                {
                    existingAccessors.Add(new WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._______xx_x__x__xxx_x__x(fetchedStore.BrainId, accessorId, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____x_x__x___xxx_x_xx_.Key));
                    Logger._x__xxx___xx_xxx_x__xx_x(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(Decode("", "ßZ÷aEÊ\u009EI ¼"), $"{accessorId}", Decode("\u0092å¸»µ\u0094\u008F\u0087Ö\u0093j,Qh@AAw^'.!*%\t\u001A\u0007\u0005£ýðë¿ÀÂÁÕ¦çðÿ\u008A\u008D\u0085\u0080Úkz0v>aiqo\u0006h-#4\u0008\u000F\\P", "{\u000FÔ_\u0007\u00A0!T")), Array.Empty<object>()), 98);
                }
                else
                {
                    // The failure is logged and a failure result is returned. Nothing is written
                    // to disk on this path.
                    Logger._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decode("", ""), Array.Empty<object>()), 102);
                    return _xx_xxx___xx_x____x_xx_._xxxxxx__xxxxx_xxxxx_xx_(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.___x___xxx_x_______xxxx(Decode("", "FD4,"), 0, false));
                }
            }

            // The returned list holds the real accessors from the file plus any default added
            // above.
            return _xx_xxx___xx_x____x_xx_.__x_x__xxxx__xx__xxx_x_x(fetchedStore.BrainId, "", existingAccessors);
        }

        /// <summary>
        /// Loads each record file in the context's source folder in a fixed order and remaps ids
        /// when the target id differs from the store's id. It moves attachment content into place,
        /// rewrites references inside notes, and returns a result carrying the summary id.
        /// </summary>
        public override _xxxx__x__x__x_x_xxxx_x ___xx_x_xxx_xxx_xx_xxx__(__x_x_x__xxxxx______x_ context)
        {
            string storePath = Path.Combine(context._xx___xx___x_____xxxxxxx, _x__x__x__x__xxxx___xxxx._xx_x_x_xxxx_xx__x__x_x);
            _xx_xx______xxxx_x_xx_x store = __xx____x__x_xxx__x__xx_.___xx__xx__xx__xxxxx__<_xx_xx______xxxx_x_xx_x>(storePath).Single();
            // Drives every remapping branch below. When false, ids keep their values and three
            // extra record files are imported near the end.
            bool remapIds = context._____x_x____x_x__xxxxxxx != store.BrainId;

            if (remapIds)
            {
                // Keys are remapped through the context; if two old keys map to the same new id,
                // the later entry overwrites the earlier one.
                var attachmentStates = new Dictionary<Guid, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x____x_xxx_x__x____xx_>();
                foreach (var state in store.AttachmentFileStates)
                {
                    attachmentStates[context.____x_x__x_x_x_x_xx_xxxx(state.Key)] = state.Value;
                }
                store.AttachmentFileStates = attachmentStates;
                // The store file is deleted and rewritten with the remapped key map, so later
                // reads of storePath see the new keys.
                File.Delete(storePath);
                __xx____x__x_xxx__x__xx_._x_x_xx_xx__x__x__x_xx(new _xx_xx______xxxx_x_xx_x[] { store }, storePath);
            }

            // Records are added to the context in file order, each Id remapped first when needed.
            foreach (var item in __xx____x__x_xxx__x__xx_.___xx__xx__xx__xxxxx__<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>(Path.Combine(context._xx___xx___x_____xxxxxxx, _x__x__x__x__xxxx___xxxx.__xxx_xx___xxxx_xx_)))
            {
                if (remapIds)
                    item.Id = context.____x_x__x_x_x_x_xx_xxxx(item.Id);
                context._x_____xxx__xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x>(item);
            }

            // A link's endpoints and optional type id go through the same mapping as the records,
            // so links keep pointing at the records added above; a null TypeId stays null.
            foreach (var link in __xx____x__x_xxx__x__xx_.___xx__xx__xx__xxxxx__<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx_x___xx__x____xx_x__>(Path.Combine(context._xx___xx___x_____xxxxxxx, _x__x__x__x__xxxx___xxxx._x__x_x__xx_x_x__xx__xx_)))
            {
                if (remapIds)
                {
                    link.Id = context.____x_x__x_x_x_x_xx_xxxx(link.Id);
                    if (link.TypeId.HasValue)
                        link.TypeId = context.____x_x__x_x_x_x_xx_xxxx(link.TypeId.Value);
                    link.ThoughtIdA = context.____x_x__x_x_x_x_xx_xxxx(link.ThoughtIdA);
                    link.ThoughtIdB = context.____x_x__x_x_x_x_xx_xxxx(link.ThoughtIdB);
                }
                context._x_____xxx__xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx_x___xx__x____xx_x__>(link);
            }

            var missingFiles = new List<Tuple<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_, string>>();
            foreach (var attachment in __xx____x__x_xxx__x__xx_.___xx__xx__xx__xxxxx__<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_>(Path.Combine(context._xx___xx___x_____xxxxxxx, _x__x__x__x__xxxx___xxxx.____x____x_xx_xxxxxx__xx)))
            {
                // Only these eight attachment types have content on disk to move; every other type
                // skips the path and move steps.
                bool hasFile = attachment.Type == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.InternalFile ||
                    attachment.Type == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.InternalFolder ||
                    attachment.Type == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.Icon ||
                    attachment.Type == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.Image ||
                    attachment.Type == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.NoteFile ||
                    attachment.Type == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.Thumbnail ||
                    attachment.Type == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.Attachment ||
                    attachment.Type == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.Wallpaper;

                string sourceFile = "";
                if (hasFile)
                    sourceFile = context.___x_x_x_x_x_xx_xx___x._xx_xxx_xx_x____x_xxx_(attachment);

                if (remapIds)
                {
                    attachment.Id = context.____x_x__x_x_x_x_xx_xxxx(attachment.Id);
                    attachment.SourceId = context.____x_x__x_x_x_x_xx_xxxx(attachment.SourceId);
                }

                if (hasFile)
                {
                    string targetFile = context._x__x_x___xxx_xxx__xx_._xx_xxx_xx_x____x_xxx_(attachment);
                    // The target's parent folder is created first so the move has an existing
                    // directory to go into.
                    Directory.CreateDirectory(Path.GetDirectoryName(targetFile));

                    if (attachment.Type == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.InternalFolder)
                    {
                        if (Directory.Exists(sourceFile))
                        {
                            // An existing target is never overwritten: the conflict is logged and
                            // the source stays where it is.
                            if (Directory.Exists(targetFile))
                            {
                                Logger.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(Decode("JMI\u0013\\.$+3/D", "Í»\u009Fô,@\t8¶Q¸"), targetFile, Decode("Ï\u0097\u0091wir~X\u0008JNT7?!y\u0001\t\nU\u000Bêæý¸ñÉÙ\u0094Ù§é½¸¨\u0080\u0088Ó\u009B\"zutqKH\u0013N(%*x} \u000E\u0001\rééïáõÌÄ\u0091ÝÑ²¤\u00A0¢Â®\u0085\u009E\u009A&", ""), $"{attachment.SourceId}"), Array.Empty<object>()), 188);
                                continue;
                            }
                            Directory.Move(sourceFile, targetFile);
                        }
                        else
                        {
                            // A missing source folder is only logged; unlike a missing file, it is
                            // not queued for the name search after the loop.
                            Logger.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(Decode("MHB\u000ESS/.4*\u007F", "É¿\r\u0082\u009Dfõgã"), sourceFile, Decode("", ""), $"{attachment.SourceId}"), Array.Empty<object>()), 192);
                        }
                    }
                    else
                    {
                        if (File.Exists(sourceFile))
                        {
                            if (File.Exists(targetFile))
                            {
                                Logger.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(Decode("ñÄÖ\u009A§¡£³ý", "ÝáÔ\u0011\u0005¹"), targetFile, Decode("³ûÍÚÊ×Ù½ë·¡\u0089\u0094\u009A\u0086Üeev9WNBY\u001C-%%x=\u0003M\u0019\u0014ôìô·ÿ\u0085ßÖÙ®¦«ö©\u008D\u0086\u0097×!LjeiMESM)( u9\r\u001E\u0018\u000C\u0006¦ÊáòÆ\u0089", ""), $"{attachment.SourceId}"), Array.Empty<object>()), 199);
                                continue;
                            }
                            File.Move(sourceFile, targetFile);
                        }
                        else
                        {
                            // Queued with the original expected path so the search after this loop
                            // can look for a file with a near-identical name in the same folder.
                            missingFiles.Add(Tuple.Create(attachment, sourceFile));
                        }
                    }
                }

                // Note rewriting reads the content from the target path, so it runs after the move
                // above.
                if (attachment._x__xxx__x_xxx___xxxx__)
                {
                    string content = "";
                    string notePath = context._x__x_x___xxx_xxx__xx_._xx_xxx_xx_x____x_xxx_(attachment);
                    if (File.Exists(notePath))
                        content = File.ReadAllText(notePath, Encoding.UTF8);

                    // Each match marks a reference. Positions are computed against the original
                    // content, while the edits go into builder.
                    MatchCollection matches = Keza._x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x._xxx_xx_xxx_x__________x.Matches(content);
                    if (matches.Count > 0)
                    {
                        var builder = new StringBuilder();
                        builder.Append(content);
                        foreach (Match match in matches)
                        {
                            // start skips the match position, one more character and the prefix,
                            // and lands on the first character of the reference body.
                            int start = match.Index + 1 + WelreLio._xxxxxx__x_xxxxx__xxx__.__xxxx_xx______xx___x_x._x_xx__x__xx__xxx_xx__xx.Length;
                            string replacement = "";
                            // end is the terminator's offset from start; a value below 1 means no
                            // terminator or an empty body, and the match is skipped.
                            int end = content.Substring(start).IndexOf(Decode("·", "6Ñ8^Ñ\u0097\u00A0CÓ\u0083|w"));
                            if (end < 1)
                                continue;

                            string reference = content.Substring(start, end);
                            bool hasHost = false;
                            int separatorIndex = reference.IndexOf(Decode("À", "Ç.d\u0095]cN(.?k\u0088"));
                            // References that contain the prefix again, or have no separator after
                            // their first character, are left unchanged.
                            if (reference.Contains(WelreLio._xxxxxx__x_xxxxx__xxx__.__xxxx_xx______xx___x_x._x_xx__x__xx__xxx_xx__xx) || separatorIndex < 1)
                                continue;

                            // hasHost needs two more marks after the separator, each at a positive
                            // offset in the text that remains. If the first mark is 3 characters
                            // after the separator and the next is 5 characters after that, both
                            // checks pass.
                            int firstMark = reference.Substring(separatorIndex + 1).IndexOf(Decode("æ", ""));
                            int secondMark = reference.Substring(separatorIndex + 1 + firstMark + 1).IndexOf(Decode("æ", ""));
                            if (firstMark > 0 && secondMark > 0)
                                hasHost = true;

                            // Text form of the target id; its length also serves as the fixed
                            // length of every id field cut out of the reference.
                            string targetBrainText = WelreLio._x_xxxx___xx_xx_xx_x_._xx___xx___xx_xxx____x.__xx___x___xx__xx_xxxxx_(context._____x_x____x_x__xxxxxxx);
                            string itemText;
                            if (hasHost)
                            {
                                string host = null;
                                string brainText = null;
                                try
                                {
                                    // The reference is parsed as a URI with the prefix put back in
                                    // front; a parse failure goes to the catch below and skips the
                                    // match.
                                    host = new Uri(WelreLio._xxxxxx__x_xxxxx__xxx__.__xxxx_xx______xx___x_x._x_xx__x__xx__xxx_xx__xx + reference).Host;
                                    // The id field starts right after the host and a one-character
                                    // separator and is cut to the length of the target id text.
                                    brainText = reference.Substring((host + Decode("*", "")).Length, targetBrainText.Length);
                                    // References to any id other than the store's own are left as
                                    // they are.
                                    if (WelreLio._x_xxxx___xx_xx_xx_x_._xx___xx___xx_xxx____x._xx___xx__xx___xxxx_x__x(brainText) != store.BrainId)
                                        continue;
                                    // The item field follows the host, a separator, the id field
                                    // and another one-character separator.
                                    itemText = reference.Substring((host + Decode("6", "")).Length + (brainText + Decode("Å", "¸7\u0013ç\u0088û¿b)")).Length, targetBrainText.Length);
                                }
                                catch (Exception)
                                {
                                    // Any failure while cutting or parsing the host form is logged
                                    // with the reference, and that match is skipped.
                                    Logger.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decode("", "S\u0089½Fþì$4ßç") + brainText + Decode("ò°\u008EÇº\u009D\u0093qlzm\0kG[Wc", "èOæ³X\u001F/;+") + reference + Decode(",", "\u0080±êäa~~¯zqÀ¡\u00A0"), Array.Empty<object>()), 255);
                                    continue;
                                }
                                // The new prefix keeps the host and puts the target id text in
                                // place of the old one; the item id is appended below.
                                replacement = host + Decode("\u008A", "(E×`a÷Ü") + targetBrainText + Decode("q", "");
                            }
                            else
                            {
                                // Without a host, the item field is the start of the reference,
                                // cut to the id text length or to the reference length if that is
                                // shorter.
                                itemText = reference.Substring(0, Math.Min(targetBrainText.Length, reference.Length));
                            }

                            Guid itemId;
                            try
                            {
                                // The parsed id goes through the same remapping as the records,
                                // and the match is skipped unless the result is in the context's
                                // set.
                                itemId = context.____x_x__x_x_x_x_xx_xxxx(WelreLio._x_xxxx___xx_xx_xx_x_._xx___xx___xx_xxx____x._xx___xx__xx___xxxx_x__x(itemText));
                                if (!context._xxx___xxxx_xx_x__x_____.Contains(itemId))
                                    continue;
                            }
                            catch (Exception)
                            {
                                Logger.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decode("y][#$*v)\u000BK\"\u0018òôëµÏËÅÃÌø³¤°û", "È;j½\u008B\u0010VG´I") + itemText + Decode("Ä\u0082\u009CÙU``czL_\u0012u))%u", "") + reference + Decode("a", "\u009AF/?\u009B"), Array.Empty<object>()), 271);
                                continue;
                            }
                            string newItemText = WelreLio._x_xxxx___xx_xx_xx_x_._xx___xx___xx_xxx____x.__xx___x___xx__xx_xxxxx_(itemId);
                            replacement += newItemText;
                            // Remove uses the replacement's own length, so the span overwritten is
                            // exactly as long as the new text. Later start offsets taken from
                            // content stay aligned with builder only while each id text keeps the
                            // same length.
                            builder.Remove(start, replacement.Length);
                            builder.Insert(start, replacement);
                        }
                        // Only notes with at least one match are rewritten. WriteAllText without
                        // an encoding writes UTF-8 without a byte order mark.
                        File.WriteAllText(notePath, builder.ToString());
                    }
                }

                // Attachments reach the context only here, so a continue above leaves that
                // attachment out of the context.
                context._x_____xxx__xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_>(attachment);
            }

            // Runs after all attachments are handled, so the moves here find the target folders
            // created above.
            foreach (var (missing, expectedPath) in missingFiles)
            {
                string targetPath = context._x__x_x___xxx_xxx__xx_._xx_xxx_xx_x____x_xxx_(missing);
                // The search stays inside the folder of the expected path; if that folder does not
                // exist, the entry is dropped without a log.
                var folder = new DirectoryInfo(Path.GetDirectoryName(expectedPath));
                if (!folder.Exists)
                    continue;

                FileInfo[] files = folder.GetFiles();
                string bestMatch = null;
                int bestDistance = -1;
                bool exactMatch = false;
                foreach (FileInfo file in files)
                {
                    // A file whose full name equals the expected path after Unicode normalization
                    // to form C ends the search at once.
                    if (file.FullName.Normalize() == expectedPath)
                    {
                        exactMatch = true;
                        bestMatch = file.FullName;
                        break;
                    }
                    // Only names of the same total length are compared. The smallest distance
                    // wins, and the first file wins a tie because the check is strictly less. For
                    // an expected path of 40 characters, files of 40 characters are scored and one
                    // of 41 is ignored.
                    if (file.FullName.Length == expectedPath.Length)
                    {
                        int distance = WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.__x_xx_x_xxxxx_xx_x___x(file.FullName, expectedPath);
                        // bestMatch == null covers the first candidate, since bestDistance starts
                        // at -1.
                        if (bestMatch == null || distance < bestDistance)
                        {
                            bestMatch = file.FullName;
                            bestDistance = distance;
                        }
                    }
                }

                if (bestMatch != null)
                {
                    if (exactMatch)
                        Logger._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decode("ÞóÒÛÆØÚä\u00AD»µ\u0085ÝÎ", "") + expectedPath + Decode("fo\u0003.\r\u0005\u0015Yæîâð¼ÅÅÄÖÛæ¤ºû\u0086\u008C\u0093\u0098\u0093vbg~F\tVXL(b", "sªCæ\u001E¤k\u0019]ËþÌ"), Array.Empty<object>()), 326);
                    else
                        Logger._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(Decode("§\u0098\u008Bsn`r<EC]]\u0005f", "Í¢Û\u009EA"), expectedPath, Decode("ÈÍ¡\u0088jdv8|JBG^1=p:?\u0011\u000F\u001BZ", "éMÍáI ê\u000Bþ"), bestMatch, Decode("ÔÓ", "ÁUÒ\u000Bp_îuD®\u0018"), $"{bestDistance}", Decode("", "")), Array.Empty<object>()), 328);
                    // The exact or closest file is moved to the target path, which is resolved
                    // with the current, possibly remapped, ids.
                    File.Move(bestMatch, targetPath);
                }
                else
                {
                    // With no candidate of matching length, the file stays missing and only a log
                    // entry is written.
                    Logger.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decode("PMXAP. n35\u000F\u000FKX", "wíóÃo¦V®Ù") + expectedPath + Decode("ÈÍº\u0094#i}wlC\rYZ6*82-E\n\u001C\u000Fïì¡", ""), Array.Empty<object>()), 332);
                }
            }

            // Called on the store with the source folder once every attachment file has been
            // moved.
            store._xxxx__x_xxx_xxxxxx___x_(context._xx___xx___x_____xxxxxxx);

            // Only the Id of these records needs remapping.
            foreach (var item in __xx____x__x_xxx__x__xx_.___xx__xx__xx__xxxxx__<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___>(Path.Combine(context._xx___xx___x_____xxxxxxx, _x__x__x__x__xxxx___xxxx.__xx___x_x_x___xxx___x)))
            {
                if (remapIds)
                    item.Id = context.____x_x__x_x_x_x_xx_xxxx(item.Id);
                context._x_____xxx__xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___>(item);
            }

            // SourceId is required in these records and is remapped along with Id. In the next
            // file SourceId is optional, and a null stays null.
            foreach (var item in __xx____x__x_xxx__x__xx_.___xx__xx__xx__xxxxx__<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____x__x___x_____xx_>(Path.Combine(context._xx___xx___x_____xxxxxxx, _x__x__x__x__xxxx___xxxx._x_xx_____xxxx_xx_xx__x_)))
            {
                if (remapIds)
                {
                    item.Id = context.____x_x__x_x_x_x_xx_xxxx(item.Id);
                    item.SourceId = context.____x_x__x_x_x_x_xx_xxxx(item.SourceId);
                }
                context._x_____xxx__xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____x__x___x_____xx_>(item);
            }

            foreach (var item in __xx____x__x_xxx__x__xx_.___xx__xx__xx__xxxxx__<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x_x____x_x_xxx____xxxx>(Path.Combine(context._xx___xx___x_____xxxxxxx, _x__x__x__x__xxxx___xxxx._xx__xxxxxx_x_x___x___)))
            {
                if (remapIds)
                {
                    item.Id = context.____x_x__x_x_x_x_xx_xxxx(item.Id);
                    if (item.SourceId.HasValue)
                        item.SourceId = context.____x_x__x_x_x_x_xx_xxxx(item.SourceId.Value);
                }
                context._x_____xxx__xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x_x____x_x_xxx____xxxx>(item);
            }

            foreach (var item in __xx____x__x_xxx__x__xx_.___xx__xx__xx__xxxxx__<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx__x_x_x_xxxxxx___x__>(Path.Combine(context._xx___xx___x_____xxxxxxx, _x__x__x__x__xxxx___xxxx._xxx__x____xx_x___xx_x)))
            {
                if (remapIds)
                {
                    item.Id = context.____x_x__x_x_x_x_xx_xxxx(item.Id);
                    item.SourceId = context.____x_x__x_x_x_x_xx_xxxx(item.SourceId);
                    // Guid.Empty marks an unset extra id and is kept as it is instead of being
                    // passed to the remapping.
                    if (item.ExtraAId != Guid.Empty)
                        item.ExtraAId = context.____x_x__x_x_x_x_xx_xxxx(item.ExtraAId);
                    if (item.ExtraBId != Guid.Empty)
                        item.ExtraBId = context.____x_x__x_x_x_x_xx_xxxx(item.ExtraBId);
                }
                context._x_____xxx__xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx__x_x_x_xxxxxx___x__>(item);
            }

            foreach (var item in __xx____x__x_xxx__x__xx_.___xx__xx__xx__xxxxx__<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___x___x_x_xx_x_xx__xxx_>(Path.Combine(context._xx___xx___x_____xxxxxxx, _x__x__x__x__xxxx___xxxx._x__x_x_xx_xxx_x__x___x_)))
            {
                if (remapIds)
                    item.Id = context.____x_x__x_x_x_x_xx_xxxx(item.Id);
                context._x_____xxx__xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___x___x_x_xx_x_xx__xxx_>(item);
            }

            // These three files are imported only when ids keep their values. With a remap none of
            // them is imported, though the last one is still read for the summary below.
            if (!remapIds)
            {
                foreach (var item in __xx____x__x_xxx__x__xx_.___xx__xx__xx__xxxxx__<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx__x__xx_xxx___xxx_xx_>(Path.Combine(context._xx___xx___x_____xxxxxxx, _x__x__x__x__xxxx___xxxx.__x_xxxx__xx___x_xxxx_x_)))
                {
                    context._x_____xxx__xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx__x__xx_xxx___xxx_xx_>(item);
                }
                foreach (var item in __xx____x__x_xxx__x__xx_.___xx__xx__xx__xxxxx__<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x>(Path.Combine(context._xx___xx___x_____xxxxxxx, _x__x__x__x__xxxx___xxxx.__xxx_xxx_x__xx_x______)))
                {
                    context._x_____xxx__xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x>(item);
                }
                foreach (var item in __xx____x__x_xxx__x__xx_.___xx__xx__xx__xxxxx__<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x___xxx__xxx____xxxx__>(Path.Combine(context._xx___xx___x_____xxxxxxx, _x__x__x__x__xxxx___xxxx._xxxxxx_x_x_x___x_xx_x_x)))
                {
                    context._x_____xxx__xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x___xxx__xxx____xxxx__>(item);
                }
            }

            // The summary is built from that same file, read again from disk, together with the
            // store's original id.
            var summary = WelreLio._xxxxxx__x_xxxxx__xxx__.__x_x_x_xxx_x__xxx__xx.__x___xx_____x__x__x__(__xx____x__x_xxx__x__xx_.___xx__xx__xx__xxxxx__<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x____xxx___xxx_x_x_x_x>(Path.Combine(context._xx___xx___x_____xxxxxxx, _x__x__x__x__xxxx___xxxx.__xxx_xxx_x__xx_x______)).ToList(), store.BrainId);
            // The summary id is in terms of the store's ids, so it goes through the remapping when
            // the target id differs.
            return _xxxx__x__x__x_x_xxxx_x.__x__x_xx__x_x__x_x____x(remapIds ? context.____x_x__x_x_x_x_xx_xxxx(summary.__xxxx_xxxxxxxxx__x___x_) : summary.__xxxx_xxxxxxxxx__x___x_, 0);
        }
    }
}
