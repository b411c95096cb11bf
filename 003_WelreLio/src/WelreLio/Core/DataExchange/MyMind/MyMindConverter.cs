/*
 * Imports a tab-indented text outline into a brain, turning each non-blank line into a thought, a
 * cross-reference, an attachment or a note line according to its first character. Import reads the
 * stream line by line and keeps a stack of ancestor ids whose depth follows the tab indent,
 * linking each new thought as a child of the stack top. Two dictionaries map names to ids, so a
 * repeated or '#'-referenced name resolves to one thought. Note lines collect in a buffer that
 * goes to the current thought when a different kind of line or the end of input arrives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Core.Model;

namespace WelreLio.Core.DataExchange.MyMind
{
    public class MyMindConverter : TextConverter
    {
        /// <summary>
        /// Optional; it stays null with the parameterless constructor, and then thoughts always
        /// keep the fresh ids CreateThought gives them.
        /// </summary>
        private IAppMessenger _messenger;
        public override string Name
        {
            get
            {
                return Decode("", "");
            }
        }

        public override bool CanImport
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four characters, so the key needs at least four characters.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        public override string[] Extensions
        {
            get
            {
                return new string[1]
                {
          Decode("mXS", "")
                };
            }
        }

        public MyMindConverter()
        {
        }

        public MyMindConverter(IAppMessenger messenger)
          : this()
        {
            this._messenger = messenger;
        }

        /// <summary>
        /// The brain takes its name from the file name without extension, so "plan.txt" gives
        /// "plan", and it always gets a new id.
        /// </summary>
        public override BrainInfo CreateBrainInfo(string filePath, string format, Guid ownerId)
        {
            return BrainInfo.Create(Guid.NewGuid(), Path.GetFileNameWithoutExtension(filePath), ownerId);
        }

        public override ImportResult Import(ImportTarget target)
        {
            string line;
            // The stack holds the ancestor chain for the current indent, with the innermost
            // thought on top.
            Stack<Guid> parents = new Stack<Guid>();
            // createdThoughts records outline thoughts and referencedThoughts records thoughts
            // first created by a '#' line, so later lines with the same name reuse the id.
            Dictionary<string, Guid> createdThoughts = new Dictionary<string, Guid>();
            Dictionary<string, Guid> referencedThoughts = new Dictionary<string, Guid>();
            int lineNumber = 0;
            int previousIndent = -1;
            Guid currentId = Guid.Empty;
            StringBuilder notes = null;
            using (StreamReader reader = new StreamReader(target.Stream))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    ++lineNumber;
                    int indent = 0;
                    // Only leading tabs count toward depth; leading spaces are trimmed away
                    // without adding depth.
                    for (int i = 0; i < line.Length && line[i] == '\t'; ++i)
                    {
                        ++indent;
                    }

                    string trimmed = line.Trim();
                    if (trimmed.Length != 0)
                    {
                        // A line may be at most one level deeper than the previous non-blank line,
                        // so a skipped level fails with the line number.
                        if (indent > previousIndent + 1)
                        {
                            throw new Exception(Decode("", "\"\u001EîHê\u0085m") + lineNumber.ToString());
                        }

                        char marker = trimmed[0];
                        string content = trimmed.Substring(1).Trim();
                        // Any line other than a note line ends the current note block, which is
                        // stored before that line changes currentId.
                        if (marker != '-' && notes != null)
                        {
                            target.SetNotes(notes.ToString(), currentId);
                            notes = null;
                        }

                        Guid targetId;
                        switch (marker)
                        {
                            case '#':
                                // Pops previousIndent - indent + 1 entries: a sibling at the same
                                // depth pops one, and going from depth 2 back to depth 0 pops
                                // three, leaving the matching ancestor on top.
                                for (int i = 0; i < previousIndent - indent + 1; ++i)
                                {
                                    parents.Pop();
                                }

                                // A name already in the outline takes priority over one created by
                                // an earlier reference.
                                if (createdThoughts.ContainsKey(content))
                                {
                                    targetId = createdThoughts[content];
                                }
                                else if (referencedThoughts.ContainsKey(content))
                                {
                                    targetId = referencedThoughts[content];
                                }
                                else
                                {
                                    Thought referenced = CreateThoughtFromLine(content, target.BrainId);
                                    targetId = referenced.Id;
                                    referencedThoughts.Add(content, referenced.Id);
                                    target.Add<Thought>(referenced);
                                }

                                // The '#' target is pushed after linking, so deeper lines that
                                // follow become its children.
                                target.AddLink(parents.Peek(), targetId, LinkRelation.Child, LinkDirection.OneWay, null, new LinkColor?(), new Guid?(), LinkMeaning.Normal);
                                parents.Push(targetId);
                                break;
                            case '+':
                            case '-':
                                // Attachments and notes need a thought before them and may not be
                                // shallower than the previous line.
                                if (currentId == Guid.Empty || indent < previousIndent)
                                {
                                    throw new Exception(Decode("\u001C>0\u000EL\u001C\u0008¡æàâø\u0084ÛÝÊ©³§º²Ã\u0083\u0082Øikbp{BF\u001D\u0018V(m82\u000C\u000CPT", "") + lineNumber.ToString());
                                }

                                // One level deeper counts as the owner's depth, so attachments and
                                // notes add no level. With a thought at depth 0 and a note at
                                // depth 1, previousIndent stays 0, and a child thought at depth 1
                                // then pops nothing and links under that thought.
                                indent = previousIndent + 1 == indent ? indent - 1 : indent;
                                if (marker == '+')
                                {
                                    target.AddAttachment(content, content, currentId, true);
                                    break;
                                }

                                bool isFirstNoteLine = false;
                                // The first note line goes in bare; later lines are joined with
                                // the separator that Decode returns.
                                if (notes == null)
                                {
                                    notes = new StringBuilder();
                                    isFirstNoteLine = true;
                                }

                                if (isFirstNoteLine)
                                {
                                    notes.Append(content);
                                }
                                else
                                {
                                    notes.Append(Decode("\n", "§Ír\u0018Ô[3") + content);
                                }

                                break;
                            default:
                                for (int i = 0; i < previousIndent - indent + 1; ++i)
                                {
                                    parents.Pop();
                                }

                                // A name first seen in a '#' reference reuses that thought instead
                                // of creating a duplicate.
                                if (!referencedThoughts.ContainsKey(trimmed))
                                {
                                    Thought created = CreateThoughtFromLine(trimmed, target.BrainId);
                                    // A duplicate outline name still gets a new thought, but the
                                    // dictionary keeps the first id, so references resolve to the
                                    // first one.
                                    if (!createdThoughts.ContainsKey(trimmed))
                                    {
                                        createdThoughts.Add(trimmed, created.Id);
                                    }

                                    target.Add<Thought>(created);
                                    currentId = created.Id;
                                }
                                else
                                {
                                    currentId = referencedThoughts[trimmed];
                                }

                                // Top-level thoughts have no ancestor left after the pops, so they
                                // get no link.
                                if (parents.Count > 0)
                                {
                                    target.AddLink(parents.Peek(), currentId, LinkRelation.Child, LinkDirection.OneWay, null, new LinkColor?(), new Guid?(), LinkMeaning.Normal);
                                }

                                parents.Push(currentId);
                                break;
                        }

                        previousIndent = indent;
                    }
                }

                // A note block at the end of input has no following line to flush it.
                if (notes != null)
                {
                    target.SetNotes(notes.ToString(), currentId);
                }
            }

            return ImportResult.Create(Guid.Empty, 0);
        }

        protected Thought CreateThoughtFromLine(string text, Guid brainId)
        {
            // Empty pieces are dropped, so "Task|Urgent" gives name "Task" and label "Urgent", and
            // "|Task" gives name "Task" with no label.
            string[] parts = text.Split(new char[1] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            string name = parts[0].Trim();
            string label = null;
            if (parts.Length > 1)
            {
                label = parts[1].Trim();
            }

            Thought thought = this.CreateThought(name, brainId);
            // When the messenger finds a thought with the same name, its id replaces the new one,
            // so links attach to that existing thought.
            if (this._messenger != null)
            {
                Thought existing = this._messenger.FindThought(name);
                if (existing != null)
                {
                    thought.Id = existing.Id;
                }
            }

            if (label != null && label.Length > 0)
            {
                thought.Label = label;
            }

            return thought;
        }

        public static bool IsMyMindText(string text)
        {
            if (text == null)
            {
                return false;
            }

            if (IsExcludedFormat(text))
            {
                return false;
            }

            // Text counts as an outline only if splitting on '\n' gives at least two parts, so
            // "a\n" qualifies and "a" does not.
            return text.Split(new char[1] { '\n' }).Length >= 2;
        }

        public static bool IsExcludedFormat(string text)
        {
            return text.StartsWith(Decode("", "")) && text.IndexOf(Decode("±µßíêäîî\u0080ì\u0091¨\u0080\u0081\u0081²\u009Cqm3Ix{{spdi:-\u0014\u0017TZSôýæ¶ëÎÈÖÉ£\u00A0¾ù½\u008A\u0081Ü\u009Evm?UlDE]~ <.gs\0\u001F\u0016[¾", "")) != -1;
        }
    }
}
