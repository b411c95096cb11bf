/*
 * Imports an XML mind map by deserializing it into the map class and converting its node tree
 * recursively into thoughts. Prepare only plans one new root named after the file. Import then
 * turns each node into a thought with name, colors, web link, notes or an attached linked map, and
 * links it to its parent. Children are converted before their parent is added, so descendants and
 * their links reach the context first.
 */
using MMclasses;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using WelreLio.Common.Logging;
using WelreLio.Core.Attachments;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Icons;
using WelreLio.Sys;

namespace WelreLio.Core.DataExchange.Converters
{
	public class MindManagerConverter : ImportConverter
	{
		protected static readonly ILogger Log = LogManager.GetLogger("MindManageruexrlsurr\u0003jdGBByeBFl/l}vsBIhtz");

		private static readonly string DefaultThoughtName = Unscramble("Jdv|", "1^7=åz");

		public override string Name => Unscramble("PoAN\u007FP.#", "<[\u009Aãºe>Ä");

		public override bool SupportsImport => true;

		public override string[] Extensions => new string[1]
		{
			Unscramble("}z", "aÔ²'\u001Avã")
		};

		public override ImportPlan Prepare(string filePath, string options, Guid parentId)
		{
			// No file contents are read here; for example, a path ending in project.xml gives a
			// plan named project with a fresh id.
			return ImportPlan.ForNewRoot(Guid.NewGuid(), Path.GetFileNameWithoutExtension(filePath), parentId);
		}

