/*
 * Imports a Freeplane mind map into welrelio. The import method only builds a
 * __xx____x____x_______xxx describing the target, while the scanner-driven method deserializes the
 * map XML and walks its node tree. ImportNode recurses depth-first, creating one thought per node
 * and copying its text, colours and link. Rich content becomes either an attachment or note data,
 * and each child is linked to its parent. Attachment paths are resolved against a folder derived
 * from the source path and ignored when they fall outside it.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace WelreLio.valleren._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__
{
	/// <summary>
	/// A converter for Freeplane files (*.mm).
	/// </summary>
	public class _x_xx____x__xxxxxxxxx : _x_x____x_____x______x_
	{
		/// <summary>The short name of this converter.</summary>
		public override string _xx_xx__x_xx____xx_x__x => DecodeString("·\u008AebC|rG", "");

		/// <summary>
		/// Each literal is stored masked: the seed is the sum of the key's first four characters,
		/// and character i is XORed with (seed + i * 7) % 255, so applying the same key again
		/// restores the text.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>True if this converter can import.</summary>
		public override bool __xxx__xx____x_xxxx_xx__ => true;

		/// <summary>List of file extensions supported by this converter.</summary>
		public override string[] _x___xxx_x_x______xxx_xx => new string[1]
		{
			DecodeString("üõ", "")
		};

		/// <summary>Called to import from a file.</summary>
		/// <param name="fileName">The full name of the file.</param>
		/// <param name="brainName">The name of welrelio.</param>
		/// <param name="brainId">The unqiue id for welrelio.</param>
		/// <returns>A Brain object.</returns>
		public override __xx____x____x_______xxx __x___xxx_x__xxxxx__x___(string fileName, string brainName, Guid brainId)
		{
			// The brainName argument is not used: the title comes from the file name without its
			// extension, a fresh Guid is used, and brainId becomes the related id of the single
			// entry the factory adds.
			return __xx____x____x_______xxx.___x_x__x_x___x_x______x(Guid.NewGuid(), Path.GetFileNameWithoutExtension(fileName), brainId);
		}

		/// <summary>
		/// Called to create objects from data read from a scanner.
		/// </summary>
		/// <param name="source">The source data for the  importing welrelio.</param>
		/// <returns>The root prototype for a tree of prototypes from the source.</returns>
		public override __x_x___xx_xx_xx__xxxx_ _xxx_xx_xx_x_xxx_x_x__xx(__xx___x___x_xx_x__x_x source)
		{
			MMclasses.map xml;
			
			// open, read and parse the XML file
			using (FileStream file = new FileStream(source.____x___x___x___x_x__xx_, FileMode.Open, FileAccess.Read))
			{
				// XmlSerializer maps the whole file onto the MMclasses.map object graph, and the
				// stream is closed before the tree is walked.
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(MMclasses.map));
				xml = (MMclasses.map) xmlSerializer.Deserialize(file);
			}

			// The root starts with Guid.Empty as its parent, so only its descendants get parent
			// links. The id returned by the recursion is what gets wrapped.
			return __x_x___xx_xx_xx__xxxx_.____xx____xx_x__xxx__xx_(ImportNode(xml.node, Guid.Empty, source), 0);
		}

		/// <summary>
		/// Returns the created thought's id. Children are imported before this thought is passed to
		/// source at the end, and each child links itself to parentId only after its own thought
		/// has been passed on.
		/// </summary>
		private Guid ImportNode(MMclasses.node mapNode, Guid parentId, __xx___x___x_xx_x__x_x source)
		{
			string text = mapNode.TEXT;
			if (string.IsNullOrEmpty(text))
			{
				text = DefaultName;
			}
			__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought = _x_xxxx_xxx___xx_x_x_x(text, source.___xxx_____xxxx___x__x_);

			if (mapNode.Richcontent != null)
			{
				// When the rich content yields an attachment, the thought is marked as an
				// attachment and its name is extended with the comment. Otherwise the raw inner
				// XML is handed to source as note data.
				bool isNote = TryAddAttachment(mapNode.Richcontent.InnerXml, thought.Id, source);
				if (isNote == false)
				{
					source._xxx___xx__x_xx_x_xx_(mapNode.Richcontent.InnerXml, thought.Id);
				} else {
					thought.__x_xxx_x_____x_xx__xx = new __xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._____xxxx___xx_xxxx_x(__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___.Attachment, _x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.___xxx_xx___xx_x_xx_x_x, 1, false, false, 0, null);
					string comment = ExtractComment(mapNode.Richcontent);
					if (string.IsNullOrWhiteSpace(comment) == false)
					{
						// A node that had no text of its own takes the comment as its whole name.
						// Otherwise the comment is appended after a decoded separator.
						if (thought.Name == DefaultName)
						{
							thought.Name = comment;
						}
						else
						{
							thought.Name = thought.Name + DecodeString("[", "\u00ADê\u0003ß»:\u000EÒ®Ú+å") + comment;
						}
						// Names are capped at 1024 characters, whether they came from the node
						// text or from the comment.
						if (thought.Name.Length > 1024)
						{
							thought.Name = thought.Name.Substring(0, 1024);
						}
					}
				}
			}
			

			// Either colour stays null when the attribute is absent.
			thought._x__xx__xxxxx_x_xx = ParseColor(mapNode.COLOR);
			thought._xx___x___x____xxx___x_x = ParseColor(mapNode.BACKGROUND_COLOR);

			if (mapNode.LINK != null)
			{
				source._xx_xx__xx_x_x_x_xxx_xxx(mapNode.LINK, mapNode.LINK, thought.Id, true);
			}

			if (mapNode.Items != null)
			{
				foreach (object item in mapNode.Items)
				{
					if (item is MMclasses.node childNode)
					{
						ImportNode(childNode, thought.Id, source);
					}
				}
			}

			// The thought is handed to source only after all its descendants have been processed.
			source.____xx_xxx_xx_x___x___xx(thought);

			if (parentId != Guid.Empty)
			{
				source.___xxxxxx___x_xx_xx__(parentId, thought.Id, __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_.Child, __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_.Normal, null, null, null, __xx_xxxxx___xxxx_x__x_.___xx__x_xx_x__x__xxxxx.Default);
			}

			return thought.Id;
		}

		private WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x? ParseColor(string color)
		{
			// The excluded value is treated as "no colour". Otherwise the first character is
			// dropped and the rest is read as hex, e.g. "#ff0000" → "ff0000" → 16711680.
			if (color != null && color != DecodeString("üöÎÂ", "%\u0007qô<o"))
			{
				return WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(Convert.ToInt32(color.Substring(1), 16));
			}
			return null;
		}

		private string ExtractComment(XmlElement richContent)
		{
			// InnerText drops the markup, so only the text content is cleaned further by the regex
			// and the removal below.
			string htmlString = richContent.InnerText;

			System.Text.RegularExpressions.RegexOptions options =
				System.Text.RegularExpressions.RegexOptions.None;
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(DecodeString("", "H\u000FI\u00AD\u000CÂ¹¾\u009C"), options);
			htmlString = regex.Replace(htmlString, DecodeString("Y", ""));

			htmlString = htmlString.Replace(DecodeString("\u008F", "#hY\u00A0\u009E"), "");
			return htmlString;
		}

		/// <summary>
		/// Returns true for the first matching attribute only. Any exception, including
		/// FileInfo.Length on a missing file, is logged and yields false, so the caller treats the
		/// content as a note.
		/// </summary>
		private bool TryAddAttachment(string html, Guid thoughtId, __xx___x___x_xx_x__x_x source)
		{
			try
			{
				XmlDocument htmlDoc = new XmlDocument();
				// With a null resolver, the loader does not fetch external DTDs or entities
				// referenced by the map's HTML.
				htmlDoc.XmlResolver = null;
				// The fragment is wrapped between two fixed strings so that XmlDocument receives a
				// single document.
				using (TextReader textReader = new StringReader(DecodeString("\u0010AU.<q", "") + html + DecodeString("\u008C\u0098Ìª£§ä", "Ý\u0088:\u0010")))
				{
					htmlDoc.Load(textReader);
				}
				XmlNodeList splitList = htmlDoc.GetElementsByTagName(DecodeString("sLO", "sk§\u0093UÅx\u0083ïÙjåK"));
				for (int i = 0; i < splitList.Count; i++)
				{
					XmlNode row = splitList[i];
					for (int j = 0; j < row.Attributes.Count; j++)
					{
						if (row.Attributes[j].Name == DecodeString("1;3", ""))
						{
							string baseFolder = Path.GetFullPath(Path.Combine(source.____x___x___x___x_x__xx_, DecodeString("äÿ", "ª\u000ECÎª\u008Fòdò/")));
							string path = Path.GetFullPath(Path.Combine(baseFolder, row.Attributes[j].Value));
							// Paths that GetFullPath resolves outside baseFolder, for example
							// through "..", are skipped, and the scan continues with the next
							// element.
							if (!IsInsideFolder(path, baseFolder))
							{
								continue;
							}
							FileInfo fileInfo = new FileInfo(path);
							source._x_xx__x__xxx____x_x_x_(path, _x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.___xxx_xx___xx_x_xx_x_x, fileInfo.Length, thoughtId, true);
							return true;
						}

					}
				}
			}
			catch
			{
				_x_x____xx___x__xxxx__x_.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("}# <2:E\u000F\u001C\u0014÷íýâôÊÌ\u0092Ö®¢îººÃ\u009E\u0099\u009D nct{F\nAYK.>z", "Ê35\u0008\u00AD[àÏ\\\u00014"), Array.Empty<object>()));
			}
			return false;
		}

		private static bool IsInsideFolder(string path, string folder)
		{
			// A trailing separator is added so that a sibling folder sharing the prefix does not
			// pass. For example, "C:\data2\x" fails for folder "C:\data". The comparison is
			// ordinal and case-sensitive.
			string prefix = folder.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal) || folder.EndsWith(Path.AltDirectorySeparatorChar.ToString(), StringComparison.Ordinal)
				? folder
				: folder + Path.DirectorySeparatorChar;
			return path.StartsWith(prefix, StringComparison.Ordinal);
		}

		/// <summary>The logger for this converter.</summary>
		protected static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger _x_x____xx___x__xxxx__x_ = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__._x_x_x_x_x_xx___xxxx_x_x(DecodeString("KNHvI# >y\u001D\n\u001E\u0016TÅéû÷ØÜÈÚØ®\u00A0«û\u009F\u008C\u0084\u0087\u009Drskgo\rlC]Z\u000B$:?!\u0006\u001E\u0001\u001B÷øöè", ""));

		/// <summary>
		/// ImportNode uses this both as the fallback text and as the marker that decides whether a
		/// comment replaces the name or is appended to it.
		/// </summary>
		private static readonly string DefaultName = DecodeString("D~|z", "");
	}
}
