/*
 * Imports a mind-map XML file: it is deserialized into an MMclasses.map and its node tree is
 * walked recursively, producing one WelreLio node per source node. Each call records its node,
 * attachments, link notes and parent relation on the shared IDataExchangeImportPath, which gathers
 * all import output. Rich content becomes an attached file when it references one that resolves
 * under the import base directory; otherwise its raw XML is stored as a text attachment. The root
 * node's Guid is handed to NXDocument.FromRoot.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using WelreLio.Sys.Logging;
namespace WelreLio.Core.DataExchange.Converters
{
	public class MindManagerSimpleXMLConverter : SimpleStructuredDataWithAttachedFilesConverter
	{
		public override string KeyExtension
		{
			get
			{
				return DecryptString("UhDMb_S ", "");
			}
		}

		public override bool AppendNumberIfAlreadyExists
		{
			get
			{
				return true;
			}
		}

		public override string[] SupportedScanExtensions
		{
			get
			{
				return new string[]
				{
					DecryptString("Ñ®", "ÕH2l\u0099S")
				};
			}
		}

		/// <summary>
		/// The base gets a fresh random Guid, so its id always differs from rootId; its name is
		/// rootName without its extension.
		/// </summary>
		public override NXBase CreateEmptyRoot(string rootName, string parentDirectory, Guid rootId)
		{
			return NXBase.Create(Guid.NewGuid(), Path.GetFileNameWithoutExtension(rootName), rootId);
		}

		public override NXDocument LoadOriginalDocument(IDataExchangeImportPath path)
		{
			MMclasses.map map;
			// The stream is opened read-only and closed as soon as deserialization finishes,
			// before any conversion begins.
			using (FileStream fileStream = new FileStream(path.ImportFilePath, FileMode.Open, FileAccess.Read))
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(MMclasses.map));
				map = (MMclasses.map)xmlSerializer.Deserialize(fileStream);
			}
			// Guid.Empty as the parent id marks the top node as root, so no parent relation is
			// created for it.
			return NXDocument.FromRoot(this.converttoNX(map.node, Guid.Empty, path), 0);
		}

		/// <summary>
		/// Returns the new node's Id; the recursive calls discard it because each child creates its
		/// own relation to the parent id passed in.
		/// </summary>
		private Guid converttoNX(MMclasses.node inNode, Guid inParentNodeId, IDataExchangeImportPath path)
		{
			string text = inNode.TEXT;
			// Both null and empty text fall back to the placeholder, which is also what later
			// marks the node as untitled.
			if (string.IsNullOrEmpty(text))
			{
				text = MindManagerSimpleXMLConverter.cUntitledNodePlaceholderName;
			}
			WelreLio.Core.Model.WelreLioNode welreLioNode = base.CreateNXNodeWithName(text, path.OutputDirectory);
			if (inNode.Richcontent != null)
			{
				if (this.ContainsAttachedFile(inNode.Richcontent.InnerXml, ((WelreLio.Core.Model.ModelObject)welreLioNode).Id, path))
				{
					welreLioNode.Note = new WelreLio.Core.Model.Notes.Note(WelreLio.Core.Model.NoteKind.Attached, WelreLio.Core.Shared.AttachmentType.File, 1, false, false, 0, null);
					string text2 = this.ConvertRichinInner(inNode.Richcontent);
					if (!string.IsNullOrWhiteSpace(text2))
					{
						// A source node whose text equals the placeholder is also treated as
						// untitled, so the rich text replaces its name.
						if (welreLioNode.Name == MindManagerSimpleXMLConverter.cUntitledNodePlaceholderName)
						{
							welreLioNode.Name = text2;
						}
						else
						{
							welreLioNode.Name = welreLioNode.Name + DecryptString("ó", "") + text2;
						}
						// Caps the combined name at 1024 characters, cutting any longer value at
						// that length.
						if (welreLioNode.Name.Length > 1024)
						{
							welreLioNode.Name = welreLioNode.Name.Substring(0, 1024);
						}
					}
				}
				else
				{
					path.AttachTextFileFromStringData(inNode.Richcontent.InnerXml, ((WelreLio.Core.Model.ModelObject)welreLioNode).Id);
				}
			}
			welreLioNode.ColorOfFont = this.ConvertIntColorToWelreLioColor(inNode.COLOR);
			welreLioNode.ColorOfBackground = this.ConvertIntColorToWelreLioColor(inNode.BACKGROUND_COLOR);
			if (inNode.LINK != null)
			{
				path.AddHREFToNewNote(inNode.LINK, inNode.LINK, ((WelreLio.Core.Model.ModelObject)welreLioNode).Id, true);
			}
			if (inNode.Items != null)
			{
				foreach (object obj in inNode.Items)
				{
					// Items can hold non-node objects; only nodes are converted and everything
					// else is ignored.
					if (obj is MMclasses.node)
					{
						this.converttoNX((MMclasses.node)obj, ((WelreLio.Core.Model.ModelObject)welreLioNode).Id, path);
					}
				}
			}
			// Children were converted above, so they are appended before their parent, giving
			// post-order over the tree.
			path.AppendSortedNodes<WelreLio.Core.Model.WelreLioNode>(welreLioNode);
			if (inParentNodeId != Guid.Empty)
			{
				path.CreateNXRelation(inParentNodeId, ((WelreLio.Core.Model.ModelObject)welreLioNode).Id, WelreLio.Core.Model.RelationKind.Child, WelreLio.Core.Model.LinkDirection.Forward, null, null, null, WelreLio.Core.Model.RelationSource.Import);
			}
			return ((WelreLio.Core.Model.ModelObject)welreLioNode).Id;
		}

		private static string DecryptString(string encrypted, string key)
		{
			char[] array = encrypted.ToCharArray();
			// The seed is the sum of the first four key characters; each output character is the
			// input XORed with (seed + i*7) % 255, e.g. seed 10 at i = 2 gives mask 24.
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
			}
			return new string(array);
		}

		private WelreLio.Drawing.WelreLioColor? ConvertIntColorToWelreLioColor(string color)
		{
			if (color != null && color != DecryptString("©¡»¹", "áÁ©zt\u001DÊÁ\u0096Qn"))
			{
				// The first character is dropped and the rest parsed as hex, e.g. "#FF0000" gives
				// 0xFF0000; non-hex text makes Convert.ToInt32 throw.
				return new WelreLio.Drawing.WelreLioColor?(WelreLio.Drawing.WelreLioColor.FromArgb(Convert.ToInt32(color.Substring(1), 16)));
			}
			return default(WelreLio.Drawing.WelreLioColor?);
		}

		private string ConvertRichinInner(XmlElement richContent)
		{
			string text = richContent.InnerText;
			RegexOptions regexOptions = RegexOptions.None;
			Regex regex = new Regex(DecryptString("ï\u009B\u009F²âû£", ""), regexOptions);
			text = regex.Replace(text, DecryptString("h", "P>'\u0092\u001Bì»Fb\u0083"));
			return text.Replace(DecryptString("V", ""), "");
		}

		private bool ContainsAttachedFile(string innerXml, Guid nodeId, IDataExchangeImportPath path)
		{
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				// The fragment is wrapped so that content with several top-level elements still
				// loads as one document.
				using (TextReader textReader = new StringReader(DecryptString("\"WC\\N\u007F", "") + innerXml + DecryptString("LX\u000Cêãç¤", "É(H6uù®_F")))
				{
					xmlDocument.Load(textReader);
				}
				XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName(DecryptString("¾³\u0082", "õIå²èlò\u0097¢\u0012'\u009Föæ\u0014FN"));
				for (int i = 0; i < elementsByTagName.Count; i++)
				{
					XmlNode xmlNode = elementsByTagName[i];
					// Only the first matching attribute is used; the method returns on it whether
					// or not the path is accepted.
					for (int j = 0; j < xmlNode.Attributes.Count; j++)
					{
						if (xmlNode.Attributes[j].Name == DecryptString("", "ÛöÀS\u008A"))
						{
							string baseDirectory = Path.GetFullPath(Path.Combine(path.ImportFilePath, DecryptString("çþ", "nIÂO\u0098ÝÀ")));
							string fullPath = Path.GetFullPath(Path.Combine(baseDirectory, xmlNode.Attributes[j].Value));
							// Appending the separator keeps a sibling such as C:\a\bc\x from
							// passing as inside base C:\a\b.
							if (!fullPath.StartsWith(Path.TrimEndingDirectorySeparator(baseDirectory) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
							{
								return false;
							}
							FileInfo fileInfo = new FileInfo(fullPath);
							path.AttachFile(fullPath, WelreLio.Core.Shared.AttachmentType.File, fileInfo.Length, nodeId, true);
							return true;
						}
					}
				}
			}
			catch
			{
				// Malformed XML or a file missing when its length is read ends here, and the false
				// result sends the caller to the text-attachment path.
				MindManagerSimpleXMLConverter.Logger.LogError(LogMessage.Format(DecryptString("\u008Bµ²\u008E\u008C\u0094×\u009Dicb~P]YYYe#=?A\u0007\tV\tìî²ðÍÆÉÐ\u009C³«¥°¬È", "\rñ\u009C2ÕéÁ"), Array.Empty<object>()), 176);
			}
			return false;
		}

		protected static readonly ILogger Logger = LogManager.GetLogger(DecryptString("ÃöÀîÁÛ¨¦á\u0095²\u0096\u008EÜ½`|nSeGCSW'\"`\u00163\r\u001C\u0014\n\u000BãÿçµäÛÕÒó¬¢·\u0099\u008E\u0086\u0099\u0093\u008Fqia", "÷b¬\u0090£7í\u000CÊ"));

		/// <summary>
		/// Serves as the default name for nodes without text.
		/// </summary>
		private static readonly string cUntitledNodePlaceholderName = MindManagerSimpleXMLConverter.DecryptString("C{\u007FG", "");
	}
}
