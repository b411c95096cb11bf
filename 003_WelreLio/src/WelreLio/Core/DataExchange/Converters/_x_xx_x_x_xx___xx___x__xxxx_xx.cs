/*
 * Turns a directory tree, and for other converters note HTML, into thoughts, links and attachments
 * for an import. ConverterBase sets the contract each converter fills in: a name, whether folders
 * are accepted, file extensions, a Check step that accepts or rejects a source, and an Import step
 * that returns an ImportResult. It also provides shared helpers that build a thought with a
 * cleaned-up name and rewrite note HTML. FolderConverter creates one thought per directory, links
 * each to its parent's thought, and attaches the directory's visible files. Shortcut files are
 * collected during the walk and resolved only after it, once every directory already has a thought
 * id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Core.Model;
using WelreLio.Formatting;
using WelreLio.Utilities;

namespace WelreLio.Core.DataExchange.Converters
{
    public sealed class ImportResult
    {
        public bool Success { get; }

        public Guid RootThoughtId { get; }

        public int Count { get; }

        public string ErrorMessage { get; }

        /// <summary>
        /// The constructor is private, so instances come only from the factories below; both Failed
        /// overloads give Guid.Empty and a zero count.
        /// </summary>
        private ImportResult(bool success, Guid rootThoughtId, int count, string errorMessage)
        {
            Success = success;
            RootThoughtId = rootThoughtId;
            Count = count;
            ErrorMessage = errorMessage;
        }

        public static ImportResult Succeeded(Guid rootThoughtId, int count)
        {
            return new ImportResult(true, rootThoughtId, count, "");
        }

        public static ImportResult Failed()
        {
            return new ImportResult(false, Guid.Empty, 0, "");
        }

        public static ImportResult Failed(string errorMessage)
        {
            return new ImportResult(false, Guid.Empty, 0, errorMessage);
        }
    }
    public abstract class ConverterBase
    {
        /// <summary>
        /// Adds the first four key characters into one char, then XORs the character at index i
        /// with (that sum + 7*i) mod 255. For example, a key sum of 300 gives the mask 45 at i=0
        /// and 52 at i=1. Running the result through again with the same key gives back the input,
        /// because XOR undoes itself.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((int)(c + i * 7) % 255));
            }
            return new string(array);
        }

        public abstract string Name { get; }

        public abstract bool AcceptsFolders { get; }

        public abstract string[] FileExtensions { get; }

        public abstract SourceCheck Check(string sourcePath, string fileName, Guid brainId);

        public abstract ImportResult Import(ImportContext context);

        public virtual string Description
        {
            get
            {
                return Unscramble("QrVBFOl\v\"67\v-\u001f\b äéëïØÜÂÁÍ³", "");
            }
        }

        /// <summary>
        /// Works in three regex passes. It first narrows the HTML to a captured section and strips
        /// scripts, styles and comments. It then rewrites links that carry a brain id and a thought
        /// id. Last, and only when a dictionary is passed, it rewrites attachment references and
        /// records each new file name in that dictionary.
        /// </summary>
        protected string ProcessNoteHtml(string html, Note note, Dictionary<string, string> attachments = null)
        {
            Regex regex = new Regex(Unscramble("'@FTN\0m\u0017\u000F\t=\u001B2\\T¸¤ðöÄÞ\u0090", "49ÛÑÚ_^\u0081"));
            Match match = regex.Match(html);
            // Group 1 must exist before it is read; with no match the whole input is kept and only
            // cleaned.
            if (match != null && match.Success && match.Groups.Count >= 2)
            {
                html = match.Groups[1].Value;
            }
            html = HtmlTools.RemoveScripts(html);
            html = HtmlTools.RemoveStyles(html);
            html = HtmlTools.RemoveComments(html);
            html = HtmlTools.NormalizeLineBreaks(html);
            Regex regex2 = new Regex(Unscramble("É\u009D$c`|F\u001A\u000CWN\"#?bpIEZQ½\u00A0¿¿°\u008F\u0093\u009A\u0098ÿàáüâÍ×Ý\u0098?", "Ë\u009Fo\u001B\u008FlÊ8"));
            foreach (Match match2 in regex2.Matches(html))
            {
                if (!match2.Success)
                {
                    continue;
                }
                string value = match2.Value;
                string text = null;
                string text2 = null;
                string text3 = null;
                if (match2.Groups.Count >= 3)
                {
                    text = match2.Groups[1].Value;
                    text2 = match2.Groups[2].Value;
                    text3 = match2.Groups[3].Value;
                }
                if (text == null || text2 == null || text3 == null)
                {
                    continue;
                }
                // TryParse leaves the value at Guid.Empty when parsing fails, so a match whose ids
                // do not parse is skipped by the check below.
                Guid linkBrainId = default(Guid);
                Guid linkThoughtId = default(Guid);
                try
                {
                    Guid.TryParse(text, out linkBrainId);
                    Guid.TryParse(text2, out linkThoughtId);
                }
                catch
                {
                }
                if (!(linkBrainId == default(Guid)) && !(linkThoughtId == default(Guid)))
                {
                    text = GuidTools.ToShortString(linkBrainId);
                    // The parsed thought id is thrown away and rebuilt from the note's brain and
                    // the original captured text; text2 must still hold that raw text here, which
                    // is why it is overwritten only on the next line.
                    linkThoughtId = GuidTools.FromName(note.BrainId, text2);
                    text2 = GuidTools.ToShortString(linkThoughtId);
                    string text4 = HtmlText.Encode(text3);
                    // Links into the note's own brain carry only the thought's short id, while
                    // links to another brain also carry the brain's short id; the HTML-encoded and
                    // the raw link text are both placed in the result.
                    string text5 = ((linkBrainId == note.BrainId) ? (Unscramble("j<D\u0003\0\u001Cæº¬÷îÂÃß\u0082\u0090é", "") + text2 + Unscramble(" ", "Ú\"ï\"}fûm.") + text4 + Unscramble("àé³»¿\u0096\u009FÎØva\u007FbyMX\u001EV(&$tc", "") + text3 + Unscramble("ñûºÜ", "")) : (Unscramble("Z\u000CT\u0013ðìöª¼ÇÞÒÓ¯òàù±\u008B\u0088\u0093\u0095.", "j\u0016µ0Jì¡") + text + Unscramble("\u0085", "xÑìs\u0085jew") + text2 + Unscramble("ò", "Îx`6D<)2$,") + text4 + Unscramble("óø¼\u008A\u008C\u0087\u0088>(eppSJ\\Oo%995GR", "Âv\u0004\u0094E7") + text3 + Unscramble("\u000B\u0011$r", "Þ´JY¸!\u000C\u0013ò&K")));
                    // Replace rewrites every copy of the matched text at once, so a later
                    // identical match finds nothing left to change.
                    html = html.Replace(value, text5);
                }
            }
            if (attachments != null)
            {
                Regex regex3 = new Regex(Unscramble("#O@S\u001Blco$,\u0006QQF\u00A0¥¢âõËÞÕÑ´\u0085¯¦¹¶¸½Õ-9^pnPE_YS\u0004?52\u000CGZHQ\u00AD¢¹¥\u0088\u008A\u0081\u009C\u0082ëõ", ""));
                foreach (Match match3 in regex3.Matches(html))
                {
                    if (!match3.Success)
                    {
                        continue;
                    }
                    string value2 = match3.Value;
                    string text6 = null;
                    if (match3.Groups.Count >= 2)
                    {
                        text6 = match3.Groups[1].Value;
                    }
                    if (text6 == null)
                    {
                        continue;
                    }
                    // The new file name keeps the source extension: a captured "img/a.png" gets
                    // ".png" from Path.GetExtension, giving "<guid>.png". The dictionary maps the
                    // original reference to that name so the caller can store the file under it.
                    Guid attachmentId = GuidTools.FromName(note.SourceId, text6);
                    string extension = Path.GetExtension(text6);
                    string c = attachmentId.ToString() + extension;
                    attachments[text6] = c;
                    string arg = Note.AttachmentPathPrefix + Unscramble("\u007F", "ÊÙO\\Õx÷\"%") + c;
                    string replacement = Unscramble("7{tG\u0007]G_~h", "N»¯Qbk") + arg + Unscramble("K_I", "");
                    html = html.Replace(value2, replacement);
                }
            }
            return html;
        }

        /// <summary>
        /// The name must not be null. It is cut to 1024 characters before the character removal
        /// below, so the result can be shorter than 1024. Newlines and tabs become spaces so the
        /// name stays on one line. For example, a 1500-character name keeps its first 1024
        /// characters.
        /// </summary>
        public Thought CreateThought(string name, Guid brainId)
        {
            if (name.Length > 1024)
            {
                name = name.Substring(0, 1024);
            }
            name = name.Replace(Unscramble("ï", "8²\u00ADJ¬#;"), "");
            name = name.Replace('\n', ' ');
            name = name.Replace('\t', ' ');
            Thought thought = Thought.Create(name);
            thought.BrainId = brainId;
            thought.Kind = ThoughtKind.Normal;
            thought.Label = new ThoughtLabel.Options(LabelMode.Default, "", 0, false, false, 0, null);
            return thought;
        }

        protected ConverterBase()
        {
        }
    }
    public class FolderConverter : ConverterBase
    {
        public override string Name
        {
            get { return Unscramble("ý\u00AD¥´²¬\u0096", "FJÜNýl\u0018"); }
        }

        public override bool AcceptsFolders
        {
            get { return true; }
        }

        public override string[] FileExtensions
        {
            get { return new string[0]; }
        }

        /// <summary>
        /// The base class's copy is private and cannot be called here, so this class keeps its own
        /// identical routine.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((int)(c + i * 7) % 255));
            }
            return new string(array);
        }

        /// <summary>
        /// Rejects the source as soon as any directory in the walk matches one of the name tests.
        /// It also rejects when a directory's name parses as a Guid in the exact format while its
        /// parent's name starts with the prefix and the rest parses as an integer. Substring(1)
        /// assumes that prefix is one character long. Otherwise it accepts, with a new id and the
        /// source folder's own name.
        /// </summary>
        public override SourceCheck Check(string sourcePath, string fileName, Guid brainId)
        {
            foreach (DirectoryInfo item in new TreeWalker<DirectoryInfo>((DirectoryInfo directory) => directory.EnumerateDirectories()).Walk(new DirectoryInfo(sourcePath)))
            {
                // The flag is reset for each directory, so one directory's match does not affect
                // the next.
                bool flag = false;
                flag = flag || item.Name.EndsWith(Unscramble("$àûñþð", "ñX^Ò³\u0002ê"), StringComparison.OrdinalIgnoreCase) || item.Name.Equals(Unscramble(") 8\t\t1\u0011\u001E", "½£Ø\u0011¶c`"), StringComparison.OrdinalIgnoreCase) || item.Name.Equals(Unscramble("", ""), StringComparison.OrdinalIgnoreCase);
                Guid result;
                if (Guid.TryParseExact(item.Name, Unscramble("ÿ", "jònïÔV"), out result))
                {
                    string name = item.Parent.Name;
                    int result2;
                    if (name.StartsWith(Unscramble("0", ",>é\u001E:\u0087Ï"), StringComparison.OrdinalIgnoreCase) && int.TryParse(name.Substring(1), out result2))
                    {
                        flag = true;
                    }
                }
                if (flag)
                {
                    return SourceCheck.Reject(LocalizedText.Get(Unscramble("", ""), 0, false));
                }
            }
            return SourceCheck.Accept(Guid.NewGuid(), new DirectoryInfo(sourcePath).Name, brainId);
        }

        public override ImportResult Import(ImportContext context)
        {
            // The dictionary maps each directory's full path to its thought id, and the list holds
            // each resolved shortcut target with the id of the folder thought that contains it.
            // The result is the root thought's id.
            Dictionary<string, Guid> dictionary = new Dictionary<string, Guid>();
            List<Tuple<string, Guid>> list = new List<Tuple<string, Guid>>();
            Guid result = Guid.Empty;
            // Trimming the trailing separator keeps the start directory's FullName in the same
            // form as the Parent.FullName values looked up below, so its children still find it.
            foreach (DirectoryInfo item in new TreeWalker<DirectoryInfo>((DirectoryInfo directory) => directory.EnumerateDirectories()).Walk(new DirectoryInfo(Path.TrimEndingDirectorySeparator(context.SourcePath))))
            {
                string name = item.Name;
                Thought thought = CreateThought(name, context.BrainId);
                // The first directory the walk yields becomes the root of the import.
                if (result == Guid.Empty)
                {
                    result = thought.Id;
                }
                dictionary[item.FullName] = thought.Id;
                context.AddThought(thought);
                // A parent link is made only when the parent was seen earlier, so it depends on
                // parents being walked before children. The start directory's parent is not in the
                // map, so no link leads out of the import.
                if (item.Parent != null && dictionary.TryGetValue(item.Parent.FullName, out var value))
                {
                    context.AddLink(value, thought.Id, LinkRelation.Child, LinkDirection.Forward, null, null, null, LinkOrigin.Import);
                }
                // Hidden files are skipped entirely.
                foreach (FileInfo item2 in item.EnumerateFiles().Where((FileInfo file) => !file.Attributes.HasFlag(FileAttributes.Hidden)))
                {
                    // On platforms with shortcut support, files with the shortcut extension are
                    // resolved instead of attached, and an empty resolved path drops the shortcut.
                    // The comparison lower-cases the extension, so it ignores case.
                    if (PlatformFeatures.ShortcutsSupported && Path.GetExtension(item2.FullName).ToLower() == Unscramble("\u0090©¢¸", "\u0008ã%\u00AD\u0081¼¸"))
                    {
                        string text = ShortcutResolver.Invoke(item2.FullName);
                        if (!string.IsNullOrEmpty(text))
                        {
                            list.Add(new Tuple<string, Guid>(text, thought.Id));
                        }
                    }
                    else
                    {
                        context.AddFileAttachment(item2.FullName, item2.Name, item2.Length, thought.Id, wrapInSubFolder: false);
                    }
                }
            }
            // This waits until the walk is over so that a target anywhere in the tree already has
            // an id. A target inside the import becomes a child link from the shortcut's folder
            // thought. Any other target, including a path that differs only by case or a trailing
            // separator, is attached as a folder.
            if (PlatformFeatures.ShortcutsSupported)
            {
                foreach (Tuple<string, Guid> item3 in list)
                {
                    if (dictionary.ContainsKey(item3.Item1))
                    {
                        context.AddLink(item3.Item2, dictionary[item3.Item1], LinkRelation.Child, LinkDirection.Forward, null, null, null, LinkOrigin.Import);
                    }
                    else
                    {
                        context.AddFolderAttachment(new DirectoryInfo(item3.Item1).Name, item3.Item1, item3.Item2, wrapInSubFolder: false);
                    }
                }
            }
            // The count passed here is always zero, whatever was imported.
            return ImportResult.Succeeded(result, 0);
        }

        /// <summary>
        /// The default resolver returns an empty string, so shortcuts are dropped until a platform
        /// assigns its own resolver to this static field.
        /// </summary>
        public static Func<string, string> ShortcutResolver = (string path) => "";
    }
}