		public override ImportResult Import(ImportContext context)
		{
			MMclasses.map mMclasses_map;
			// The stream is closed once deserialization finishes, before any node is converted.
			using (FileStream stream = new FileStream(context.FilePath, FileMode.Open, FileAccess.Read))
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(MMclasses.map));
				mMclasses_map = (MMclasses.map)xmlSerializer.Deserialize(stream);
			}
			// The root gets Guid.Empty as parent, so no child link is created for it.
			return ImportResult.Create(ImportNode(mMclasses_map.node, Guid.Empty, context), 0);
		}

		private Guid ImportNode(MMclasses.node node, Guid parentId, ImportContext context)
		{
			string text = node.TEXT;
			// The fallback name is also what later decides whether rich text replaces or extends
			// the name.
			if (string.IsNullOrEmpty(text))
			{
				text = DefaultThoughtName;
			}
			WelreLio.Core.Model.Thought obj = CreateThought(text, context.BrainId);
			if (node.Richcontent != null)
			{
				// Rich content becomes an attached map when attaching succeeds; otherwise its raw
				// inner XML becomes the notes.
				if (TryAttachLinkedMap(node.Richcontent.InnerXml, obj.Id, context))
				{
					obj.Icon = new IconData(IconKind.FileType, IconType.MultiMap, 1, seenIt: false, openParentsIfNewChild: false, 0, null);
					string text2 = ExtractText(node.Richcontent);
					if (!string.IsNullOrWhiteSpace(text2))
					{
						if (obj.Name == DefaultThoughtName)
						{
							obj.Name = text2;
						}
						else
						{
							obj.Name = obj.Name + Unscramble("¨", "") + text2;
						}
						// Caps the combined name, so a 1030-character result keeps its first 1024
						// characters.
						if (obj.Name.Length > 1024)
						{
							obj.Name = obj.Name.Substring(0, 1024);
						}
					}
				}
				else
				{
					context.SetNotes(node.Richcontent.InnerXml, obj.Id);
				}
			}
			obj.ForegroundColor = ParseColor(node.COLOR);
			obj.BackgroundColor = ParseColor(node.BACKGROUND_COLOR);
			if (node.LINK != null)
			{
				context.AddWebLink(node.LINK, node.LINK, obj.Id, followLink: true);
			}
			if (node.Items != null)
			{
				object[] items = node.Items;
				foreach (object obj2 in items)
				{
					// Only node items are recursed into; other item kinds are ignored.
					if (obj2 is MMclasses.node)
					{
						ImportNode((MMclasses.node)obj2, obj.Id, context);
					}
				}
			}
			context.Add(obj);
			// Because children were recursed above, their links to this thought are created before
			// this thought itself is added.
			if (parentId != Guid.Empty)
			{
				context.CreateLink(parentId, obj.Id, LinkRelation.Child, LinkDirection.Forward, null, default(IconColor?), default(Guid?), LinkOrigin.User);
			}
			return obj.Id;
		}

		private IconColor? ParseColor(string value)
		{
			if (value != null)
			{
				if (value != Unscramble("ÆÀØØ", ""))
				{
					// The first character is dropped and the rest parsed as hex, so #FF0000 gives
					// 0xFF0000 before FromArgb.
					return IconColor.FromArgb(Convert.ToInt32(value.Substring(1), 16));
				}
				return null;
			}
			return null;
		}

		private string ExtractText(XmlElement element)
		{
			string input = element.InnerText;
			RegexOptions options = RegexOptions.None;
			Regex regex = new Regex(Unscramble("+W#þ¾¿ç", ""), options);
			input = regex.Replace(input, Unscramble("E", "þ\u008B!¹;\u0011"));
			input = input.Replace(Unscramble("È", "'U¥\u00A0=Â\u001D®\u0014"), "");
			return input;
		}

		private bool TryAttachLinkedMap(string richContent, Guid thoughtId, ImportContext context)
		{
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				// A null resolver keeps the loaded fragment from resolving external resources such
				// as DTDs.
				xmlDocument.XmlResolver = null;
				using (TextReader input = new StringReader(Unscramble("³äòËß\u008C", "\u008C¿^ä\n\u0087ÈV\n") + richContent + Unscramble("\u008D\u0097Í©¢\u00A0å", "")))
				{
					xmlDocument.Load(input);
				}
				XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName(Unscramble("~sB", "Â[M«{.'Ê"));
				for (int i = 0; i < elementsByTagName.Count; i++)
				{
					XmlNode xmlNode = elementsByTagName[i];
					for (int j = 0; j < xmlNode.Attributes.Count; j++)
					{
						if (xmlNode.Attributes[j].Name == Unscramble("øàú", "Û\"HE³"))
						{
							// The folder is resolved from the map file path plus a fixed relative
							// segment; attribute values resolving outside it are skipped and the
							// search goes on.
							string folder = Path.GetFullPath(Path.Combine(context.FilePath, Unscramble("yp", "Eap@,û«(Îf")));
							string text = Path.GetFullPath(Path.Combine(folder, xmlNode.Attributes[j].Value));
							if (!IsWithinFolder(text, folder))
							{
								continue;
							}
							FileInfo fileInfo = new FileInfo(text);
							// The first attribute that passes the folder check is attached and
							// ends the search.
							context.AttachFile(text, IconType.MultiMap, fileInfo.Length, thoughtId, true);
							return true;
						}
					}
				}
			}
			catch
			{
				// Any exception, such as malformed XML or a missing file when reading its length,
				// is logged and treated as no linked map, so the caller stores notes instead.
				Log.Warn(Localization.Format(Unscramble("p\\-'7=@\u0004\u0001\u001B\næøåññÁ\u008DÛÕ§é¿±þ\u0091\u0084\u0096Úkdqp{\u0005\\RN);a", "\u0083²\u0012íÝ"), Array.Empty<object>()), 166);
			}
			return false;
		}

		private static bool IsWithinFolder(string fullPath, string folder)
		{
			// Appending a separator stops a sibling such as C:\maps2 from matching folder C:\maps;
			// case is ignored.
			string prefix = folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
			return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
		}

		private static string Unscramble(string text, string key)
		{
			// The first four key characters are summed into a base; character i is XORed with
			// (base + 7*i) mod 255, so applying the same key twice restores the text.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
