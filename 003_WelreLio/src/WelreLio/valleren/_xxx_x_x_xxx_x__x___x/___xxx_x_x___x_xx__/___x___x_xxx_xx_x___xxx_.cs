/*
 * Turns a tab-indented text outline read from the context's stream into thoughts and parent-child
 * links. Leading tabs give each line's depth, and a stack of parent ids follows the current
 * branch. Plain lines create or reuse thoughts. '#' lines link the current parent to a thought
 * found or created by name. '+' and '-' lines attach data or gathered notes to the last thought.
 * CreateThought splits "name|label" and can take ids from an existing source, and static checks
 * test whether text fits this format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using WelreLio._xx_xx_x__xx______x____x;
using WelreLio.valleren.__xx_xxxxx___xxxx_x__x_;
using WelreLio.__xxxxx___xx____x__xx__;

namespace WelreLio.valleren._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__
{
	/// <summary>
	///  Thoughts File 生成元数据和文件的转换
	/// </summary>
	public class ___x___x_xxx_xx_x___xxx_ : _x_x____x_____x______x_
	{
		/// <summary>
		/// When set by the second constructor, CreateThought gives a new thought the Id of a
		/// same-named thought from this source.
		/// </summary>
		private __x_xx____x_xxx__xx_x_xx existingThoughtSource;

		/// <summary>
		///  元数据转换器名称
		/// </summary>
		public override string _xx_xx__x_xx____xx_x__x
		{
			get { return Decode("*àôçºîÝÛÚÔª®", "Å\u0097ÔL\tÂ=Qh"); }
		}

		public override bool __xxx__xx____x_xxxx_xx__
		{
			get { return true; }
		}

		public override string[] _x___xxx_x_x______xxx_xx
		{
			get
			{
				// A new one-element array is built on every read.
				return new string[]
				{
					Decode("YLO", "\u0093[þ?ð9z")
				};
			}
		}

		public ___x___x_xxx_xx_x___xxx_()
		{
		}

		public ___x___x_xxx_xx_x___xxx_(__x_xx____x_xxx__xx_x_xx thoughtSource)
		{
			existingThoughtSource = thoughtSource;
		}

		public override __xx____x____x_______xxx __x___xxx_x__xxxxx__x___(string filePath, string format, Guid ownerId)
		{
			// The record gets a fresh Guid and the file name without its extension.
			return __xx____x____x_______xxx.___x_x__x_x___x_x______x(Guid.NewGuid(), Path.GetFileNameWithoutExtension(filePath), ownerId);
		}

		public override __x_x___xx_xx_xx__xxxx_ _xxx_xx_xx_x_xxx_x_x__xx(__xx___x___x_xx_x__x_x context)
		{
			string line;
			// Holds the ids of the branch above the current line; previousDepth plus one equals
			// its count after each thought or jump line.
			Stack<Guid> parents = new Stack<Guid>();
			// Maps a line's full text to the id of the first thought created for it, and jumpIds
			// does the same for jump targets created before their definition.
			Dictionary<string, Guid> thoughtIds = new Dictionary<string, Guid>();
			Dictionary<string, Guid> jumpIds = new Dictionary<string, Guid>();
			int lineNumber = 0;
			int previousDepth = -1;
			Guid currentId = Guid.Empty;
			StringBuilder notes = null;
			StreamReader reader = new StreamReader(context.____x___x___x___x_x__xx_);
			try
			{
				while ((line = reader.ReadLine()) != null)
				{
					lineNumber++;
					int depth = 0;
					// Only leading tab characters count, so space indentation gives depth 0.
					for (int i = 0; i < line.Length; i++)
					{
						if (line[i] != '\t')
						{
							break;
						}
						depth++;
					}
					string trimmed = line.Trim();
					if (trimmed.Length != 0)
					{
						// A line may be at most one level deeper than the one before, so depth 0
						// then depth 2 throws, naming the line.
						if (depth > previousDepth + 1)
						{
							throw new Exception(Decode("Óáú¼ÎËßÁ\u009F²¬¶¨Â\u0080\u009E×\u0092ocq;\u0001", "ÎTS\u0011@U") + lineNumber.ToString());
						}
						char marker = trimmed[0];
						string content = trimmed.Substring(1).Trim();
						// Consecutive '-' lines build one note, which is written to currentId once
						// any other kind of line follows.
						if (marker != '-' && notes != null)
						{
							context._xxx___xx__x_xx_x_xx_(notes.ToString(), currentId);
							notes = null;
						}
						if (marker == '#')
						{
							// Pops the previous line and any deeper siblings. For example,
							// previousDepth 2 and depth 1 pops two ids, leaving the depth-0 parent
							// on top.
							for (int popCount = 0; popCount < previousDepth - depth + 1; popCount++)
							{
								parents.Pop();
							}
							Guid jumpId;
							// A jump line needs a parent on the stack, because Peek throws on an
							// empty stack.
							if (thoughtIds.ContainsKey(content))
							{
								jumpId = thoughtIds[content];
							}
							else if (jumpIds.ContainsKey(content))
							{
								jumpId = jumpIds[content];
							}
							else
							{
								__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx jumpThought = this.CreateThought(content, context.___xxx_____xxxx___x__x_);
								jumpId = ((__xxx__xx_xxxxxxxxx_____)jumpThought).Id;
								jumpIds.Add(content, ((__xxx__xx_xxxxxxxxx_____)jumpThought).Id);
								context.____xx_xxx_xx_x___x___xx<__xx_xxxxxxxxx_xxxx_xxxx>(jumpThought);
							}
							context.___xxxxxx___x_xx_xx__(parents.Peek(), jumpId, __xx_x_xxx___xxx___xx_.Child, _x___x_x__x__xxxx_x_xxx_.Normal, null, default(_____xx_x_x__xx__xx_x?), default(Guid?), ___xx__x_xx_x__x__xxxxx.Normal);
							// Lines indented under a jump become children of the jump target.
							parents.Push(jumpId);
						}
						else if (marker == '+' || marker == '-')
						{
							// These lines need a preceding thought and must sit at or one level
							// below it.
							if (currentId == Guid.Empty || depth < previousDepth)
							{
								throw new Exception(Decode("Ln`~<LX\u0011VP2(t+\r\u001A\u0019\u0003\u0017êâ³óÒ\u0088ÆÚÑ¡¬³µÌÇ\u0087\u009BÜhb||\0\u0004", "âÀ´§t\u0005") + lineNumber.ToString());
							}
							// One level deeper is folded back to the thought's depth, so the
							// following lines are measured against the thought and the parent
							// stack is left unchanged.
							depth = ((previousDepth + 1 == depth) ? (depth - 1) : depth);
							if (marker == '+')
							{
								context._xx_xx__xx_x_x_x_xxx_xxx(content, content, currentId, true);
							}
							else
							{
								bool isFirstLine = false;
								if (notes == null)
								{
									notes = new StringBuilder();
									isFirstLine = true;
								}
								if (isFirstLine)
								{
									notes.Append(content);
								}
								else
								{
									notes.Append(Decode("x", "~³çX ") + content);
								}
							}
						}
						else
						{
							for (int popCount = 0; popCount < previousDepth - depth + 1; popCount++)
							{
								parents.Pop();
							}
							// A name first seen as a jump target takes that id when it appears as
							// a plain line, and no second thought is created. Duplicate plain
							// names still create new thoughts, but thoughtIds keeps the first id.
							if (!jumpIds.ContainsKey(trimmed))
							{
								__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought = this.CreateThought(trimmed, context.___xxx_____xxxx___x__x_);
								if (!thoughtIds.ContainsKey(trimmed))
								{
									thoughtIds.Add(trimmed, ((__xxx__xx_xxxxxxxxx_____)thought).Id);
								}
								context.____xx_xxx_xx_x___x___xx<__xx_xxxxxxxxx_xxxx_xxxx>(thought);
								currentId = ((__xxx__xx_xxxxxxxxx_____)thought).Id;
							}
							else
							{
								currentId = jumpIds[trimmed];
							}
							if (parents.Count > 0)
							{
								context.___xxxxxx___x_xx_xx__(parents.Peek(), currentId, __xx_x_xxx___xxx___xx_.Child, _x___x_x__x__xxxx_x_xxx_.Normal, null, default(_____xx_x_x__xx__xx_x?), default(Guid?), ___xx__x_xx_x__x__xxxxx.Normal);
							}
							parents.Push(currentId);
						}
						previousDepth = depth;
					}
				}
				// Notes still open at the end of the file go to the last thought.
				if (notes != null)
				{
					context._xxx___xx__x_xx_x_xx_(notes.ToString(), currentId);
				}
			}
			finally
			{
				// Disposing the reader also closes the context's stream.
				if (reader != null)
				{
					((IDisposable)reader).Dispose();
				}
			}
			return __x_x___xx_xx_xx__xxxx_.____xx____xx_x__xxx__xx_(Guid.Empty, 0);
		}

		protected __xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx CreateThought(string line, Guid brainId)
		{
			// For example, "Idea | tag" gives the name "Idea" and the label "tag". A line made
			// only of '|' leaves no parts, and parts[0] throws.
			string[] parts = line.Split(new char[]
			{
				'|'
			}, StringSplitOptions.RemoveEmptyEntries);
			string name = parts[0].Trim();
			string label = null;
			if (parts.Length > 1)
			{
				label = parts[1].Trim();
			}
			__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought = this._x_xxxx_xxx___xx_x_x_x(name, brainId);
			if (this.existingThoughtSource != null)
			{
				__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx existing = this.existingThoughtSource._x_xxx_xx____x_x_x___xxx(name);
				if (existing != null)
				{
					((__xxx__xx_xxxxxxxxx_____)thought).Id = ((__xxx__xx_xxxxxxxxx_____)existing).Id;
				}
			}
			// A label part that is only whitespace trims to empty, and the label is then left
			// unset.
			if (label != null && label.Length > 0)
			{
				thought.Label = label;
			}
			return thought;
		}

		public static bool ___xxx__x__xxx_x_xxx____(string text)
		{
			// Requires at least one '\n' and rejects text that the other static check accepts.
			return text != null && !___x___x_xxx_xx_x___xxx_.__x_x__x_xxxx____x_x_x_x(text) && text.Split(new char[]
			{
				'\n'
			}).Length >= 2;
		}

		private static string Decode(string data, string key)
		{
			// The key needs at least four characters. Each character is XORed with (seed +
			// 7·index) % 255, so with a seed of 300, index 0 uses 45 and index 1 uses 52.
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public static bool __x_x__x_xxxx____x_x_x_x(string text)
		{
			// Text must start with one decoded string and contain another, and it must not be
			// null.
			return text.StartsWith(___x___x_xxx_xx_x___xxx_.Decode("/%YEC\u0016K!9!0\u000F\tSWM\u00ADº³¸úÈÎÛß«§·êü°¸µ×:+/)", "\u0089ÎeU\u008EµèÑQ")) && text.IndexOf(___x___x_xxx_xx_x___xxx_.Decode("ÎØEGLBDtn\u0012{2&';\u0018\u0002\u001E\u0010X,ßÞÀÞï\u0089\u0092ßÊ±¼éõÎ\u009F\u0098\u0081ÓqdvxSIFX\u0013'$?v\u0004\u0013\nZ>ñëøöÛÇÙÕ\u008Aì\u00AD¤³üÛ", "ÍÒ±WêÅ\u008DÙ`")) != -1;
		}
	}
}
