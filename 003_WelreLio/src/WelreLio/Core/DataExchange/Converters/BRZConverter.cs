/*
 * Imports a brain archive, a zip of JSON entity files plus attachment files, into a destination
 * brain. Initialize unzips the archive into the working directory, reads meta.json and
 * access.json, and decides whether the importing user may proceed, returning the non-local access
 * entries to carry over. Convert reads every entity file from that same working directory, so it
 * relies on Initialize having unpacked it first. When the destination brain id differs from the
 * archived one, entity ids and the ids they reference are remapped through conversionJob.GetGuid
 * so links between entities stay consistent. Attachment files and folders are moved, not copied,
 * from the source location to the output location.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.FileSystem.Encryption;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Core.Model.Exceptions;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Poco;

namespace WelreLio.Core.DataExchange.Converters
{
	/// <summary>
	/// Handles the "brz" archive format; IsConversion is false because the archive already holds
	/// the native entity files.
	/// </summary>
	public class BRZConverter : ConverterBase
	{
		protected static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.DataExchange.Converters.BRZConverter");

		/// <summary>
		/// Only when this is true does Initialize grant Admin to a user missing from the access
		/// entries instead of failing.
		/// </summary>
		private static readonly bool IS_DEBUG = false;

		public override string BrainExistsLocalizationId
		{
			get { return "Import.AlreadyImportedBRZ"; }
		}

		public override string DisplayName
		{
			get
			{
				return "Brain Archive";
			}
		}

		public override bool IsConversion
		{
			get
			{
				return false;
			}
		}

		public override string[] FileExtensions
		{
			get
			{
				return new[] { "brz" };
			}
		}

		/// <summary>
		/// Returns an error result only when the archive restricts access and the importing user is
		/// not listed; otherwise it returns the archived brain id with the access entries to
		/// recreate.
		/// </summary>
		public override InitializationResult Initialize(string sourcePath, string workingDirectory, Guid userId)
		{
			FileManager.Unzip(sourcePath, workingDirectory);
			DataExchangeMetaData dataExchangeMetaData = JsonFileEntityStore.ReadEntities<DataExchangeMetaData>(Path.Combine(workingDirectory, "meta.json")).Single();
			List<BrainAccessEntry> list = JsonFileEntityStore.ReadEntities<BrainAccessEntry>(Path.Combine(workingDirectory, "access.json")).ToList<BrainAccessEntry>();
			// Entries for the local user are dropped here and never reach the result, whatever
			// branch is taken below.
			List<BrainAccessEntry> list1 = list.Where<BrainAccessEntry>((BrainAccessEntry e) => e.AccessorId != Account.LOCAL_USER_ID).ToList<BrainAccessEntry>();
			bool count = list.Count == 0;
			// An archive whose only entry is the local user counts as unrestricted, the same as
			// one with no entries.
			bool flag = (list.Count != 1 ? false : list[0].AccessorId == Account.LOCAL_USER_ID);
			// Example: entries [LOCAL] give count false and flag true, so the else branch runs and
			// the importer is added as Admin; entries [LOCAL, X] require the importer to equal X.
			if ((count ? false : !flag))
			{
				// SingleOrDefault throws if the importing user appears in more than one non-local
				// entry.
				if (list1.SingleOrDefault<BrainAccessEntry>((BrainAccessEntry e) => e.AccessorId == userId) == null)
				{
					if (BRZConverter.IS_DEBUG)
					{
						list1.Add(new BrainAccessEntry(dataExchangeMetaData.BrainId, userId, AccessType.Admin));
						BRZConverter.logger.Info(LogMessage.Create(string.Format("Access granted to User {0}, though no BrainAccessEntry was found. (This is a DEBUG build.)", userId), ((IEnumerable<object>)new object[0]).ToArray()));
					}
					else
					{
						BRZConverter.logger.Warn(LogMessage.Create("Import failed: the current user is not defined in the access entries.", ((IEnumerable<object>)new object[0]).ToArray()));
						return InitializationResult.CreateError(Localization.GetText("Import.ErrorNotAuthorizedUser", 0));
					}
				}
			}
			else
			{
				list1.Add(new BrainAccessEntry(dataExchangeMetaData.BrainId, userId, AccessType.Admin));
			}
			return InitializationResult.CreateSuccessWithExistingUsers(dataExchangeMetaData.BrainId, "", list1);
		}

		/// <summary>
		/// Each entity file is read and handed to conversionJob in a fixed sequence; the returned
		/// home thought id is expressed in destination ids.
		/// </summary>
		public override ConversionResult Convert(ConversionJob conversionJob)
		{
			string str = Path.Combine(conversionJob.WorkingDirectory, "meta.json");
			DataExchangeMetaData dataExchangeMetaData = JsonFileEntityStore.ReadEntities<DataExchangeMetaData>(str).Single();
			// True means the archive is imported into a different brain, so every id below is
			// passed through GetGuid.
			bool brainId = conversionJob.DestinationBrainId != dataExchangeMetaData.BrainId;
			if (brainId)
			{
				// Attachment file states are keyed by attachment id, so the dictionary is rebuilt
				// under the remapped ids and meta.json is rewritten with them.
				Dictionary<Guid, AttachmentFileState> guids = new Dictionary<Guid, AttachmentFileState>();
				foreach (KeyValuePair<Guid, AttachmentFileState> attachmentFileState in dataExchangeMetaData.AttachmentFileStates)
				{
					Guid guid = conversionJob.GetGuid(attachmentFileState.Key);
					guids[guid] = attachmentFileState.Value;
				}
				dataExchangeMetaData.AttachmentFileStates = guids;
				// The old meta.json is deleted before WriteEntities writes the remapped metadata
				// to the same path.
				File.Delete(str);
				JsonFileEntityStore.WriteEntities(new DataExchangeMetaData[] { dataExchangeMetaData }, str);
			}
			foreach (Thought thought in JsonFileEntityStore.ReadEntities<Thought>(Path.Combine(conversionJob.WorkingDirectory, "thoughts.json")))
			{
				if (brainId)
				{
					thought.Id = conversionJob.GetGuid(thought.Id);
				}
				conversionJob.AddEntity<Thought>(thought);
			}
			foreach (Link link in JsonFileEntityStore.ReadEntities<Link>(Path.Combine(conversionJob.WorkingDirectory, "links.json")))
			{
				if (brainId)
				{
					link.Id = conversionJob.GetGuid(link.Id);
					// A link without a type keeps a null TypeId; only a present value is remapped.
					Guid? typeId = link.TypeId;
					link.TypeId = typeId.HasValue ? new Guid?(conversionJob.GetGuid(typeId.Value)) : null;
					link.ThoughtIdA = conversionJob.GetGuid(link.ThoughtIdA);
					link.ThoughtIdB = conversionJob.GetGuid(link.ThoughtIdB);
				}
				conversionJob.AddEntity<Link>(link);
			}
			List<Tuple<Attachment, string>> attachments = new List<Tuple<Attachment, string>>();
			foreach (Attachment attachment in JsonFileEntityStore.ReadEntities<Attachment>(Path.Combine(conversionJob.WorkingDirectory, "attachments.json")))
			{
				// Only these types carry a file or folder on disk; all other attachments are just
				// remapped and added.
				bool isFileBased = attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.Directory || attachment.Type == AttachmentType.WelreLio7Attachment || attachment.Type == AttachmentType.Html || attachment.Type == AttachmentType.Picture || attachment.Type == AttachmentType.PowerPoint || attachment.Type == AttachmentType.ThirdDimensionalModelE12;
				string str1 = "";
				if (isFileBased)
				{
					// The source path is resolved while the attachment still has its archived ids;
					// the output path further down is resolved after remapping.
					str1 = conversionJob.SourceBrainFilePathResolver.ResolveFullAttachmentLocation(attachment);
				}
				if (brainId)
				{
					attachment.Id = conversionJob.GetGuid(attachment.Id);
					attachment.SourceId = conversionJob.GetGuid(attachment.SourceId);
				}
				if (isFileBased)
				{
					string str2 = conversionJob.OutputBrainFilePathResolver.ResolveFullAttachmentLocation(attachment);
					// The parent folder of the output location must exist before Move can put
					// anything there.
					Directory.CreateDirectory(Path.GetDirectoryName(str2));
					if (attachment.Type == AttachmentType.Directory)
					{
						if (Directory.Exists(str1))
						{
							if (!Directory.Exists(str2))
							{
								// After a successful move, continue skips the shared AddEntity at
								// the end of the loop so the attachment is added once.
								Directory.Move(str1, str2);
								conversionJob.AddEntity<Attachment>(attachment);
								continue;
							}
							else
							{
								// When the destination folder already exists the attachment entity
								// is not added at all.
								BRZConverter.logger.Error(LogMessage.Create(string.Format("The folder {0} already exists and will not be moved a second time. Destination entity Guid {1}", str2, attachment.SourceId), ((IEnumerable<object>)new object[0]).ToArray()));
								continue;
							}
						}
						else
						{
							// A missing source folder is only logged; the code falls through and
							// the attachment entity is still added.
							BRZConverter.logger.Error(LogMessage.Create(string.Format("The folder {0} does not exist. Destination entity Guid {1}", str1, attachment.SourceId), ((IEnumerable<object>)new object[0]).ToArray()));
						}
					}
					else if (File.Exists(str1))
					{
						if (!File.Exists(str2))
						{
							File.Move(str1, str2);
							conversionJob.AddEntity<Attachment>(attachment);
							continue;
						}
						else
						{
							BRZConverter.logger.Error(LogMessage.Create(string.Format("The file {0} already exists and will not be moved a second time. Destination entity Guid {1}", str2, attachment.SourceId), ((IEnumerable<object>)new object[0]).ToArray()));
							continue;
						}
					}
					else
					{
						// A missing source file is queued for the name search below, and its
						// entity is still added.
						attachments.Add(Tuple.Create(attachment, str1));
					}
				}
				conversionJob.AddEntity<Attachment>(attachment);
			}
			// For each queued attachment, the source file's folder is searched for a file whose
			// name differs only in Unicode form or in a few characters.
			foreach ((Attachment attachment, string str2) in attachments)
			{
				string str3 = conversionJob.OutputBrainFilePathResolver.ResolveFullAttachmentLocation(attachment);
				DirectoryInfo directoryInfo = new DirectoryInfo(Path.GetDirectoryName(str2));
				// If the folder itself is missing nothing is moved and nothing is logged.
				if (directoryInfo.Exists)
				{
					FileInfo[] files = directoryInfo.GetFiles();
					string fullName = null;
					int num = -1;
					bool flag = false;
					FileInfo[] fileInfoArray = files;
					for (int i = 0; i < (int)fileInfoArray.Length; i++)
					{
						FileInfo fileInfo = fileInfoArray[i];
						// Normalize() uses form C, so a file stored in decomposed form matches the
						// expected path and ends the search.
						if (fileInfo.FullName.Normalize() == str2)
						{
							flag = true;
							fullName = fileInfo.FullName;
							break;
						}
						else if (fileInfo.FullName.Length == str2.Length)
						{
							// Only names of equal length are compared; e.g. ".../a1.txt" against
							// ".../a2.txt" gives a distance of 1.
							int hammingDistance = Utils.CalculateHammingDistance(fileInfo.FullName, str2);
							// The first candidate is taken whatever its distance; later ones
							// replace it only when strictly closer, so ties keep the earlier file.
							if (fullName == null || hammingDistance < num)
							{
								fullName = fileInfo.FullName;
								num = hammingDistance;
							}
						}
					}
					if (fullName == null)
					{
						BRZConverter.logger.Error(LogMessage.Create(string.Concat("Missing file: ", str2, ". No close matches found."), ((IEnumerable<object>)new object[0]).ToArray()));
					}
					else
					{
						if (flag)
						{
							BRZConverter.logger.Warn(LogMessage.Create(string.Concat("Missing file: ", str2, ". Using file found in decomposed form."), ((IEnumerable<object>)new object[0]).ToArray()));
						}
						else
						{
							BRZConverter.logger.Warn(LogMessage.Create(string.Format("Missing file: {0}. Using closest match {1} ({2} characters different).", str2, fullName, num), ((IEnumerable<object>)new object[0]).ToArray()));
						}
						// The matched file goes to the output location resolved from the
						// already-remapped attachment.
						File.Move(fullName, str3);
					}
				}
			}
			dataExchangeMetaData.AddMissingEntityFiles(conversionJob.WorkingDirectory);
			foreach (FieldDefinition fieldDefinition in JsonFileEntityStore.ReadEntities<FieldDefinition>(Path.Combine(conversionJob.WorkingDirectory, "fielddefinitions.json")))
			{
				if (brainId)
				{
					fieldDefinition.Id = conversionJob.GetGuid(fieldDefinition.Id);
				}
				conversionJob.AddEntity<FieldDefinition>(fieldDefinition);
			}
			foreach (FieldInstance fieldInstance in JsonFileEntityStore.ReadEntities<FieldInstance>(Path.Combine(conversionJob.WorkingDirectory, "fieldinstances.json")))
			{
				if (brainId)
				{
					fieldInstance.Id = conversionJob.GetGuid(fieldInstance.Id);
					fieldInstance.SourceId = conversionJob.GetGuid(fieldInstance.SourceId);
				}
				conversionJob.AddEntity<FieldInstance>(fieldInstance);
			}
			foreach (CalendarEvent calendarEvent in JsonFileEntityStore.ReadEntities<CalendarEvent>(Path.Combine(conversionJob.WorkingDirectory, "calendarevents.json")))
			{
				if (brainId)
				{
					calendarEvent.Id = conversionJob.GetGuid(calendarEvent.Id);
					Guid? sourceId = calendarEvent.SourceId;
					calendarEvent.SourceId = sourceId.HasValue ? new Guid?(conversionJob.GetGuid(sourceId.Value)) : null;
				}
				conversionJob.AddEntity<CalendarEvent>(calendarEvent);
			}
			foreach (ModificationLog modificationLog in JsonFileEntityStore.ReadEntities<ModificationLog>(Path.Combine(conversionJob.WorkingDirectory, "modificationlogs.json")))
			{
				if (brainId)
				{
					modificationLog.Id = conversionJob.GetGuid(modificationLog.Id);
					modificationLog.SourceId = conversionJob.GetGuid(modificationLog.SourceId);
					// An empty extra id means no reference and is kept empty rather than mapped.
					if (modificationLog.ExtraAId != Guid.Empty)
					{
						modificationLog.ExtraAId = conversionJob.GetGuid(modificationLog.ExtraAId);
					}
					if (modificationLog.ExtraBId != Guid.Empty)
					{
						modificationLog.ExtraBId = conversionJob.GetGuid(modificationLog.ExtraBId);
					}
				}
				conversionJob.AddEntity<ModificationLog>(modificationLog);
			}
			foreach (BrainUser brainUser in JsonFileEntityStore.ReadEntities<BrainUser>(Path.Combine(conversionJob.WorkingDirectory, "brainusers.json")))
			{
				if (brainId)
				{
					brainUser.Id = conversionJob.GetGuid(brainUser.Id);
				}
				conversionJob.AddEntity<BrainUser>(brainUser);
			}
			// Tombstones, settings and sync points are imported only when the archive goes back
			// into the brain it came from.
			if (!brainId)
			{
				foreach (Tombstone tombstone in JsonFileEntityStore.ReadEntities<Tombstone>(Path.Combine(conversionJob.WorkingDirectory, "tombstones.json")))
				{
					conversionJob.AddEntity<Tombstone>(tombstone);
				}
				foreach (BrainSetting brainSetting in JsonFileEntityStore.ReadEntities<BrainSetting>(Path.Combine(conversionJob.WorkingDirectory, "settings.json")))
				{
					conversionJob.AddEntity<BrainSetting>(brainSetting);
				}
				foreach (SyncPoint syncPoint in JsonFileEntityStore.ReadEntities<SyncPoint>(Path.Combine(conversionJob.WorkingDirectory, "syncpoints.json")))
				{
					conversionJob.AddEntity<SyncPoint>(syncPoint);
				}
			}
			// The home thought id comes from the archived settings built for the archived brain
			// id, and is mapped into destination ids when the brain differs.
			return ConversionResult.CreateSuccess(brainId ? conversionJob.GetGuid(BrainSettings.Build(JsonFileEntityStore.ReadEntities<BrainSetting>(Path.Combine(conversionJob.WorkingDirectory, "settings.json")).ToList<BrainSetting>(), dataExchangeMetaData.BrainId).HomeThoughtId) : BrainSettings.Build(JsonFileEntityStore.ReadEntities<BrainSetting>(Path.Combine(conversionJob.WorkingDirectory, "settings.json")).ToList<BrainSetting>(), dataExchangeMetaData.BrainId).HomeThoughtId, 0);
		}
	}
}
