/*
 * Parses a tab-indented text outline from the context's stream into thoughts, parent links,
 * attached entries and notes, all handed to the context. The parse method reads lines in order,
 * using leading tabs as depth and a stack of ids as the current ancestor chain. Two dictionaries
 * map line text to ids so that '#' lines and repeated lines can reuse thoughts made earlier. A
 * protected helper turns one line into a thought, splitting off an optional label after '|'. When
 * a solution description was supplied, the helper also takes the id of a matching existing
 * thought.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using SolutionDescriptionTypes = WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx;
namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.__x_x___xxxx___x____x__
{
	public class _x__xxxxxxxx__x__xxxxx_: __x_xxx___xx_____xx___xx
	{
		#region Properties
		/// <summary>
		/// Null unless the two-argument constructor supplied it; while null, no existing-thought
		/// lookup happens.
		/// </summary>
		private SolutionDescriptionTypes _solutionDescription;
		/// <summary>
		/// Used as the lookup flag only for plain lines; '#' lines always look up. The
		/// parameterless constructor leaves it false.
		/// </summary>
		private bool _reuseExisting;
		#endregion
		#region Public
		[SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "WelreLio.SolutionDescription.Converters.WelreLioTextOutlineConverter.HandledFileName(System.String)~System.String")]
		public override string ____x_x__xx__xx__x_xx_ => DecodeString("", "");
		public override bool _____xx__xx_x__xxx__xxx => true;
		[SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "WelreLio.SolutionDescription.Converters.WelreLioTextOutlineConverter.HandledExtensions~System.String[]")]
		public override string[] _x_x_xxx__x___x__xx_x_x => new string[1] { DecodeString("Î¹¼", "Ôr\u000Fd¼") };
		public _x__xxxxxxxx__x__xxxxx_()
		{
		}

		public _x__xxxxxxxx__x__xxxxx_(SolutionDescriptionTypes solutionDescription, bool reuseExisting = true)
		{
			_solutionDescription = solutionDescription;
			_reuseExisting = reuseExisting;
		}
		public override _____xx_xx_xxxx__xx___xx _x_x___xxxxxx_xxxxxx__x(string filePath, string content, Guid parentId)
		{
			// Builds the entry from a fresh Guid, the file name without its extension, and the
			// given parent id.
			return _____xx_xx_xxxx__xx___xx._xxx_x____xxxx_xxxx_x_x_(System.Guid.NewGuid(), Path.GetFileNameWithoutExtension(filePath), parentId);
		}
		public override ___xxxxxxx__xx_xx_xxxx_ ___xx_x__x_____x_xx_xx__(__x__xx__xxxx_x____x___x context)
		{
			string line;
			Stack<Guid> parentStack = new Stack<Guid>();
			Dictionary<string, Guid> createdIds = new Dictionary<string, Guid>();
			Dictionary<string, Guid> referencedIds = new Dictionary<string, Guid>();

			int lineNumber = 0;
			// Starts at -1 so the first non-blank line must have depth 0 to pass the indentation
			// check.
			int previousDepth = -1;
			Guid currentId = System.Guid.Empty;
			StringBuilder noteBuilder = null;

			using (StreamReader reader = new StreamReader(context._xx_x____x_x_xxx_xxx__x))
			{
				while ((line = reader.ReadLine()) != null)
				{
					lineNumber++;
					// Only leading tab characters count toward depth; leading spaces are trimmed
					// away but add no depth.
					int depth = 0;
					for (int i = 0; i < line.Length; i++)
					{
						if (line[i] != '\t')
						{
							break;
						}
						depth++;
					}

					string trimmed = line.Trim();
					if (trimmed.Length == 0)
					{
						continue;
					}
					// A line may go at most one level deeper than the previous one. For example,
					// depth 3 after depth 1 throws with the line number appended.
					if (depth > previousDepth + 1)
					{
						throw new global::System.Exception(DecodeString("\"\u0012ë«ÿøÎÞ\u008EÁÝ¡¹ñ±±Æ\u0081\u009D\u0095f*2", "ñAOóÉx") + lineNumber);
					}
					char marker = trimmed[0];
					string text = trimmed.Substring(1).Trim();
					// Any line that is not a '-' line ends the pending note, which is attached to
					// the current thought before this line can change it.
					if ((marker != '-' && noteBuilder != null))
					{
						context._x_xx_xxxx_xxx_____x_xx(noteBuilder.ToString(), currentId);
						noteBuilder = null;
					}
					switch (marker)
					{
						case '#':
						{
							// Pops previousDepth - depth + 1 ancestors. After depth 2, a line at
							// depth 1 pops two, a sibling at depth 2 pops one, and a child at
							// depth 3 pops none.
							for (int i = 0; i < previousDepth - depth + 1 && parentStack.Count > 0; i++)
							{
								parentStack.Pop();
							}
							Guid thoughtId;
							// Lines already created as plain lines are checked first, then earlier
							// '#' references; only if neither matches is a new thought made and
							// recorded as a reference.
							if (createdIds.ContainsKey(text))
							{
								thoughtId = createdIds[text];
							}
							else if (referencedIds.ContainsKey(text))
							{
								thoughtId = referencedIds[text];
							}
							else
							{

								WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ thought = ___x_xxxxxx_xx__xx____x(text, context._x__xxxxxx_xxxxx_xx_x, true);
								thoughtId = thought.Id;
								referencedIds.Add(text, thought.Id);

								context._x_x__x_x__x_xxxxxxxxxx(thought);
							}

							if (parentStack.Count > 0)
							{
								context._x__xxxxxxxx__xx_x___xx(parentStack.Peek(), thoughtId);
							}
							parentStack.Push(thoughtId);
							currentId = thoughtId;
							break;
						}
						case '+':
						case '-':
						{
							// '+' and '-' lines need a current thought and may not be shallower
							// than the previous line.
							if (currentId == Guid.Empty || depth < previousDepth)
							{
								throw new global::System.Exception(DecodeString("", "\u0002i{\u0082´ó\u00AD7/\u008D9§8<1") + lineNumber);
							}
							// Indentation one level deeper is folded back to the previous depth,
							// so the next line is measured against the thought's own level and not
							// against this line.
							depth = previousDepth + 1 == depth ? depth - 1 : depth;
							if (marker == '+')
							{
								context.__xx___x_____x__xxxx____(text, text, currentId, true);
							}
							else
							{
								if (noteBuilder == null)
								{
									noteBuilder = new StringBuilder();
									noteBuilder.Append(text);
								}
								else
								{
									// Later '-' lines are joined to the note with a separator
									// placed before each one.
									noteBuilder.Append(DecodeString("\u008E", "`\u000BFÒ¥~l8)") + text);
								}
							}
							break;
						}
						default:
						{
							for (int i = 0; i < previousDepth - depth + 1 && parentStack.Count > 0; i++)
							{
								parentStack.Pop();
							}
							// The whole trimmed line, marker character included, is the key. A
							// repeated line that is not a reference gets a new thought each time,
							// while createdIds keeps the first id.
							if (!referencedIds.ContainsKey(trimmed))
							{
								WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ thought = ___x_xxxxxx_xx__xx____x(trimmed, context._x__xxxxxx_xxxxx_xx_x, _reuseExisting);
								if (!createdIds.ContainsKey(trimmed))
								{
									createdIds.Add(trimmed, thought.Id);
								}
								context._x_x__x_x__x_xxxxxxxxxx(thought);
								currentId = thought.Id;
							}
							else
							{
								currentId = referencedIds[trimmed];
							}

							if (parentStack.Count > 0)
							{
								context._x__xxxxxxxx__xx_x___xx(parentStack.Peek(), currentId);
							}
							parentStack.Push(currentId);
							break;
						}
					}

					previousDepth = depth;
				}

				// A note still open at end of input belongs to the last current thought.
				if (noteBuilder != null)
				{
					context._x_xx_xxxx_xxx_____x_xx(noteBuilder.ToString(), currentId);
				}
			}
			return ___xxxxxxx__xx_xx_xxxx_.____x_xxx_xxx___xxxxxx_x(System.Guid.Empty, 0);
		}
		#endregion
		#region Protected
		protected WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ ___x_xxxxxx_xx__xx____x(string text, Guid brainId, bool lookupExisting = true)
		{
			// Text is split on '|' with empty pieces dropped, so "Alpha||beta" gives name "Alpha"
			// and label "beta"; pieces after the second are ignored.
			string[] parts = text.Split(new char[] { '|', }, StringSplitOptions.RemoveEmptyEntries);
			string name = parts[0].Trim();
			string label = null;
			if (parts.Length > 1)
			{
				label = parts[1].Trim();
			}
			WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ thought = _x_xx_x_x_xx_____xx___x_(name, brainId);
			if (_solutionDescription != null)
			{
				if (lookupExisting == true)
				{
					// The lookup passes the name and 100. A non-null match only lends its id to
					// the newly built thought.
					WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ existing = _solutionDescription.__xxxx_x__xx_xxx___x__xx(name, 100);
					if (existing != null)
					{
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
		#endregion
		#region Static
		public static bool _x____x___x___x__xx__xx(string text)
		{
			if (text == null)
				return false;
			if (_xxxx___xx__x__x___xx_x(text))
				return false;
			// Requires at least two '\n'-separated lines: "a\nb" passes, while "a" alone fails.
			if (text.Split('\n', System.StringSplitOptions.None).Length < 2)
				return false;
			return true;
		}
		private static string DecodeString(string encoded, string key)
		{
			// The seed is the sum of the key's first four characters. Each character is XORed with
			// (seed + 7 * index) % 255.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((int)(seed + i * 7)) % 255);
			}
			return new string(chars);
		}
		public static bool _xxxx___xx__x__x___xx_x(string text)
		{
			// Returns true only when the text both starts with the first decoded string and
			// contains the second.
			if (text.StartsWith(DecodeString("", "ö\u009FLÑa\u00856×")) && text.IndexOf(DecodeString("]I+9>ÐÒÂÜ\u0080åÜÔÕ\u00AD\u008E°¬¾Æ¾\u00AD¨WO\\8=NY@Kxf\u007F )\u0012B\u0007\u0012äêý÷ôÊ\u0085ÑÖ\u00ADèª¡¸Ì¨\u0083\u0099iiJthB\u001B\u001F\\K\"oj", "")) != -1)
			{
				return true;
			}
			return false;
		}
		#endregion
	}
}
