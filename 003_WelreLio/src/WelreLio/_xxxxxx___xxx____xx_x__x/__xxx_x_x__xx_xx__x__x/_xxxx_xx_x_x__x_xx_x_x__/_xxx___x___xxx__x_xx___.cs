/*
 * Imports tab-indented outline text into linked thoughts by reading the context's stream line by
 * line. Leading tabs set each line's depth, and a stack of parent ids links each new thought or
 * tag to the entry one level up. Lines starting with '#' become tags, '+' lines are passed to the
 * context against the current entry, and '-' lines are gathered into a note that is flushed once a
 * different kind of line appears or the input ends. Text of the form "name|label" is split by a
 * helper, and an optional finder can reuse the id of an existing thought.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;

namespace WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x._xxxx_xx_x_x__x_xx_x_x__
{
	/// <summary>
	/// Importer that turns an outline where depth is marked by tabs into thoughts, tags, links and
	/// notes.
	/// </summary>
	public class _xxx___x___xxx__x_xx___ : _x_xx_xx___xxx_xxx_____
	{
		public override string ___x_____xx_xxxx_xxxxxxx
		{
			get
			{
                return DecodeString("«¿º", "?EÊm\u000E&Pá\u0083ûÜÈf");
            }
        }

        /// <summary>
        /// Optional lookup; when null, every created thought keeps the id given by the factory.
        /// </summary>
        WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ _thoughtFinder;

        /// <summary>
        /// Whether plain outline lines may reuse existing ids; '#' tag lines always ask for reuse.
        /// </summary>
        bool _findExisting;

        public override bool __x_x_xxx_x___x_x___x
        {
            get
            {
                return true;
            }

        }

        public override string[] _xx_____x___xxx_xx____x_
        {
            get
            {
                return new string[] { DecodeString("´¿º", "\u007FéçoJlQ\u000BaÇ\u0005") };
            }
        }

        public _xxx___x___xxx__x_xx___()
		{
		}

        /// <summary>
        /// findExisting defaults to true, so reuse applies to every line unless the caller turns it
        /// off.
        /// </summary>
        public _xxx___x___xxx__x_xx___(WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ thoughtFinder, bool findExisting = true)
        {
            _thoughtFinder = thoughtFinder;
            _findExisting = findExisting;
        }

        public override __xx_xx____x_x_x_x__xx ____x_xx____xx______x_(string filePath, string content, Guid brainId)
        {
            // The file name without its extension becomes the name, and a fresh Guid is used on
            // every call.
            return __xx_xx____x_x_x_x__xx.__xxx_xx_x_xxx_x__xxxx_(Guid.NewGuid(), Path.GetFileNameWithoutExtension(filePath), brainId);
        }

        /// <summary>
        /// Only the first four key characters matter, summed into a seed. Character i is XORed with
        /// (seed + 7i) % 255, so a seed of 300 gives a mask of 59 at i = 2. The key must have at
        /// least four characters.
        /// </summary>
        private static string DecodeString(string encoded, string key)
		{
            char[] chars = encoded.ToCharArray();
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            for (int i = 0; i < chars.Length; i++)
			{
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        public override ___x__x_x_x____x_xxx__x_ _x_x__xx____x_x_x___xx(___x_x_____xxx___x___ importContext)
        {
            string line = null;
            Stack<Guid> parents = (new Stack<Guid>());
            Dictionary<string, Guid> thoughtIds = (new Dictionary<string, Guid>());
            Dictionary<string, Guid> tagIds = (new Dictionary<string, Guid>());
            int lineNumber = 0;
            // Starting at -1 means the first non-blank line must have no leading tabs.
            int previousIndent = -1;
            Guid currentId = Guid.Empty;
            StringBuilder noteBuilder = null;
            StreamReader reader = new StreamReader(importContext._xx_xx_x_xx_____x__x);
            try
            {
                while ((line = reader.ReadLine()) != null)
                {
                    lineNumber++;
                    // Only leading tab characters count toward depth. Spaces are removed by Trim
                    // but add no depth.
                    int indent = 0;
                    for (int i = 0; i < line.Length; i++)
                    {
                        if (line[i] != '\t')
                        {
                            break;
                        }
                        indent++;
                    }
                    string trimmed = line.Trim();
                    if (trimmed.Length == 0)
                    {
                        continue;
                    }
                    // Depth may rise by only one level per line. Going from 0 straight to 2 throws
                    // an error that includes the line number.
                    if (indent > previousIndent + 1)
                    {
                        throw new Exception(DecodeString("Ug`6pEEK\u00194&,&|\n\u0004Q\u0014\u0016èè´¸", "ñ^q?_]ÍQ\t\u001F\u008E") + lineNumber.ToString());
                    }
                    char marker = trimmed[0];
                    // The first character is treated as a marker even for plain lines, but the
                    // default branch uses the whole trimmed text.
                    string content = trimmed.Substring(1).Trim();
                    // Any non-'-' line ends the current note block, which is saved against
                    // currentId before currentId can change.
                    if (marker != '-' && noteBuilder != null)
                    {
                        importContext._xx_x__x_x__x_xx_x___x_(noteBuilder.ToString(), currentId);
                        noteBuilder = null;
                    }
                    switch (marker)
                    {
                        case '+':
                        case '-':
                            // Attribute lines need an entry above them and must not be shallower
                            // than the previous line.
                            if (currentId == Guid.Empty || indent < previousIndent)
                            {
                                throw new Exception(DecodeString("\u000B';7C\u0005\u0003X\u0011éùñ»ÒÆÃÞÊ¬£½ú\u0088\u009BÏ\u009F\u0091iit{M\u0004\u000F_Sd';7\u0005GM", @"o!?U¡®_5") + lineNumber.ToString());
                            }
                            // A line one level deeper than its owner is counted at the owner's
                            // depth. A '-' line at depth 2 under a thought at depth 1 leaves
                            // previousIndent at 1, so a following sibling at depth 2 is still
                            // accepted.
                            indent = indent == previousIndent + 1 ? indent - 1 : indent;
                            if (marker == '+')
                            {
                                importContext._xx_x_xxxxxxxxxx___x_x_(content, content, currentId, true);
                            }
                            else
                            {
                                bool isFirstNoteLine = false;
                                // Each note block is built from consecutive '-' lines. The first
                                // line goes in as it is, and later lines are prefixed with a
                                // decoded separator.
                                if (noteBuilder == null)
                                {
                                    noteBuilder = (new StringBuilder());
                                    isFirstNoteLine = true;
                                }
                                if (isFirstNoteLine)
                                {
                                    noteBuilder.Append(content);
                                }
                                else
                                {
                                    noteBuilder.Append(DecodeString(">", "\u0099! Yß§¼") + content);
                                }
                            }
                            break;
                        case '#':
                            // Pops previousIndent - indent + 1 entries. Going from depth 2 back to
                            // 1 pops two, leaving the depth-0 parent on top, while one level
                            // deeper pops none. The Count check stops the loop from popping an
                            // empty stack.
                            for (int i = 0; i < previousIndent - indent + 1 && parents.Count > 0; i++)
                            {
                                parents.Pop();
                            }
                            Guid tagId;
                            // A tag name that matches an earlier plain thought reuses that
                            // thought's id instead of creating a tag.
                            if (thoughtIds.ContainsKey(content))
                            {
                                tagId = thoughtIds[content];
                            }
                            else if (tagIds.ContainsKey(content))
                            {
                                tagId = tagIds[content];
                            }
                            else
                            {
                                // A tag is created and stored only the first time its text
                                // appears; later mentions reuse the id from tagIds.
                                _xxxx_____xx____xxx tagThought = ____x_xx_x__x_xx_x__x__x(content, importContext._xx__x__xxxx_______xxx_x, true);
                                tagId = ((_xx___x_xxx_______x_x__)tagThought).Id;
                                tagIds.Add(content, ((_xx___x_xxx_______x_x__)tagThought).Id);
                                importContext.__x___xx_x____xx__xxxx__<_xxxx_____xx____xxx>(tagThought);
                            }
                            if (parents.Count > 0)
                            {
                                // Links the tag under the entry on top of the stack; top-level
                                // tags get no link.
                                importContext._________x____x_x__xxxx_(parents.Peek(), tagId, (_xxx__xxx____x_x___x____)1, (_xx_x__x__xx__xx____xxx_)1, null, default(WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__?), default(Guid?), (___xx_xx_xxx_xx__x_)1);
                            }
                            // The tag is pushed so that deeper lines become its children.
                            parents.Push(tagId);
                            currentId = tagId;
                            break;
                        default:
                            for (int i = 0; i < previousIndent - indent + 1 && parents.Count > 0; i++)
                            {
                                parents.Pop();
                            }
                            // A plain line whose text matches an earlier tag becomes a child slot
                            // for that tag instead of a new thought.
                            if (!tagIds.ContainsKey(trimmed))
                            {
                                _xxxx_____xx____xxx thought = ____x_xx_x__x_xx_x__x__x(trimmed, importContext._xx__x__xxxx_______xxx_x, _findExisting);
                                // Only the first id seen for a given text is recorded, but the
                                // thought is still added on every occurrence.
                                if (!thoughtIds.ContainsKey(trimmed))
                                {
                                    thoughtIds.Add(trimmed, ((_xx___x_xxx_______x_x__)thought).Id);
                                }
                                importContext.__x___xx_x____xx__xxxx__<_xxxx_____xx____xxx>(thought);
                                currentId = ((_xx___x_xxx_______x_x__)thought).Id;
                            }
                            else
                            {
                                currentId = tagIds[trimmed];
                            }
                            if (parents.Count > 0)
                            {
                                importContext._________x____x_x__xxxx_(parents.Peek(), currentId, (_xxx__xxx____x_x___x____)1, (_xx_x__x__xx__xx____xxx_)1, null, default(WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__?), default(Guid?), (___xx_xx_xxx_xx__x_)1);
                            }
                            parents.Push(currentId);
                            break;
                    }
                    previousIndent = indent;
                }
                // A note block still open at the end of input is flushed here, because no later
                // line will trigger the flush above.
                if (noteBuilder != null)
                {
                    importContext._xx_x__x_x__x_xx_x___x_(noteBuilder.ToString(), currentId);
                }
            }
            finally
            {
                // The finally block disposes the reader even when a depth error is thrown partway
                // through.
                if (reader != null)
                {
                    ((IDisposable)reader).Dispose();
                }
            }
            return ___x__x_x_x____x_xxx__x_.___x_x________x_x___(Guid.Empty, 0);
        }

        protected _xxxx_____xx____xxx ____x_xx_x__x_xx_x__x__x(string thoughtText, Guid brainId, bool findExisting = true)
		{
            // Empty pieces are dropped, so "a||b" still gives "a" as the name and "b" as the
            // label; text after a second '|' is ignored.
            string[] parts = thoughtText.Split((new char[]
		{
			'|'
		}), StringSplitOptions.RemoveEmptyEntries);
            string name = parts[0].Trim();
            string label = null;
            if (parts.Length > 1)
            {
                label = parts[1].Trim();
            }
            _xxxx_____xx____xxx thought = __xxxx__x_xxxxxx_xxxxx_(name, brainId);
            if ((object)_thoughtFinder != null)
            {
                if (findExisting)
                {
                    // The finder is asked for the name alone, without the label, with a fixed
                    // argument of 100. Only the id is taken from a match.
                    _xxxx_____xx____xxx existing = _thoughtFinder._xx___xx_xxx___xxxxxx_x(name, 100);
                    if ((object)existing != null)
                    {
                        ((_xx___x_xxx_______x_x__)thought).Id = ((_xx___x_xxx_______x_x__)existing).Id;
                    }
                }
            }
            // An empty label is ignored, so the factory's default label stays in place.
            if (label != null && label.Length > 0)
            {
                thought.Label = label;
            }
            return thought;
        }

        public static bool _x___x____x_xxx_xx_x__x_(string text)
		{
            if (text == null)
            {
                return false;
            }
            // Text matched by the marker check below is rejected before the line count is
            // examined.
            if (__xxx_xx__xxx_xx__xx__x(text))
            {
                return false;
            }
            // At least one '\n' is needed, so single-line text never qualifies.
            if (text.Split('\n', System.StringSplitOptions.None).Length < 2)
            {
                return false;
            }
            return true;
        }

        public static bool __xxx_xx__xxx_xx__xx__x(string text)
		{
            // True only when the text starts with one decoded marker and also contains a second
            // decoded string anywhere.
            if (text.StartsWith(DecodeString("", "§9\u001Cáf")) && text.IndexOf(DecodeString("¶°ÜÐåùíë\u0087é\u0092¥¿\u008C\u0082·\u009Bvh0DGvxvwaj'\")\u0014Q]V÷ðù»èËÏÓÊÞ¯£ú¸\u008D\u0084ß\u0093\u008Ab\"ViC@^s_1-bt\u0005\u001C\u000BTC", "|Ó\u0099\u00A0\u008DM¡×¼")) != -1)
            {
                return true;
            }
            return false;
        }
    }

}
