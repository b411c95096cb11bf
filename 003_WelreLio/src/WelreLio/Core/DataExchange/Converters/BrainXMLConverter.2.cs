/*
 * Converts a brain exported as XML into model entities for a conversion job. Initialize
 * deserializes the whole file into brainFromXML and returns the source brain's identity, so it
 * must run before Convert, which reads only that cached object. Convert builds thoughts first,
 * then links, then attachments, then note entries, recording each created thought and link id with
 * its entity type so that later attachments can resolve what they belong to. File attachments are
 * copied and notes are written into the output brain's folders on disk, and the id of the home
 * thought, if found, is returned.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml.Serialization;
using System.IO;
using WelreLio;
using WelreLio.Core;
using WelreLio.Core.ApplicationContext;
using WelreLio.Core.DataExchange.Converters.BrainXml;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Graphics;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
	public class BrainXMLConverter : ConverterBase
	{
		protected static readonly WelreLio.Sys.Logging.ILogger logger = WelreLio.Sys.Logging.LogManager.GetLogger("WelreLio.Core.DataExchange.Converters.BrainXMLConverter");

		/// <summary>
		/// Set by Initialize and read by every loop in Convert; it stays null until Initialize has
		/// run.
		/// </summary>
		private BrainData brainFromXML;

		public override string DisplayName
		{
			get
			{
				return "WelreLio 8 XML";
			}
		}

		public override bool IsConversion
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
				return new string[] { "xml" };
			}
		}

		/// <summary>
		/// Guid.Parse throws if Source.guid is not a valid GUID, and Deserialize throws on
		/// malformed XML, so either failure stops initialization before any entity is created.
		/// </summary>
		public override InitializationResult Initialize(string sourcePath, string workingDirectory, Guid userId)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(BrainData));
			using (FileStream fileStream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read))
			{
				this.brainFromXML = (BrainData)xmlSerializer.Deserialize(fileStream);
			}
			return InitializationResult.CreateSuccessWithNewUser(Guid.Parse(this.brainFromXML.Source.guid), this.brainFromXML.Source.name, userId);
		}

		public override ConversionResult Convert(ConversionJob conversionJob)
		{
			Brain8DataConnectorBase brain8DataConnectorBase = new Brain8DataConnectorBase();
			// Maps each created thought or link id to its entity type; the attachment loop uses it
			// to set SourceType and to drop attachments whose owner was never created.
			Dictionary<Guid, WelreLio.Core.Model.Attachment.EntityType> guids = new Dictionary<Guid, WelreLio.Core.Model.Attachment.EntityType>();
			string homeThoughtGuid = this.brainFromXML.Source.homeThoughtGuid;
			// Stays Guid.Empty and is returned that way when no thought guid equals
			// Source.homeThoughtGuid.
			Guid empty = Guid.Empty;
			WelreLio.Core.Model.Thought thought;
			Nullable<WelreLio.Graphics.Color> color;
			foreach (WelreLio.Core.DataExchange.Converters.BrainXml.Thought thought2 in this.brainFromXML.Thoughts)
			{
				thought = new WelreLio.Core.Model.Thought()
				{
					BrainId = conversionJob.DestinationBrainId,
					Id = conversionJob.GetGuid(thought2.guid)
				};
				WelreLio.Core.Model.Thought thought1 = thought;
				string str = thought2.name;
				thought1.Name = str;
				WelreLio.Core.Model.Thought thought3 = thought1;
				// A colour of "0" means none; any other value is read as hexadecimal, e.g.
				// "ff0000" becomes 16711680 before FromArgb.
				if (!(thought2.color == "0"))
				{
					color = new Nullable<WelreLio.Graphics.Color>(WelreLio.Graphics.Color.FromArgb(System.Convert.ToInt32(thought2.color, 16)));
				}
				else
				{
					color = null;
				}
				thought3.ForegroundColor = color;
				thought.Kind = brain8DataConnectorBase.TranslateThoughtType(this.IntParse(thought2.isType));
				// The icon type depends only on Kind, so this must follow the Kind assignment
				// above.
				thought.ThoughtIconInfo = new ThoughtIconInfo((thought.Kind == WelreLio.Core.Model.ThoughtKind.ThreeDimensionalModel ? WelreLio.Core.Model.ThoughtIconType.ThreeDimensional : WelreLio.Core.Model.ThoughtIconType.SpecialNormalFolder), "", 0, false, false, 0);
				thought.CreationDateTime = this.DateTimeParse(thought2.creationDateTime);
				thought.ModificationDateTime = this.DateTimeParse(thought2.realModificationDateTime);
				thought.ForgottenDateTime = this.NullableDateTimeParse(thought2.forgottenDateTime);
				string str1 = thought2.label;
				thought.Label = str1;
				str1 = thought2.name;
				thought.DisplayName = str1;
				str1 = thought2.label;
				thought.CachedLabel = str1;
				conversionJob.AddEntity<WelreLio.Core.Model.Thought>(thought);
				if (homeThoughtGuid == thought2.guid)
				{
					empty = thought.Id;
				}
				// Dictionary.Add throws ArgumentException if two thoughts map to the same id.
				guids.Add(thought.Id, WelreLio.Core.Model.Attachment.EntityType.Thought);
			}
			foreach (WelreLio.Core.DataExchange.Converters.BrainXml.Link link in this.brainFromXML.Links)
			{
				// Backward links and links missing either endpoint produce no entity, and
				// attachments owned by them are later skipped because their ids never reach guids.
				if (link.isBackward == "1" || string.IsNullOrEmpty(link.idA) || string.IsNullOrEmpty(link.idB))
				{
					continue;
				}
				WelreLio.Core.Model.Link link2 = new WelreLio.Core.Model.Link()
				{
					Id = conversionJob.GetGuid(link.guid),
					BrainId = conversionJob.DestinationBrainId,
					Name = link.name,
					Thickness = this.IntParse(link.thickness)
				};
				WelreLio.Core.Model.Link link1 = link2;
				if (!(link.color == "0"))
				{
					color = new Nullable<WelreLio.Graphics.Color>(WelreLio.Graphics.Color.FromArgb(System.Convert.ToInt32(link.color, 16)));
				}
				else
				{
					color = null;
				}
				link1.Color = color;
				link2.CreationDateTime = this.DateTimeParse(link.creationDateTime);
				link2.ModificationDateTime = this.DateTimeParse(link.modificationDateTime);
				if (!string.IsNullOrWhiteSpace(link.linkTypeID))
				{
					link2.TypeId = new Nullable<Guid>(conversionJob.GetGuid(link.linkTypeID));
				}
				string str2 = link.strength;
				if (str2 != null)
				{
					// Only strengths "3" and "2" set Direction, to 5 and 1; any other strength
					// leaves Direction at its default.
					switch (str2)
					{
						case "3":
						{
							link2.Direction = 5;
							break;
						}
						case "2":
						{
							link2.Direction = 1;
							break;
						}
					}
				}
				link2.Kind = brain8DataConnectorBase.TranslateLinkType(this.IntParse(link.isType));
				link2.Meaning = brain8DataConnectorBase.TranslateLinkMeaning(this.IntParse(link.meaning));
				link2.Relation = brain8DataConnectorBase.TranslateLinkDirection(this.IntParse(link.dir));
				// Links whose second thought is the parent are stored reversed with the relation
				// flipped, so every stored link uses FirstThoughtIsParentOfSecond; a positive
				// strength then adds 2 to Direction, e.g. strength "2" gives 1 + 2 = 3.
				if (link2.Relation == WelreLio.Core.Model.LinkRelation.SecondThoughtIsParentOfFirst)
				{
					link2.ThoughtIdA = conversionJob.GetGuid(link.idB);
					link2.ThoughtIdB = conversionJob.GetGuid(link.idA);
					link2.Relation = WelreLio.Core.Model.LinkRelation.FirstThoughtIsParentOfSecond;
					if (this.IntParse(link.strength) > 0)
					{
						link2.Direction += 2;
					}
				}
				else
				{
					link2.ThoughtIdA = conversionJob.GetGuid(link.idA);
					link2.ThoughtIdB = conversionJob.GetGuid(link.idB);
				}
				conversionJob.AddEntity<WelreLio.Core.Model.Link>(link2);
				guids.Add(link2.Id, WelreLio.Core.Model.Attachment.EntityType.Link);
			}
			// Attachments rely on guids being filled by the thought and link loops above, so this
			// loop must stay after them.
			foreach (WelreLio.Core.DataExchange.Converters.BrainXml.Attachment attachment in this.brainFromXML.Attachments)
			{
				WelreLio.Core.Model.Attachment attachment1 = new WelreLio.Core.Model.Attachment()
				{
					Id = conversionJob.GetGuid(attachment.guid),
					Type = brain8DataConnectorBase.TranslateAttachmentType(this.IntParse(attachment.attachmentType)),
					Name = attachment.name,
					BrainId = conversionJob.DestinationBrainId,
					Format = attachment.format,
					DataLength = this.LongParse(attachment.dataLength),
					SourceId = conversionJob.GetGuid(attachment.objectID),
					CreationDateTime = this.DateTimeParse(attachment.creationDateTime),
					ModificationDateTime = this.DateTimeParse(attachment.modificationDateTime),
					Location = brain8DataConnectorBase.TranslateAttachmentLocation(attachment.location.Replace('\\', '/'), attachment.objectID)
				};
				// Skips attachments whose owner was not converted, before any file system work is
				// done.
				if (!guids.ContainsKey(attachment1.SourceId))
				{
					continue;
				}
				attachment1.SourceType = guids[attachment1.SourceId];
				// The disk path uses the original location with its backslashes, while Location
				// holds the translated form with forward slashes.
				string str3 = Path.Combine(this.brainFromXML.Source.fileRoot, attachment.location);
				string str4 = conversionJob.OutputBrainFilePathResolver.ResolveFullAttachmentLocation(attachment1);
				// An attachment typed File whose path is actually a folder on disk is retyped to
				// Directory.
				if ((!Directory.Exists(str3) ? false : attachment1.Type == WelreLio.Core.Model.AttachmentType.File))
				{
					attachment1.Type = WelreLio.Core.Model.AttachmentType.Directory;
				}
				// Folder and file attachments are skipped when their full path does not lie under
				// fileRoot; other attachment types are not checked.
				if ((attachment1.Type == WelreLio.Core.Model.AttachmentType.Directory || attachment1.Type == WelreLio.Core.Model.AttachmentType.File) && !BrainXMLConverter.IsInsideFolder(this.brainFromXML.Source.fileRoot, str3))
				{
					BrainXMLConverter.logger.Warn(LogMessage.Create("AttachmentId ({0}) location lies outside the file root and is being ignored: {1}", new object[] { attachment1.Id, attachment.location }), 165);
					continue;
				}
				if (attachment1.Type == WelreLio.Core.Model.AttachmentType.Directory)
				{
					JavaBrainConverter.ParseInternalDirectory(conversionJob, attachment1, str3, false, attachment1.SourceId);
				}
				else if (attachment1.Type != WelreLio.Core.Model.AttachmentType.File)
				{
					// Attachments that are neither folders nor files are added without touching
					// the disk.
					conversionJob.AddEntity<WelreLio.Core.Model.Attachment>(attachment1);
				}
				else if (!File.Exists(str3))
				{
					BrainXMLConverter.logger.Warn(LogMessage.Create("AttachmentId ({0}) file not found at: {1}", new object[] { attachment1.Id, str3 }), 209);
				}
				else
				{
					conversionJob.AddEntity<WelreLio.Core.Model.Attachment>(attachment1);
					// When the destination file already exists, the entity is still added but the
					// existing file is kept rather than overwritten.
					if (File.Exists(str4))
					{
						BrainXMLConverter.logger.Warn(LogMessage.Create("AttachmentId ({0}) file already exists at: {1}", new object[] { attachment1.Id, str4 }), 170);
					}
					else
					{
						Directory.CreateDirectory(Path.GetDirectoryName(str4));
						File.Copy(str3, str4);
					}
				}
			}
			// Each entry with a body becomes an HTML notes attachment owned by the thought in its
			// first EntryObjects item.
			foreach (WelreLio.Core.DataExchange.Converters.BrainXml.Entry entry in this.brainFromXML.Entries)
			{
				if (entry.body == "")
				{
					continue;
				}
				WelreLio.Core.Model.Attachment attachment2 = new WelreLio.Core.Model.Attachment()
				{
					Id = conversionJob.GetGuid(entry.guid),
					Type = WelreLio.Core.Model.AttachmentType.Html,
					SourceId = conversionJob.GetGuid(entry.EntryObjects[0].objectID),
					Name = "notes.html",
					Location = "notes.html",
					SourceType = WelreLio.Core.Model.Attachment.EntityType.Thought,
					BrainId = conversionJob.DestinationBrainId
				};
				// The body is HTML-decoded and then passed through ConvertNotesText before it is
				// written.
				string str5 = System.Net.WebUtility.HtmlDecode(entry.body);
				str5 = this.ConvertNotesText(str5, attachment2, null);
				// DataLength counts characters of the converted text, not the bytes written to the
				// file.
				attachment2.DataLength = (long)str5.Length;
				string str6 = conversionJob.OutputBrainFilePathResolver.ResolveNotesFilePath(attachment2.SourceId);
				// When a notes file already exists for the same owner, the later entry is neither
				// written nor added, so the first entry written for an owner wins.
				if (File.Exists(str6))
				{
					BrainXMLConverter.logger.Warn(LogMessage.Create("Duplicate note {0} for item {1} is being ignored.", new object[] { "", attachment2.SourceId }), 202);
				}
				else
				{
					BrainXMLConverter.logger.Debug(LogMessage.Create("Creating notes in: {0}", new object[] { str6 }), 205);
					Directory.CreateDirectory(Path.GetDirectoryName(str6));
					File.WriteAllText(str6, str5);
					conversionJob.AddEntity<WelreLio.Core.Model.Attachment>(attachment2);
				}
			}
			// The returned id is that of the home thought, or Guid.Empty when no home thought was
			// found.
			return ConversionResult.CreateSuccess(empty, 0);
		}

		/// <summary>
		/// Reports whether path lies inside baseFolder, treating an empty base folder as the
		/// current directory.
		/// </summary>
		private static bool IsInsideFolder(string baseFolder, string path)
		{
			string separator = Path.DirectorySeparatorChar.ToString();
			// Trimming trailing separators and then adding exactly one stops a prefix match on
			// sibling folders, e.g. "C:\root\" is not a prefix of "C:\rootother\".
			string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + separator;
			string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + separator;
			// The comparison ignores case, so "C:\Root\a" counts as inside "C:\root".
			return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Null, empty or non-numeric text gives 0 instead of throwing.
		/// </summary>
		private int IntParse(string str)
		{
			int num;
			if (string.IsNullOrEmpty(str))
			{
				return 0;
			}
			return (int.TryParse(str, out num) ? num : 0);
		}

		/// <summary>
		/// Null or empty gives 0, but non-numeric text makes long.Parse throw a FormatException,
		/// unlike IntParse.
		/// </summary>
		private long LongParse(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return 0L;
			}
			return long.Parse(str);
		}

		/// <summary>
		/// Only null or empty text gives null; any other text goes through DateTimeParse, which
		/// falls back to the current time.
		/// </summary>
		private DateTime? NullableDateTimeParse(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return null;
			}
			return new DateTime?(this.DateTimeParse(str));
		}

		/// <summary>
		/// Parses a date with an optional "@" suffix whose number is treated as hundreds and added
		/// in whole hours; null, empty or unparseable dates give DateTime.UtcNow.
		/// </summary>
		private DateTime DateTimeParse(string str)
		{
			if (str == null)
			{
				return DateTime.UtcNow;
			}
			int num = 0;
			// Integer division drops the last two digits, e.g. "-130" gives -1 hour and "500"
			// gives 5 hours; text without "@" is tried whole and usually fails, leaving 0.
			if (int.TryParse(str.Substring(str.LastIndexOf("@") + 1), out num))
			{
				num = num / 100;
			}
			else
			{
				num = 0;
			}
			// LastIndexOf returns -1 when there is no "@", in which case the whole string is kept
			// as the date part.
			str = str.LastIndexOf("@") < 0 ? str : str.Substring(0, str.LastIndexOf("@"));
			if (string.IsNullOrEmpty(str))
			{
				return DateTime.UtcNow;
			}
			DateTime dateTime = new DateTime();
			// The parsed date keeps whatever Kind DateTime.TryParse gives it; only the hour offset
			// from the suffix is added.
			if (!DateTime.TryParse(str, out dateTime))
			{
				return DateTime.UtcNow;
			}
			else
			{
				dateTime = dateTime.AddHours((double)num);
				return dateTime;
			}
		}
	}
}
