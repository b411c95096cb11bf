/*
 * Parses a tab-indented text outline, read from the context's stream, into thoughts and
 * parent-child links. A stack holds one thought id per open depth, so each line is linked under
 * the nearest shallower thought. Lines starting with '#' make or reuse tagged thoughts. '+' lines
 * pass their text to the context for the current thought. '-' lines gather into a notes buffer
 * that is handed over when a non-'-' line arrives or input ends. Other lines become thoughts whose
 * ids may be taken from an existing brain by name. The static checks decide whether a text looks
 * like suitable input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._xxxx__xxx_x___x__xx_xx;

namespace WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x.____xxx___x__x______x
{
    public class __x___x_xx_x_x__xx_x_x : _xx__xxx_xx__xx_x___xxxx
    {
        /// <summary>
        /// When set, thoughts built by the name-splitting helper may take the id of a same-named
        /// thought found here. It is null by default, which turns matching off.
        /// </summary>
        private _x_x___xxxxx_x_x___x_xxx _existingBrain = null;
        /// <summary>
        /// Applies only to plain lines. '#' lines always pass true to the helper.
        /// </summary>
        private Boolean _matchExisting = false;

        public override string ________xxx_x_x____x___x
        {
            get { return DecodeString(">\u0014\0\u000B¦ÂáïÎÀÞÒ", ""); }
        }

        public override Boolean __xxxx____x__x_xxx__xxx
        {
            get { return true; }
        }

        public override string[] _xxxx__xxx_x___xxx__xxx_
        {
            get
            {
                return new string[]
                {
                    DecodeString("¦¡\u0094", ""),
                };
            }
        }

        /// <summary>
        /// Reads the first four characters of key and adds them into a seed. Each char is then
        /// XORed with (seed + i*7) % 255; for example, index 2 uses (seed + 14) % 255. XOR undoes
        /// itself, so the same routine both hides and reveals text.
        /// </summary>
        private static string DecodeString(String encoded, String key)
        {
            char seed = (char)(
                key[0] +
                key[1] +
                key[2] +
                key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// No existing brain is set and matching is off, so every thought keeps its freshly made
        /// id.
        /// </summary>
        public __x___x_xx_x_x__xx_x_x()
        { }

        /// <summary>
        /// Matching defaults to on when a brain is supplied.
        /// </summary>
        public __x___x_xx_x_x__xx_x_x(_x_x___xxxxx_x_x___x_xxx existingBrain, Boolean matchExisting = true)
        {
            _existingBrain = existingBrain;
            _matchExisting = matchExisting;
        }

        /// <summary>
        /// Builds a record with a new random id, the file name without its extension, and the given
        /// brain id.
        /// </summary>
        public override ___x_______xx_xx__x__x__ __x____x__x__x__x_x__xx_(string fileName, string content, Guid brainId)
        {
            return ___x_______xx_xx__x__x__._xx__x___x________xx_xxx(
                Guid.NewGuid(),
                Path.GetFileNameWithoutExtension(fileName),
                brainId);
        }

        public override __xx____xx____xx____x_x _xx__xxx___x_x_x_x_xx_x_(____xx_xx__xxxxxx___xx__ context)
        {
            String line = null;
            Stack<Guid> parentStack = new Stack<Guid>();
            Dictionary<string, Guid> plainThoughts = new Dictionary<string, Guid>();
            Dictionary<string, Guid> taggedThoughts = new Dictionary<string, Guid>();
            // previousIndent starts at -1, so the first non-blank line must have zero leading
            // tabs.
            int lineNumber = 0;
            int previousIndent = -1;
            Guid currentThoughtId = Guid.Empty;
            // Collects consecutive '-' lines until they are flushed to currentThoughtId.
            System.Text.StringBuilder notes = null;

            using (var reader = new StreamReader(context.____xxx___x_x_xxx____xxx))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    lineNumber++;

                    // Only leading tabs count toward depth. Counting stops at the first other
                    // character, so leading spaces add no depth.
                    int i = 0;
                    for (int position = 0; position < line.Length; position++)
                    {
                        if (line[position] != '\t')
                        {
                            break;
                        }

                        i++;
                    }

                    string trimmed = line.Trim();

                    // Blank lines are skipped before the depth check, so they never change
                    // previousIndent.
                    if (trimmed.Length == 0)
                    {
                        continue;
                    }

                    // Depth may grow by at most one level per line. For example, if the previous
                    // depth is 1, a line with 3 tabs throws with its line number.
                    if (i > previousIndent + 1)
                    {
                        throw new System.Exception("" +
                            DecodeString("Pd}9MF@L\u001C7+3+\u007F\u000F\u0003T\u0017ëçõ·½", "") + lineNumber);
                    }

                    // Marker and content matter only for '#', '+' and '-'. The default case uses
                    // the whole trimmed text, first character included.
                    char marker = trimmed[0];
                    string content = trimmed.Substring(1).Trim();
                    // Pending notes must be flushed before a heading or plain line changes
                    // currentThoughtId, otherwise they would land on the wrong thought.
                    if (marker != '-' && notes != null)
                    {
                        context._______xx____x_xxxxx_(notes.ToString(), currentThoughtId);
                        notes = null;
                    }
                    switch (marker)
                    {
                        case '#':
                            // Pops previousIndent - i + 1 ids, leaving ids for depths 0..i-1. For
                            // example, with a previous depth of 2 and a current depth of 1, it
                            // pops 2 and the depth-0 id becomes the parent. When the line is one
                            // deeper, it pops nothing and the previous thought is the parent.
                            for (int pop = 0; pop < previousIndent - i + 1 && parentStack.Count > 0; pop++)
                            {
                                parentStack.Pop();
                            }

                            Guid thoughtId;

                            // Text seen earlier, as a plain line first and then as a tag, reuses
                            // that id, so repeated headings link the same thought again rather
                            // than creating a copy.
                            if (plainThoughts.ContainsKey(content))
                            {
                                thoughtId = plainThoughts[content];
                            }
                            else if (taggedThoughts.ContainsKey(content))
                            {
                                thoughtId = taggedThoughts[content];
                            }
                            else
                            {
                                ___xxxxx_x_xx___xx__xx_ thought = _x____x_xx__xxx_x_____xx(content, context._x_x_____xx_xx_x___x____, true);
                                thoughtId = ((__xxxxxxxxxxxx____x__x_)thought).Id;
                                taggedThoughts.Add(content, ((__xxxxxxxxxxxx____x__x_)thought).Id);

                                context.__xxx_____xxxx_x_x_xxxx(thought);
                            }

                            // Root-level lines find the stack empty and get no link.
                            if (parentStack.Count > 0)
                            {
                                context.___xx___xx_xx___x_x_(
                                    parentStack.Peek(),
                                    thoughtId,
                                    _xxx__xxx__x_____x__xx__.Child,
                                    __x_xx____x_xx__x_xx_.Normal,
                                    null,
                                    null,
                                    null,
                                    __xx_x_xx___xx___x.Standard);
                            }
                            // The id is pushed even when reused, so deeper lines nest under it.
                            parentStack.Push(thoughtId);

                            currentThoughtId = thoughtId;
                            break;
                        case '+':
                        case '-':
                            // A note or '+' line needs a current thought and may not be shallower
                            // than the line before it.
                            if (currentThoughtId == Guid.Empty || i < previousIndent)
                            {
                                throw new System.Exception(DecodeString("»\u0097hf4tP\t^XJ l#5\u0012\u0001\u001B\u001F\u0012ê«ûê\u0080ÎÂÙÙ¤«½ôÿ\u008F\u0083Ô\u0097jdt8<", "åØßYÖ1\r\u0012¸È>S3") + lineNumber);
                            }

                            // A note one level deeper is counted at its owner's depth. Example: a
                            // thought at depth 0, then a '-' line at depth 1, gives i = 0. A
                            // following plain line at depth 1 then pops nothing and becomes that
                            // thought's child.
                            i = previousIndent + 1 == i ? i - 1 : i;

                            if (marker == '+')
                            {
                                // The same content is passed as both of the first two arguments,
                                // with the current thought id.
                                context.___xxxxxxx__xxx_xx__xx_x(content, content, currentThoughtId, true);
                            }
                            else
                            {
                                if (notes == null)
                                {
                                    notes = new System.Text.StringBuilder();
                                    notes.Append(content);
                                }
                                else
                                {
                                    // Later note lines are joined to earlier ones with a separator
                                    // in between, so a run of '-' lines becomes one string.
                                    notes.Append(DecodeString("\u008A", "Oz\u008E(8;î!åà") + content);
                                }
                            }
                            break;
                        default:
                            {
                                for (int pop = 0; pop < previousIndent - i + 1 && parentStack.Count > 0; pop++)
                                {
                                    parentStack.Pop();
                                }
                                // Text already used as a '#' heading reuses that thought.
                                // Otherwise a new thought is added even if the same plain text
                                // appeared before, and plainThoughts keeps only the first id,
                                // which later '#' lines pick up.
                                if (!taggedThoughts.ContainsKey(trimmed))
                                {
                                    ___xxxxx_x_xx___xx__xx_ thought = _x____x_xx__xxx_x_____xx(trimmed, context._x_x_____xx_xx_x___x____, _matchExisting);
                                    if (!plainThoughts.ContainsKey(trimmed))
                                    {
                                        plainThoughts.Add(trimmed, ((__xxxxxxxxxxxx____x__x_)thought).Id);
                                    }
                                    context.__xxx_____xxxx_x_x_xxxx(thought);
                                    currentThoughtId = ((__xxxxxxxxxxxx____x__x_)thought).Id;
                                }
                                else
                                {
                                    currentThoughtId = taggedThoughts[trimmed];
                                }

                                if (parentStack.Count > 0)
                                {
                                    context.___xx___xx_xx___x_x_(
                                        parentStack.Peek(),
                                        currentThoughtId,
                                        _xxx__xxx__x_____x__xx__.Child,
                                        __x_xx____x_xx__x_xx_.Normal,
                                        null,
                                        null,
                                        null,
                                        __xx_x_xx___xx___x.Standard);
                                }
                                parentStack.Push(currentThoughtId);

                                break;
                            }
                    }

                    // Updated after every non-blank line, using the adjusted depth for note lines.
                    previousIndent = i;
                }

                // Notes at the very end have no following line to trigger a flush, so they are
                // handed over here.
                if (notes != null)
                {
                    context._______xx____x_xxxxx_(notes.ToString(), currentThoughtId);
                }
            }

            return __xx____xx____xx____x_x.___xx_x_xxx_____xx_____(Guid.Empty, 0);
        }

        /// <summary>
        /// Splits on '|' and drops empty entries, so the first part is the name and the second is
        /// an optional label; any further parts are ignored. For example, "|Alpha|beta" gives name
        /// "Alpha" and label "beta".
        /// </summary>
        protected ___xxxxx_x_xx___xx__xx_ _x____x_xx__xxx_x_____xx(string text, Guid brainId, Boolean matchExisting = true)
        {
            string[] parts = text.Split(
                new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            string name = parts[0].Trim();
            string label = null;
            if (parts.Length > 1)
            {
                label = parts[1].Trim();
            }

            ___xxxxx_x_xx___xx__xx_ thought = _xxxx_xx___x___x__xxx(
                name, brainId);

            // With a brain present and matching on, it searches that brain by name. If a thought
            // is found, its id overwrites the new thought's id, so links point at the existing
            // thought.
            if (this._existingBrain != null)
            {
                if (matchExisting)
                {
                    ___xxxxx_x_xx___xx__xx_ existing =
                        this._existingBrain._xx___x_____xx_x_x___x_(
                            name, 100);
                    if (existing != null)
                    {
                        ((__xxxxxxxxxxxx____x__x_)thought).Id = ((__xxxxxxxxxxxx____x__x_)existing).Id;
                    }
                }
            }

            // Trimming can leave an empty label. For example, "Alpha| " gives a label of "", which
            // is not assigned.
            if (label != null && label.Length > 0)
            {
                thought.Label = label;
            }

            return thought;
        }

        /// <summary>
        /// Returns true only for non-null text that fails the marker test and contains at least one
        /// '\n'. For example, "a\nb" splits into two parts and passes, while "a" does not.
        /// </summary>
        public static Boolean ___x__xxx_x_xxxx__x_x_xx(String text)
        {
            if (text == null)
            {
                return false;
            }

            if (_xxxxx__x_xxx____x__(text))
            {
                return false;
            }

            if (text.Split('\n', StringSplitOptions.None).Length < 2)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when text starts with the first decoded value and also contains the
        /// second decoded value somewhere.
        /// </summary>
        public static Boolean _xxxxx__x_xxx____x__(String text)
        {
            if (text.StartsWith(DecodeString("", "")) &&
                text.IndexOf(DecodeString("TN22ÇßËÉå\u0087ìÇÝª¤\u0095¹«\u0087Í§¢P^TU?\u0004E@O2s\u007Fx)\u0012\u001B]\u000EéííäüÍÅ\u009CÚ¯ªá±¨\u0087Å³\u008Aan`Q}WK\0\u0016[2)ve", "")) != -1)
            {
                return true;
            }
            return false;
        }
    }
}
