/*
 * Imports a tab-indented plain-text outline as thoughts and links through a context object. Each
 * nonblank line's count of leading tabs sets its depth, and a stack of ids holds the chain of
 * ancestors, so each new node is linked as a child of the entry one level up. Lines starting with
 * '#' become tag nodes, and '+' lines are passed to the context with the current node's id.
 * Consecutive '-' lines gather into one notes text, which is flushed when another kind of line or
 * the end of input arrives; any other line is a thought. Thought creation splits off an optional
 * label after '|' and can reuse an id found through the name lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using WelreLio.__x____x_x_xxx___xxxx.__xxxx_______x;
using WelreLio._____x_xx___x___xxx.__x_x______xx_;
using WelreLio._x_x_x_xxx_x_x____x.____xxxx___x_x;
using WelreLio._x____xx_x__x_____x__;
using WelreLio.__xxx___xxxx_xxx_xxxx_xx;
using WelreLio.__xxxxxx_xxxx___xxxx_x.__xx_x_x__x_____x_____x_;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;

namespace WelreLio._xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__xxxxx_x_x__xx__x__x__x
{
    public class _xx__x_xx__x_x_xx_xxx__x : _x__x____xxx_x_x_xxxx_xx
    {

        /// <summary>
        /// Null when the parameterless constructor is used; thought creation then never swaps in an
        /// existing id.
        /// </summary>
        private __xx__x__xx____x__xx_x _nameLookup;

        /// <summary>
        /// Sent as the match flag for plain lines only; tag lines always ask for a match.
        /// </summary>
        private bool _matchExistingThoughts;

        public override string _xx_xxxx_x____x_xxxxx___
        {
            get { return DecodeText(@"ZPH", "Â£Â"); }
        }

        /// <summary>
        /// Each char is XORed with (seed + i * 7) % 255, where the seed is the sum of the key's
        /// first four chars. Running the output through again with the same key restores the input,
        /// because XOR undoes itself.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public override bool __x____x_x_xxxx__xx__x { get { return true; } }

        public override string[] _x_xx__x_xxxxxx__xxxx__x
        {
            get { return new string[] { DecodeText(@"ZMH", @"Â")}; }
        }

        public _xx__x_xx__x_x_xx_xxx__x()
            : base() { }


        /// <summary>
        /// Leaving out the flag means plain lines also try to match existing thoughts.
        /// </summary>
        public _xx__x_xx__x_x_xx_xxx__x(__xx__x__xx____x__xx_x nameLookup, bool matchExistingThoughts = true)
        {
            _nameLookup = nameLookup;
            _matchExistingThoughts = matchExistingThoughts;
        }


        /// <summary>
        /// Builds the descriptor from a fresh Guid and the file's bare name, so "C:\docs\plan.txt"
        /// gives "plan".
        /// </summary>
        public override _x_xxx_xxxx_________x__ __x_x_x_____x__xx___xx(string filePath, string fileType, System.Guid brainId)
        {
            return _x_xxx_xxxx_________x__._xx__xxx__xx___xx__x___x(System.Guid.NewGuid(), System.IO.Path.GetFileNameWithoutExtension(filePath), brainId);
        }

        public override _x__xx__xx_xx_x__x_xxxx_ _x_x__xx__xxxxxxx_x__xxx(______x_xx__x_xx___x context)
        {
            string line;
            // Holds the ids of open ancestors, newest on top; '+' and '-' lines never push.
            Stack<Guid> parents = new Stack<Guid>();
            // Maps plain-line text to the first id created for it.
            Dictionary<string, Guid> createdThoughts = new Dictionary<string, Guid>();
            Dictionary<string, Guid> tagThoughts = new Dictionary<string, Guid>();
            int lineNumber = 0;
            // Starts at -1 so the first nonblank line must have no tabs, since one tab would give
            // 1 > 0 and throw.
            int previousLevel = -1;
            Guid currentId = Guid.Empty;
            StringBuilder notes = null;

            using (StreamReader reader = new StreamReader(context.___xx___x_x_x__xxx___xx_))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    lineNumber++;

                    // Only leading tabs count; spaces add no depth and are removed by Trim below.
                    int level = 0;
                    for (int i = 0; i < line.Length; i++)
                    {
                        if (line[i] != '\t')
                        {
                            break;
                        }
                        level++;
                    }

                    string trimmed = line.Trim();
                    // Blank lines are skipped before previousLevel is updated, so they never
                    // change nesting.
                    if (trimmed.Length == 0)
                    {
                        continue;
                    }

                    // A line may go at most one level deeper than the last, so a line at level 2
                    // after a line at level 0 throws, with the line number appended to the
                    // message.
                    if (level > previousLevel + 1)
                    {
                        throw new Exception(DecodeText("âÒ«ë¿¸\u008E\u009EÎ\u0081\u009Dfx2pN\u0007B\\R&jr", "*/³©8\n") + lineNumber.ToString());
                    }

                    char marker = trimmed[0];
                    string content = trimmed.Substring(1).Trim();

                    // Any line that is not a note ends the running note block, which is stored
                    // against the node current so far.
                    if (marker != '-' && notes != null)
                    {
                        context.___x_x__xx_____x_xxx_xx(notes.ToString(), currentId);
                        notes = null;
                    }

                    if (marker == '#')
                    {
                        // Pops down to the parent of the new depth: after a line at level 2 the
                        // stack holds levels 0 to 2, and a tag at level 1 pops two, leaving the
                        // level-0 entry on top.
                        for (int i = 0; i < previousLevel - level + 1 && parents.Count > 0; i++)
                        {
                            parents.Pop();
                        }

                        Guid tagId;
                        // A tag whose text matches an earlier plain line reuses that thought
                        // instead of creating a tag node.
                        if (createdThoughts.ContainsKey(content))
                        {
                            tagId = createdThoughts[content];
                        }
                        else if (tagThoughts.ContainsKey(content))
                        {
                            tagId = tagThoughts[content];
                        }
                        else
                        {
                            ______x_x_x_xxxxx_x__x_x tag = _x_x____xx__x_xxxx_x_x(content, context._x_xxxx__x___xx_x_x_xxx, true);
                            tagId = tag.Id;
                            tagThoughts.Add(content, tag.Id);
                            context.___xx_xxx______xx_xx<______x_x_x_xxxxx_x__x_x>(tag);
                        }

                        if (parents.Count > 0)
                        {
                            context._xx_x_x_x_____xx_x__xxx(parents.Peek(), tagId, ___x_xx_xx__xx___x_xxxxx.Child, _x_x_______xxx_xx_____.Normal, null, default(_xx_xx_x__xxxxxxxx__x_x?), default(Guid?), _xxx__x_x___xx__x_______.Normal);
                        }
                        parents.Push(tagId);
                        currentId = tagId;
                    }
                    else if (marker == '+' || marker == '-')
                    {
                        // Detail lines need a preceding node and may not be shallower than the
                        // line before them.
                        if (currentId == Guid.Empty || level < previousLevel)
                        {
                            throw new Exception(DecodeText("", "") + lineNumber.ToString());
                        }

                        // A detail one level deeper is recorded at its owner's depth, so with
                        // previousLevel 1 a '+' at level 2 is stored as 1. A following plain line
                        // at level 2 then pops nothing and nests under the level-1 node.
                        level = previousLevel + 1 == level ? level - 1 : level;

                        if (marker == '+')
                        {
                            context._xx___xx_xxx___x__xx_xx(content, content, currentId, true);
                        }
                        else if (notes == null)
                        {
                            notes = new StringBuilder();
                            notes.Append(content);
                        }
                        else
                        {
                            // Later note lines are joined to the earlier ones with a decoded
                            // separator.
                            notes.Append(DecodeText("á", "\u009A¿¶Úññj#") + content);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < previousLevel - level + 1 && parents.Count > 0; i++)
                        {
                            parents.Pop();
                        }

                        // Plain text that equals an existing tag reuses the tag's id and creates
                        // nothing.
                        if (!tagThoughts.ContainsKey(trimmed))
                        {
                            ______x_x_x_xxxxx_x__x_x thought = _x_x____xx__x_xxxx_x_x(trimmed, context._x_xxxx__x___xx_x_x_xxx, _matchExistingThoughts);
                            // For repeated text the first id stays in the map, but the new thought
                            // is still added and becomes current.
                            if (!createdThoughts.ContainsKey(trimmed))
                            {
                                createdThoughts.Add(trimmed, thought.Id);
                            }
                            context.___xx_xxx______xx_xx<______x_x_x_xxxxx_x__x_x>(thought);
                            currentId = thought.Id;
                        }
                        else
                        {
                            currentId = tagThoughts[trimmed];
                        }

                        if (parents.Count > 0)
                        {
                            context._xx_x_x_x_____xx_x__xxx(parents.Peek(), currentId, ___x_xx_xx__xx___x_xxxxx.Child, _x_x_______xxx_xx_____.Normal, null, default(_xx_xx_x__xxxxxxxx__x_x?), default(Guid?), _xxx__x_x___xx__x_______.Normal);
                        }
                        // Pushed so that deeper lines which follow become its children.
                        parents.Push(currentId);
                    }

                    previousLevel = level;
                }

                // Notes still open at end of input are stored against the last current node.
                if (notes != null)
                {
                    context.___x_x__xx_____x_xxx_xx(notes.ToString(), currentId);
                }
            }

            // Returns Guid.Empty and zero whatever was read.
            return _x__xx__xx_xx_x__x_xxxx_.__x___xx__xxx_x____xxx_x(System.Guid.Empty, 0);
        }

        protected ______x_x_x_xxxxx_x__x_x _x_x____xx__x_xxxx_x_x(string text, Guid brainId, bool matchExisting = true)
        {
            // "Alpha | beta" gives the name "Alpha" and the label "beta"; empty pieces between
            // pipes are dropped.
            string[] parts = text.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            string name = parts[0].Trim();
            string label = null;
            if (parts.Length > 1)
            {
                label = parts[1].Trim();
            }

            ______x_x_x_xxxxx_x__x_x thought = _x_xx__xxxx__xxxxx_xx_x(name, brainId);
            if (_nameLookup != null)
            {
                if (matchExisting)
                {
                    ______x_x_x_xxxxx_x__x_x existing = _nameLookup._x__xxx_xxx__xx_x_xxx_(name, 100);
                    if (existing != null)
                    {
                        // Only the id is taken from the match; the name and label come from this
                        // line.
                        thought.Id = existing.Id;
                    }
                }
            }

            if (label != null && label.Length > 0)
            {
                thought.Label = label;
            }
            return thought;
        }

        /// <summary>
        /// Accepts text that is non-null, is not matched by the check below, and contains at least
        /// one '\n'.
        /// </summary>
        public static bool ___x_xxx__xxxxx_x__x____(string __xxx_xx_x_xxx_x___x___)
        {
            if (__xxx_xx_x_xxx_x___x___ == null)
            {
                return false;
            }

            if (____x_xx_x_xx____xxx__xx(__xxx_xx_x_xxx_x___x___))
            {
                return false;
            }

            if (__xxx_xx_x_xxx_x___x___.Split('\n', StringSplitOptions.None).Length < 2)
            {
                return false;
            }

            return true;
        }

        public static bool ____x_xx_x_xx____xxx__xx(string _xxx___xx_x_xxxxx__x_xxx)
        {
            // True only when the text both starts with the first decoded string and contains the
            // second one anywhere.
            if (_xxx___xx_x_xxxxx__x_xxx.StartsWith(DecodeText("áÛ\u0093\u009F\u0095!~jdnMD\\\u0004bv`e~C\u000F\u001F\u001B\u0010âäúü\u009F\u008Båãøèôñåß", " aínóínQ¢")) && _xxx___xx_x_xxxxx__x_xxx.IndexOf(DecodeText("èú¦¦³£§VH4YPHYYz$82z21<\"8É«°ñÔÓÞ\u008F\u0093ì½¦¯ñ\u0092\u0085\u0091\u0099qkxv1EBY\u0014&=4x\u001C\u0017\r\u001A\u0014Åéû÷¬\u008AÏÆÝâù", "")) != -1)
            {
                return true;
            }
            return false;
        }
    }
}
