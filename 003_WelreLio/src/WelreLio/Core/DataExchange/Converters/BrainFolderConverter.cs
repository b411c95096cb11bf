/*
 * Imports a brain that is stored as a folder of entity files. Prepare copies the source folder
 * into the target folder and works out the accessor list, failing if the caller's accessor cannot
 * be placed in it. Import then reads each entity file from that folder in a fixed order and hands
 * every record to the context. When the context's brain id differs from the folder's brain id,
 * every id along the way goes through context.ConvertId. Import also moves attachment files into
 * target storage, rewrites brain links inside notes files, and returns the home thought id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace WelreLio.Core.DataExchange.Converters
{
	/// <summary>
	/// Import-only converter: SupportsExport is false, and the display strings come from Unscramble
	/// at each property read.
	/// </summary>
	public class BrainFolderConverter : BrainConverter
	{
		protected static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Unscramble(":\u001D\u0019Áøðññ\u0088îÛÉ§ç\u0094¶ª\u0084©\u008B\u0099jh~p{\u000Bo\\T7-=\"8\u0016\u0018\\;ÒÝÍúòÕÏÃÌÚ´", "Õg\u009D\u0093M-úh1"));
		/// <summary>
		/// Because this is false, Prepare always fails when the caller's accessor is still absent
		/// after the public-only rule below.
		/// </summary>
		private static readonly bool AddMissingAccessor = false;
		public override string Name => Unscramble("\u0083¼¨°\u0094\u0099Úºoxty{_dYK-;$2:'>)", "");
		public override string FormatId => Unscramble("Lg}JD\u0011yM%%=-\u0007", "óÞRèÔùA¨");
		public override bool SupportsExport => false;
		public override string[] FileExtensions => new string[] { Unscramble("I@C", "Ó\u009C»þ½ûHð\u0087o\rt") };
		/// <summary>
		/// Each char is XORed with (seed + 7*i) mod 255, where seed is the sum of the key's first
		/// four chars, wrapped to a char. For example, with seed 100, index 3 uses mask (100 + 21)
		/// % 255 = 121. XOR undoes itself, so running the result through again with the same key
		/// gives back the input.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// % binds tighter than ^, so the modulo applies to the mask before the XOR.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		/// <summary>
		/// The folder is copied first so that all later reads and any rewrites touch only the
		/// target copy, never the source.
		/// </summary>
		public override PrepareResult Prepare(string sourceFolder, string targetFolder, Guid accessorId)
		{
			WelreLio.Sys.DirectoryUtil.Copy(sourceFolder, targetFolder, false);
			// Single throws unless the brain info file holds exactly one record.
			BrainInfo brainInfo = Enumerable.Single<BrainInfo>(EntityFile.Read<BrainInfo>(Path.Combine(targetFolder, FileNames.BrainInfo)));
			List<WelreLio.Core.Model.BrainAccessor> accessors = EntityFile.Read<WelreLio.Core.Model.BrainAccessor>(Path.Combine(targetFolder, FileNames.Accessors)).ToList();
			// The result starts as all accessors except the public one. If the file held only the
			// public accessor, the result is empty.
			List<WelreLio.Core.Model.BrainAccessor> result = accessors.Where((WelreLio.Core.Model.BrainAccessor accessor) => accessor.AccessorId != WelreLio.Client.Security.KnownAccessors.PublicId).ToList();
			bool noAccessors = accessors.Count == 0;
			bool onlyPublic = accessors.Count == 1 && accessors[0].AccessorId == WelreLio.Client.Security.KnownAccessors.PublicId;
			// For example, a file listing just the public accessor gives onlyPublic, and the
			// caller becomes the sole Owner. A file listing accessors A and public, with caller B,
			// keeps only A and falls through to the check below.
			if (noAccessors || onlyPublic)
			{
				result.Add(new WelreLio.Core.Model.BrainAccessor(brainInfo.BrainId, accessorId, WelreLio.Core.Model.AccessLevel.Owner));
			}
			// SingleOrDefault throws if the caller's id appears more than once in the result. A
			// null result means the caller is not listed.
			if (Enumerable.SingleOrDefault<WelreLio.Core.Model.BrainAccessor>(result, (WelreLio.Core.Model.BrainAccessor accessor) => accessor.AccessorId == accessorId) == null)
			{
				if (AddMissingAccessor)
				{
					result.Add(new WelreLio.Core.Model.BrainAccessor(brainInfo.BrainId, accessorId, WelreLio.Core.Model.AccessLevel.Owner));
					Log.Debug(WelreLio.Sys.Logging.LogMessage.Format(string.Concat(Unscramble("iLUX78r>\u0012\u0006\0\u0001\u0019çªå÷¿óÞÑÉâ", "t>üx\u001B"), $"{accessorId}", Unscramble("", "ºÎ\u009B2N")), Array.Empty<object>()), 98);
				}
				else
				{
					Log.Info(WelreLio.Sys.Logging.LogMessage.Format(Unscramble("hE_YO0k48\t\u000B\u000B\u0011F£þùý¿ÅØÆÉ§§¤÷«\u0096\u0089\u0081Úkz0yqQ\u000CW_'!!39D\u0002\u001CYôïëµýÀÉÔËÌæ¨º¯\u0090\u0080\u0095\u0084Ð", "Md¹µ\u0081ð"), Array.Empty<object>()), 102);
					return PrepareResult.Failed(WelreLio.Core.ErrorInfo.Create(Unscramble("ìÁÃÕ³¼á\u0093¯\u0096\u0084\u0080·n|NciLD@P:\"*\0/\u0006\u0018", "Þ\u0098´y\rÝu"), 0, false));
				}
			}
			return PrepareResult.Succeeded(brainInfo.BrainId, "", result);
		}
		public override ConvertResult Import(ConvertContext context)
		{
			// The brain info file is read here and may be rewritten below, so Import must run on
			// the folder Prepare produced.
			string brainInfoPath = Path.Combine(context.FolderPath, FileNames.BrainInfo);
			BrainInfo brainInfo = Enumerable.Single<BrainInfo>(EntityFile.Read<BrainInfo>(brainInfoPath));
			// When true, every entity id, foreign key and attachment-state key below is mapped
			// through context.ConvertId. When false, records are added unchanged.
			bool changeIds = context.BrainId != brainInfo.BrainId;
			List<Tuple<WelreLio.Core.Model.Attachment, string>> missingAttachments;
			WelreLio.Core.BrainSettings settings;
			if (changeIds)
			{
				// The attachment file states are re-keyed by converted id, and the brain info file
				// is replaced so later readers see the new keys. If two keys convert to the same
				// id, the later one overwrites the earlier.
				Dictionary<Guid, WelreLio.Core.Model.AttachmentFileState> fileStates = new Dictionary<Guid, WelreLio.Core.Model.AttachmentFileState>();
				foreach (KeyValuePair<Guid, WelreLio.Core.Model.AttachmentFileState> fileState in brainInfo.AttachmentFileStates)
				{
					fileStates[context.ConvertId(fileState.Key)] = fileState.Value;
				}
				brainInfo.AttachmentFileStates = fileStates;
				File.Delete(brainInfoPath);
				EntityFile.Write((System.Collections.IEnumerable)new BrainInfo[] { brainInfo }, brainInfoPath);
			}
			foreach (WelreLio.Core.Model.Thought thought in EntityFile.Read<WelreLio.Core.Model.Thought>(Path.Combine(context.FolderPath, FileNames.Thoughts)))
			{
				if (changeIds)
				{
					((WelreLio.Core.Model.EntityBase)thought).Id = context.ConvertId(((WelreLio.Core.Model.EntityBase)thought).Id);
				}
				context.Add<WelreLio.Core.Model.Thought>(thought);
			}
			foreach (WelreLio.Core.Model.Link link in EntityFile.Read<WelreLio.Core.Model.Link>(Path.Combine(context.FolderPath, FileNames.Links)))
			{
				if (changeIds)
				{
					((WelreLio.Core.Model.EntityBase)link).Id = context.ConvertId(((WelreLio.Core.Model.EntityBase)link).Id);
					if (link.TypeId.HasValue)
					{
						link.TypeId = context.ConvertId(link.TypeId.Value);
					}
					link.ThoughtIdA = context.ConvertId(link.ThoughtIdA);
					link.ThoughtIdB = context.ConvertId(link.ThoughtIdB);
				}
				context.Add<WelreLio.Core.Model.Link>(link);
			}
			missingAttachments = new List<Tuple<WelreLio.Core.Model.Attachment, string>>();
			foreach (WelreLio.Core.Model.Attachment attachment in EntityFile.Read<WelreLio.Core.Model.Attachment>(Path.Combine(context.FolderPath, FileNames.Attachments)))
			{
				// Eight attachment types have files kept inside the brain folder. Only these get
				// their files or directories moved from source to target storage.
				bool isStoredInBrain = attachment.Type == WelreLio.Core.Model.AttachmentType.InternalFile || attachment.Type == WelreLio.Core.Model.AttachmentType.InternalDirectory || attachment.Type == WelreLio.Core.Model.AttachmentType.Icon || attachment.Type == WelreLio.Core.Model.AttachmentType.NotesV9 || attachment.Type == WelreLio.Core.Model.AttachmentType.NotesAsset || attachment.Type == WelreLio.Core.Model.AttachmentType.MarkdownImage || attachment.Type == WelreLio.Core.Model.AttachmentType.NotesImage || attachment.Type == WelreLio.Core.Model.AttachmentType.SavedReport;
				string sourcePath = "";
				if (isStoredInBrain)
				{
					// The source path is taken before the ids change, because it is derived from
					// the attachment as it was stored. The target path below is computed after
					// conversion.
					sourcePath = context.SourceFiles.GetPath(attachment);
				}
				if (changeIds)
				{
					((WelreLio.Core.Model.EntityBase)attachment).Id = context.ConvertId(((WelreLio.Core.Model.EntityBase)attachment).Id);
					attachment.SourceId = context.ConvertId(attachment.SourceId);
				}
				if (isStoredInBrain)
				{
					string targetPath = context.TargetFiles.GetPath(attachment);
					// The target's parent folder is created first so the Move calls below do not
					// fail for a missing directory.
					Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
					if (attachment.Type == WelreLio.Core.Model.AttachmentType.InternalDirectory)
					{
						if (Directory.Exists(sourcePath))
						{
							if (Directory.Exists(targetPath))
							{
								Log.Warn(WelreLio.Sys.Logging.LogMessage.Format(string.Concat(Unscramble(")ìî²ÿÏËÊÐÎã", ""), targetPath, Unscramble("\u008F×Ñ¶®³½\u0099Ç\u008B\u008D\u0095w\u007Fa9AIJ\u0015K*&=x1\t\u0019T\u0019ç©ýøèÀÈ\u0093Ûá»ªµ²\u008A\u008FÒ\u008Dhej8=`NAM))/!5\u000C\u0004Q\u001D\u0011òäàâ\u0082îÅÞÚå", ""), $"{attachment.SourceId}"), Array.Empty<object>()), 188);
								// An existing target aborts this attachment entirely. It is not
								// added to the context, and its notes are not rewritten.
								continue;
							}
							Directory.Move(sourcePath, targetPath);
						}
						else
						{
							// A missing source directory is only logged. Unlike missing files, it
							// is not queued for the name-matching recovery below.
							Log.Warn(WelreLio.Sys.Logging.LogMessage.Format(string.Concat(Unscramble("`S'i682\u0001\t\u0001Z", "Þ\u009F=x"), sourcePath, Unscramble("", ""), $"{attachment.SourceId}"), Array.Empty<object>()), 192);
						}
					}
					else if (File.Exists(sourcePath))
					{
						if (File.Exists(targetPath))
						{
							Log.Warn(WelreLio.Sys.Logging.LogMessage.Format(string.Concat(Unscramble("ôÏË\u0095Úª¦´ø", ""), targetPath, Unscramble("c+=*:\u0007\t\r[çñùäêÖ\u008CÒÔ¥è¸¿±\u0088Ë\u009C\u0096u(ms=IDD\\$g/u/\u0006\t\u001E\u0016\u001B¦ùýöÇ\u0087\u0090óÛ¶¸º´\u0080\u009C\u0086\u0099\u0093%i}nH\\V\u0016z1\"6y", "½X\u0086¦DæbK:³"), $"{attachment.SourceId}"), Array.Empty<object>()), 199);
							continue;
						}
						File.Move(sourcePath, targetPath);
					}
					else
					{
						// Missing files are queued and retried after the loop by searching the
						// source folder for a similar name.
						missingAttachments.Add(Tuple.Create(attachment, sourcePath));
					}
				}
				if (attachment.IsNotes)
				{
					string content = "";
					string notesPath = context.TargetFiles.GetPath(attachment);
					// Notes are read from the target path, after the move. A missing file leaves
					// the content empty, so no links match and nothing is written.
					if (File.Exists(notesPath))
					{
						content = File.ReadAllText(notesPath, Encoding.UTF8);
					}
					MatchCollection matches = Keza.Text.Patterns.BrainLink.Matches(content);
					if (matches.Count > 0)
					{
						StringBuilder builder = new StringBuilder();
						builder.Append(content);
						foreach (object item in matches)
						{
							// Offsets come from the original content string while edits go to the
							// builder. Each edit removes exactly as many chars as it inserts, so
							// the builder's length never changes and later match offsets still
							// line up.
							int start = ((Match)item).Index + 1 + WelreLio.Core.Links.Scheme.Length;
							string replacement = "";
							int end = content.Substring(start).IndexOf(Unscramble("Ò", "ò\u0090Ò¥P<]g\u000E"));
							// The terminator must come at least one char after start, so an empty
							// link is skipped.
							if (end >= 1)
							{
								string link = content.Substring(start, end);
								bool hasHost = false;
								int separator = link.IndexOf(Unscramble("\u000B", "x\u0001ì½"));
								// Only links that do not repeat the scheme and have a separator
								// after their first char are rewritten. Others are left untouched.
								if (!link.Contains(WelreLio.Core.Links.Scheme) && separator >= 1)
								{
									string encodedThoughtId;
									Guid thoughtId;
									int firstIndex = link.Substring(separator + 1).IndexOf(Unscramble("\u0003", "pl\u008F¿\u008Dì"));
									int secondIndex = link.Substring(separator + 1 + firstIndex + 1).IndexOf(Unscramble("ü", "ùòO\u0097\u0008"));
									// A host form needs two more delimiters after the separator,
									// each at a positive offset. Otherwise the link is treated as
									// starting directly with the encoded thought id.
									if (firstIndex > 0 && secondIndex > 0)
									{
										hasHost = true;
									}
									// The length of this encoding is also used as the length of
									// every encoded id sliced out of the link.
									string encodedBrainId = WelreLio.Sys.ShortGuid.Encode(context.BrainId);
									if (hasHost)
									{
										string host = null;
										string linkBrainId = null;
										try
										{
											host = new Uri(WelreLio.Core.Links.Scheme + link).Host;
											linkBrainId = link.Substring((host + Unscramble("ú", "Ê#$Ã¥ÀwF")).Length, encodedBrainId.Length);
											// Links that point at a brain other than the one being
											// imported are skipped, leaving that text as it was.
											if (WelreLio.Sys.ShortGuid.Decode(linkBrainId) != brainInfo.BrainId)
											{
												// This continue moves on to the next match, not the
												// next attachment.
												continue;
											}
											encodedThoughtId = link.Substring((host + Unscramble("Ã", "%`U\u0012u\u0092^")).Length + (linkBrainId + Unscramble("m", "\u0093$\u008Bþ\rèzw")).Length, encodedBrainId.Length);
										}
										catch (Exception)
										{
											Log.Warn(WelreLio.Sys.Logging.LogMessage.Format(Unscramble("", "") + linkBrainId + Unscramble("²ðÎ\u0087úÝÓ¶\u00AD¹¬ÿª\u0084\u009A\u0090#", "3ã@;\u007F\u0086ÙA") + link + Unscramble("4", ""), Array.Empty<object>()), 255);
											continue;
										}
										// The host form is rebuilt with the context's brain id, so
										// links end up pointing at the imported brain.
										replacement = host + Unscramble("W", "") + encodedBrainId + Unscramble("\u008F", "1c\n\u0002\u009FÝ1îñuCP");
									}
									else
									{
										// Math.Min keeps Substring in range when the link is
										// shorter than an encoded id.
										encodedThoughtId = link.Substring(0, Math.Min(encodedBrainId.Length, link.Length));
									}
									try
									{
										thoughtId = context.ConvertId(WelreLio.Sys.ShortGuid.Decode(encodedThoughtId));
										// Links to thoughts that the context does not list as
										// imported are left unchanged.
										if (!context.ImportedThoughtIds.Contains(thoughtId))
										{
											continue;
										}
									}
									catch (Exception)
									{
										Log.Warn(WelreLio.Sys.Logging.LogMessage.Format(Unscramble("", "ðí\u0001ä") + encodedThoughtId + Unscramble("", ">ØdD9\u0014\u0008E\"") + link + Unscramble("\u0080", "KASÎ(Üh\u0014FDh½"), Array.Empty<object>()), 271);
										continue;
									}
									string newThoughtId = WelreLio.Sys.ShortGuid.Encode(thoughtId);
									replacement += newThoughtId;
									// Remove uses the replacement's length, so the text replaced
									// is the span of the same size starting right after the
									// scheme.
									builder.Remove(start, replacement.Length);
									builder.Insert(start, replacement);
								}
							}
						}
						File.WriteAllText(notesPath, builder.ToString());
					}
				}
				context.Add<WelreLio.Core.Model.Attachment>(attachment);
			}
			// Recovery runs after all attachments are added, so queued attachments are already in
			// the context even if no file is found.
			foreach ((WelreLio.Core.Model.Attachment missing, string sourcePath) in missingAttachments)
			{
				string targetPath = context.TargetFiles.GetPath(missing);
				DirectoryInfo directory = new DirectoryInfo(Path.GetDirectoryName(sourcePath));
				if (directory.Exists)
				{
					FileInfo[] files = directory.GetFiles();
					string bestMatch = null;
					int bestDistance = -1;
					bool exactMatch = false;
					foreach (FileInfo file in files)
					{
						// String.Normalize defaults to form C, so a file whose name differs only
						// in Unicode composition counts as an exact match.
						if (file.FullName.Normalize() == sourcePath)
						{
							exactMatch = true;
							bestMatch = file.FullName;
							break;
						}
						// Only names of the same length are compared. The strict < means the first
						// file with the lowest distance wins. For example, distances 2 then 1 pick
						// the second file, while 1 then 1 keep the first.
						if (file.FullName.Length == sourcePath.Length)
						{
							int distance = WelreLio.Sys.StringDistance.Compute(file.FullName, sourcePath);
							if (bestMatch == null || distance < bestDistance)
							{
								bestMatch = file.FullName;
								bestDistance = distance;
							}
						}
					}
					if (bestMatch != null)
					{
						if (exactMatch)
						{
							Log.Info(WelreLio.Sys.Logging.LogMessage.Format(Unscramble("UvU^]U%i6>2\0VS", "|pÖT;k\u0091ü±") + sourcePath + Unscramble("", "¡DÜY¼*µyô\u009E"), Array.Empty<object>()), 326);
						}
						else
						{
							Log.Info(WelreLio.Sys.Logging.LogMessage.Format(string.Concat(new string[] { Unscramble("$\u0019\u0004\rìâôºÇÁÃÓ\u0087ä", "ÁÒ!³\u001C"), sourcePath, Unscramble("éî\u0080¯\u008A\u0084\u0096ØckafyP^\u0011U^2.<{", "~°LLsNÐc"), bestMatch, Unscramble("\u009Aé", "Im\u0014ï¶i"), $"{bestDistance}", Unscramble("ë±±\u0081\u0095\u008F\u0096\u0088aya9DNHSY1/?,vH", "") }), Array.Empty<object>()), 328);
						}
						File.Move(bestMatch, targetPath);
					}
					else
					{
						Log.Warn(WelreLio.Sys.Logging.LogMessage.Format(Unscramble("ÉâáêÉÉÉ\u0095Úª¦´âÿ", "îÖ2\u008Cò·") + sourcePath + Unscramble("ÁÖ³j,pvN[J\u0016P%?11\u0005\u0014N\u0013\u0013öäõ¶", "zô\u008Bô|åÉ\u0015´k"), Array.Empty<object>()), 332);
					}
				}
			}
			// Brain info is saved back into the folder after the attachment work and before the
			// remaining entity files are read.
			brainInfo.Save(context.FolderPath);
			foreach (WelreLio.Core.Model.Tag tag in EntityFile.Read<WelreLio.Core.Model.Tag>(Path.Combine(context.FolderPath, FileNames.Tags)))
			{
				if (changeIds)
				{
					((WelreLio.Core.Model.EntityBase)tag).Id = context.ConvertId(((WelreLio.Core.Model.EntityBase)tag).Id);
				}
				context.Add<WelreLio.Core.Model.Tag>(tag);
			}
			foreach (WelreLio.Core.Model.CalendarEvent calendarEvent in EntityFile.Read<WelreLio.Core.Model.CalendarEvent>(Path.Combine(context.FolderPath, FileNames.CalendarEvents)))
			{
				if (changeIds)
				{
					((WelreLio.Core.Model.EntityBase)calendarEvent).Id = context.ConvertId(((WelreLio.Core.Model.EntityBase)calendarEvent).Id);
					calendarEvent.SourceId = context.ConvertId(calendarEvent.SourceId);
				}
				context.Add<WelreLio.Core.Model.CalendarEvent>(calendarEvent);
			}
			foreach (WelreLio.Core.Model.Note note in EntityFile.Read<WelreLio.Core.Model.Note>(Path.Combine(context.FolderPath, FileNames.Notes)))
			{
				if (changeIds)
				{
					((WelreLio.Core.Model.EntityBase)note).Id = context.ConvertId(((WelreLio.Core.Model.EntityBase)note).Id);
					if (note.SourceId.HasValue)
					{
						note.SourceId = context.ConvertId(note.SourceId.Value);
					}
				}
				context.Add<WelreLio.Core.Model.Note>(note);
			}
			foreach (WelreLio.Core.Model.ModificationLog modificationLog in EntityFile.Read<WelreLio.Core.Model.ModificationLog>(Path.Combine(context.FolderPath, FileNames.ModificationLogs)))
			{
				if (changeIds)
				{
					((WelreLio.Core.Model.EntityBase)modificationLog).Id = context.ConvertId(((WelreLio.Core.Model.EntityBase)modificationLog).Id);
					modificationLog.SourceId = context.ConvertId(modificationLog.SourceId);
					// An empty ExtraAId or ExtraBId stays Guid.Empty instead of being converted.
					if (modificationLog.ExtraAId != Guid.Empty)
					{
						modificationLog.ExtraAId = context.ConvertId(modificationLog.ExtraAId);
					}
					if (modificationLog.ExtraBId != Guid.Empty)
					{
						modificationLog.ExtraBId = context.ConvertId(modificationLog.ExtraBId);
					}
				}
				context.Add<WelreLio.Core.Model.ModificationLog>(modificationLog);
			}
			foreach (WelreLio.Core.Model.Thumbnail thumbnail in EntityFile.Read<WelreLio.Core.Model.Thumbnail>(Path.Combine(context.FolderPath, FileNames.Thumbnails)))
			{
				if (changeIds)
				{
					((WelreLio.Core.Model.EntityBase)thumbnail).Id = context.ConvertId(((WelreLio.Core.Model.EntityBase)thumbnail).Id);
				}
				context.Add<WelreLio.Core.Model.Thumbnail>(thumbnail);
			}
			// User, brain and view settings are imported only when the ids are unchanged. With a
			// new brain id they are skipped.
			if (!changeIds)
			{
				foreach (WelreLio.Core.Model.UserSetting userSetting in EntityFile.Read<WelreLio.Core.Model.UserSetting>(Path.Combine(context.FolderPath, FileNames.UserSettings)))
				{
					context.Add<WelreLio.Core.Model.UserSetting>(userSetting);
				}
				foreach (WelreLio.Core.Model.BrainSetting brainSetting in EntityFile.Read<WelreLio.Core.Model.BrainSetting>(Path.Combine(context.FolderPath, FileNames.BrainSettings)))
				{
					context.Add<WelreLio.Core.Model.BrainSetting>(brainSetting);
				}
				foreach (WelreLio.Core.Model.ViewSetting viewSetting in EntityFile.Read<WelreLio.Core.Model.ViewSetting>(Path.Combine(context.FolderPath, FileNames.ViewSettings)))
				{
					context.Add<WelreLio.Core.Model.ViewSetting>(viewSetting);
				}
			}
			// Settings are read straight from the file, so their home thought id is still an old
			// id. It is converted on return when changeIds is set.
			settings = WelreLio.Core.BrainSettings.Find(Enumerable.ToList<WelreLio.Core.Model.BrainSetting>(EntityFile.Read<WelreLio.Core.Model.BrainSetting>(Path.Combine(context.FolderPath, FileNames.BrainSettings))), brainInfo.BrainId);
			return ConvertResult.Succeeded(changeIds ? context.ConvertId(settings.HomeThoughtId) : settings.HomeThoughtId, 0);
		}
	}
}
