/*
 * Base for converters: each subclass gives its name, import support, file extensions, Export and
 * Import, and the base adds two helpers for import code. MakeTextSafe passes text through a fixed
 * chain: an optional name extraction, three Sys transforms, thought-link rewriting, then
 * attachment rewriting when the caller gives a map. CreateThought trims and cleans a name and
 * returns a thought bound to a brain. Patterns and literal pieces are stored encoded and turned
 * back into text by Decode each time they are used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Model = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using Sys = WelreLio._x_______xxx_xxx__x_x_;

namespace WelreLio._xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___._______xxx__xxx_xxx_xx_
{
    /// <summary>
    /// Represents base class for converters.
    /// </summary>
    public abstract class ConverterBase
    {
        /// <summary>
        /// Gets the name of converter.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Gets a value indicating whether this converter support import thoughts or not.
        /// </summary>
        public abstract bool SupportsImport { get; }

        /// <summary>
        /// Gets the supported import extensions.
        /// </summary>
        public abstract string[] ImportExtensions { get; }

        /// <summary>
        /// Export thoughts form a specific brain.
        /// </summary>
        /// <param name="dataDir">The data dir</param>
        /// <param name="brainName">Welrelio name.</param>
        /// <param name="brainId">Welrelio id.</param>
        /// <returns>An instance of <see cref="__xx____x_x__xx_____xx_x"/> class.</returns>
        public abstract __xx____x_x__xx_____xx_x Export(
            string dataDir,
            string brainName,
            System.Guid brainId);

        /// <summary>
        /// Import data to brain.
        /// </summary>
        /// <param name="importData">The import data.</param>
        /// <returns>An instance of <see cref="ImportResult"/> class.</returns>
        public abstract ImportResult Import(_xxx_xxx__x___xx___x_xxx importData);

        /// <summary>
        /// Gets the extra information that show on export file name.
        /// </summary>
        public virtual string ExportFileNameInfo
        {
            get
            {
                return Decode("", "");
            }
        }

        /// <summary>
        /// Adds the first four key characters into one seed; later key characters are ignored. Each
        /// text character is XORed with (seed + i * 7) % 255, so the mask is always 0 to 254. For
        /// example, with seed 300 and i = 3 the mask is 321 % 255 = 66. Running Decode again with
        /// the same key gives the input back, and an empty text gives an empty string.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

            return new string(chars);
        }

        /// <summary>
        /// Convert a text to be ensure save for brain.
        /// </summary>
        /// <param name="text">The text to convert.</param>
        /// <param name="entry">The entry the text belongs to.</param>
        /// <param name="attachmentMap">The map of attachment names, filled while converting.</param>
        /// <returns>The converted text.</returns>
        protected string MakeTextSafe(string text, Model.__xx___x___x___xx_ entry, Dictionary<string, string> attachmentMap = null)
        {
            // When this pattern matches and has a capture group, the whole text is replaced by
            // group 1. Everything outside the capture is dropped before any later step runs.
            Regex linkRegex = new Regex(Decode("j?\u000B\u000F\u000BG¨ÜÒÆÀÐ÷\u009B\u0091\u0083é¯»¿\u009B×", "´n¦\u008C!C°"));
            Match linkMatch = linkRegex.Match(text);
            if (linkMatch != null && linkMatch.Success && linkMatch.Groups.Count >= 2)
            {
                text = linkMatch.Groups[1].Value; // get name out
            }

            // These three Sys calls run in a fixed order, each taking the output of the previous
            // one. The link and attachment patterns below therefore see the transformed text, not
            // the raw input.
            text = Sys._xx__x_xxxx___xx_x_xxx_x.___xx_xx_xxx___xx_x(text);

            text = Sys._xx__x_xxxx___xx_x_xxx_x.___xxxx___xx_xxxxx_x_xxx(text);

            text = Sys._xx__x_xxxx___xx_x_xxx_x._xx__xx_x__x_xx_____xxx(text);

            // Matches is bound to the text as it is at this line, so calling Replace inside the
            // loop does not disturb the iteration. Replace swaps every copy of a match, so when a
            // later match has identical text there is nothing left for it to replace.
            Regex thoughtLinkRegex = new Regex(Decode("", "3\u0011ã\u008Bü}<\r±("));
            foreach (Match match in thoughtLinkRegex.Matches(text))
            {
                if (match.Success)
                {
                    var matchText = match.Value;
                    var brainIdText = (string)null;
                    var thoughtIdText = (string)null;
                    var title = (string)null;
                    if (match.Groups.Count >= 3)
                    {
                        brainIdText = match.Groups[1].Value;
                        thoughtIdText = match.Groups[2].Value;
                        title = match.Groups[3].Value;
                    }

                    // A link is rewritten only if all three captures are present; otherwise its
                    // text stays unchanged.
                    if (brainIdText != null && thoughtIdText != null && title != null)
                    {
                        var linkBrainId = Guid.Empty;
                        var linkThoughtId = Guid.Empty;
                        // If a GUID fails to parse, it stays Guid.Empty, and the check below then
                        // skips that link.
                        try
                        {
                            Guid.TryParse(brainIdText, out linkBrainId);
                            Guid.TryParse(thoughtIdText, out linkThoughtId);
                        }
                        catch
                        {
                        }

                        if (linkBrainId != Guid.Empty && linkThoughtId != Guid.Empty)
                        {
                            // The thought id is not kept as parsed. It is derived again from the
                            // brain id and the original id text, then formatted, so the link
                            // carries the derived id.
                            brainIdText = Sys.___xxxx_xx_x__xxxx____.__xxxx____x__x______xx_x(linkBrainId);
                            linkThoughtId = Sys.___xxxx_xx_x__xxxx____._x_x_xx_x_xxxx_xxx___x_(linkBrainId, thoughtIdText);
                            thoughtIdText = Sys.___xxxx_xx_x__xxxx____.__xxxx____x__x______xx_x(linkThoughtId);

                            // The escaped title and the raw title are used in different positions
                            // of the built link.
                            var escapedTitle = WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_._xx_x__xxxxx_xxxxx___x_(title);
                            string link = null;

                            // A link to the entry's own brain uses the shorter form, without the
                            // brain id. A link to any other brain also includes the formatted
                            // brain id.
                            if (linkBrainId == ((Model._xxx___x____x_)entry).BrainId)
                            {
                                link = Decode("", "¼P8ù\u0099\u0095é") + thoughtIdText + Decode("O", "S¢\n`b\u00031\r") + escapedTitle + Decode("ëð´²\u0084\u009F\u0080Ç }xxkBDG\u0017-!!=\u007FZ", "") + title + Decode("¹£ò¤", "8µFQb\u009Ba6dÒ");
                            }
                            else
                            {
                                link = Decode("¿ë±ðíÃË\u0089\u0099\u00A0»±¾°ßÃÜ\u0096mjq{1", "") + brainIdText + Decode("U", "¦¢åK\u009AY") + thoughtIdText + Decode("ò", "KvÝ>Æ\u00A0þ¥\u0011²h\u0003/UC\u0089HÌÇÅ") + escapedTitle + Decode("X¡ëã÷î×\u0096\u0090Í¨¨»²´\u0097Ç\u009D\u0091nl,+", "ÄÓìôVË~~") + title + Decode("ÖÞ\u0099>", "");
                            }
                            text = text.Replace(matchText, link);
                        }
                    }
                }
            }

            // Attachment references are rewritten only when the caller passes a map. With null,
            // they are left as they are.
            if (attachmentMap != null)
            {
                Regex attachmentRegex = new Regex(Decode("", "îDÜ®\u008D¤²ëÑ"));
                foreach (Match attachmentMatch in attachmentRegex.Matches(text))
                {
                    if (attachmentMatch.Success)
                    {
                        var attachmentText = attachmentMatch.Value;
                        var fileName = (string)null;
                        if (attachmentMatch.Groups.Count >= 2)
                        {
                            fileName = attachmentMatch.Groups[1].Value;
                        }

                        if (fileName != null)
                        {
                            // The new file name is the derived id plus the original extension. For
                            // example, "scan.pdf" becomes "<id>.pdf", while a name with no
                            // extension gets the id alone. The map key is the original name, so a
                            // repeated name overwrites its own entry.
                            var attachmentId = Sys.___xxxx_xx_x__xxxx____._x_x_xx_x_xxxx_xxx___x_(entry.SourceId, fileName);
                            var extension = Path.GetExtension(fileName);
                            var newFileName = attachmentId.ToString() + extension;
                            attachmentMap[fileName] = newFileName;

                            // The replacement path is built from the model's folder constant, a
                            // separator and the new file name.
                            var attachmentPath = Model.__xx___x___x___xx_.____x_xx_______________ + Decode("ê", "3âÔÚ¬ÏTÍ") + newFileName;
                            string replacement = Decode("", "") + attachmentPath + Decode(">\u000C\u0014", "HY\u009DÜ");
                            text = text.Replace(attachmentText, replacement);
                        }
                    }
                }
            }

            return text;
        }

        /// <summary>
        /// Create a new thought.
        /// </summary>
        /// <param name="name">The thought name.</param>
        /// <param name="brainId">Welrelio id.</param>
        /// <returns>The created thought.</returns>
        public Model.____x_xxx_x_xxxxxx_x_x_ CreateThought(string name, global::System.Guid brainId)
        {
            // Names longer than 1024 characters keep only their first 1024; a 1500-character name
            // becomes 1024. A null name throws at .Length.
            if (name.Length > 1024)
            {
                name = name.Substring(0, 1024);
            }

            // The cleanup runs after truncation. Removing text only shortens the name, and
            // swapping a newline or tab for a space keeps its length, so the result never exceeds
            // 1024 characters.
            name = name.Replace(Decode("Á", "úôùâ°´¶9\u0013I÷"), "");
            name = name.Replace('\n', ' ');
            name = name.Replace('\t', ' ');

            // The cast is needed to reach BrainId. The kind is set to Thought, and a fresh state
            // object is attached to the thought before it is returned.
            var thought = Model.____x_xxx_x_xxxxxx_x_x_.__xxx__x__x__xx_x_x_x_x(name);
            ((Model._xxx___x____x_)thought).BrainId = brainId;
            thought.Kind = Model._x__x__x_x__x__xxx__x.Thought;
            thought.______xxxxx_x_x_x_xx_xx = new Model._xx_x___xxx__xx___x__.__xx_x_xx_x__x___x_x__(Model.__x__xx_x____x__x_x__x_x.New, "", 0, false, false, 0, (string)null);

            return thought;
        }
    }
}
