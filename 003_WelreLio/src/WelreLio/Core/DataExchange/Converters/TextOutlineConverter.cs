/*
 * Reads a tab-indented text outline and builds thoughts, child links, attachments and notes
 * through the import context. Import walks the lines once, taking leading tabs as depth and
 * keeping a stack of parent ids so each thought is linked under the nearest shallower one. The
 * first character of a trimmed line picks its kind: '+', '-', '#' or a plain thought.
 * CreateThought turns a name and optional label into a thought, reusing an id from the optional
 * ThoughtIndex. The static checks tell outline text from XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using WelreLio.Brains;
using WelreLio.Core.Model;
using WelreLio.Drawing;

namespace WelreLio.Core.DataExchange.Converters
{
	public class TextOutlineConverter : ImportConverter
	{
		/// <summary>
		/// Optional; when null, CreateThought always gives new thoughts their own ids.
		/// </summary>
		private ThoughtIndex thoughtIndex;

		public override string FormatName
		{
			get
			{
				return DecodeString("[seP\u000B}L4+';9", "¯\u000C!2oó¿\u0007gæ");
			}
		}

		public override bool SupportsImport
		{
			get
			{
				return true;
			}
		}

		public override string[] FileExtensions
		{
			get
			{
				return new string[] { "txt" };
			}
		}

		public TextOutlineConverter()
		{}

		public TextOutlineConverter(ThoughtIndex index)
		{
			thoughtIndex = index;
		}

		public override BrainDescriptor GetBrainDescriptor(string fileName, string options, Guid ownerId)
		{
			return BrainDescriptor.Create(Guid.NewGuid(), Path.GetFileNameWithoutExtension(fileName), ownerId);
		}

		public override ImportResult Import(ImportContext context)
		{
			string line;
			// The top holds the id of the thought the next deeper line hangs under.
			Stack<Guid> parents = new Stack<Guid>();
			// A '#' target with no earlier plain line goes into referencedThoughts, so a later
			// plain line with that text reuses its id instead of making a new thought.
			Dictionary<string, Guid> createdThoughts = new Dictionary<string, Guid>();
			Dictionary<string, Guid> referencedThoughts = new Dictionary<string, Guid>();
			int lineNumber = 0;
			int previousDepth = -1;
			Guid currentThoughtId = Guid.Empty;
			StringBuilder notes = null;
			using (StreamReader reader = new StreamReader(context.InputStream))
			{
				while ((line = reader.ReadLine()) != null)
				{
					lineNumber++;
					int depth = 0;
					for (int i = 0; i < line.Length; i++)
					{
						if (line[i] != '\t')
						{
							break;
						}
						depth++;
					}
					string text = line.Trim();
					if (text.Length == 0)
					{
						continue;
					}
					// A line may go at most one tab deeper than the last, so a parent is on the
					// stack.
					if (depth > (previousDepth + 1))
					{
						throw (new Exception(DecodeString("Óáú¼ÎËßÁ\u009F²¬¶¨Â\u0080\u009E×\u0092ocq;\u0001", "/\u001C\u00075)q¸U¨ÑÅØ}") + lineNumber));
					}
					char marker = text[0];
					string content = text.Substring(1).Trim();
					// Note lines pile up until any other kind of line arrives, then go to the
					// thought they followed.
					if (marker != '-' && notes != null)
					{
						context.SetNotes(notes.ToString(), currentThoughtId);
						notes = null;
					}
					if (marker == '+' || marker == '-')
					{
						if ((currentThoughtId == Guid.Empty) || (depth < previousDepth))
						{
							throw (new Exception(DecodeString("#\u001F\u0013ï«ýë\u0080ÉÁÁÙãº¾«¶\u0092\u0084\u009B\u0095#cb8vJAQ\\#%|w7\u000BL\u001F\u0013ïí¯µ", "¦\u0081\n=)ÌJº5:]") + lineNumber));
						}
						// Attachment and note lines may sit one tab under their thought; pulling
						// depth back keeps previousDepth at the thought's level for the next
						// line's pops.
						depth = previousDepth + 1 == depth ? depth - 1 : depth;
						if (marker == '+')
						{
							context.AddAttachment(content, content, currentThoughtId, true);
						}
						else if (notes == null)
						{
							notes = new StringBuilder();
							notes.Append(content);
						}
						else
						{
							notes.Append("\n" + content);
						}
					}
					else if (marker == '#')
					{
						// Pops previousDepth - depth + 1 entries: after depth 2, a depth 1 line
						// pops two, leaving its depth-0 parent on top.
						for (int i = 0; i <= (previousDepth - depth); i++)
						{
							parents.Pop();
						}
						Guid linkedId;
						if (createdThoughts.ContainsKey(content))
						{
							linkedId = createdThoughts[content];
						}
						else if (referencedThoughts.ContainsKey(content))
						{
							linkedId = referencedThoughts[content];
						}
						else
						{
							Thought thought = CreateThought(content, context.BrainId);
							linkedId = thought.Id;
							referencedThoughts.Add(content, thought.Id);
							context.AddEntity(thought);
						}
						context.AddLink(parents.Peek(), linkedId, LinkRelation.Child, LinkDirection.OneWay, null, default, default, LinkMeaning.Normal);
						parents.Push(linkedId);
					}
					else
					{
						for (int i = 0; i <= (previousDepth - depth); i++)
						{
							parents.Pop();
						}
						// Plain lines use the whole trimmed text, first character included.
						if (!referencedThoughts.ContainsKey(text))
						{
							Thought thought = CreateThought(text, context.BrainId);
							if (!createdThoughts.ContainsKey(text))
							{
								createdThoughts.Add(text, thought.Id);
							}
							context.AddEntity(thought);
							currentThoughtId = thought.Id;
						}
						else
						{
							currentThoughtId = referencedThoughts[text];
						}
						// Depth-0 lines have no parent and become roots.
						if (parents.Count > 0)
						{
							context.AddLink(parents.Peek(), currentThoughtId, LinkRelation.Child, LinkDirection.OneWay, null, default, default, LinkMeaning.Normal);
						}
						parents.Push(currentThoughtId);
					}
					previousDepth = depth;
				}
				// Notes at the end of input have no later line to flush them.
				if (notes != null)
				{
					context.SetNotes(notes.ToString(), currentThoughtId);
				}
			}
			return ImportResult.Create(Guid.Empty, 0);
		}

		protected Thought CreateThought(string line, Guid brainId)
		{
			// Text before the first '|' is the name, the next piece the label; empty pieces are
			// dropped, so "|x" names the thought x.
			string[] parts = line.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
			string name = parts[0].Trim();
			string label = null;
			if (parts.Length > 1)
			{
				label = parts[1].Trim();
			}
			Thought thought = NewThought(name, brainId);
			if (thoughtIndex != null)
			{
				Thought existing = thoughtIndex.FindThought(name);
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

		public static bool IsOutlineText(string text)
		{
			if (text == null)
			{
				return false;
			}
			if (IsXmlDocument(text))
			{
				return false;
			}
			// Needs at least one newline: "a\nb" splits into two parts.
			if (text.Split(new[] { '\n' }).Length < 2)
			{
				return false;
			}
			return true;
		}

		public static bool IsXmlDocument(string text)
		{
			if (text.StartsWith("<?") && text.IndexOf(DecodeString("TN22ÇßËÉå\u0087ìÇÝª¤\u0095¹«\u0087Í§¢P^TU?\u0004E@O2s\u007Fx)\u0012\u001B]\u000EéííäüÍÅ\u009CÚ¯ªá±¨\u0087Å³\u008Aan`Q}WK\0\u0016[2)ve", "")) != -1)
			{
				return true;
			}
			return false;
		}

		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// % binds tighter than ^, so each char is XORed with (seed + 7i) modulo 255; doing
				// it again with the same key gives back the input.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
