/*
 * Imports a tab-indented text outline into the context by reading a stream line by line and
 * turning each line into a linked item, a tag, a note or a '+' entry. The nesting depth comes from
 * leading tabs, and a stack of ids tracks the current ancestors so that each new tag or item is
 * linked under the top of the stack. Tag and item names are remembered in two dictionaries during
 * one import, so a repeated name can reuse an earlier id. The optional lookup source given to the
 * constructor can also replace a new item's id with the id of a match it finds by name.
 * Consecutive '-' lines are gathered into one note, and that note is written once a line with
 * another marker appears or the input ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using __xxxx___xxx_xx_xxx_xx__ = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__;
using _____xxxxx______xx_x___ = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___;
using ___xxx_xxx_xxxx_______x_ = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xxx_xxx_xxxx_______x_;
using _x____x__xxxxxxx__xxxxxx = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x____x__xxxxxxx__xxxxxx;
using _x_xx_x__x_x__x_xxx__x__ = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__;

using _xxx_xxxxxxxx____xx___x = WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.__x__xxx____xx_____x__x_
{
    /// <summary>
    /// Outline importer whose parse method pushes lines into the context; the static helpers at the
    /// bottom test raw text before it is parsed.
    /// </summary>
    public class _x___x__x__xxx_x_x___xx_ : _x__xxx_xx_xx__xx____xx_
    {
        /// <summary>
        /// Optional source asked for an existing match by name; stays null with the parameterless
        /// constructor, and then ids are never replaced.
        /// </summary>
        _xxx_xxxxxxxx____xx___x _lookupSource;
        /// <summary>
        /// Default for whether item lines try to reuse a matched id; tag creation ignores it and
        /// always passes true.
        /// </summary>
        bool _matchExisting;

        public override string ____x_xxxxxx_x__ { get { return Decode(@"", "kÚc\u0096éhhËHÓ"); } }

        public override bool __xx__xx_xx_____xxx_xxx_ { get { return true; } }

        static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, so the key must hold at least
            // four of them.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                // '%' binds tighter than '^', so each char is XORed with (seed + 7i) mod 255; with
                // seed 300, i=0 gives 45 and i=1 gives 52.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        public override string[] ____xxx___xx_x__xx___xx_ { get { return new string[] { Decode("72%", "Òr\u008Dp\"B") }; } }

        /// <summary>
        /// Leaves _lookupSource null, so no existing-id matching takes place.
        /// </summary>
        public _x___x__x__xxx_x_x___xx_() { }

        public _x___x__x__xxx_x_x___xx_(_xxx_xxxxxxxx____xx___x lookupSource, bool matchExisting = true)
        {
            _lookupSource = lookupSource;
            _matchExisting = matchExisting;
        }

        /// <summary>
        /// Builds the root item from the file name without its extension under a fresh Guid; the
        /// content argument is not read.
        /// </summary>
        public override ___x_x___xx_xxxxxxx__x_ ____xx__x__x_xxxx___x_x(string fileName, string content, Guid parentId)
        { return ___x_x___xx_xxxxxxx__x_._xx_xxx__x__x_x__xx___x(Guid.NewGuid(), Path.GetFileNameWithoutExtension(fileName), parentId); }



        public override ___xxxx_xx_x_xx_x___xxx ___xx___x__xxxx_x__x___(____x_x_x_______xxx___x context)
        {
            string line;

            // Holds the ids of the current ancestors, one per open indent level, with the nearest
            // parent on top.
            Stack<Guid> parents = new Stack<Guid>();
                
            Dictionary<string, Guid> thoughtIds = new Dictionary<string, Guid>();
            Dictionary<string, Guid> tagIds = new Dictionary<string, Guid>();

            int lineNumber = 0;
            // Starts at -1 so the first line must have zero indent, because any deeper line would
            // exceed previousIndent + 1.
            int previousIndent = -1;
            Guid lastId = Guid.Empty;
            StringBuilder noteBuilder = null;

            using (StreamReader reader = new StreamReader(context._xx_x__xxxx__x____x_____)) while ((line = reader.ReadLine()) != null)
                {
                    lineNumber++;

                    // Only leading tab characters count toward depth; leading spaces are trimmed
                    // and add nothing.
                    int indent = 0;
                    for (int i = 0; i < line.Length; i++)
                    {
                        if (line[i] != '\t')
                            break;
                        indent++;
                    }

                    string trimmed = line.Trim();

                    if (trimmed.Length == 0)
                        continue;

                    // Depth may rise by at most one level per line, so skipping a level aborts the
                    // whole import with the line number.
                    if (indent > previousIndent + 1)
                        throw new Exception(Decode("m/(n8=\r\u0013Q\u000C\u001Eäþ´òÌ\u0089ÜÞÐ\u00A0ìð", "^VcA=!") + lineNumber);

                    char marker = trimmed[0];
                    string rest = trimmed.Substring(1).Trim();

                    // Any line that is not a note line closes a pending note and attaches it to
                    // the last item before that line is handled.
                    if (marker != '-' && noteBuilder != null)
                    {
                        context._____xxxxxxxxxxx__xx___(noteBuilder.ToString(), lastId);
                        noteBuilder = null;
                    }

                    switch (marker)
                    {
                        case '#':
                            {
                                // Pops previousIndent - indent + 1 entries: same depth pops 1 (the
                                // sibling), one deeper pops 0, and going from depth 2 to 0 pops 3.
                                for (int i = 0; i < previousIndent - indent + 1; i++)
                                {
                                    parents.Pop();
                                }


                                Guid tagId;
                                // An item name seen earlier wins over a tag of the same name, so
                                // the tag line links to that item's id instead.
                                if (thoughtIds.ContainsKey(rest))
                                {
                                    tagId = thoughtIds[rest];
                                }
                                else
                                {
                                    if (tagIds.ContainsKey(rest))
                                    {
                                        tagId = tagIds[rest];
                                    }
                                    else
                                    {
                                        _____xxxxx______xx_x___ tag = _x_xxx_x_xxx__xxx_xx___x(rest, context.__x_xx__xxxxxx____xxx___);
                                        tagId = ((__xxxx___xxx_xx_xxx_xx__)tag).Id;
                                        tagIds.Add(rest, ((__xxxx___xxx_xx_xxx_xx__)tag).Id);
                                        context.__x_x_x_xx____x_x_xxx___(tag);
                                    }
                                }
                                if (parents.Count > 0)
                                {
                                    // A top-level tag has no parent and is only pushed, which
                                    // means nothing is linked above it.
                                    context._xx____xx_x__x____xx__x(parents.Peek(), tagId, _x____x__xxxxxxx__xxxxxx.Up, _x_xx_x__x_x__x_xxx__x__.Right, null, null, null, ___xxx_xxx_xxxx_______x_.Propagate);
                                }


                                parents.Push(tagId);
                            }
                            break;
                        case '+':
                        case '-':
                            {
                                // These lines need a preceding item and must not be shallower than
                                // the line before them.
                                if (lastId == Guid.Empty || indent < previousIndent)
                                    throw new Exception(Decode("\\~pN\u000C\\Ha& \"8D\u001B\u001D\néóçúò\u0083ÃÂ\u0098Öª¡±¼\u0083\u0085Ü×\u0097h-xrLL\u0010\u0014", "ä¦$`<O¯\u001B\u0090=k") + lineNumber);

                                // A line one level deeper is counted at its owner's depth, so a
                                // following sibling of the owner pops the stack correctly and
                                // repeated note lines keep passing the depth checks.
                                indent = previousIndent + 1 == indent ? indent - 1 : indent;

                                if (marker == '+')
                                {
                                    context._x__xxx_xx______x_x_(rest, rest, lastId, true);
                                }
                                else
                                {
                                    // Consecutive '-' lines are joined into one note with a
                                    // decoded separator before each later line.
                                    if (noteBuilder == null)
                                    {
                                        noteBuilder = new StringBuilder();
                                        noteBuilder.Append(rest);
                                    }
                                    else
                                    {
                                        noteBuilder.Append(Decode("_", "§î.\u0090-;;\u001F_B") + rest);
                                    }
                                }
                            }
                            break;
                        default:
                            {
                                for (int i = 0; i < previousIndent - indent + 1; i++)
                                {
                                    parents.Pop();
                                }

                                // Text already registered as a tag reuses that tag's id rather
                                // than creating an item.
                                if (!tagIds.ContainsKey(trimmed))
                                {
                                    _____xxxxx______xx_x___ thought = _x_xxx_x_xxx__xxx_xx___x(trimmed, context.__x_xx__xxxxxx____xxx___, _matchExisting);

                                    // Duplicate item text still creates a new item each time, but
                                    // the dictionary keeps the first id for later tag lookups.
                                    if (!thoughtIds.ContainsKey(trimmed))
                                    {
                                        thoughtIds.Add(trimmed, ((__xxxx___xxx_xx_xxx_xx__)thought).Id);
                                    }

                                    context.__x_x_x_xx____x_x_xxx___(thought);

                                    lastId = ((__xxxx___xxx_xx_xxx_xx__)thought).Id;
                                }
                                else
                                {
                                    lastId = tagIds[trimmed];
                                }

                                if (parents.Count > 0)
                                {
                                    context._xx____xx_x__x____xx__x(parents.Peek(), lastId, _x____x__xxxxxxx__xxxxxx.Up, _x_xx_x__x_x__x_xxx__x__.Right, null, null, null, ___xxx_xxx_xxxx_______x_.Propagate);
                                }

                                parents.Push(lastId);
                            }
                            break;
                    }

                    previousIndent = indent;
                }

            // Flushes a note that is still pending at the end of the input, attached to the last
            // item.
            if (noteBuilder != null)
            {
                context._____xxxxxxxxxxx__xx___(noteBuilder.ToString(), lastId);
            }

            // The caller gets an empty id and a zero count, not the ids or number of created
            // items.
            return ___xxxx_xx_x_xx_x___xxx._x__xxxxxx___x_xx____x(Guid.Empty, 0);
        }

        protected _____xxxxx______xx_x___ _x_xxx_x_xxx__xxx_xx___x(string line, Guid parentId, bool matchExisting = true)
        {
            // A '|' divides a name from an optional label, and empty pieces are dropped; "a|b"
            // gives name "a" and label "b".
            string[] parts = line.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            string name = parts[0].Trim();

            string label = null;

            if (parts.Length > 1)
            {
                label = parts[1].Trim();
            }

            _____xxxxx______xx_x___ thought = _x____xx_xx__xxxxxxx__xx(name, parentId);

            if (_lookupSource != null)
            {
                if (matchExisting)
                {
                    // Existing entries are looked up by name with an argument of 100; if one is
                    // found, the new object takes its id but keeps its own name and label.
                    _____xxxxx______xx_x___ existing = _lookupSource._xx__x__x_x__x_x__x_x_x_(name, 100);

                    if (existing != null)
                    {
                        ((__xxxx___xxx_xx_xxx_xx__)thought).Id = ((__xxxx___xxx_xx_xxx_xx__)existing).Id;
                    }
                }
            }

            // A label that trims to empty, as in "a| ", leaves Label unset.
            if (label != null && label.Length > 0)
            {
                thought.Label = label;
            }

            return thought;
        }

        /// <summary>
        /// Accepts text only if it is non-null, is rejected by the check below, and splits into at
        /// least two pieces on '\n'. For example, "a" gives one piece and returns false, while
        /// "a\nb" returns true.
        /// </summary>
        public static bool _x_x______x__xx_xxxx___x(string text)
        {
            if (text == null)
                return false;

            if (_x_x__x_x__x___x_x_x_xx_(text))
                return false;

            if (text.Split('\n').Length < 2)
                return false;

            return true;
        }

        /// <summary>
        /// Returns true only when the text starts with one decoded value and also contains a second
        /// one somewhere in it.
        /// </summary>
        public static bool _x_x__x_x__x___x_x_x_xx_(string text)
        {
            if (text.StartsWith(Decode(@"", ""))
                && text.IndexOf(Decode(@"", "")) != -1)
                return true;

            return false;
        }
    }
}
