/*
 * Imports a directory tree as a set of entities, one for each directory the traversal helper
 * yields. Prepare walks the tree first and returns a rejection as soon as a directory matches its
 * name rules; otherwise it returns a prepared context holding a new Guid, the root folder name and
 * the brain id. Import walks the tree again, creating each entity through CreateThought, linking
 * it to its parent's entity and attaching its visible files. When a flag is set, link files are
 * held back until the walk ends, so that their targets can be looked up among all created
 * entities. ProcessLinksAndImages is a protected helper for subclasses that rewrites link and
 * image matches in text. Each class keeps its own private DecodeString for the literals it uses.
 */
namespace WelreLio.valleren._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using WelreLio.___x_xxx_x__x_x_____xxx;
    using WelreLio.valleren;
    using WelreLio.valleren.__xx_xxxxx___xxxx_x__x_;

    /// <summary>Result describing an imported data exchange item</summary>
    public sealed class DataExchangeResult
    {
        /// <summary>Whether the result is valid</summary>
        public bool IsValid { get; }

        /// <summary>Id associated with the result</summary>
        public Guid Id { get; }

        /// <summary>Kind associated with the result</summary>
        public int Kind { get; }

        /// <summary>Optional encoded parameter</summary>
        public string Parameter { get; }

        /// <summary>
        /// The constructor is private, so results come only from the Success and Failure factories.
        /// All properties are get-only, so a result cannot change after it is created.
        /// </summary>
        private DataExchangeResult(bool isValid, Guid id, int kind, string parameter)
        {
            this.IsValid = isValid;
            this.Id = id;
            this.Kind = kind;
            this.Parameter = parameter;
        }

        /// <summary>
        /// Parameter is set to an empty string, not null, so callers can read it without a null
        /// check.
        /// </summary>
        public static DataExchangeResult Success(Guid id, int kind)
        {
            return new DataExchangeResult(true, id, kind, "");
        }

        /// <summary>
        /// A failure carries Guid.Empty and Kind 0, so callers must check IsValid before trusting
        /// Id.
        /// </summary>
        public static DataExchangeResult Failure()
        {
            return new DataExchangeResult(false, Guid.Empty, 0, "");
        }

        public static DataExchangeResult Failure(string parameter)
        {
            return new DataExchangeResult(false, Guid.Empty, 0, parameter);
        }

        /// <summary>
        /// Sums the code units of the first four key characters into one seed char, then XORs each
        /// character i of value with (seed + 7*i) % 255. For example, a seed of 400 XORs index 0
        /// with 145 and index 1 with 152. Applying it twice with the same key gives back the input.
        /// The key needs at least four characters or key[3] throws.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char _ = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] xor = value.ToCharArray();
            for (int i = 0; i < xor.Length; i++) xor[i] = (char)(xor[i] ^ ((_ + (i * 7)) % 255));
            return new string(xor);
        }
    }

    /// <summary>Base class for Data Exchange importers/exporters</summary>
    public abstract class DataExchangeConverter
    {
        /// <summary>Display name for the data exchange format</summary>
        public abstract string DisplayName { get; }

        /// <summary>Whether the Import functions are available</summary>
        public abstract bool CanImport { get; }

        /// <summary>List of codes for specific importer formats</summary>
        public abstract string[] FormatCodes { get; }

        /// <summary>
        /// Checks an import source and prepares the import.
        /// </summary>
        public abstract __xx____x____x_______xxx Prepare(string sourcePath, string formatCode, System.Guid brainId);

        /// <summary>Imports the source described by the context</summary>
        public abstract DataExchangeResult Import(__xx___x___x_xx_x__x_x context);

        /// <summary>Identifier of the importer/exporter</summary>
        public virtual string ConverterId { get { return DecodeString("", "õ>T?¸ø^\x0084{¨|\x0092á."); } }

        /// <summary>Rewrites embedded links and replaces image references with attachment references.</summary>
        protected string ProcessLinksAndImages(string content, _x__xx_x_x_x_xxx_x______ source, Dictionary<string, string> attachments = null)
        {
            // When the image-tag pattern matches, the whole content is replaced by capture group 1
            // of the first match only. Every later step works on that captured text.
            var imgTagRegex = new Regex(DecodeString("Àfdv`\x001E\x000Fuio\x001F9\x000CrvZB\x0016\x0014æð®", ""));
            var srcMatch = imgTagRegex.Match(content);
            if (srcMatch != null && srcMatch.Success && srcMatch.Groups.Count >= 2)
            {
                content = srcMatch.Groups[1].Value;
            }

            // The three transforms run in this order, and each one's output feeds the next, before
            // link matching begins.
            content = _x__xx__x_xxx________xxx.__x_x____xx_xxx__xxx__(content);
            content = _x__xx__x_xxx________xxx.__xxx_x__x_x___x___xxxx(content);
            content = _x__xx__x_xxx________xxx._xx____xx_xxxx_xx__x_xxx(content);

            // The match collection is bound to the string content held at this point. The
            // replacements in the loop reassign content but do not change which matches are
            // visited.
            var linkRegex = new Regex(DecodeString("", "HVh-\x0092e"));
            foreach (Match match in linkRegex.Matches(content))
            {
                if (match.Success)
                {
                    var fullMatch = match.Value;
                    string sourceIdStr = null, targetIdStr = null, parametersStr = null;

                    // Groups.Count includes the whole match as group 0, so this check is what
                    // makes groups 1 and 2 available.
                    if (match.Groups.Count >= 3)
                    {
                        sourceIdStr = match.Groups[1].Value;
                        targetIdStr = match.Groups[2].Value;
                        parametersStr = match.Groups[3].Value;
                    }

                    if (sourceIdStr != null && targetIdStr != null && parametersStr != null)
                    {
                        Guid sourceIdGuid = default(Guid), targetIdGuid = default(Guid);
                        // TryParse does not throw on malformed text and leaves the Guid empty. Any
                        // link with an unparsable id is therefore skipped by the check below.
                        try { Guid.TryParse(sourceIdStr, out sourceIdGuid); Guid.TryParse(targetIdStr, out targetIdGuid); } catch { }
                        if (sourceIdGuid != default(Guid) && targetIdGuid != default(Guid))
                        {
                            // The source id text is rebuilt from its Guid. The target Guid is
                            // recomputed from the source Guid together with the original target
                            // text, then formatted the same way.
                            sourceIdStr = _xx_x__xx__xxx_x__x_x_x_._x__x_xxxx_xxxx__xx_x__x(sourceIdGuid);
                            targetIdGuid = _xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(sourceIdGuid, targetIdStr);
                            targetIdStr = _xx_x__xx__xxx_x__x_x_x_._x__x_xxxx_xxxx__xx_x__x(targetIdGuid);

                            string paramsStr = WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx._x__xx___xxx_x__xx_xxx_x(parametersStr);
                            string replace;
                            // A link whose source is this source's own BrainId is rewritten with
                            // only the target id, the converted parameters and the raw parameters.
                            // Any other link also embeds the source id.
                            if (sourceIdGuid == source.BrainId) replace = DecodeString("", "rK\u0001\u008F\u00ADµ%÷") + targetIdStr + DecodeString("ë", ";WÇjzÝõòî\u0010") + paramsStr + DecodeString("¿Á", "O\u001FÛÜÒ\u0096ÄÆ") + parametersStr + DecodeString("ÖÞ\u0099>", "lñÅÆwxø\u001D\u00068wÖê");
                            else replace = DecodeString("", "îÊw°Í\r,MbÉ(") + sourceIdStr + DecodeString("\"", "\u0092©\u0005ËECSC") + targetIdStr + DecodeString("G", "JöÚLýÖÊ.\u0007Ñµ_f") + paramsStr + DecodeString("", "") + parametersStr + DecodeString("¦\x008EÉ\x0091", "\u00AD\x008AÀ\x009BÀïçÎô");

                            // Replace substitutes every occurrence of the matched text, so
                            // identical links elsewhere in content are rewritten in the same pass.
                            content = content.Replace(fullMatch, replace);
                        }
                    }
                }
            }

            // Image rewriting happens only when the caller supplies a dictionary. With null, image
            // references stay as they are and nothing is recorded.
            if (attachments != null)
            {
                var imgRegex = new Regex(DecodeString("¸âÿþ\u0080\u0089\u0084\u008AÏ±©ìúãÇÀÙ\u008Fked\u007FwRoUH'\u001C\u0002\u001BsHR#\u001FóûàøüÈéÀØ©©àÿãÌÂßÒ?.,;6\u001C\u0005\u000F", "ÅosÛÑ\u001DB\\»§ä"));
                foreach (Match match in imgRegex.Matches(content))
                {
                    if (match.Success)
                    {
                        var attValue = match.Value;
                        string attRef = null;
                        if (match.Groups.Count >= 2)
                        {
                            attRef = match.Groups[1].Value;
                        }

                        if (attRef != null)
                        {
                            // The attachment Guid is derived from source.SourceId and the
                            // reference. The file name is that Guid plus the reference's
                            // extension: "pics/a.png" gives "<guid>.png", and a reference without
                            // an extension gives the bare Guid. A repeated reference overwrites
                            // its earlier dictionary entry.
                            Guid attId = _xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(source.SourceId, attRef);
                            string origExt = System.IO.Path.GetExtension(attRef);
                            string filename = attId.ToString() + origExt;
                            attachments[attRef] = filename;

                            // The image markup points at a name made from a static prefix, a
                            // separator and the generated file name.
                            string attName = _x__xx_x_x_x_xxx_x______.__x___x_____x______x + DecodeString("\x009F", "1ò\x0090ûN\x0086J") + filename;
                            string img = DecodeString("Aíæõ¹ÓÕÍ\x0088\x009E", "\x0097OÐÅ]\x0092âdIæ¥E½") + attName + DecodeString("TRº", "Rs\u00ADÀ");
                            content = content.Replace(attValue, img);
                        }
                    }
                }
            }

            return content;
        }

        /// <summary>Converts the text to a title entity</summary>
        public __xx_xxxxxxxxx_xxxx_xxxx CreateThought(string title, Guid brainId)
        {
            // Truncation to 1024 characters happens before the removals below, so the final title
            // can be shorter. A null title throws here.
            if (title.Length > 1024) title = title.Substring(0, 1024);
            title = title.Replace(DecodeString("{", "Ý\x0018Ì³"), "");
            // Newlines and tabs become spaces, so the title stays on one line.
            title = title.Replace('\n', ' ');
            title = title.Replace('\t', ' ');
            // The factory builds the entity from the cleaned title. It is then assigned the brain
            // id, the File kind and a new member value constructed with Markdown and default
            // arguments.
            __xx_xxxxxxxxx_xxxx_xxxx w = __xx_xxxxxxxxx_xxxx_xxxx._____xxx__x__xx__xx_x_xx(title);
            w.BrainId = brainId;
            w.Kind = _xxx_xxxxxx_x__xx_x_x_x.File;
            w.__x_xxx_x_____x_xx__xx = new WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._____xxxx___xx_xxxx_x(___x_x_xx___xxx__x___.Markdown, "", 0, false, false, 0, null);
            return w;
        }

        private static string DecodeString(string value, string key)
        {
            char _ = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] xor = value.ToCharArray();
            for (int i = 0; i < xor.Length; i++) xor[i] = (char)(xor[i] ^ ((_ + (i * 7)) % 255));
            return new string(xor);
        }
    }

    /// <summary>Support for importing a Directory (recursively)</summary>
    public class DirectoryConverter : DataExchangeConverter
    {
        /// <summary>Display name for the data exchange format.</summary>
        public override string DisplayName { get { return DecodeString("Bd~}EU]", "^\u0095¦i\n\u0086´E"); } }
        /// <summary>Whether importing is available</summary>
        public override bool CanImport { get { return true; } }
        /// <summary>List of codes for subformats</summary>
        public override string[] FormatCodes { get { return new string[0]; } }

        /// <summary>Resolves the target path of a link file; an empty result means no target.</summary>
        public static Func<string, string> ResolveLinkTarget = (filePath) => { return ""; };

        /// <summary>Checks whether the directory can be imported.</summary>
        public override __xx____x____x_______xxx Prepare(string sourcePath, string formatCode, Guid brainId)
        {
            // Each directory the traversal yields is tested. Children come from
            // EnumerateDirectories, starting at sourcePath.
            foreach (var directory in new __xx__x_x_xxx__xxxx____<DirectoryInfo>((dir) => dir.EnumerateDirectories()).__xxxx_x_xxx_xx__x_xx(new DirectoryInfo(sourcePath)))
            {
                bool isRejected = false;
                // The directory is rejected when its name ends with one suffix or equals one of
                // two names, compared case-insensitively.
                isRejected = isRejected || directory.Name.EndsWith(DecodeString("-\x001Bòæçû", "f\x0085?G\x0096§"), StringComparison.OrdinalIgnoreCase) || directory.Name.Equals(DecodeString("^1+86\0\x0002\x000F", ""), StringComparison.OrdinalIgnoreCase) || directory.Name.Equals(DecodeString("", "\x009CQß\x0011î"), StringComparison.OrdinalIgnoreCase);
                Guid directoryId = default(Guid);
                // A name that parses as a Guid in the exact format is rejected only when its
                // parent's name starts with a given prefix and the text after the first character
                // parses as an int.
                if (Guid.TryParseExact(directory.Name, DecodeString("Ö", ""), out directoryId))
                {
                    string parentName = directory.Parent.Name;
                    int number;
                    if (parentName.StartsWith(DecodeString("¸", "gw\x000C\x0010\x00911\rP¶x\x0006\x0099u]{\x00AD\""), StringComparison.OrdinalIgnoreCase) && int.TryParse(parentName.Substring(1), out number))
                    {
                        isRejected = true;
                    }
                }
                if (isRejected)
                {
                    // The first rejected directory ends the scan and returns a failure at once, so
                    // later directories are never checked.
                    return __xx____x____x_______xxx._x__xxxx_xx________xxx(_x___xx__x_____x__xxxxxx.__xxx_x______x__x_x_x_x(DecodeString("Êçá÷íÒ\u0083÷Ú¬§¿£\u0097\u0088\u009C\u009C\u0088vKbvwKm@|.$+3/", "jÛÄxEÕØF;Ý"), 0, false));
                }
            }

            // Each successful Prepare gets a new Guid, together with the root folder's name and
            // the given brain id.
            return __xx____x____x_______xxx.___x_x__x_x___x_x______x(Guid.NewGuid(), new DirectoryInfo(sourcePath).Name, brainId);
        }

        /// <summary>Imports the directory tree described by the context</summary>
        public override DataExchangeResult Import(__xx___x___x_xx_x__x_x context)
        {
            // thoughtIds maps each directory's full path to its entity id; children use it to find
            // their parent and pending links use it to find their targets. Each pendingLinks entry
            // holds a target path and the id of the entity whose directory contains the link file.
            Dictionary<string, Guid> thoughtIds = new Dictionary<string, Guid>();
            List<Tuple<string, Guid>> pendingLinks = new List<Tuple<string, Guid>>();
            Guid rootId = Guid.Empty;
            // The trailing separator is trimmed so that the root's FullName key matches the
            // Parent.FullName of its children.
            foreach (var directory in new __xx__x_x_xxx__xxxx____<DirectoryInfo>((dir) => dir.EnumerateDirectories()).__xxxx_x_xxx_xx__x_xx(new DirectoryInfo(Path.TrimEndingDirectorySeparator(context.____x___x___x___x_x__xx_))))
            {
                var name = directory.Name;
                var thought = CreateThought(name, context.___xxx_____xxxx___x__x_);
                // rootId is the entity of the first directory yielded. If nothing is yielded, a
                // success result is returned with Guid.Empty.
                if (rootId == Guid.Empty)
                {
                    rootId = thought.Id;
                }
                thoughtIds[directory.FullName] = thought.Id;
                context.____xx_xxx_xx_x___x___xx(thought);
                Guid parentId;
                // A parent link is made only when the parent is already in the map, so the
                // traversal must yield parents before their children. The root's parent is not in
                // the map and gets no link.
                if (directory.Parent != null && thoughtIds.TryGetValue(directory.Parent.FullName, out parentId))
                {
                    context.___xxxxxx___x_xx_xx__(parentId, thought.Id, __xx_x_xxx___xxx___xx_.Child, _x___x_x__x__xxxx_x_xxx_.Normal, null, null, null, ___xx__x_xx_x__x__xxxxx.Normal);
                }
                foreach (var file in directory.EnumerateFiles().Where((fileInfo) => !fileInfo.Attributes.HasFlag(FileAttributes.Hidden)))
                {
                    // Hidden files were already filtered out. With the flag set, a file whose
                    // lowercased extension matches is treated as a link rather than an attachment.
                    // The default ResolveLinkTarget returns an empty string, so such files are
                    // dropped unless that delegate is replaced.
                    if (_____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx && Path.GetExtension(file.FullName).ToLower() == DecodeString("â¿´\x008A", "±\x001F2É"))
                    {
                        var targetPath = ResolveLinkTarget(file.FullName);
                        if (!string.IsNullOrEmpty(targetPath))
                        {
                            pendingLinks.Add(new Tuple<string, Guid>(targetPath, thought.Id));
                        }
                    }
                    else
                    {
                        // Each remaining file is attached to the current directory's entity by
                        // full path, name and length.
                        context._x_xx__x__xxx____x_x_x_(file.FullName, file.Name, file.Length, thought.Id, false);
                    }
                }
            }
            // Pending links are resolved only after the walk, so a target anywhere in the imported
            // tree has an id by now.
            if (_____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx)
            {
                foreach (var link in pendingLinks)
                {
                    // The lookup compares exact path strings, so a target must be given in the
                    // same FullName form to match.
                    if (thoughtIds.ContainsKey(link.Item1))
                    {
                        context.___xxxxxx___x_xx_xx__(link.Item2, thoughtIds[link.Item1], __xx_x_xxx___xxx___xx_.Child, _x___x_x__x__xxxx_x_xxx_.Normal, null, null, null, ___xx__x_xx_x__x__xxxxx.Normal);
                    }
                    else
                    {
                        // A target outside the imported tree is recorded by its folder name and
                        // path against the directory that held the link file.
                        context._xx_xx__xx_x_x_x_xxx_xxx(new DirectoryInfo(link.Item1).Name, link.Item1, link.Item2, false);
                    }
                }
            }

            // Kind is always 0 for a directory import.
            return DataExchangeResult.Success(rootId, 0);
        }

        /// <summary>
        /// The same routine as in the other classes, repeated because each copy is private to its
        /// class.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char _ = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] xor = value.ToCharArray();
            for (int i = 0; i < xor.Length; i++) xor[i] = (char)(xor[i] ^ ((_ + (i * 7)) % 255));
            return new string(xor);
        }
    }
}
