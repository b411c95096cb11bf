/*
 * Folder imports turn a directory tree into linked thoughts: one thought per directory, each tied
 * to its parent, with the directory's visible files attached. Shortcut files can add extra links
 * between folders. ConversionResult and ImportResult carry outcomes out of converters. The
 * abstract FormatConverter holds the shared helpers for rewriting note text and building thoughts.
 * FolderConverter first screens a source path with CheckSource, then Import walks it twice: one
 * pass builds thoughts, parent links and attachments while queuing shortcut targets, and a second
 * pass resolves that queue once every directory's id is known.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.__x______xxxx_x_x_xx__xx
{
    /// <summary>
    /// Immutable outcome object with a private constructor, so an instance can only come from
    /// Failure or Success.
    /// </summary>
    public sealed class ConversionResult
    {
        public bool Succeeded { get; }
        public string Message { get; }
        public Guid ThoughtId { get; }
        public int Count { get; }
        public List<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx___x__xx_________x__x> Items { get; }
        private ConversionResult(bool succeeded, string message, Guid thoughtId, int count, List<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx___x__xx_________x__x> items) { Succeeded = succeeded; Message = message; ThoughtId = thoughtId; Count = count; Items = items; }

        /// <summary>
        /// Failure results always carry Guid.Empty, a count of zero and a new empty list, so Items
        /// is never null on this path.
        /// </summary>
        public static ConversionResult Failure(string message)
        {
            return new ConversionResult(false, message, Guid.Empty, 0, new List<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx___x__xx_________x__x>());
        }

        /// <summary>
        /// The caller's items list is stored as passed, so later changes to that list show through
        /// Items.
        /// </summary>
        public static ConversionResult Success(string message, Guid thoughtId, int count, List<WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx___x__xx_________x__x> items)
        {
            return new ConversionResult(true, message, thoughtId, count, items);
        }
    }

    /// <summary>
    /// Immutable import outcome; the private constructor limits creation to the three factories
    /// below.
    /// </summary>
    public sealed class ImportResult
    {
        public bool Succeeded { get; }
        public Guid RootThoughtId { get; }
        public int Count { get; }
        public string ErrorMessage { get; }

        private ImportResult(bool succeeded, Guid rootThoughtId, int count, string errorMessage) { Succeeded = succeeded; RootThoughtId = rootThoughtId; Count = count; ErrorMessage = errorMessage; }

        public static ImportResult Success(Guid rootThoughtId, int count)
        {
            // Success leaves ErrorMessage as an empty string rather than null.
            return new ImportResult(true, rootThoughtId, count, "");
        }

        public static ImportResult Failure()
        {
            // Both Failure overloads report Guid.Empty and a zero count; only the message differs.
            return new ImportResult(false, Guid.Empty, 0, "");
        }

        public static ImportResult Failure(string errorMessage)
        {
            return new ImportResult(false, Guid.Empty, 0, errorMessage);
        }
    }

    /// <summary>
    /// Each concrete converter supplies its name, whether it imports folders, its extensions, a
    /// source check and the import itself; text conversion and thought creation are shared here.
    /// </summary>
    public abstract class FormatConverter
    {
        public abstract string Name { get; }
        public abstract bool ImportsFolders { get; }
        /// <summary>
        /// The default description is decoded again on every access; overriding it skips Decode
        /// entirely.
        /// </summary>
        public virtual string Description { get { return Decode("w(<<(\u0015F-\u0004\u001CíåÓõÒÂÏÑÅ\u0086²¸««\u0095", "\nGq{dóí¼ý"); } }
        public abstract string[] FileExtensions { get; }
        public abstract __x___x___x_xxx_xxxx_ CheckSource(string sourcePath, string sourceName, Guid brainId);
        public abstract ImportResult Import(_xxx___x_xxxx__x__xx__x_ importer);
        /// <summary>
        /// If the first pattern matches with a capture, the text shrinks to group 1, then three
        /// helpers rewrite it in turn. Each link match splits into groups 1 to 3: two GUID texts
        /// and a label. It is replaced only when both GUIDs parse to non-empty values, after the
        /// thought id is remapped through a helper keyed by the brain id. A link to source's own
        /// BrainId gets a shorter form that omits the brain id. string.Replace swaps every
        /// identical occurrence at once. When attachmentNames is given, each image file name maps
        /// to an id derived from source.SourceId plus its extension; repeated names overwrite the
        /// same entry.
        /// </summary>
        protected string ConvertNoteText(string text, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__ source, Dictionary<string, string> attachmentNames = null) { Regex bodyRegex = new Regex(Decode("¢ÇÃ×Ãÿà\u0094\u008A\u008E¸\u0098¯Ó(4 tr@R\u000C", "")); Match bodyMatch = bodyRegex.Match(text); if (bodyMatch != null && bodyMatch.Success && bodyMatch.Groups.Count >= 2) { text = bodyMatch.Groups[1].Value; } text = WelreLio._xx___x___xxxxxx_xxxxxx.___xx_____x_x_x_x_xxx_x._xxxx_xx_x___xxxxx____x_(text); text = WelreLio._xx___x___xxxxxx_xxxxxx.___xx_____x_x_x_x_xxx_x._x___x____xxx__x_xxxxxx_(text); text = WelreLio._xx___x___xxxxxx_xxxxxx.___xx_____x_x_x_x_xxx_x.__xx_x___x_xxx_x__x_xx(text); Regex linkRegex = new Regex(Decode("Aå«úëÅÁ\u0093\u0097Þ±«¸¶åÉÂÜÕ)5877\u0008\u0007\u000B\u0012`wxytZEOUà¶", "?n\u0081NÞÈ\ti")); foreach (Match linkMatch in linkRegex.Matches(text)) { if (linkMatch.Success) { string linkText = linkMatch.Value; string brainIdText = null, thoughtIdText = null, label = null; if (linkMatch.Groups.Count >= 3) { brainIdText = linkMatch.Groups[1].Value; thoughtIdText = linkMatch.Groups[2].Value; label = linkMatch.Groups[3].Value; } if (brainIdText != null && thoughtIdText != null && label != null) { Guid linkedBrainId; linkedBrainId = default(Guid); Guid linkedThoughtId; linkedThoughtId = default(Guid); try { Guid.TryParse(brainIdText, out linkedBrainId); Guid.TryParse(thoughtIdText, out linkedThoughtId); } catch { } if (linkedBrainId != Guid.Empty && linkedThoughtId != Guid.Empty) { brainIdText = WelreLio._xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____.__xx___xx__x_xxx____xx(linkedBrainId); linkedThoughtId = WelreLio._xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(linkedBrainId, thoughtIdText); thoughtIdText = WelreLio._xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____.__xx___xx__x_xxx____xx(linkedThoughtId); string encodedLabel = WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx._x_x____xx______x_xx__(label); string replacement; if (linkedBrainId == ((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__)source).BrainId) { replacement = Decode("<f.}nFL\u000C\u001A]4,=5XF_", "\u001Aht\t1øÑ§ü") + thoughtIdText + Decode("\"", "\u0098µlRÁ") + encodedLabel + Decode("\u00A0©óûÿÖß\u008E\u0098µ\u00A0\u00A0£º\u008C\u009Fß\u0095hfd4#", "U\u0089ä¾ª") + label + Decode("", "\u009B¶ct2~Ý[)_d\\"); } else { replacement = Decode("Ù\u008DÓ\u0092plv*<G^RS/r`y1\u000B\u0008\u0013\u0015¯", "") + brainIdText + Decode(" ", "Ê\u001EÚKéÊ\u001D'") + thoughtIdText + Decode("¤", "¡ñà\u0017\tä\\§\u0097") + encodedLabel + Decode("+0trD_@\u0007c<'9(\u0003\u0003\u0006Tìîàþ¾\u009D", "_Ìdx\u0018") + label + Decode("\u0093\u0099Üú", "½DAlX½ê\u0081\u0017{ú"); } text = text.Replace(linkText, replacement); } } } } if (attachmentNames != null) { Regex imageRegex = new Regex(Decode("", "")); foreach (Match imageMatch in imageRegex.Matches(text)) { if (imageMatch.Success) { string imageText = imageMatch.Value; string fileName = null; if (imageMatch.Groups.Count >= 2) { fileName = imageMatch.Groups[1].Value; } if (fileName != null) { Guid attachmentId = WelreLio._xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(source.SourceId, fileName); string extension = Path.GetExtension(fileName); string attachmentName = attachmentId.ToString() + extension; attachmentNames[fileName] = attachmentName; string attachmentPath = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._xx_x___xxx__x_xx___x__x + Decode("\u0081", "§ßò44") + attachmentName; string imageReplacement = Decode("", "[ï¥\u0086l÷#(") + attachmentPath + Decode("\n\0\u0008", "×\t\u0005B\u0017·4"); text = text.Replace(imageText, imageReplacement); } } } } return text; }

        /// <summary>
        /// Builds a single-line name, then sets the brain id, the kind and a fresh value object.
        /// For example "a\tb\nc" becomes "a b c". A null name throws at the Length check.
        /// </summary>
        public WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x CreateThought(string name, Guid brainId)
        {
            // Truncation runs before the replacements, so the removal step can leave the name
            // shorter than 1024 characters.
            if (name.Length > 1024) { name = name.Substring(0, 1024); }
            name = name.Replace(Decode("ê", "o\u000BE(ù!\u009D"), "");
            name = name.Replace('\n', ' ');
            name = name.Replace('\t', ' ');
            WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x thought =
                WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x._x_x__xxx_xxxxxx___xxx(name);
            ((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx___________xxxx_x__)thought).BrainId = brainId;
            thought.Kind = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x__x_x__xxx_x__xx_x_xx_.__xxxx_x__xx___x_x_xxx;
            thought._xxxx_x___x__x__x_x__xxx = new WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.__xxx___xxxxx__xxxx____x(
                WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x__x_xx___xx___xxx_x_._xxx__x___x_xx__x___x,
            "",
            0,
            false,
            false,
            0,
            (string)null);
            return thought;
        }
        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four characters; % binds tighter than ^, so the modulo applies before the XOR. The key
        /// stream depends only on those four characters and the position, so applying it twice
        /// restores the input.
        /// </summary>
        private static string Decode(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }
    }

    /// <summary>
    /// Imports a whole directory tree instead of individual files.
    /// </summary>
    public class FolderConverter : FormatConverter
    {
        public override string Name => Decode("", "±<ßtK!");
        public override bool ImportsFolders => true;
        /// <summary>
        /// Same routine as the base Decode, which is private and so cannot be reached from this
        /// class.
        /// </summary>
        private static string Decode(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }
        /// <summary>
        /// No extensions are listed because the source is a folder, not a file.
        /// </summary>
        public override string[] FileExtensions => new string[0];

        /// <summary>
        /// Directories come from a helper walker that is given EnumerateDirectories to find each
        /// folder's children. The first qualifying directory ends the search through the first
        /// factory. If none qualifies, the second factory gets a new Guid, the source folder's name
        /// and brainId.
        /// </summary>
        public override __x___x___x_xxx_xxxx_ CheckSource(string sourcePath, string sourceName, Guid brainId)
        {
            foreach (var directory in new WelreLio._xx___x___xxxxxx_xxxxxx.______xx__x____xxx_xx<DirectoryInfo>(folder => folder.EnumerateDirectories())._x_____x_x____xxxxx___x_(new DirectoryInfo(sourcePath)))
            {
                bool isBrainData = false;
                // |= keeps a true value from any earlier test; the name checks are ordinal and
                // ignore case.
                isBrainData |=
                    directory.Name.EndsWith(Decode("òÖÉ£\u00A0¾", "}\u0088WP\u008B*¬P"), StringComparison.OrdinalIgnoreCase) ||
                    directory.Name.Equals(Decode("ÇÞÒÓ¯\u0097«´", ""), StringComparison.OrdinalIgnoreCase) ||
                    directory.Name.Equals(Decode("g~rsOwLR_&", "o¯8\u00AD\u0001c\u000CÅ®"), StringComparison.OrdinalIgnoreCase);
                // A name that parses as a GUID in the given format counts only if its parent's
                // name is one prefix character followed by text that int.TryParse accepts.
                if (Guid.TryParseExact(directory.Name, Decode("\u001E", "\u000EÕq\u0005x\r"), out _))
                {
                    string parentName = directory.Parent.Name;
                    if (parentName.StartsWith(Decode("\u0012", "Û\u001B\u000CMè©"), StringComparison.OrdinalIgnoreCase) && int.TryParse(parentName.Substring(1), out _))
                    {
                        isBrainData = true;
                    }
                }

                if (isBrainData)
                {
                    return __x___x___x_xxx_xxxx_.__x__xxx__xxx_xxxxx_____(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x._xx_xx_xxx_x___x_xxxx___(Decode("", "\u0003ÙØúËß³Pº\u0099¯"), 0, false));
                }
            }

            return __x___x___x_xxx_xxxx_.___x_xx___xxx_xx__xxxx__(Guid.NewGuid(), new DirectoryInfo(sourcePath).Name, brainId);
        }

        /// <summary>
        /// Shared by every Import call on this instance and never cleared, so pairs recorded in one
        /// import still count as linked in a later one.
        /// </summary>
        private HashSet<FolderLink> linkedPairs = new HashSet<FolderLink>();

        /// <summary>
        /// Check and record in one step: the first call for a pair returns false and stores it,
        /// later calls return true. Pairs are directional, so (A, B) and (B, A) are separate
        /// entries.
        /// </summary>
        private bool IsAlreadyLinked(Guid parentId, Guid childId)
        {
            var pair = new FolderLink(parentId, childId);
            if (linkedPairs.Contains(pair))
            {
                return true;
            }

            linkedPairs.Add(pair);
            return false;
        }

        /// <summary>
        /// Public and replaceable. The default returns an empty string, which makes every shortcut
        /// resolve to nothing, so no shortcut links form until a real resolver is assigned.
        /// </summary>
        public static Func<string, string> ShortcutTargetResolver = shortcutPath => "";

        public override ImportResult Import(_xxx___x_xxxx__x__xx__x_ importer)
        {
            // Maps each visited directory's FullName to its thought id; both the parent lookup and
            // the shortcut pass depend on it.
            Dictionary<string, Guid> thoughtIdsByPath = new Dictionary<string, Guid>();
            var shortcutLinks = new List<Tuple<string, Guid>>();
            // Takes the id of the first directory visited, which becomes the result's root.
            Guid rootThoughtId = Guid.Empty;

            // Create a thought for every directory and link it to its parent.
            foreach (var directory in new WelreLio._xx___x___xxxxxx_xxxxxx.______xx__x____xxx_xx<DirectoryInfo>(folder => folder.EnumerateDirectories())._x_____x_x____xxxxx___x_(new DirectoryInfo(Path.TrimEndingDirectorySeparator(importer._xxx____x__x__xxx_xxx_x))))
            {
                var directoryName = directory.Name;
                WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x thought =
                    CreateThought(directoryName, importer._x____xx_x____x_x___x_x);
                if (rootThoughtId == Guid.Empty) { rootThoughtId = ((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_x____x__x_x______)thought).Id; }
                thoughtIdsByPath[directory.FullName] = ((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_x____x__x_x______)thought).Id;
                importer.___x_xx_xx__xx_x_x_x_xx_(thought);

                Guid parentThoughtId;
                // A parent link is made only if the parent directory was visited earlier and is
                // therefore already in the map. The IsAlreadyLinked call also records the pair.
                if (directory.Parent != null && thoughtIdsByPath.TryGetValue(directory.Parent.FullName, out parentThoughtId) && !IsAlreadyLinked(parentThoughtId, ((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_x____x__x_x______)thought).Id))
                    importer._x___x_x____x___xx(parentThoughtId, ((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_x____x__x_x______)thought).Id,
                                                               WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___xxxx__________x_xx_.___xxx__x___x__x__x__x, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__xx_x_______xxx____x_x_._x_x____x_x__x______xxx);

                // Analyze all content in the directory.
                foreach (FileInfo file in directory.EnumerateFiles().Where(candidate => !candidate.Attributes.HasFlag(FileAttributes.Hidden)))
                {
                    // Hidden files are filtered out first. When the static flag is on and the
                    // lowercased extension matches, the file is handled as a shortcut: a non-empty
                    // target is queued with the current folder's thought id, and an empty target
                    // drops the file altogether. Every other file is attached to the current
                    // folder's thought.
                    if (WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x && Path.GetExtension(file.FullName).ToLower() == Decode("À\u0099\u0092o", "IÁ,·;\u000B=")) { string targetPath = ShortcutTargetResolver.Invoke(file.FullName); if (!string.IsNullOrEmpty(targetPath)) { shortcutLinks.Add(new Tuple<string, Guid>(targetPath, ((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_x____x__x_x______)thought).Id)); } } else {
                        importer.__xx_____xx_xxxx___xx___(file.FullName, file.Name, file.Length, ((WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_x____x__x_x______)thought).Id, false);
                    }
                }
            }

            // Determine inter-folder relationships
            if (WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x)
            {
                // Runs only after the whole tree has been walked, so a shortcut can point to a
                // folder visited later.
                foreach (Tuple<string, Guid> shortcutLink in shortcutLinks)
                {
                    // The lookup uses the dictionary's default case-sensitive comparison, so the
                    // resolved path must match DirectoryInfo.FullName exactly.
                    if (thoughtIdsByPath.ContainsKey(shortcutLink.Item1))
                    {
                        // The target is an imported folder: link the two thoughts.
                        if (!IsAlreadyLinked(shortcutLink.Item2, thoughtIdsByPath[shortcutLink.Item1]))
                        {
                            // Links from the folder holding the shortcut to the target folder,
                            // using the same link arguments as parent links.
                            importer._x___x_x____x___xx(shortcutLink.Item2, thoughtIdsByPath[shortcutLink.Item1],
                                WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___xxxx__________x_xx_.___xxx__x___x__x__x__x, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.__xx_x_______xxx____x_x_._x_x____x_x__x______xxx);
                        }
                    }
                    else
                    {
                        // For a target outside the imported tree, the importer gets the target's
                        // folder name, its full path and the id of the folder holding the
                        // shortcut.
                        importer._x__x_____x_x__x_x___x_x(new DirectoryInfo(shortcutLink.Item1).Name, shortcutLink.Item1, shortcutLink.Item2, false);
                    }
                }
            }

            // The count is always reported as zero, whatever was imported.
            return ImportResult.Success(rootThoughtId, 0);
        }

        /// <summary>
        /// Value-equality key for linkedPairs: two instances are equal when both ids match in the
        /// same order.
        /// </summary>
        public struct FolderLink
        {
            public Guid ParentId { get; }
            public Guid ChildId { get; }

            public FolderLink(Guid parentId, Guid childId)
            {
                ParentId = parentId;
                ChildId = childId;
            }

            public override bool Equals(object obj)
            {
                if (obj is FolderLink other)
                {
                    return ParentId == other.ParentId && ChildId == other.ChildId;
                }

                return false;
            }

            public override int GetHashCode()
            {
                // Combines the same two fields that Equals compares, so equal pairs hash alike in
                // the HashSet.
                return HashCode.Combine(ParentId, ChildId);
            }
        }
    }


}
